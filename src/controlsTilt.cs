/*
 * Settings button that selects control mode 1 and saves it; Update recolours it every frame, so it
 * turns white when another button changes the mode.
 */
using UnityEngine;

public class controlsTilt : MonoBehaviour {

	void Start () {

		switch (settings.platformVersion) {		//platformVersion
				
		case 0: //0 android
			break;
				
		case 2: //2 windows
			GetComponent<Renderer>().enabled = false;
			break;
				
		}
	}

	void OnMouseDown () {
		settings.controls = 1;		//tilt
		settings.saveSettings();
	}


	void Update () {
		if (settings.controls == 1) {
			GetComponent<Renderer>().material.color = Color.green;
		} else {
			GetComponent<Renderer>().material.color = Color.white;
		}
	}
}
