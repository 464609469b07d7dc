/*
 * Activates Google Play Games on start and authenticates the local user, then has
 * IdManagerScript01 refresh the player's ID and score whatever the outcome. Static helpers report
 * leaderboard scores, full achievement unlocks and incremental steps, and each returns at once
 * when no user is signed in. Whether the leaderboard button can be clicked follows the sign-in
 * state every physics step. Two methods swap a message panel and the main menu by setting
 * DropDownScript movement flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SocialManagerScript : MonoBehaviour
{

	public GameObject leaderBoardButton;
	
	/// <summary>
	/// Start sets this to true, so UnlockAchievement and IncrementalAchievement_01_Update return
	/// early until other code clears it.
	/// </summary>
	public static bool achievementsTurnedOff = true;

	public GameObject msgDropDownMenu;
	
	public GameObject mainMenu;
	
	public Text msgDropDownMenuCaption;
	
	// for playgames version
	////////////////////////
	public static string GP_LEADERBOARD_01_ID = "YOUR_LEADERBOARD_01_ID";

	public static string GP_ACHIEVEMENT_01_ID = "YOUR_ACHIEVEMENT_01_ID";
	public static string GP_ACHIEVEMENT_02_ID = "YOUR_ACHIEVEMENT_02_ID";
	public static string GP_ACHIEVEMENT_03_ID = "YOUR_ACHIEVEMENT_03_ID";
	public static string GP_ACHIEVEMENT_04_ID = "YOUR_ACHIEVEMENT_04_ID";
	public static string GP_ACHIEVEMENT_05_ID = "YOUR_ACHIEVEMENT_05_ID";
	
	public static string GP_INCREMENTAL_ACHIEVEMENT_01_ID = "YOUR_INCREMENTAL_ACHIEVEMENT_01_ID";
	/// <summary>
	/// Number of steps added to the incremental achievement on each call.
	/// </summary>
	public static int GP_INCREMENTAL_ACHIEVEMENT_INCREASE_BY = 1;
	////////////////////////

	// for gamecenter version
	public static string GC_LEADERBOARD_01_ID = "com.syretro.frozentower.leaderboard";
	public static UnityEngine.SocialPlatforms.TimeScope GC_LEADERBOARD_01_TIMESCOPE = UnityEngine.SocialPlatforms.TimeScope.AllTime;
	
	public static string GC_ACHIEVEMENT_01_ID = String.Empty;
	public static string GC_ACHIEVEMENT_02_ID = String.Empty;
	public static string GC_ACHIEVEMENT_03_ID = String.Empty;
	public static string GC_ACHIEVEMENT_04_ID = String.Empty;
	public static string GC_ACHIEVEMENT_05_ID = String.Empty;
	
	public static string GC_INCREMENTAL_ACHIEVEMENT_01_ID = String.Empty;
	public static float GC_INCREMENTAL_ACHIEVEMENT_INCREASE_BY = 20.0f;

	////////////////////////
	
	public static int numberOfBlocksToReachAchievement01 = 10;
	public static int scoreNeededToReachAchievement02 = 1000;
	public static float valueOfBadlyBuiltforAchievement03 = 2;
	public static float valueOfSingleSidednessforAchievement04 = 5;
	public static int checkForAccuracyAtBlockNumber_Achievement05 = 10;
	
	public static float maxValueOfBadlyBuiltAchievement05 = 1;
		
	// Use this for initialization
	void Start ()
	{
		
		

		achievementsTurnedOff = true;
		GooglePlayGames.PlayGamesPlatform.Activate();
		// The callback runs on success and on failure alike, so a guest still gets an ID and a
		// stored score.
		Social.localUser.Authenticate((bool success) => { IdManagerScript01.ManageCurrentId(); });
		
		
		
	}
	
	void FixedUpdate()
	{
		
		// This is polled every physics step, so the button enables itself as soon as sign-in
		// completes.
		leaderBoardButton.GetComponent<Button>().interactable = Social.localUser.authenticated;
	}
	
	
	/////////////////////////
	/// Sends data to GooglePlayGames
	/////////////////////////
	
	public void ShowLeaderboard()
	{
		
		AudioManagerScript.PlayButtonClickSound(transform.position);
		
		// Opens the board for this one ID, while ShowAchievement uses the generic Social UI
		// instead.
		GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(GP_LEADERBOARD_01_ID);

	}
	
	public void ShowAchievement()
	{
		
		AudioManagerScript.PlayButtonClickSound(transform.position);
		
		Social.ShowAchievementsUI();
		
	}
	
	public static void PostScoreToLeaderboard01(int score)
	{

		if(!Social.localUser.authenticated)
		{
			return;
		}
		
		// The int score widens to the long that ReportScore takes, and the result of the report is
		// ignored.
		Social.ReportScore(score, GP_LEADERBOARD_01_ID, (bool success) => 
		                   {
			
			
		});
		
	}
	
	public static void UnlockAchievement(int achievementNumber)
	{
		
		if(!Social.localUser.authenticated || achievementsTurnedOff)
		{
			return;
		}
		
		string procAchievementID = String.Empty;
		
		// Maps the numbers 1 to 5 to the Play Games achievement IDs; for example, 3 reports
		// GP_ACHIEVEMENT_03_ID.
		switch (achievementNumber) 
		{
		case 1:
			
			procAchievementID = GP_ACHIEVEMENT_01_ID;
			
			break;
			
		case 2:
			
			procAchievementID = GP_ACHIEVEMENT_02_ID;
			
			break;
			
		case 3:
			
			procAchievementID = GP_ACHIEVEMENT_03_ID;
			
			break;
			
		case 4:
			
			procAchievementID = GP_ACHIEVEMENT_04_ID;
			
			break;
			
		case 5:
			
			procAchievementID = GP_ACHIEVEMENT_05_ID;
			
			break;
			
		default:
			
			break;
		}
		
		// A progress of 100 marks the achievement as fully complete rather than partly advanced.
		Social.ReportProgress(procAchievementID, 100, (bool success) => 
		                      {
			
			
		});
		
	}
	
	public static void IncrementalAchievement_01_Update()
	{
		
		if(!Social.localUser.authenticated || achievementsTurnedOff)
		{
			return;
		}
		
		// Adds GP_INCREMENTAL_ACHIEVEMENT_INCREASE_BY steps through the Play Games instance, and
		// the result is ignored.
		GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(GP_INCREMENTAL_ACHIEVEMENT_01_ID, GP_INCREMENTAL_ACHIEVEMENT_INCREASE_BY, (bool success) => 
		                                                                {
			
			
		});
		
	}
	
	public void ShowMsg(string message)
	{
		
		// The main menu slides up while the message panel slides down with the new caption, and
		// msgOkClick reverses both moves.
		mainMenu.GetComponent<DropDownScript>().goingUp = true;
		
		msgDropDownMenuCaption.text = message;
		msgDropDownMenu.GetComponent<DropDownScript>().goingDown = true;
		
	}
	
	public void msgOkClick()
	{
		
		msgDropDownMenu.GetComponent<DropDownScript>().goingUp = true;
		
		mainMenu.GetComponent<DropDownScript>().goingDown = true;
		
	}
}
