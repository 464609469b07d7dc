/*
 * Loads scene index 1 once 1.4 seconds of scaled game time have passed since Start.
 */
using UnityEngine;

public class SplashOverScript : MonoBehaviour
{

	private float starttime;

	void Start ()
	{

		starttime = Time.time;

	}

	void Update ()
	{
		if (Time.time - starttime >= 1.4f)
		{
			
			Application.LoadLevel(1);

		}
	}

}
