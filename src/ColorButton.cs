/*
 * A click sets core.ChosenColor to this button's ColorIndex, using the Button on its own object
 * rather than the colorButton field.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorButton : MonoBehaviour {
    public int ColorIndex;
    public Core core;
    public Button colorButton;
	// Use this for initialization
	void Start () {
        Button myButton = GetComponent<Button>();
        myButton.onClick.AddListener(ColorButtonHandler);
    }

   void ColorButtonHandler()
    {
        core.ChosenColor = ColorIndex;
    }
    
   
}
