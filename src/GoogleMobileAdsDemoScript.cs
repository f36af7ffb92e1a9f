using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

/// <summary>
/// Keeps one ad controller alive across scene loads; Instance is null until the first copy's Awake
/// has run.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    private static GoogleMobileAdsDemoScript instance = null;
    public static GoogleMobileAdsDemoScript Instance
    {
        get
        {
            return instance;
        }
    }

    // The banner to the bottom of the screen.
	private BannerView bannerView;

	// The interstitial ad.
	private InterstitialAd interstitial;
	private InterstitialAd interstitialVideo;

    /// <summary>
    /// Runs after Awake, so a destroyed duplicate never requests ads.
    /// </summary>
    void  Start()
    {
		RequestBanner ();
		RequestInterstitial ();
		RequestInterstitialVideo ();
    }

	void Awake () {
		// A second copy arriving with a later scene destroys itself, so only the first copy ever
		// requests ads.
		if(instance != null && instance != this) {
			Destroy(this.gameObject);
			return;
		} else {
			instance = this;
		}
		
		// Only the surviving copy reaches this line and outlives scene changes.
		DontDestroyOnLoad(this.gameObject);
	}

    public void RateUsLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.glulengames.schoolbusdriving");
    }
    public void MoreGamesLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=dordelia+games");
    }

	/// <summary>
	/// Throws if called before Start has created bannerView.
	/// </summary>
	public void showB(){
		this.bannerView.Show ();
	}
    public void HideBannerAds()
    {
        this.bannerView.Hide();
    }

	/// <summary>
	/// Shows nothing and only logs when the interstitial has not finished loading.
	/// </summary>
	public void showI(){
		this.ShowInterstitial();
	}
	public void showIV(){
		this.ShowInterstitialVideo();
	}

	/// <summary>
	/// Only waits two seconds and shows nothing; no shown code starts it.
	/// </summary>
	private IEnumerator DisplatIntersial()
	{
		yield return new WaitForSeconds(2);
	}
	private IEnumerator DisplatIntersialVideo()
	{
		yield return new WaitForSeconds(2);
	}

	/// <summary>
	/// Both interstitials share the same handlers, so closing either one reloads both.
	/// </summary>
	private void RequestInterstitialVideo(){
		string adUnitId;

		adUnitId = "YOUR_INTERSTITIAL_VIDEO_AD_UNIT_ID";

		this.interstitialVideo = new InterstitialAd(adUnitId);

		// Called when an ad request has successfully loaded.
		this.interstitialVideo.AdLoaded += HandleInterstitialLoaded;
		// Called when an ad request failed to load.
		this.interstitialVideo.AdFailedToLoad += HandleInterstitialFailedToLoad;
		// Called when an ad is shown.
		this.interstitialVideo.AdOpened += HandleInterstitialOpened;
		// Called when the ad is closed.
		this.interstitialVideo.AdClosing += HandleInterstitialClosing;
		this.interstitialVideo.AdClosed += HandleInterstitialClosed ;
		// Called when the ad click caused the user to leave the application.
		this.interstitialVideo.AdLeftApplication += HandleInterstitialLeftApplication;
		this.interstitialVideo.LoadAd(this.createAdRequest());
	}

	private void RequestBanner() {
		string adUnitId;
		adUnitId = "YOUR_BANNER_AD_UNIT_ID";

		bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

		// Called when an ad request has successfully loaded.
		bannerView.AdLoaded += HandleAdLoaded;
		// Called when an ad request failed to load.
		bannerView.AdFailedToLoad += HandleAdFailedToLoad;
		// Called when an ad is clicked.
		bannerView.AdOpened += HandleAdOpened;
		// Called when the user returned from the app after an ad click.
		bannerView.AdClosed += HandleAdClosed;
		// Called when the ad is closed.
		bannerView.AdClosing += HandleAdClosing;
		// Called when the ad click caused the user to leave the application.
		bannerView.AdLeftApplication += HandleAdLeftApplication;

		// Load a banner ad.
		bannerView.LoadAd(createAdRequest());
	} 

	private void RequestInterstitial()
	{
		string adUnitId;
		adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		// Create an interstitial.
		this.interstitial = new InterstitialAd(adUnitId);

		// Called when an ad request has successfully loaded.
		this.interstitial.AdLoaded += HandleInterstitialLoaded;
		// Called when an ad request failed to load.
		this.interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		// Called when an ad is shown.
		this.interstitial.AdOpened += HandleInterstitialOpened;

		// Called when the ad is closed.
		this.interstitial.AdClosing += HandleInterstitialClosing;
		this.interstitial.AdClosed += HandleInterstitialClosed ;
		// Called when the ad click caused the user to leave the application.
		this.interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
		this.interstitial.LoadAd(this.createAdRequest());
	}

	// Returns an ad request with custom ad targeting.
	private AdRequest createAdRequest()
	{
		// Every request is marked for the simulator and one test device, with fixed keyword,
		// gender, birthday and background-colour extra.
		return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
            .AddKeyword("game")
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(1985, 1, 1))
            .TagForChildDirectedTreatment(false)
            .AddExtra("color_bg", "9B30FF")
            .Build();
	}

	private void ShowInterstitial()
	{
		if (this.interstitial.IsLoaded()) {
            this.interstitial.Show();
		} else {
			print ("Interstitial is not ready yet.");
		}
	}
	private void ShowInterstitialVideo()
	{
		if (this.interstitialVideo.IsLoaded()) { 
            this.interstitialVideo.Show(); 
		} else {
			print ("Interstitial is not ready yet.");
		}
	}

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print("HandleAdLoaded event received.");
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		print("HandleAdOpened event received");
	}

	void HandleAdClosing(object sender, EventArgs args)
	{
		print("HandleAdClosing event received");
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		print("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print("HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}
    /// <summary>
    /// Closing, Closed and LeftApplication each destroy and re-request both interstitials, so one
    /// close may reload them more than once.
    /// </summary>
    void HandleInterstitialClosing(object sender, EventArgs args)
	{
        print("HandleInterstitialClosing event received");
		// The handlers stay subscribed to the old ads; the new ads get their own in the Request
		// calls.
		this.interstitial.Destroy ();
		this.interstitialVideo.Destroy ();
		this.RequestInterstitial ();
		this.RequestInterstitialVideo ();
	}

    public void HandleInterstitialClosed(object sender, EventArgs args)
     {
        print("HandleInterstitialClosed event received");
		this.interstitial.Destroy ();
		this.interstitialVideo.Destroy ();

		this.RequestInterstitial ();
		this.RequestInterstitialVideo ();
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
		this.interstitial.Destroy ();
		this.interstitialVideo.Destroy ();
		this.RequestInterstitial ();
		this.RequestInterstitialVideo ();
	}
}
