using System;

using System.Linq;

using UnityEngine;

/*----------------------------------------------------------
* Game Pause Handler
------------------------------------------------------------*/



[System.Serializable]
public partial class Pause : MonoBehaviour 
{
	public GameObject objAd; //For Ad Purpose

	public GameObject pauseMenu;			//Pause Menu to be enabled when pause button is pressed
	public GameObject storeMenu;			//Store Menu
	public GameObject settingsMenu;			//Settings Menu
	public GameObject gameOverMenu;			//Game Over Menu to be enabled when game over
	
	public GameObject playerCar;			//Reference to the Players Vehicle
	public bool isPaused;					//Game Pause Status
	public bool resume;						//Game Resume Status
	public float seconds = 3;				//Counter Value (Time in Seconds)
	public UILabel resumeCount;				//UI Text Count to Resume Game
	public float timer;
	public BoxCollider pauseCollider;		//Disable this collider when Game is Paused
	public GameObject screenBlur;			//When paused screen blur object will be enabled so to disable collider on the screen
	public GameObject tiltBtn;				//Tilt Btn
	public GameObject touchBtn;				//Touch Btn
	public AudioClip counterSound;			//Resume Game Counter Sound 

	public GameObject ConfirmationMsg;		//Menu confirmation popup object
	
	public GameObject RestartConfirmationObj;	//Restart confirmation popup object
	public UIButton ResumeButton;
	
	public GameObject InfoMsgPopup; //Toast to show while accessing current vehicle in hangar area


	private float currentTime = 0f;
	private float nextTime = 0f;
	private bool canPlay = true;
	private int playedNumber = 0;
	
	private int AdCount = 0;
	private bool enablePauseMenu = true;//Just to keep tab on pause menu


	public void Start()
	{
		playerCar = GameObject.Find(Constants.currentVehicleName);
		resumeCount.text = string.Empty + seconds;//Counter Value i.e. 3
		pauseMenu.active = false;//Disable Pause Menu Object
        isPaused = false;
	}
	
	public void OnApplicationFocus(bool focusStatus) 
	{
		if(focusStatus == false)
			checkPause();	
	}
	
	public void Update () 
	{
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            checkPause();
	    }

		if(resume == true)
		{
			// Real time is used because Time.timeScale is 0 during the countdown, so Time.time and
			// deltaTime do not advance.
			currentTime = Time.realtimeSinceStartup;
			// The countdown spans 1.5 s from Resumed. At 0.5 s the label shows 2, at 1.0 s it
			// shows 1, and at 1.5 s it shows 0 and play resumes.
			if(currentTime >= (nextTime-1))
			{
				// Once a threshold has passed, its block runs every frame. playCounterTick plays
				// each tick only once.
				playCounterTick(1);
				resumeCount.text = string.Empty + (seconds-1);
				resumeCount.gradientTop = new Color(1,111/255f,0,1);
				resumeCount.gradientBottom = new Color(1,111/255f,0,1);
			}
			// When this block also runs, it overwrites the text and colour set just above, so the
			// later step wins.
			if(currentTime >= (nextTime-.5f))
			{
				playCounterTick(2);
				resumeCount.text = string.Empty + (seconds-2);
				resumeCount.gradientTop = Color.green;
				resumeCount.gradientBottom = Color.green;
			}
			if(currentTime >= nextTime)
			{
				
				resumeCount.text = string.Empty + (seconds-3);
				resume = false;
				playGame();
				// Re-arms the tick sound for the next countdown. playCounterTick cleared it after
				// the second tick.
				canPlay = true;
			} 		
		}
	}
	
	public void playCounterTick(int number)
	{
		// Skips a repeat of the last tick played and any tick after the second until canPlay is
		// set again.
		if(number == playedNumber || !canPlay)  //play if and only if the time and number passed are not same
			return;
			
		playedNumber = number;
		GetComponent<AudioSource>().PlayOneShot(counterSound, Constants.soundVolume);
		if(number == 2)
			canPlay  = false;
	}
	
	public void OnEnable()
	{
		// With no stored "INPUT" key, tilt is the default, as in the else branch below.
		if(PlayerPrefs.HasKey("INPUT"))
		{
			if(PlayerPrefs.GetString("INPUT").Equals("Touch"))
			{
				tiltBtn.SetActive(false);
				touchBtn.SetActive(true);
			}
			else
			{
				tiltBtn.SetActive(true);
				touchBtn.SetActive(false);
			}	
		}
		else
		{
			tiltBtn.SetActive(true);
			touchBtn.SetActive(false);
		}	
	}
	
	/*
	 * Show Settings Menu 
	 * */
	public void Settings()
	{
        objAd.SendMessage("showInterstitialAd");
        
		pauseMenu.SetActive(false);
		settingsMenu.SetActive(true);		
	}
	
	//Switch to tilt as input controller
	public void tiltBtnPressed()
	{
		// The button shown is the one that switches away from the current mode, so "Touch" here
		// matches OnEnable showing touchBtn.
		tiltBtn.SetActive(false);
		touchBtn.SetActive(true);
		PlayerPrefs.SetString("INPUT", "Touch");
	}
	
	//Switch to Touch as input controller
	public void touchBtnPressed()
	{
		touchBtn.SetActive(false);
		tiltBtn.SetActive(true);
		PlayerPrefs.SetString("INPUT", "Tilt");
	}
	
	/*
	 * Resume Game 
	 * */
	public void playGame()
	{
        //Change the Game Timescale to 1 - Meaning Normal Game Timing
        resumeCount.gradientTop = Color.red;
        resumeCount.gradientBottom = Color.red;

        // Scaled time and physics restart only here, at the end of the countdown. Resumed itself
        // leaves timeScale at 0.
        Time.timeScale = 1;

        seconds = 3;//Range of Counter till game can Resume
        resumeCount.text="3";
	}
	
	/*
     * Check if screen is Paused or Not
	 * */
	public void checkPause()
	{
		// Pauses only during live play. A game already paused, a countdown with timeScale 0, or a
		// kinematic player car is ignored.
		if(isPaused == false && Time.timeScale!=0 && playerCar.GetComponent<Rigidbody>().isKinematic==false)
		{
            objAd.SendMessage("showInterstitialAd");//Send Message to General - Ad Settings Controller
			Paused();
		}
	}
	
	
	/*
	 * When Game is Paused we need to check few things before pausing 
	 * */
	public void Paused()
	{
        //Make is Paused True
        isPaused = true;
		
        //Active Pause Menu Object
        pauseMenu.active = true;
        
        //Make Timescale 0 which indicates the Physics engine to pause
		Time.timeScale = 0;
        
        //Disable Pause Collider so to block touch from any other colliding UI elements
		pauseCollider.enabled = false;
        
        //Activate screen blur object which has a panel to block player from pressing any other game button
		screenBlur.SetActive(true);
        
        //Enable resume button so player can Resume Game
        ResumeButton.isEnabled=true;
	}
	
	
	/*
	 * When Game is Resumed we need to check few things before starting
	 * */
	public void Resumed()
	{
        //Disable Pause Menu GameObject
		pauseMenu.SetActive(false);
        
        //Resume is True
		resume = true;
		
		// The countdown state must be set before resume is read by the next Update.
		currentTime = Time.realtimeSinceStartup;
		nextTime = Time.realtimeSinceStartup+1.5f;
		
		isPaused = false;
		
		
		pauseCollider.enabled = true;
		screenBlur.SetActive(false);
	}
	
	
	/*
	 * Reset Settings from the setting menu
	 * */
	public void ResetSettings()
	{
		Constants.musicVolume = .5f;
		Constants.soundVolume = .5f;
		
		GameObject.Find("UI Root-Scene/Camera/Anchor-Setting/Panel/Slider-Music").SendMessage("ResetValues");
		GameObject.Find("UI Root-Scene/Camera/Anchor-Setting/Panel/Slider-Sound").SendMessage("ResetValues");
		
		// Reset returns input to the same Touch setting that tiltBtnPressed stores.
		tiltBtnPressed();
	}
	
	
	/*
	 * After Game is over we can also restart the game from the pause menu itself 
	 * */
	public void Restart()
	{
        //Change timescale to 1, since physics engine is pause 
        Time.timeScale = 1;
		
		//Make isPaused false
		isPaused = false;
		
		//Restart Game
		if(Constants.CurrentTrackName == "SILVER")
			Application.LoadLevel(1);
		else if(Constants.CurrentTrackName == "DECAYED")
			Application.LoadLevel(2);
        else if(Constants.CurrentTrackName == "WHITE")
			Application.LoadLevel(3);
	}
	
	public void RestartConfirmation()
	{
		RestartConfirmationObj.SetActive(true);
	}
	public void CancelRestart()
	{
		RestartConfirmationObj.SetActive(false);
	}
	public void MenuBtnClicked()
	{
		ConfirmationMsg.SetActive(true);
	}
	
	public void CancelMenu()
	{
		ConfirmationMsg.SetActive(false);
	}

	/*
     * Load Main Menu
	 * */
	public void MenuConfirmationOkBtnClicked()
	{
		isPaused = false;
        Debug.Log(isPaused);
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
	}
	
	/*
     * Load Main Menu
	 * */
	public void MainMenu()
	{
		isPaused = false;
		Debug.Log(isPaused);
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
	}

	/*
     * Remember whether the pause menu was showing
	 * */
	public void Store()
	{
		// Records whether Back should show the pause menu again after the store closes.
		if(pauseMenu.active==false)
			enablePauseMenu = false;
		else
			enablePauseMenu = true;
	}
	
	//Back to previous Menu
	public void Back()
	{
		isPaused = false;
		storeMenu.active = false;
        settingsMenu.SetActive(false);
		// Restores the pause menu only if Store found it showing.
		pauseMenu.active = enablePauseMenu;
	}
	
	public void cancelContinue()
	{
		
	}
	
	public void continueWithGems()
	{
		
	}
	
	public void ToastSideClick()
	{
		InfoMsgPopup.SetActive(false);	
	}
}
