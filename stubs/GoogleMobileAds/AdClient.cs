// Stand-in for the ad network's platform client: every load succeeds at once, a banner prints when
// it is shown or hidden, and a shown interstitial is dismissed by the player straight away.
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
	internal class AdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
	{
		readonly IAdListener listener;
		string adUnitId;
		bool loaded;

		public AdClient (IAdListener listener)
		{
			this.listener = listener;
		}

		public void CreateBannerView (string adUnitId, AdSize adSize, AdPosition position) => this.adUnitId = adUnitId;

		public void CreateInterstitialAd (string adUnitId) => this.adUnitId = adUnitId;

		public void LoadAd (AdRequest request)
		{
			loaded = true;
			listener.FireAdLoaded ();
		}

		public void ShowBannerView () => Host.Say ("[ad] banner shown");

		public void HideBannerView () => Host.Say ("[ad] banner hidden");

		public void DestroyBannerView () => loaded = false;

		public bool IsLoaded () => loaded;

		public void ShowInterstitial ()
		{
			loaded = false;
			Host.Say ("[ad] interstitial " + adUnitId + " shown");
			listener.FireAdOpened ();
			listener.FireAdClosing ();
			listener.FireAdClosed ();
		}

		public void DestroyInterstitial () => loaded = false;
	}
}
