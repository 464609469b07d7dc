/*
 * Shows a cached full-screen ad from the ad SDK at launch and after each return from the
 * background, and freezes game time until the ad is dismissed. Awake subscribes to the SDK's
 * static interstitial events and requests a cached ad. FixedUpdate then polls until an ad is ready
 * and shows it once per round. Pausing caches the next ad, and OnDestroy removes every
 * subscription.
 */
using UnityEngine;
using ChartboostSDK;

using UnityEngine.UI;

public class StartGameAdScript : MonoBehaviour
{

	/// <summary>
	/// Static flag that other scripts can read; it is true from the show call until a dismiss,
	/// close, click or load failure.
	/// </summary>
	public static bool CBStartAdIsShowingNow; 
	
	public static bool shownAtBeginning = false;
	
	public Text testText;
	
	void Awake()
	{
		
		CBStartAdIsShowingNow = false;
		
		// Listen to all impression-related events
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial += didDismissInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;

		Chartboost.cacheInterstitial(CBLocation.Default);

	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) // The game was paused...
		{
			// Caching the interstitial while the application is paused.
			Chartboost.cacheInterstitial(CBLocation.Default);

		}
		else // The game was unpaused...
		{

			// Re-arms FixedUpdate so that the ad cached during the pause is shown now.
			shownAtBeginning = false;

		}
	}

	void FixedUpdate ()
	{

		if(!shownAtBeginning)
		{

			if (Chartboost.hasInterstitial(CBLocation.Default) )
			{

				CBStartAdIsShowingNow = true;

				Chartboost.showInterstitial(CBLocation.Default);

				// A time scale of 0 also stops FixedUpdate, so polling halts until
				// didDismissInterstitial restores it to 1.
				Time.timeScale = 0;

				shownAtBeginning = true;
			}


		} 
	}
	
	//////////////////////////////
	/// Chartboost Related Session
	//////////////////////////////
	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) 
	{
		
		if(!shownAtBeginning)
		{

			CBStartAdIsShowingNow = false;
			// If no ad was shown yet this round, a failed load ends the round so FixedUpdate stops
			// polling until the next resume.
			shownAtBeginning = true;

		}

		Debug.Log(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
	}
	
	void didDismissInterstitial(CBLocation location) 
	{ 

		CBStartAdIsShowingNow = false;

		Time.timeScale = 1;

		Debug.Log ("didDismissInterstitial: " + location); 
	}
	
	void didCloseInterstitial(CBLocation location) 
	{ 
		
		CBStartAdIsShowingNow = false;

		Debug.Log ("didCloseInterstitial: " + location); 
	}
	
	void didClickInterstitial(CBLocation location) 
	{
		
		CBStartAdIsShowingNow = false;

		Debug.Log ("didClickInterstitial: " + location); 
	}
	
	void didCacheInterstitial(CBLocation location) 
	{ 

		Debug.Log ("didCacheInterstitial: " + location); 
	}
	
	bool shouldDisplayInterstitial(CBLocation location)
	{
		
		Debug.Log("shouldDisplayInterstitial: " + location);
		// Returning true lets every requested display go ahead.
		return true;
	}
	
	void didDisplayInterstitial(CBLocation location) 
	{
		
		Debug.Log ("didDisplayInterstitial: " + location); 
	}

	void OnDestroy ()
	{

		// The events are static, so without removal they would keep calling the handlers of this
		// destroyed component.
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial -= didDismissInterstitial;
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didClickInterstitial -= didClickInterstitial;
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;

	}
}
