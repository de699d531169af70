/*
 * Pause toggle: a click or Escape freezes time and shows the scene's exit button, and another
 * click resumes.
 */
using UnityEngine;

public class pauseScript : MonoBehaviour {

	void Start () {
		// Text scales with screen width; for example, 1280 px gives size 40.
		GetComponent<GUIText>().fontSize = Screen.width / 32;
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (Time.timeScale == 1) {
				OnMouseDown();
			} else {
				Time.timeScale = 1;
				Application.LoadLevel("menu");								//the game!
			}
		}
	}

	void OnMouseDown() {
		if (Time.timeScale == 1) {										//pause menu
			Time.timeScale = 0;
			setupscene.exitButton.enabled = true;
		} else {														//unpause game
			Time.timeScale = 1;
			setupscene.exitButton.enabled = false;
		}
	}
}
