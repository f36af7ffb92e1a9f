// Stand-in for the ad network's plug-in API: requests, sizes and the banner and interstitial views.
// Ads "load" at once through AdClient; nothing is fetched.
using System;
using System.Collections.Generic;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		readonly List<string> testDevices = new List<string> (), keywords = new List<string> ();
		readonly Dictionary<string, string> extras = new Dictionary<string, string> ();
		Gender gender;
		DateTime? birthday;
		bool? childDirected;

		public class Builder
		{
			readonly AdRequest request = new AdRequest ();

			public Builder AddTestDevice (string deviceId)
			{
				request.testDevices.Add (deviceId);
				return this;
			}

			public Builder AddKeyword (string keyword)
			{
				request.keywords.Add (keyword);
				return this;
			}

			public Builder SetGender (Gender gender)
			{
				request.gender = gender;
				return this;
			}

			public Builder SetBirthday (DateTime birthday)
			{
				request.birthday = birthday;
				return this;
			}

			public Builder TagForChildDirectedTreatment (bool tag)
			{
				request.childDirected = tag;
				return this;
			}

			public Builder AddExtra (string key, string value)
			{
				request.extras[key] = value;
				return this;
			}

			public AdRequest Build () => request;
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	// The events of both kinds of ad, raised by their client.
	public abstract class AdView : IAdListener
	{
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		void IAdListener.FireAdLoaded () => AdLoaded?.Invoke (this, EventArgs.Empty);

		void IAdListener.FireAdFailedToLoad (string message) => AdFailedToLoad?.Invoke (this, new AdFailedToLoadEventArgs { Message = message });

		void IAdListener.FireAdOpened () => AdOpened?.Invoke (this, EventArgs.Empty);

		void IAdListener.FireAdClosing () => AdClosing?.Invoke (this, EventArgs.Empty);

		void IAdListener.FireAdClosed () => AdClosed?.Invoke (this, EventArgs.Empty);

		void IAdListener.FireAdLeftApplication () => AdLeftApplication?.Invoke (this, EventArgs.Empty);
	}

	public class BannerView : AdView
	{
		readonly IGoogleMobileAdsBannerClient client;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position)
		{
			client = new AdClient (this);
			client.CreateBannerView (adUnitId, adSize, position);
		}

		/// <summary>
		/// The request's contents are never read, and the ad counts as loaded before this returns,
		/// raising AdLoaded at once. The plug-in proper fetches the ad over the network and may
		/// raise AdFailedToLoad, which this stub never does.
		/// </summary>
		public void LoadAd (AdRequest request) => client.LoadAd (request);

		public void Show () => client.ShowBannerView ();

		public void Hide () => client.HideBannerView ();

		public void Destroy () => client.DestroyBannerView ();
	}

	public class InterstitialAd : AdView
	{
		readonly IGoogleMobileAdsInterstitialClient client;

		public InterstitialAd (string adUnitId)
		{
			client = new AdClient (this);
			client.CreateInterstitialAd (adUnitId);
		}

		public void LoadAd (AdRequest request) => client.LoadAd (request);

		public bool IsLoaded () => client.IsLoaded ();

		public void Show () => client.ShowInterstitial ();

		public void Destroy () => client.DestroyInterstitial ();
	}
}
