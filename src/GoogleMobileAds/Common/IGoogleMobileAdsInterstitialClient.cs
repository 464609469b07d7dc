namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;
	
	/// <summary>
	/// Backend for interstitials. IsLoaded is the check callers make before ShowInterstitial.
	/// </summary>
	internal interface IGoogleMobileAdsInterstitialClient
	{
		/// Creates an interstitial ad with the specified ad unit ID.
		void CreateInterstitialAd(string adUnitId);

		/// Requests an ad.
		void LoadAd(AdRequest request);

		/// Checks whether the ad has been loaded.
		bool IsLoaded();

		/// Shows an interstitial ad.
		void ShowInterstitial();

		/// Destroys an interstitial ad.
		void DestroyInterstitial();
	}
}
