/*
 * While the flag is set and a settled block (state 3) is inside this trigger, the parent rig and
 * the sky move up each physics step. Any block in the trigger that has not yet settled clears the
 * flag, which stops the climb until the next block settles.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraMoverScript : MonoBehaviour {

    public List<GameObject> blocksIn = new List<GameObject>();
    public float cameraMoveUpSpeed = 1;
    public GameObject BGSky;
    public float BGSkyMoveUpSpeed = 0.5f;
	public static bool checkIfCameraNeedsToMove = false;
	
    void Start () {
	
	}
	
	void Update () {
	
	}
    void OnTriggerStay2D(Collider2D col)
    {
         if ( (GameControllerScript.gamePaused == false) && checkIfCameraNeedsToMove)
         {
		  if(col.gameObject.GetComponent<BlockScript>().state==3)
			{
	             transform.parent.Translate(0, cameraMoveUpSpeed * Time.fixedDeltaTime, 0);
				BGSky.transform.Translate(0,BGSkyMoveUpSpeed * Time.fixedDeltaTime,0);
			}
			else
			{checkIfCameraNeedsToMove = false;}
         }
     }


}
