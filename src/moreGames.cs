/*
 * Menu link that highlights on hover and, on click, opens a store listing chosen by
 * platformVersion.
 */
using UnityEngine;

public class moreGames : MonoBehaviour {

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
		
		// Values with no case, such as 2 or 9, match nothing, so the click opens no page; paired
		// values share one listing.
		switch (settings.platformVersion) {		//platformVersion
			
		case 0: //0 android
		case 1: //1 ios tilt
			Application.OpenURL("http://play.google.com/store/apps/developer?id=bralavex");
			break;

		case 3: //3 amazon
		case 4: //4 blackberry
			Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.bralavex.tankWars&showAll=1");
			break;

		case 5: //5 ios tilt
		case 6: //6 ios joy
			Application.OpenURL("http://itunes.com/bralavex");
			break;

		case 7: //7 wp8 tilt
		case 8: //8 wp8 joy
			Application.OpenURL("http://www.samsungapps.com/appquery/sellerProductList.as?SellerID=SELLER_ID");
			break;

		}

	}
}
