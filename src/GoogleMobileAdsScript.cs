using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Shows a bottom banner and an interstitial. The interstitial is shown on every resume and on
/// every third call to ShowInterStitialAdNow.
/// </summary>
public class GoogleMobileAdsScript : MonoBehaviour
{
	private BannerView bannerView;

	private InterstitialAd interstitial;
	/// <summary>
	/// Static copy of the banner, so the static DoBeforeLevelQuit can destroy it without an
	/// instance.
	/// </summary>
	private static BannerView staticBannerView;

	/// <summary>
	/// True while the shown interstitial came from a resume. The close handlers use it to choose
	/// whether to signal the game controller.
	/// </summary>
	private bool thisAdComesFromPauseResume;

	/// <summary>
	/// Counts calls to ShowInterStitialAdNow. It is rolled back when a due ad could not be shown.
	/// </summary>
	public static int gameCount = 0;
	public static bool adWillBeShownThisRound = false;
	public static bool adWasLoaded = false;

	/////////////////////////
	///// admob section /////
	/////////////////////////

	public static string iosBannerID = "YOUR_BANNER_AD_UNIT_ID";
	public static string iosInterstitialID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

	public static string androidBannerID = "YOUR_BANNER_AD_UNIT_ID";
	public static string androidInterstitialID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	
	// Use this for initialization
	void Start ()
	{

		SimplyRequestAndShowBanner();
		SimplyRequestInterstitial();

	}

	public static void DoBeforeLevelQuit()
	{
		if(staticBannerView != null)
		{
			staticBannerView.Destroy ();
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Acts only on resume (pauseStatus false). Going to the background does nothing here.
		if(!pauseStatus)
		{
			if(interstitial.IsLoaded ())
			{
				interstitial.Show ();
				thisAdComesFromPauseResume = true;
			} 
		}
	}

	private void SimplyRequestAndShowBanner()
	{

#if UNITY_IPHONE
		string adUnitId = iosBannerID;
#else
		string adUnitId = androidBannerID;
#endif

		// admob size for banner
		AdSize adSize;

		// Example: 1080x1920 gives 0.5625, so Banner is used; 1536x2048 gives 0.75, so SmartBanner
		// is used.
		float ratio = (float)Screen.width / Screen.height;
		
		if(ratio < 0.63f)
		{
			
			adSize = AdSize.Banner;
			
		}
		else
		{
			
			adSize = AdSize.SmartBanner;
			
		}
		
		// Create a banner at the bottom of the screen.
		bannerView = new BannerView(adUnitId, adSize, AdPosition.Bottom);
		staticBannerView = bannerView;

		// Register for ad events.
		bannerView.AdLoaded += HandleAdLoaded;
		bannerView.AdFailedToLoad += this.HandleAdFailedToLoad;
		bannerView.AdOpened += this.HandleAdOpened;
		bannerView.AdClosing += this.HandleAdClosing;
		bannerView.AdClosed += this.HandleAdClosed;
		bannerView.AdLeftApplication += this.HandleAdLeftApplication;
		
		// Load a banner ad.
		AdRequest request_banner = new AdRequest.Builder().Build();
		bannerView.LoadAd(request_banner);
		
	}

	private void SimplyRequestInterstitial()
	{

#if UNITY_IPHONE
		string adUnitId = iosInterstitialID;
#else
		string adUnitId = androidInterstitialID;
#endif
		
		// The one shown before is released first.
		if(interstitial != null)
		{
			interstitial.Destroy ();
		}

		// initialize interstitial
		interstitial = new InterstitialAd(adUnitId);
		
		// Register for ad events.
		interstitial.AdLoaded += HandleInterstitialLoaded;
		interstitial.AdFailedToLoad += this.HandleInterstitialFailedToLoad;
		interstitial.AdOpened += this.HandleInterstitialOpened;
		interstitial.AdClosing += this.HandleInterstitialClosing;
		interstitial.AdClosed += this.HandleInterstitialClosed;
		interstitial.AdLeftApplication += this.HandleInterstitialLeftApplication;
		
		// Load a interstitial ad.
		AdRequest request_interstitial = new AdRequest.Builder().Build();
		interstitial.LoadAd(request_interstitial);
		
	}

	public void ShowInterStitialAdNow()
	{

		gameCount++;

		// After the increment, ads fall due on calls 1, 4, 7 and so on.
		if(gameCount % 3 == 1)
		{

			adWillBeShownThisRound = true;

		}
		else
		{

			adWillBeShownThisRound = false;

		}
		
		/** Show interstitial */
		if(adWillBeShownThisRound && interstitial.IsLoaded())
		{

			interstitial.Show();
			
		}
		else
		{

			if(adWillBeShownThisRound)
			{

				// Undoes the count so the next call lands on a due value again. Example: 4 drops
				// to 3, and the next call makes it 4 again.
				gameCount--;

			} 

			// Whenever no ad is shown, the controller is released at once, since no close event
			// will follow.
			GameControllerScript.admobInterstitialClear = true;

		}

	}

	void OnDestroy ()
	{
		// destroy banner
		bannerView.Destroy ();
		
		// destroy interstitial
		interstitial.Destroy ();
		
		print ("Destroyed");
	}

	//////////////////////////////////
	// admob event handler for BANNER
	//////////////////////////////////
	
	public void HandleAdLoaded (object sender, EventArgs args)
	{
		
		
		print ("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		print ("HandleFailedToReceiveAd event received with message: " + args.Message);
		
	}

	public void HandleAdOpened (object sender, EventArgs args)
	{
		print ("HandleAdOpened event received");

	}
	
	void HandleAdClosing (object sender, EventArgs args)
	{
		print ("HandleAdClosing event received");
	}
	
	public void HandleAdClosed (object sender, EventArgs args)
	{
		print ("HandleAdClosed event received");

	}
	
	public void HandleAdLeftApplication (object sender, EventArgs args)
	{
		print ("HandleAdLeftApplication event received");

	}
	
	
	////////////////////////////////////
	// admob event handler for INTERSTITIAL
	////////////////////////////////////

	public void HandleInterstitialLoaded (object sender, EventArgs args)
	{


		print ("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		print ("HandleInterstitialFailedToLoad event received with message: " + args.Message);
		
		
	}
	

	public void HandleInterstitialOpened (object sender, EventArgs args)
	{


		print ("HandleInterstitialOpened event received");




	}
	
	void HandleInterstitialClosing (object sender, EventArgs args)
	{

		print ("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed (object sender, EventArgs args)
	{

		// Every closed ad requests a fresh interstitial; an ad shown for a round also releases the
		// game controller.
		SimplyRequestInterstitial();

		if(thisAdComesFromPauseResume)
		{

			thisAdComesFromPauseResume = false;

		}
		else
		{

			GameControllerScript.admobInterstitialClear = true;

		}
		print ("HandleInterstitialClosed event received");

	}
	
	public void HandleInterstitialLeftApplication (object sender, EventArgs args)
	{


		// Same split as in HandleInterstitialClosed; for a round ad the fresh request waits for its
		// close.
		if(thisAdComesFromPauseResume)
		{
			
			SimplyRequestInterstitial();
			
			thisAdComesFromPauseResume = false;
			
		}
		else
		{
			
			GameControllerScript.admobInterstitialClear = true;
			
		}
		print ("HandleInterstitialLeftApplication event received");
	}
}
