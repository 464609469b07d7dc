/*
 * Runs a round of the tower game. A click releases the hanging block, and the rope rig rises by
 * ropeUpLimit and spawns the next block with a random sideways push. The rig then waits until the
 * released block settles or is lost (waitingStability false) before lowering and allowing the next
 * click. FixedUpdate also shows lives, ends the game once lives drop below 1 and slides the pause
 * menu. BlockScript, the ad script and the share flow read and write the static fields, which
 * Start resets.
 */
using UnityEngine;
using System.Diagnostics;

public class GameControllerScript : MonoBehaviour {

    
    public GameObject currentBlock;
    public GameObject ropeDropper;
    public GameObject rope;
    public GameObject blockPrefab;
    public GameObject MainCam;
    public GameObject pauseMenu;
		public GameObject highScoreMenu;

    /// <summary>
    /// The base block; blocks that land on other blocks are parented under it.
    /// </summary>
    public static GameObject fBlock;

	public static int numberOfBuiltBlocks = 0;
    public static int lives = 3;
	public static bool admobInterstitialClear = false;
	public GoogleMobileAdsScript admobManagerScript;
    public static bool gamePaused = false;
	public static bool gameOver = false;
	public static bool highScore = false;
    /// <summary>
    /// Counts up from the base block's 0, so every spawned block gets a non-zero ID.
    /// </summary>
    int currentBlockID = 0;
    public float ropeUpSpeed = 1;
    public float ropeUpLimit = 3.5f;
    float ropeStartPositionY;
    float ropeDraggerLocY;
    float blockLocY;
    
    public float ropeSwingForce= 2;
    float ropeUpLimit_Screen;
    float ropeDownLimit_Screen;

    public float pauseMenuDownSpeed = 4;
    float pauseMenuY;
    public float pauseMenuDownPosition = 3.56f;
    bool pauseMenuDown = false;
    bool pauseMenuUp = false;
    /// <summary>
    /// Set on release and cleared by BlockScript when the block settles or reaches the death zone;
    /// the rig only comes down after it clears.
    /// </summary>
    public static bool waitingStability;
    public bool timeToCheckStability;
    public bool waitingStabilityInspector;
    /// <summary>
    /// True from a release until the rig is back down, so one click drops only one block.
    /// </summary>
    bool reloading;
    bool ropeMoveUp;
    bool ropeMoveDown;

    public static bool undying = false;

    public GameObject life1;
    public GameObject life2;
    public GameObject life3;
    public GameObject pauseButton;

    //These are created to store previous velocity and angularvelocity at time of pausing
    Vector2 ropeV = new Vector2();
    Vector2 blokV = new Vector2();
    float ropeA;
    float blokA;

    /// <summary>
    /// Read once when the component is created, so a later resolution change is not seen.
    /// </summary>
    float sW = Screen.width;
    float sH = Screen.height;

	public Sprite pauseSprite;
	public Sprite playSprite;
	public UnityEngine.UI.Image pausePlayToggleSpritePlaceHolder;
	
	public static DropDownScript highScrDrpDwn;
	public static GoogleMobileAdsScript admobScriptStatic;
    void Awake()
    {
        AudioSource audioSource = GetComponent<AudioSource>();
        audioSource.clip = AudioManagerScript.IGBGS;
        audioSource.Play();
    }
    /// <summary>
    /// Statics keep their values across Application.LoadLevel, so restarting the scene needs them
    /// reset here.
    /// </summary>
    void Start () {
			pausePlayToggleSpritePlaceHolder.sprite = pauseSprite;
			numberOfBuiltBlocks = 0;
			lives = 3;
			undying = false;
            waitingStability = false;
			gameOver = false;
			gamePaused = false;
        	highScore = false;
			admobInterstitialClear = false;
        currentBlockID = 0;
        fBlock = currentBlock;

        ropeDraggerLocY = ropeDropper.transform.localPosition.y;
        blockLocY = currentBlock.transform.position.y;
        ropeStartPositionY = rope.transform.position.y;
        pauseMenuY = pauseMenu.transform.localPosition.y;
        // Sets the first block swinging; later blocks get their push when they are spawned.
        currentBlock.rigidbody2D.AddForce(new Vector2(ropeSwingForce, 0),ForceMode2D.Impulse);
	}
	
	void Update () {
        // Key presses are read per frame, so the back key is checked here and not in FixedUpdate.
        if (Input.GetKeyDown("escape"))
            { PauseButton(); }
        bool pointedMouseOverPauseButton = false;
        // The top-right corner counts as the pause button: on a 1920×1080 screen, clicks with y
        // above 972 and x above 1632 do not drop a block.
        pointedMouseOverPauseButton = ((Input.mousePosition.y > sH * 0.9f) && (Input.mousePosition.x > sW * 0.85f));
       
        if (Input.GetMouseButtonDown(0) == true && !pointedMouseOverPauseButton && !reloading && !gamePaused)
        {
            // Freeing the hinge lets the block fall, and the drag and high angular drag damp its
            // motion so it can settle.
            currentBlock.GetComponent<HingeJoint2D>().enabled = false;
            currentBlock.GetComponent<BlockScript>().state = 1;
            currentBlock.rigidbody2D.drag = 1;
            currentBlock.rigidbody2D.angularDrag = 25;
            ropeMoveUp = true;
            waitingStability = true;
            reloading = true;
        }

	}

    void FixedUpdate()
    {
        waitingStabilityInspector = waitingStability;
        manageLifeDisplay();

        // gameOver makes this run once; the best score is stored under
        // IdManagerScript01.currentID, and GetInt gives 0 when nothing is stored yet.
        if (lives < 1 && !gameOver)
		{
			gameOver = true;

            if ( ScoreKeeperScript.score > PlayerPrefs.GetInt(IdManagerScript01.currentID))
			{
				highScore = true;
				PlayerPrefs.SetInt(IdManagerScript01.currentID, ScoreKeeperScript.score);
            	SocialManagerScript.PostScoreToLeaderboard01(ScoreKeeperScript.score);
            }
			GameEndUpdateAchievements();

			// Pausing again would overwrite the velocities saved at the first pause.
			if(gamePaused == false)
            	{ Pause(); }
            
			pauseButton.SetActive(false);
			
			// A new best opens the sharing drop-down, whose buttons show the ad later; otherwise
			// the ad shows now.
			if (highScore == true)
			{highScoreMenu.GetComponent<DropDownScript>().goingDown = true ;}
			else
			{admobManagerScript.ShowInterStitialAdNow();}
						
		}
        
			
		

		if (admobInterstitialClear)
		{
		    pauseMenuDown = true;
		}

        if (gamePaused == false)
        {
            if (ropeMoveUp == true)
            {
                ropeDropper.transform.Translate(0, ropeUpSpeed * Time.fixedDeltaTime, 0);
                // The rise ends ropeUpLimit above the rig's starting local height. The rope is
                // reset and the new block spawned there, offset by MainCam's height so both follow
                // the camera as it moves up.
                if (ropeDropper.transform.localPosition.y >= ropeUpLimit + ropeDraggerLocY)
                {
                    ropeMoveUp = false;
                    rope.transform.position = new Vector3( 0, ropeStartPositionY + ropeUpLimit + MainCam.transform.position.y,0);
                    rope.transform.rotation = Quaternion.Euler( 0, 0, 0);
                    rope.rigidbody2D.velocity = Vector2.zero;

                    currentBlock = (GameObject)Instantiate(blockPrefab, new Vector3(0, blockLocY + ropeUpLimit + MainCam.transform.position.y, 0), Quaternion.identity);
                    currentBlock.GetComponent<HingeJoint2D>().connectedBody = rope.GetComponent<Rigidbody2D>();
                    currentBlockID++;
                    currentBlock.GetComponent<BlockScript>().blockID = currentBlockID;
                    currentBlock.GetComponent<BlockScript>().gameControllerScr = gameObject.GetComponent<GameControllerScript>();

                    if (Random.value > 0.5)
                    {
                        currentBlock.rigidbody2D.AddForce(new Vector2(ropeSwingForce, 0), ForceMode2D.Impulse);
                    }
                    else { currentBlock.rigidbody2D.AddForce(new Vector2(-ropeSwingForce, 0), ForceMode2D.Impulse); }

                  	  // Marks that a block has been spawned; the rig comes down only once this is
                  	  // set and the released block is no longer awaited.
                  	  timeToCheckStability = true;
                	}

            	}
			if(timeToCheckStability==true && waitingStability == false)
			{
				ropeMoveDown = true;
				timeToCheckStability = false;
			}
			
			//this is just for making ropeDropper come down back to its region of movement 
            if (ropeMoveDown == true)
            {
                ropeDropper.transform.Translate(0, -ropeUpSpeed * Time.fixedDeltaTime, 0);
                if (ropeDropper.transform.localPosition.y <= ropeDraggerLocY)
                {
                    ropeMoveDown = false;
                    reloading = false;
                }
            }
        }

        // Runs while paused too, so the menu can slide in both directions.
        PauseMenuTransition();

    }

    void manageLifeDisplay()
    {
        life1.SetActive((lives>=1));
        life2.SetActive((lives>=2));
        life3.SetActive((lives>=3));	
    }

	void GameEndUpdateAchievements()
	{
        if (ScoreKeeperScript.score >= SocialManagerScript.scoreNeededToReachAchievement02)
		{SocialManagerScript.UnlockAchievement(2);}

		if (UnstabilityControlScript.badlyBuilt >= SocialManagerScript.valueOfBadlyBuiltforAchievement03)
		{SocialManagerScript.UnlockAchievement(3);}
		
		if (UnstabilityControlScript.singleSidedness >= SocialManagerScript.valueOfSingleSidednessforAchievement04)
		{SocialManagerScript.UnlockAchievement(4);}
		
		if (highScore)
		{SocialManagerScript.IncrementalAchievement_01_Update();}
	}

    void PauseMenuTransition()
    {
        if (pauseMenuDown)
        {
            // Slides down to pauseMenuDownPosition; the upward slide returns to the height saved
            // in Start and only then unpauses, so play resumes after the menu is out of the way.
            if (pauseMenu.transform.localPosition.y > pauseMenuDownPosition)
            {
                pauseMenu.transform.Translate(0, -pauseMenuDownSpeed * Time.fixedDeltaTime, 0);
            }
            else
            {
                pauseMenuDown = false;
            }
        }

        if (pauseMenuUp)
        {
            if (pauseMenu.transform.localPosition.y < pauseMenuY)
            {
                pauseMenu.transform.Translate(0, pauseMenuDownSpeed * Time.fixedDeltaTime, 0);
            }
            else
            {
                Unpause();
                pauseMenuUp = false;
            }
        }
    }

    void Pause()
    {

        // Velocities are stored before the body turns kinematic so Unpause can restore the motion.
        ropeV = rope.rigidbody2D.velocity;
        ropeA = rope.rigidbody2D.angularVelocity;
        rope.rigidbody2D.isKinematic = true;

        // Only a block still hanging, falling or settling is paused: a settled block has lost its
        // body or, as the base, stays kinematic, and a lost block is gone.
        if (currentBlock != null && currentBlock.GetComponent<BlockScript>().state < 3)
        {
            blokV = currentBlock.rigidbody2D.velocity;
            blokA = currentBlock.rigidbody2D.angularVelocity;
            currentBlock.rigidbody2D.isKinematic = true;
        }
		
        gamePaused = true;
		pausePlayToggleSpritePlaceHolder.sprite = playSprite;
	}
    void Unpause()
    {
		pausePlayToggleSpritePlaceHolder.sprite = pauseSprite;
		
		rope.rigidbody2D.isKinematic = false;
        // WakeUp makes a sleeping body move again with the restored velocities.
        rope.rigidbody2D.WakeUp();
		rope.rigidbody2D.velocity = ropeV;
        rope.rigidbody2D.angularVelocity = ropeA;
        if (currentBlock != null && currentBlock.GetComponent<BlockScript>().state < 3)
        {
            currentBlock.rigidbody2D.isKinematic = false;
            currentBlock.rigidbody2D.WakeUp();
            currentBlock.rigidbody2D.velocity = blokV;
            currentBlock.rigidbody2D.angularVelocity = blokA;
        }
        gamePaused = false;
    }

    void PauseButton()
    {
        AudioManagerScript.PlayButtonClickSound(transform.position);
        // Presses during a menu slide are ignored; a press while paused only starts the upward
        // slide, which unpauses when done.
        if (pauseMenuUp == false && pauseMenuDown == false)
        {

            if ( gamePaused == false )
            {   Pause();
                pauseMenuDown = true;
            }
            else
            {
                pauseMenuUp = true;
            }
        
        }
    }
    void RestartButton()
    {
        AudioManagerScript.PlayButtonClickSound(transform.position);
        // Reloads scene index 2, whose Start resets the statics.
        Application.LoadLevel(2);
    }
    void MainMenuButton()
    {
       GoogleMobileAdsScript.DoBeforeLevelQuit();
       AudioManagerScript.PlayButtonClickSound(transform.position);
       Application.LoadLevel(1);
    }
    void QuitButton()
    {
        AudioManagerScript.PlayButtonClickSound(transform.position);
        // Killing skips the normal quit that writes the preferences, so they are saved first.
        PlayerPrefs.Save();
        Process.GetCurrentProcess().Kill();
    }

    public void ShareHighScoreOnFaceBook()
   {
       // Kept in a static because ReturnFromShare is a static callback with no instance through
       // which to reach the ad script.
       admobScriptStatic = admobManagerScript;
       FacebookShareScript.ShareNow();
	   highScoreMenu.GetComponent<DropDownScript>().goingUp = true;
   }
   
   public static void ReturnFromShare( FBResult response )
   {
	    print("reached here");
	    admobScriptStatic.ShowInterStitialAdNow();
        // Restores time, which OnHideUnity may have stopped while the SDK covered the game.
        Time.timeScale = 1;
   }
   
   public void DontShareHighScoreOnFaceBook()
   {
       highScoreMenu.GetComponent<DropDownScript>().goingUp = true;
	   admobManagerScript.ShowInterStitialAdNow();	   
   }
}
