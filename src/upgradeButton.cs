using UnityEngine;

public class upgradeButton : MonoBehaviour {

	/// <summary>
	/// Upgrade button is visible only on platforms 0, 3 and 7.
	/// </summary>
	void Start () {

		switch (settings.platformVersion) {	//platformVersion
			
		case 0: //0 android
			break;
				
		case 1: //android pro 2
		case 2: //2 windows			 -	n/a
		case 4: //4 blackberry		 -	n/a
		case 5: //5 ios tilt
		case 6: //6 ios joy
		case 8: //8 wp8 joy
			GetComponent<Renderer>().enabled = false;
			break;

		case 3: //3 amazon
		case 7: //7 wp8 tilt
			break;
				
				
		}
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
		
		// Platform 7 shows the button but has no link, so clicking does nothing there.
		switch (settings.platformVersion) {	//platformVersion
			
		case 0: //0 android
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.bralavex.tankWarsPro");
			break;
			
		case 3: //3 amazon

			Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.bralavex.tankWarsPro");
			break;
			
		// Platform 5 has a link but its button is hidden in Start.
		case 5: //ios tilt
			Application.OpenURL("http://itunes.com/apps/exampledev/appname?at=AFFILIATE_ID");
			break;
			
		}
	}
}
