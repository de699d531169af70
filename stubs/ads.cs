// Stand-in for the ad service's plug-in (GoogleMobileAds.Api), which cannot be had here: no network,
// only what menu.cs calls. Loading makes an ad ready; showing one prints a line.
using System;

namespace GoogleMobileAds.Api {

public class AdRequest {
	public class Builder { public AdRequest Build() => new AdRequest(); }
}

public enum AdSize { SmartBanner }
public enum AdPosition { Top }

public class BannerView {
	string id;
	public BannerView(string adUnitId, AdSize adSize, AdPosition position) { id = adUnitId; }
	public void LoadAd(AdRequest request) { }
	public void Show() => Console.WriteLine("ad: banner " + id + " shown");
	public void Hide() => Console.WriteLine("ad: banner " + id + " hidden");
}

public class AdFailedToLoadEventArgs : EventArgs { }

public class InterstitialAd {
	string id;
	bool loaded;
	public event EventHandler<EventArgs> OnAdClosed, OnAdLeavingApplication, OnAdOpening;
	public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
	public InterstitialAd(string adUnitId) { id = adUnitId; }
	public void LoadAd(AdRequest request) { loaded = true; }
	public bool IsLoaded() => loaded;
	public void Destroy() { loaded = false; }

	// the viewer sees it and closes it at once
	public void Show() {
		loaded = false;
		Console.WriteLine("ad: interstitial " + id + " shown");
		OnAdOpening?.Invoke(this, EventArgs.Empty);
		OnAdClosed?.Invoke(this, EventArgs.Empty);
	}
}
}
