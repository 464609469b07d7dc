namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;
	
	/// <summary>
	/// Backend a banner delegates to. Being internal, it is visible only inside this assembly.
	/// </summary>
	internal interface IGoogleMobileAdsBannerClient
	{
		/// Creates a banner view with the specified ad size, position and ad unit ID.
		void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);
		
		/// Requests an ad.
		void LoadAd(AdRequest request);

		/// Shows the banner view on the screen.
		void ShowBannerView();

		/// Hides the banner view from the screen.
		void HideBannerView();

		/// Destroys the banner view.
		void DestroyBannerView();
	}
}
