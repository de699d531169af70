using UnityEngine;

public class keyboared : MonoBehaviour {

	void Start () {
		switch (settings.platformVersion) {		//platformVersion
			
		case 0: //0 android
		case 1: //1 ios tilt
		case 3: //3 amazon
		case 4: //4 blackberry
		case 5: //5 ios tilt
		case 6: //6 ios joy
		case 7: //7 wp8 tilt
		case 8: //8 wp8 joy
		case 9: //9 standalone
			// Keyboard option hidden on every platform except 2.
			GetComponent<Renderer>().enabled = false;		//hide until pro launch
			break;
		case 2: //2 windows..
			// Platform 2 forces control mode 2 each time this button starts, overriding any saved
			// choice.
			settings.controls = 2;		//keyboared
			break;
		}
	}
	
	void Update () {
	
	}
}
