/*
 * Hover-highlighted menu button whose click hands off to settings.startLevel to begin play.
 */
using UnityEngine;

public class startButton : MonoBehaviour {

	void Start () {
		GetComponent<Renderer>().material.color = Color.white;
	}
	
	void Update () {
	
	}

	void OnMouseDown(){
		settings.startLevel();
	}

	void OnMouseEnter(){
		GetComponent<Renderer>().material.color = Color.green;
	}
	
	void OnMouseExit(){
		GetComponent<Renderer>().material.color = Color.white;
	}
}
