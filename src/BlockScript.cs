/*
 * Follows one dropped block from release to rest and scores it. The controller sets state 1 on
 * release, and a first contact sets state 2. FixedUpdate then waits until the block has held still
 * for 15 steps, makes it static, scores its offset from the previous settled block and sets state
 * 3. The static fields lastZr and prevBlock pass the last settled block's angle and transform on
 * to the next block. waitingStability is cleared on rest or loss so the controller can reload.
 */
using UnityEngine;

public class BlockScript : MonoBehaviour {

	public GameObject firstBlock;
	public int blockID;
	/// <summary>
	/// 0 while hanging on the rope, 1 once released, 2 after first contact while settling, 3 once
	/// settled.
	/// </summary>
	public int state;
	public GameControllerScript gameControllerScr;
	private int countToSetFallingFalse;

	public BoxCollider2D platformCol;

	public static Transform prevBlock;
	public Transform thisTransform;

	public HingeJoint2D thisHingeJoint2D;
	public Rigidbody2D thisRigidbody2D;

	public int scoreFromThisBlock = 100;

	/// <summary>
	/// Angle of the last settled block, shared by all blocks; a new block must stay within
	/// maxZAngle degrees of it to count as still.
	/// </summary>
	static float lastZr;
	float changeZr;
	static float maxZAngle = 2.5f; 

	// Use this for initialization
	void Start () {
		thisRigidbody2D = GetComponent<Rigidbody2D>();
		thisHingeJoint2D = GetComponent<HingeJoint2D>();
		thisTransform = transform;
	}
	
	void FixedUpdate () {
		if (state == 2) {
			if(blockID==0)
			{
				lastZr = 0;
				Debug.Log(lastZr);
			}
			// Euler angles come back in [0, 360); mapping values above 180 to negative gives a
			// signed tilt, so 350 becomes -10.
			float currentZr = transform.localEulerAngles.z;
			if(currentZr>180)
			{
				currentZr = currentZr - 360;
			}

			changeZr = currentZr - lastZr;
	
			// Needs a speed under about 1.41 (squared, 2) and a tilt within 2.5 degrees of the
			// previous block; one failing step restarts the count at 0.
			if (rigidbody2D.velocity.sqrMagnitude< 2 && changeZr < maxZAngle && changeZr > -maxZAngle) {
					

					countToSetFallingFalse = countToSetFallingFalse + 1;
					if (countToSetFallingFalse >= 15) {

						lastZr = currentZr;
						RemoveRigid();
						UpdateUnstabilityAndScoreForThisBlock();
						GameControllerScript.waitingStability = false;
						state = 3;

						AchievementsCalculationUponBlockStability();

						if(blockID==0)
						{platformCol.isTrigger = true;}

						CameraMoverScript.checkIfCameraNeedsToMove = true;
					}

			}

			else {
				countToSetFallingFalse = 0;
			}

		}
	
	}


	void AchievementsCalculationUponBlockStability()
	{
		GameControllerScript.numberOfBuiltBlocks++;
		if (GameControllerScript.numberOfBuiltBlocks == SocialManagerScript.numberOfBlocksToReachAchievement01)
		{
			SocialManagerScript.UnlockAchievement(1);
		}

		if (GameControllerScript.numberOfBuiltBlocks == SocialManagerScript.checkForAccuracyAtBlockNumber_Achievement05
                    && UnstabilityControlScript.badlyBuilt <= SocialManagerScript.maxValueOfBadlyBuiltAchievement05)
		{SocialManagerScript.UnlockAchievement(5);}
	}
    void RemoveRigid()
    {
        // The base keeps a kinematic body, while other blocks lose theirs and, having been
        // parented under fBlock on landing, follow its transform.
        Destroy(thisHingeJoint2D);
        if (blockID!=0)
        {
            Destroy(thisRigidbody2D);
        }
        else
        {
            thisRigidbody2D.isKinematic = true;
        }
    }


    void UpdateUnstabilityAndScoreForThisBlock()
    {

        float diff= 0;

        if (blockID!=0)
        {
        if (prevBlock.transform.position.x - thisTransform.position.x > 0)
        { diff = prevBlock.transform.position.x - thisTransform.position.x; }
        else
        { diff = thisTransform.position.x - prevBlock.transform.position.x; }

        UnstabilityControlScript.badlyBuilt = UnstabilityControlScript.badlyBuilt + diff;

        // Score falls with the square of the horizontal offset: from the default 100, an offset of
        // 0.2 costs (int)(0.04*100/0.16) = 25, leaving 75, and any offset from 0.4 up drops it to
        // 0.
        scoreFromThisBlock = scoreFromThisBlock - (int)(diff * diff *100/ 0.16f);
        if (scoreFromThisBlock < 0)
        { scoreFromThisBlock = 0; }

        ScoreKeeperScript.score = ScoreKeeperScript.score + scoreFromThisBlock;
         // Signed, unlike badlyBuilt, so offsets to opposite sides cancel out.
         UnstabilityControlScript.singleSidedness = UnstabilityControlScript.singleSidedness + thisTransform.position.x - prevBlock.transform.position.x;

        prevBlock = thisTransform;
        }

        else
        {scoreFromThisBlock = 250;
        ScoreKeeperScript.score = ScoreKeeperScript.score + scoreFromThisBlock; prevBlock = thisTransform;}        
    }

    void OnCollisionEnter2D(Collision2D col)
    {

        if (col.collider.gameObject.tag == "PLATFORM" )
        {
                if ( blockID != 0)
                {
                    print("GameOver");
                }
            else
                {
                    if ( state == 1)
                    {
                        state = 2;
                        AudioSource.PlayClipAtPoint(AudioManagerScript.BCS, gameControllerScr.transform.position);
                    }
                }
        }
		
        if (col.collider.gameObject.tag == "BLOCK" && state == 1 )
        {
                    
                        state = 2;
            AudioSource.PlayClipAtPoint(AudioManagerScript.BCS, gameControllerScr.transform.position);
            thisTransform.parent = GameControllerScript.fBlock.transform;

                }

    }


    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "DEATHZONE" )
        {
			if(state==1 || state==2)
			{
                GameControllerScript.waitingStability = false;
                AudioSource.PlayClipAtPoint(AudioManagerScript.BDS, gameControllerScr.transform.position);
				if(blockID==0)
				{GameControllerScript.lives = 0;}
				else
				{GameControllerScript.lives--;}
				if (GameControllerScript.undying)
				{GameControllerScript.lives = 3;}
			}
        }

    }


    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "DESTROYER" && blockID != 0)
        {
            Destroy(gameObject);
		}

	}



}
