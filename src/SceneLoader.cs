/*
 * Keeps the latest instance as Instance and forwards scene build indices to SceneManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public static SceneLoader Instance;

    void Awake() { Instance = this; }

    public void LoadScene(int index) { SceneManager.LoadScene(index); }
}
