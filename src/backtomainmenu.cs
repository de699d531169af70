/*
 * Returns from the settings view to the main menu by swapping which camera is active, either on
 * click or on Escape.
 */
using UnityEngine;

public class backtomainmenu : MonoBehaviour {

	public GameObject mainCamera;
	public GameObject settingsCamera;


	void OnMouseEnter(){
		GetComponent<Renderer>().material.color = Color.green;
	}

	void OnMouseExit(){
		GetComponent<Renderer>().material.color = Color.white;
	}

	void OnMouseDown(){
		mainCamera.SetActive(true);
		settingsCamera.SetActive(false);
	}

	void Update () {
		// Acting on key release means the same press never reaches settingsButton's Escape-down
		// quit check.
		if (settingsCamera.gameObject.activeInHierarchy && Input.GetKeyUp(KeyCode.Escape)) {
			mainCamera.SetActive(true);
			settingsCamera.SetActive(false);
		}
	}
}
