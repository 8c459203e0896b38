/*
 * Keeps one persistent object across scene loads that preloads and shows AdMob interstitial and
 * banner ads. Awake lets only the first instance survive and preloads one kind of ad. ShowBanner
 * is what other code calls: it returns true when a banner is already visible or a loaded
 * interstitial is shown, and otherwise requests again whichever ad was dropped. The event handlers
 * destroy ads that fail or close; a closed ad is requested again at once, while a failed one is
 * set to null so that the next ShowBanner requests it.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdWrapper : MonoBehaviour {
	/// <summary>
	/// Static, so it is shared by every instance and never reset; once set, each later AdWrapper
	/// destroys its own game object in Awake.
	/// </summary>
	private static bool created = false;
	
	public bool hasBottomBanner = true;
	public bool hasTopBanner = true;
	public bool hasFullscreenBanner = true;
	public bool hasMoreAppsPage = true;

	public String flurryID = String.Empty;

	public String kChartboostAppID = String.Empty;
	public String kChartboostAppSignature = String.Empty;

	public String kAdMobInterstitialID = String.Empty;
	public String kAdMobBannerID = String.Empty;
	public String kAdMobInterstitialAndroidID = String.Empty;
	public String kAdMobBannerAndroidID = String.Empty;

	private InterstitialAd adMobInterstitial;
	private BannerView adMobBannerView;

	private bool adMobBannerVisible;
	
	private bool moreEnabled;

	void Awake() {
		if (created) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(this);
		created = true;
		// Only one kind of ad is preloaded at start, and the interstitial wins: with all flags
		// true, no banner is requested here.
		if (hasFullscreenBanner) {
			RequestAdMobInterstitial();
		}
		else if (hasBottomBanner || hasTopBanner) {
			RequestAdMobBanner();
		}
	}

	// Show a bottom banner, if there is a preloaded one ready. Returns true if a banner was shown; false otherwise
	public Boolean ShowBanner() {
		if (IsDisplayingSmallBanner()) {
			return true;
		}
		// An empty interstitial ID skips interstitials entirely, so the call falls through to the
		// banner check.
		if (hasFullscreenBanner && GetAdMobInterstitialID() != String.Empty) {
			if (adMobInterstitial != null && adMobInterstitial.IsLoaded()) {
				adMobInterstitial.Show();
				return true;
			}
			else if (adMobInterstitial == null) {
				// An interstitial that failed to load was dropped, so it is requested again and a
				// later call can show it; one that is still loading is left to finish.
				RequestAdMobInterstitial();
			}
		}
		// The banner is requested only when no view exists; it is not visible yet, so this call
		// still returns false and a later call returns true once AdMobBannerAdLoaded has set the
		// flag.
		if ((hasTopBanner || hasBottomBanner) && GetAdMobBannerID() != String.Empty && adMobBannerView == null) {
			RequestAdMobBanner();
		}
		return false;
	}
	
	// Hide a banner, if there is one displayed already
	public void HideBanner() {

		// AdMob.
		if(adMobBannerView != null && adMobBannerVisible)
		{
			if(adMobBannerVisible)
			{
				adMobBannerView.Hide();
			}
			
			// Destroying and dropping the view lets the next ShowBanner build a fresh one; a
			// banner that is still loading is not visible, so this block leaves it alone.
			adMobBannerView.Destroy();
			adMobBannerView = null;
			adMobBannerVisible = false;
		}
	}

	public void ShowMoreGames() {
	}

	/// <summary>
	/// Nulling the field is how ShowBanner tells a failed interstitial from one still loading.
	/// </summary>
	void AdMobInterstitialAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		Debug.Log("AdMob Interstitial Failed to load!");
		adMobInterstitial.Destroy();
		adMobInterstitial = null;
	}

	/// <summary>
	/// A closed interstitial is replaced right away, so a later ShowBanner can show it without
	/// first having to request it.
	/// </summary>
	void AdMobInterstitialDidFinishInterstitial(object sender, EventArgs args) {
		Debug.Log("AdMob Interstitial Did Finish!");
		adMobInterstitial.Destroy();
		RequestAdMobInterstitial();
	}

	void AdMobBannerAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		Debug.Log("AdMob Banner Failed to load!");
		
		adMobBannerVisible = false;
		adMobBannerView.Destroy();
		adMobBannerView = null;
	}
	
	void AdMobBannerDidFinish(object sender, EventArgs args) {
		Debug.Log("AdMob Banner Did Finish!");
		
		adMobBannerVisible = false;
		adMobBannerView.Destroy();
		
		RequestAdMobBanner();
	}
	
	/// <summary>
	/// This is the only place the visibility flag becomes true, so IsDisplayingSmallBanner reports
	/// false until the load event arrives.
	/// </summary>
	void AdMobBannerAdLoaded(object sender, EventArgs args) {
		Debug.Log("AdMob Banner Loaded!");
		
		if(adMobBannerView != null)
		{
			adMobBannerVisible = true;
		}
	}

	public bool IsMoreAppLoaded() {
		return moreEnabled;
	}

	/// <summary>
	/// Both ID getters return the Android fields on every platform; an empty value turns off that
	/// ad type in ShowBanner.
	/// </summary>
	private String GetAdMobInterstitialID() {
		return kAdMobInterstitialAndroidID;
	}
	
	private String GetAdMobBannerID() {
		return kAdMobBannerAndroidID;
	}
	
	private void RequestAdMobInterstitial() {
		// Create an interstitial.
		adMobInterstitial = new InterstitialAd(GetAdMobInterstitialID());

		// Register for ad events.
		adMobInterstitial.OnAdFailedToLoad += AdMobInterstitialAdFailedToLoad;
		adMobInterstitial.OnAdClosed += AdMobInterstitialDidFinishInterstitial;

		// Every request is tagged for child-directed treatment with the family extra;
		// RequestAdMobBanner builds the same request.
		AdRequest request = new AdRequest.Builder().TagForChildDirectedTreatment(true).AddExtra("is_designed_for_families", "true").Build();
		request.TestDevices.Add("YOUR_TEST_DEVICE_ID");

		// Load an interstitial ad.
		adMobInterstitial.LoadAd(request);
	}
	
	private void RequestAdMobBanner() {
		// The banner goes on top whenever hasTopBanner is set, even if hasBottomBanner is also
		// set.
		adMobBannerView = new BannerView(GetAdMobBannerID(), AdSize.SmartBanner, hasTopBanner ? AdPosition.Top : AdPosition.Bottom);
		
		// Register for ad events.
		adMobBannerView.OnAdFailedToLoad += AdMobBannerAdFailedToLoad;
		adMobBannerView.OnAdClosed += AdMobBannerDidFinish;
		adMobBannerView.OnAdLoaded += AdMobBannerAdLoaded;
		
		AdRequest request = new AdRequest.Builder().TagForChildDirectedTreatment(true).AddExtra("is_designed_for_families", "true").Build();
		request.TestDevices.Add("YOUR_TEST_DEVICE_ID");

		
		// Load a banner ad.
		adMobBannerView.LoadAd(request);
	}
	public bool IsDisplayingSmallBanner() {
		return adMobBannerVisible;
	}
}
