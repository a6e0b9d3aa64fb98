using UnityEngine;

public class IconLookAt : MonoBehaviour {
    public Transform Camera;
	
	// Update is called once per frame
	void Update () {
        // Turns every frame to face the Camera transform.
        this.transform.LookAt(Camera);
	}
}
