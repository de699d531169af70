/*
 * Settings button that selects control mode 0 and saves it, and is highlighted green each frame
 * while that mode is active; platform 2 hides it.
 */
using UnityEngine;

public class controlsJoy : MonoBehaviour {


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
		settings.controls = 0;		//joy
		settings.saveSettings();
	}
	
	
	void Update () {
		if (settings.controls == 0) {
			GetComponent<Renderer>().material.color = Color.green;
		} else {
			GetComponent<Renderer>().material.color = Color.white;
		}
	}
}
