/*
 * Mutes all audio and saves the choice; it is highlighted green whenever sound is off, mirroring
 * soundon.
 */
using UnityEngine;

public class soundoff : MonoBehaviour {

	void Start () {
	
	}

	void OnMouseDown () {
		settings.soundOn = false;
		settings.saveSettings();
		AudioListener.volume = 0.0f;
	}


	void Update () {
		if (settings.soundOn) {
			GetComponent<Renderer>().material.color = Color.white;
		} else {
			GetComponent<Renderer>().material.color = Color.green;
		}
	}

}
