/*
 * Popup showing a part's spec, description and image; its Exit button hides the popup's own
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartsInfo : MonoBehaviour {
    public Text PartsSpec;
    public Text PartsDescription;
    public RawImage Image;
    public Button ExitButton;


	void Start () {
        ExitButton.onClick.AddListener(ExitMenu);
	}
	
	void Update () {
	}

    public void ExitMenu()
    {
        this.gameObject.SetActive(false);
    }

}
