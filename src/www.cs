/*
 * Hover-highlighted menu link that opens a fixed web page in the browser when clicked.
 */
using UnityEngine;

public class www : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
	

	void OnMouseEnter(){
		GetComponent<Renderer>().material.color = Color.green;
	}
	
	void OnMouseExit(){
		GetComponent<Renderer>().material.color = Color.white;
	}

	void OnMouseDown(){
		Application.OpenURL("http://bralavex.com");
	}
}
