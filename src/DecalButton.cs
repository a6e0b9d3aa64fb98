/*
 * A click passes this button's DecalIndex to core.AddDecal.
 */
using UnityEngine;
using UnityEngine.UI;

public class DecalButton : MonoBehaviour
{
    public int DecalIndex;
    public Core core;
    public Text DecalName;
    Button colorButton;
    // Use this for initialization
    void Start()
    {
        Button myButton = GetComponent<Button>();
        myButton.onClick.AddListener(DecalButtonHandler);
    }

    void DecalButtonHandler()
    {
        core.AddDecal(DecalIndex);
    }


}
