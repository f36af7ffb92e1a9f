/*
 * Declares banner operations: creating a view from an ad unit id, size and position, then loading
 * a request, showing, hiding and destroying it.
 */
#region


#endregion

namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsBannerClient
    {
        void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize,
            GoogleMobileAds.Api.AdPosition position);

        void LoadAd(GoogleMobileAds.Api.AdRequest request);
        void ShowBannerView();
        void HideBannerView();
        void DestroyBannerView();
    }
}
