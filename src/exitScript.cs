/*
 * Leaves a paused game: it resets the time scale, which survives scene loads, then loads the menu.
 */
using UnityEngine;

public class exitScript : MonoBehaviour {
	
	void Start () {
	
	}
	
	void OnMouseDown() {
		
		Time.timeScale = 1;									//restart
		Application.LoadLevel("menu");						//the game!
	}
}
