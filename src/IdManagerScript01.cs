/*
 * Keeps the current player's ID, name and stored score in static fields, and copies the name and
 * score into two UI texts every physics step.
 */
using UnityEngine;
using UnityEngine.UI;


public class IdManagerScript01 : MonoBehaviour
{
	
	public Text scoreHolderTextObject;
	public Text nameHolderTextObject;
	
	public static string currentID = "Guest";
	public static string currentUsername = "Guest (Offline)";
	
	public static string stSHTO;
	public static string stNHTO;
	
	// Use this for initialization
	void Start ()
	{

		stNHTO = currentUsername;
		stSHTO = "0";

	}
	
	void FixedUpdate ()
	{
		
		
		scoreHolderTextObject.text = stSHTO;
		nameHolderTextObject.text = stNHTO;
	}
	
	public static void ManageCurrentId()
	{

		if(Social.localUser.authenticated)
		{
			currentID = Social.localUser.id;
			
			currentUsername = Social.localUser.userName;
		}
		
		// The player ID is the PlayerPrefs key for an int score, so an ID seen for the first time,
		// such as Guest when no one is signed in, is stored as 0.
		if(!PlayerPrefs.HasKey(currentID))
		{
			
			PlayerPrefs.SetInt(currentID, 0);
			stSHTO = 0.ToString();
		}
		else
		{
			
			stSHTO = PlayerPrefs.GetInt(currentID).ToString();
		}
		
		stNHTO = currentUsername;
	}
}
