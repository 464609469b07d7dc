using UnityEngine;

public class MainMenuScript : MonoBehaviour {

    public GameObject mainMenu;
	public static bool autoLoginEnabled;



    public GameObject optionsDropDownMenu;
    public GameObject soundSlider;
    static public string volumeKey = "volumeKey"; // saved volume value key
    static public float savedVolumeValue = 1.0f; // default volume value = max 1
    
	public GameObject choiceDropDown;
	public UnityEngine.UI.Text choiceDropDownCaption;
	public GameObject FBAcceptButton;
	public GameObject normalAcceptButton;

	public GameObject creditsDropDownMenu;
	
	
	void Awake()
    {
        // Keeps the screen awake on mobile while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        AudioSource audioSource = GetComponent<AudioSource>();
        audioSource.clip = AudioManagerScript.MMBGS;
        audioSource.Play();
    }
    // Use this for initialization
    void Start () {
        // checking if we've saved value of volume let's apply it
        if (PlayerPrefs.HasKey(volumeKey))
        {
            AudioListener.volume = PlayerPrefs.GetFloat(volumeKey);
        }
	}
	void Update()
    {
        if ( Input.GetKeyDown("escape") )
        {QuitButtonClick();}
    }
	
    void PlayButtonClick()
    {
		// Menu buttons do nothing while the start ad covers the screen.
		if(StartGameAdScript.CBStartAdIsShowingNow)
		{return;}
        AudioManagerScript.PlayButtonClickSound(transform.position);
        Application.LoadLevel(2);
    }

    void LeaderBoardButtonClick()
    {
		if(StartGameAdScript.CBStartAdIsShowingNow)
		{return;}
        AudioManagerScript.PlayButtonClickSound(transform.position);
        print("LEaderBoard");
    }

    void OptionsButtonClick()
    {
		if(StartGameAdScript.CBStartAdIsShowingNow)
		{return;}
        AudioManagerScript.PlayButtonClickSound(transform.position);
        mainMenu.GetComponent<DropDownScript>().goingUp = true;
        optionsDropDownMenu.GetComponent<DropDownScript>().goingDown = true;

       
        // On the first visit, stores the default so Cancel later has a value to restore.
        if (!PlayerPrefs.HasKey(volumeKey)) // let's check if our key is in PlayerPrefs already
        {
            PlayerPrefs.SetFloat(volumeKey, savedVolumeValue); //if not lets set default value

            soundSlider.GetComponent<UnityEngine.UI.Slider>().value = savedVolumeValue; // setting slider value to default
        }
        else // if we have such key we must use it's value
        {
            savedVolumeValue = PlayerPrefs.GetFloat(volumeKey); // let's save value to our float variable
            soundSlider.GetComponent<UnityEngine.UI.Slider>().value = savedVolumeValue; // apply this value to our setting menu
        }
    }

    public void VolumeSliderValueChange() // call back from our slider, called whenever slider changes it's value
    {
        // Changes the volume live for preview; it is saved only by OptionsAcceptButton.
        AudioListener.volume = soundSlider.GetComponent<UnityEngine.UI.Slider>().value; // set volume to slider value
    }

    public void OptionsAcceptButton()
    {
        AudioManagerScript.PlayButtonClickSound(transform.position);
        PlayerPrefs.SetFloat(volumeKey, soundSlider.GetComponent<UnityEngine.UI.Slider>().value); // save value of volume to PlayerPrefs
        optionsDropDownMenu.GetComponent<DropDownScript>().goingUp = true;
        mainMenu.GetComponent<DropDownScript>().goingDown = true;

    }
    public void OptionsCancelButton()
    {
        AudioManagerScript.PlayButtonClickSound(transform.position);
        // Restores the volume read when the options menu opened.
        AudioListener.volume = savedVolumeValue;// return to original settings, simply because we didn't press accept button
        optionsDropDownMenu.GetComponent<DropDownScript>().goingUp = true;
        mainMenu.GetComponent<DropDownScript>().goingDown = true;

    }
	
	public void HSResetButton()
	{
		AudioManagerScript.PlayButtonClickSound(transform.position);
		FBAcceptButton.SetActive(false);
		normalAcceptButton.SetActive(true);
		
		choiceDropDownCaption.text = "Are you sure you want to reset your highscores?";
		choiceDropDown.GetComponent<DropDownScript>().goingDown = true;
		
		optionsDropDownMenu.GetComponent<DropDownScript>().goingUp = true;
	}
	
	public void HSResetAcceptButton()
	{
		AudioManagerScript.PlayButtonClickSound(transform.position);
		// Only the high score under the current id is cleared.
		PlayerPrefs.SetInt( IdManagerScript01.currentID, 0);
		IdManagerScript01.ManageCurrentId();
		choiceDropDown.GetComponent<DropDownScript>().goingUp = true;
        mainMenu.GetComponent<DropDownScript>().goingDown = true;
	}
	
	public void HSResetCancelButton()
	{
	   AudioManagerScript.PlayButtonClickSound(transform.position);
       choiceDropDown.GetComponent<DropDownScript>().goingUp = true;
       mainMenu.GetComponent<DropDownScript>().goingDown = true;
	}
	
	void CreditsButtonClick()
	{
        AudioManagerScript.PlayButtonClickSound(transform.position);
        mainMenu.GetComponent<DropDownScript>().goingUp = true;
        creditsDropDownMenu.GetComponent<DropDownScript>().goingDown = true;
	}
	
	public void CreditsGoBackButton()
	{
        AudioManagerScript.PlayButtonClickSound(transform.position);
        mainMenu.GetComponent<DropDownScript>().goingDown = true;
        creditsDropDownMenu.GetComponent<DropDownScript>().goingUp = true;
	}

    void QuitButtonClick()
    {
        AudioManagerScript.PlayButtonClickSound(transform.position);
        // Killing skips the normal quit that writes the preferences, so they are saved first.
        PlayerPrefs.Save();
        System.Diagnostics.Process.GetCurrentProcess().Kill();
    }

}
