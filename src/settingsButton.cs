/*
 * Main menu button that switches to the settings camera; it also makes the main camera the active
 * one at start and quits the app on Escape there.
 */
using UnityEngine;

public class settingsButton : MonoBehaviour {
	
	public GameObject mainCamera;
	public GameObject settingsCamera;

	void Start () {
		mainCamera.SetActive(true);
		settingsCamera.SetActive(false);
	}


	void OnMouseEnter(){
		GetComponent<Renderer>().material.color = Color.green;
	}

	void OnMouseExit(){
		GetComponent<Renderer>().material.color = Color.white;
	}

	void OnMouseDown(){
		mainCamera.SetActive(false);
		settingsCamera.SetActive(true);
	}

	void Update () {
		if (mainCamera.activeInHierarchy && Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}

}
