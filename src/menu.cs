using GoogleMobileAds.Api;
using UnityEngine;
using System;

/// <summary>
/// Ad controller kept alive across scenes via DontDestroyOnLoad, so ads persist between menu and
/// game.
/// </summary>
public class menu : MonoBehaviour {
	//This is the object that's persistent, e.g., the main menu object
	private static InterstitialAd interstitial = null;
	BannerView bannerView;
	AdRequest banner_request;
	AdRequest inter_request;
	public static bool showAd = false;

	void Start () {
		
		
		// Only platforms 0 and 3 create ad objects; on others bannerView and interstitial stay
		// null.
		switch (settings.platformVersion) { //platformVersion
			
		
		case 0: //0 android
			
			////banner
			bannerView = new BannerView("YOUR_ADMOB_BANNER_ID", AdSize.SmartBanner, AdPosition.Top);
			banner_request = new AdRequest.Builder().Build();
			// Load the banner with the request.
			bannerView.LoadAd(banner_request);
			showBanner();
			
			//inter
			interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");
			interstitial.OnAdClosed += (object sender, EventArgs args) => {
				OnInterstitialClosed();
			};
			
			interstitial.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) => {
				OnInterstitialFailedToLoad();
			};
			
			interstitial.OnAdLeavingApplication += (object sender, EventArgs args) => {
				OnInterstitialLeaveApp();
			};
			
			
			// Load have a Interstitial.
			inter_request = new AdRequest.Builder().Build();
			
			// First interstitial load is delayed 20 s (45 s on platform 3); it is reloaded 20 s
			// after each close.
			Invoke("startToLoadInterstitials", 20);
			

			break;
			
			
		case 3:  //3 amazon
			
			//banner
			bannerView = new BannerView("###5", AdSize.SmartBanner, AdPosition.Top);
			banner_request = new AdRequest.Builder().Build();
			// Load the banner with the request.
			bannerView.LoadAd(banner_request);
			showBanner();
			
			//inter
			interstitial = new InterstitialAd("");
			
			Invoke("startToLoadInterstitials", 45);
			break;
		}
		
		DontDestroyOnLoad (transform.gameObject);
	}


	private void showInter () {
		switch (settings.platformVersion) {	//platformVersion
		case 0: //0 android
			
			// No null check here, unlike case 3; the object always exists on platform 0 after
			// Start.
			if (interstitial.IsLoaded()) {
				interstitial.Show();
			}
			break;
			
			
		case 3:  //3 amazon
		case 5:  //5 ios tilt
			
			if (interstitial != null && interstitial.IsLoaded()) {
				interstitial.Show();
			}
			break;
		}
	
	}
	
	void OnInterstitialClosed () {
		Invoke ("startToLoadInterstitials", 20);
	}
	
	
	void OnInterstitialFailedToLoad() {
		Invoke ("startToLoadInterstitials", 20);
	}
	
	
	void OnInterstitialLeaveApp () {
		
	}
	
	void OnInterstitialOpening () {
		
	}
	
	
	void startToLoadInterstitials () {
		// Initialize an InterstitialAd.
		
		switch (settings.platformVersion) {		//platformVersion
		case 0: //0 android
			
			interstitial.LoadAd(inter_request);
			
			
			break;
			
			
		case 3:  //3 amazon
			
			// Platform 3 builds a new interstitial with its handlers on every load, replacing (and
			// destroying) the one from before.
			interstitial.Destroy();
			interstitial = new InterstitialAd("ca-a17");
			interstitial.OnAdClosed += (object sender, EventArgs args) => {
				OnInterstitialClosed();
			};
			
			interstitial.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) => {
				OnInterstitialFailedToLoad();
			};
			
			interstitial.OnAdLeavingApplication += (object sender, EventArgs args) => {
				OnInterstitialLeaveApp();
			};
			
			interstitial.OnAdOpening += (object sender, EventArgs args) => {
				OnInterstitialOpening();
			};
			
			
			// Load have a Interstitial.
			inter_request = new AdRequest.Builder().Build();
			
			
			
			interstitial.LoadAd(inter_request);
			
			break;
		}
	}
	
	
	///banner
	public void showBanner() {
		switch (settings.platformVersion) {	//platformVersion
		case 0: //0 android
		
			bannerView.Show();
			break;
			
			
		case 3:  //3 amazon
			
			
			bannerView.Show();
			
			break;
		}
	}
	
	public void hideBanner() {
		switch (settings.platformVersion) {	//platformVersion
		case 0: //0 android
			
			bannerView.Hide();
			break;
			
			
		case 3:  //3 amazon
			
			bannerView.Hide();
			
			break;
		}
	}

	void Update () {
		// Other scripts set the static showAd flag; it is cleared before showing so one request
		// shows at most once.
		if (showAd) {
			showAd = false;
			showInter();
		}
	}
	
}
