namespace GoogleMobileAds.Api
{
	/// AdPosition provides several convenience options for placing a BannerView
	/// on the screen.
	public enum AdPosition
	{
		/// Place the BannerView at the top of the screen.
		Top = 0,
		
		/// Place the BannerView at the bottom of the screen.
		Bottom = 1
	}
}
