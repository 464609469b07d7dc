/*
 * Posts the current score to a Facebook feed dialog through the FB SDK, which Awake initialises.
 * ShareNow builds the message and logs in first when needed. A successful login leads to the post,
 * and a failed one goes straight to GameControllerScript.ReturnFromShare, which is also the post's
 * callback. OnHideUnity stops game time while the SDK hides the game and restarts it afterwards.
 */
using UnityEngine;

public class FacebookShareScript : MonoBehaviour {

    public static string ShareUrl = "http://www.facebook.com/dialog/feed";

    static public string link = "http://game.example/highscore";
    static public string pictureLink = string.Empty;
    static public string linkname = "HighScore!!";
    static public string caption = "I beat my personal best score!";
    public static string description;
    static public string description1 = "I just scored ";
	static public string description2 = " on this game! Do you think you can beat me?";
	void Awake()
	{
		FB.Init(SetInit, OnHideUnity, null);
	}

	void SetInit()
	{ 
	}

	void OnHideUnity(bool isGameShown)
	{
		if(!isGameShown)
		{Time.timeScale = 0; }
		else
		{Time.timeScale = 1;}
	}

	static private void CreateFeed()
    {
        FB.Feed(string.Empty, link, linkname, caption, description, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, GameControllerScript.ReturnFromShare);
        

    }


    public static void ShareNow()
    {

        // Must run before CreateFeed, which reads description.
        description = description1 + ScoreKeeperScript.score.ToString() + description2;
        
        if(!FB.IsLoggedIn)
        {
                    FB.Login("email", AuthCallBack);
            
            
        }
        else
        {
            CreateFeed();
        }

    }
     

    private static void AuthCallBack(FBResult result)
    {


        if (FB.IsLoggedIn)
        {
            CreateFeed();
        }
        else
        {
            GameControllerScript.ReturnFromShare(result);
        }
    }
}
