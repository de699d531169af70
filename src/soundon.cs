/*
 * Unmutes audio and saves the choice; at start it also applies the saved sound setting to the
 * global listener volume.
 */
using UnityEngine;

public class soundon : MonoBehaviour {

	void Start () {
		if (settings.soundOn) {
			AudioListener.volume = 1.0f;
		} else {
			AudioListener.volume = 0.0f;
		}
	}
	
	void OnMouseDown () {
		settings.soundOn = true;
		AudioListener.volume = 1.0f;
		settings.saveSettings();
	}


	void Update () {
		if (settings.soundOn) {
			GetComponent<Renderer>().material.color = Color.green;
		} else {
			GetComponent<Renderer>().material.color = Color.white;
		}
	}

}
