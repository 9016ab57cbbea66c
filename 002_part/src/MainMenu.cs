/*
 * Runs the main menu scene. It shows one panel at a time by switching GameObjects on and off, and
 * it keeps settings, gems, owned cars and unlocked tracks in PlayerPrefs. Awake fills in default
 * preferences before Start spawns the saved car and sets up the level list and the track lock
 * states. The car showcase moves an index through carPrefabs, and a car counts as owned only while
 * its per-car PlayerPrefs flag is 1. Gems buy cars and tracks, and purchase callbacks add gems.
 * Choosing a car, then a track, then a difficulty leads to StartGame, which loads the scene that
 * matches Constants.CurrentTrackName.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public partial class MainMenu : MonoBehaviour	
{
	public GameObject objAd;
	public GameObject mainMenu;
	public GameObject settingMenu;
	public GameObject exitMenu;
	public GameObject loadingContent;
	public GameObject helpMenu;
	public GameObject storeMenu;
	public bool isBackPress;
	public GameObject TwitterManager;
	public GameObject FBManager;
	public GameObject tiltBtn;
	public GameObject touchBtn;
	public GameObject InAppManager;
	public MilitaryPurchaser InAppObj;
	public GameObject acheivemntSelector;
	public GameObject lockImage;
	public UILabel priceLabel;
	public int[] prices;
	public GameObject gameSelector;
	public GameObject LevelSelectPopup;
	public UILabel gemCountLabel;
	public int selectedCar;
	public UILabel currentLevelLabel;
	public GameObject RateUsAndroid;
	public UIButton nextButton;

	/// <summary>
	/// Set by the scene-load coroutines; while it is non-null, Update copies its progress into
	/// loadingBar every frame.
	/// </summary>
	public AsyncOperation async;

	public UISlider loadingBar;
	public bool storeFromGarage;

	public GameObject KmBtn;
	public GameObject MilesBtn;

	public GameObject removeAdPopup;
	public GameObject StarterInAppPopup;
	public GameObject SuperInAppPopup;
	public GameObject MegaInAppPopup;
	public GameObject SuperMegaInAppPopup;
	public GameObject JumboInAppPopup;

	public GameObject TwitterInAppPopup;
	public GameObject FBInAppPopup;

	public GameObject LevelSelectorScrollView;

	public GameObject TrackSelectorUI;

	public GameObject DecayedHillLocked;
	public GameObject DecayedHillUnlocked;

	public GameObject WhiteHillLocked;
	public GameObject WhiteHillUnlocked;

	public UILabel GemsCountTrackLabel;

	/// <summary>
	/// A stored 1 under either key marks that track as unlocked; a missing key or 0 leaves it
	/// locked.
	/// </summary>
	public string KEY_DECAYED_Hill = "IsDecayedHillLocked";
	public string KEY_WHITE_HILL = "IsWhiteHillLocked";

	public GameObject btnRestore;

	public List<CarObject> listGameObject;

	public GameObject[] carPrefabs;
	
	public GameObject currCar;
	public Transform carPoint;
	
	/// <summary>
	/// Index into carPrefabs of the car on show; NextCarAction and PreviousCarAction keep it within
	/// 0..Length-1.
	/// </summary>
	private int currIndex = 0;
	public UIButton btnStore;
	public UILabel labelVehicleName;

	/// <summary>
	/// Stops at the last prefab instead of wrapping, so pressing Next on the last car does nothing.
	/// </summary>
	public virtual void NextCarAction()
	{
		if(currIndex < carPrefabs.Length -1)
		{
			currIndex += 1;
			InstantiateCar();
		}
	}
	
	public virtual void PreviousCarAction()
	{
		if(currIndex > 0)
		{
			currIndex -= 1;	
			InstantiateCar();
		}
	}
	
	/// <summary>
	/// Replaces the showcase car with a fresh copy of carPrefabs[currIndex] at carPoint. The copy
	/// is renamed to the prefab name because that name is the key for the label, the price and the
	/// ownership flag.
	/// </summary>
	public virtual void InstantiateCar()
	{
		GameObject obj = carPrefabs[currIndex] as GameObject;
		MonoBehaviour.Destroy(currCar);
		currCar = null;
		currCar = (GameObject) MonoBehaviour.Instantiate(obj, carPoint.position, Quaternion.identity);
		currCar.name = obj.name;
		
		labelVehicleName.text = "Vehicle : " + getNameFor(obj.name);

		// An unowned car disables Next, so it cannot be carried into track selection, and shows
		// its gem price over the lock image.
		if(PlayerPrefs.GetInt(Constants.CurrentCarPrefs + currCar.name) == 1)
		{
			nextButton.isEnabled = true;
			lockImage.SetActive(false);
		} 
		else 
		{
			nextButton.isEnabled = false;	
			priceLabel.text = getPriceForCar(currCar.name).ToString();
			lockImage.SetActive(true);
		}
		
		// Runs last, after the ownership check has read the copy's name, so the copy keeps nothing
		// from its game behaviour.
		freeObjectsFromComponenets(currCar);	
	}

	/// <summary>
	/// Any unknown prefab name gives an empty string, so the label reads just "Vehicle : ".
	/// </summary>
	public virtual string getNameFor(string strCar)
	{
		if(strCar == "MilitaryCombat") return "General's combat";
		else if(strCar == "GAZ-66") return "Major's truck";	
		else if(strCar == "Military_Vehicle") return "Captain's jeep";
		else return string.Empty;
	}

	/// <summary>
	/// Prices are in gems, for example "GAZ-66" costs 600. Unknown names cost 0, so carUnlock takes
	/// no gems for them.
	/// </summary>
	public virtual int getPriceForCar(string strCar)
	{
		if(strCar == "MilitaryCombat") return 400;
		else if(strCar == "GAZ-66") return 600;
		else if(strCar == "Military_Vehicle") return 0;
		else return 0;
	}

	
	/// <summary>
	/// On first launch, selects Military_Vehicle and marks it owned, so at least one car can be
	/// driven.
	/// </summary>
	public virtual void Awake()
	{
		if(!PlayerPrefs.HasKey(Constants.SeleCarPrefs))
		{
			PlayerPrefs.SetString(Constants.SeleCarPrefs, "Military_Vehicle");
			PlayerPrefs.SetInt(Constants.CurrentCarPrefs + "Military_Vehicle", 1);
		}

		// Keeps the menu running unpaused; MusicSoundManager mutes its source while timeScale is
		// 0.
		Time.timeScale = 1;
		if(PlayerPrefs.HasKey("SOUND"))
			Constants.soundVolume = PlayerPrefs.GetFloat("SOUND");
		else 
		{
			PlayerPrefs.SetFloat("SOUND", 0.5f);
			Constants.soundVolume = 0.5f;
		}	
		
		if(PlayerPrefs.HasKey("MUSIC"))
			Constants.musicVolume = PlayerPrefs.GetFloat("MUSIC");
		else 
		{
			PlayerPrefs.SetFloat("MUSIC", 0.5f);
			Constants.musicVolume = 0.5f;
		}	
		btnStore.enabled = true;
		// The restore-purchases button appears only on iOS and Android players.
		if(Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.Android) btnRestore.SetActive(true);
		else btnRestore.SetActive(false);
	}
	
	/// <summary>
	/// Spawns the prefab whose name matches the saved selection. If none matches, nothing is
	/// spawned and currIndex is left unchanged.
	/// </summary>
	public virtual void InstantiateSelectedCar()
	{
		string selCar = PlayerPrefs.GetString(Constants.SeleCarPrefs);
		for(int i=0;i<carPrefabs.Length;i++)
		{
			GameObject obj = carPrefabs[i] as GameObject;
			if(obj.name == selCar)
			{
				currIndex = i;
				InstantiateCar();
			}
		}
	}
	
	public virtual void Start () 
	{
		InstantiateSelectedCar();
		isBackPress = false;
		Screen.fullScreen = true;
		
		if(PlayerPrefs.HasKey("AcheivementsCompleted"))
			Constants.acheivementsCompleted = PlayerPrefs.GetInt("AcheivementsCompleted");
		else {
			Constants.acheivementsCompleted = 0;
			PlayerPrefs.GetInt("AcheivementsCompleted",0);
		}		
		
		// The next mission is one past the completed count: 7 completed gives mission 8. At 25 or
		// more the count is held at 25 and the mission wraps back to 1.
		Constants.currentAcheivementNumber = Constants.acheivementsCompleted + 1;				
		
		if(Constants.acheivementsCompleted>=25)
		{
			Constants.acheivementsCompleted=25;
			Constants.currentAcheivementNumber = 1;
		}
		
		// Must run after currentAcheivementNumber is set, because the scroll offset is derived
		// from it.
		SetScrollPosition();
		
		if(!PlayerPrefs.HasKey("GEMS"))
			PlayerPrefs.SetInt("GEMS",0);
		
		int zzz;
		
		// Seeds each track flag as 0 on first run, then shows the matching locked or unlocked
		// object.
		if(PlayerPrefs.HasKey(KEY_DECAYED_Hill))
			zzz = PlayerPrefs.GetInt(KEY_DECAYED_Hill);
		else 
		{
			zzz= 0;
			PlayerPrefs.SetInt(KEY_DECAYED_Hill, 0);
		}	
		
		if(zzz == 1)
		{
			DecayedHillLocked.SetActive(false);
			DecayedHillUnlocked.SetActive(true);
		}
		else 
		{
			DecayedHillLocked.SetActive(true);
			DecayedHillUnlocked.SetActive(false);
		}
		
		if(PlayerPrefs.HasKey(KEY_WHITE_HILL))
			zzz = PlayerPrefs.GetInt(KEY_WHITE_HILL);
		else 
		{
			zzz= 0;
			PlayerPrefs.SetInt(KEY_WHITE_HILL, 0);
		}	
		
		if(zzz == 1)
		{
			WhiteHillLocked.SetActive(false);
			WhiteHillUnlocked.SetActive(true);
		}
		else 
		{
			WhiteHillLocked.SetActive(true);
			WhiteHillUnlocked.SetActive(false);
		}
		
		// A moveToMissions flag set by other code opens the mission selector straight away;
		// clearing it makes this happen only once.
		if(Constants.moveToMissions)
		{
			mainMenu.SetActive(false);
			acheivemntSelector.SetActive(true);
			Constants.moveToMissions = false;
		}
		
		// Concatenating with an empty string turns the gem count into text.
		GemsCountTrackLabel.text = PlayerPrefs.GetInt("GEMS") + string.Empty;
	}
	
	/// <summary>
	/// Re-reads both track flags and refreshes their locked and unlocked objects, using the same
	/// logic as Start, so the visuals can be updated after stored values change.
	/// </summary>
	public virtual void GamePurchased()
	{
		int zzz;
		
		if(PlayerPrefs.HasKey(KEY_DECAYED_Hill))
			zzz = PlayerPrefs.GetInt(KEY_DECAYED_Hill);
		else 
		{
			zzz= 0;
			PlayerPrefs.SetInt(KEY_DECAYED_Hill, 0);
		}	
		
		if(zzz == 1)
		{
			DecayedHillLocked.SetActive(false);
			DecayedHillUnlocked.SetActive(true);
		}
		else 
		{
			DecayedHillLocked.SetActive(true);
			DecayedHillUnlocked.SetActive(false);
		}
		
		if(PlayerPrefs.HasKey(KEY_WHITE_HILL))
			zzz = PlayerPrefs.GetInt(KEY_WHITE_HILL);
		else 
		{
			zzz= 0;
			PlayerPrefs.SetInt(KEY_WHITE_HILL, 0);
		}	
		
		if(zzz == 1)
		{
			WhiteHillLocked.SetActive(false);
			WhiteHillUnlocked.SetActive(true);
		}
		else 
		{
			WhiteHillLocked.SetActive(true);
			WhiteHillUnlocked.SetActive(false);
		}	
	}
	
	/// <summary>
	/// Scrolls the level list 130 units per mission so the current mission sits at the top; for
	/// example, mission 5 gives 520. The panel moves up while its clip offset moves down by the
	/// same amount. Above mission 22 the scroll stays fixed at 3075.
	/// </summary>
	public virtual void SetScrollPosition()
	{
		if(Constants.currentAcheivementNumber > 22)
		{
			LevelSelectorScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f,-3075f);
			LevelSelectorScrollView.transform.localPosition = new Vector3(LevelSelectorScrollView.transform.localPosition.x, 3075f,LevelSelectorScrollView.transform.localPosition.z);
		}
		else 
		{
			LevelSelectorScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, -((Constants.currentAcheivementNumber - 1 ) * 130f) );
			LevelSelectorScrollView.transform.localPosition = new Vector3(LevelSelectorScrollView.transform.localPosition.x, ((Constants.currentAcheivementNumber - 1 ) * 130f) ,LevelSelectorScrollView.transform.localPosition.z);
		}
	}
	
	/// <summary>
	/// Shows the toggle button that matches the saved input mode, with Tilt as the default, and the
	/// one that matches the distance unit, writing KM when none is stored.
	/// </summary>
	public virtual void OnEnable()
	{
		if(PlayerPrefs.HasKey("INPUT"))
		{
			if(PlayerPrefs.GetString("INPUT") == "Touch")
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
		
		if(!(PlayerPrefs.HasKey(Constants.PREF_DIST_UNIT)))
		{
			KmBtn.SetActive(true);
			MilesBtn.SetActive(false);
			PlayerPrefs.SetString(Constants.PREF_DIST_UNIT, "KM");
		}
		else 
		{
			if(PlayerPrefs.GetString(Constants.PREF_DIST_UNIT) == "KM")
			{
				KmBtn.SetActive(true);
				MilesBtn.SetActive(false);
			}
			else 
			{
				KmBtn.SetActive(false);
				MilesBtn.SetActive(true);
			}
		}	
		
		// Maps the current vehicle name to an index; any other name leaves selectedCar unchanged.
		if(Constants.currentVehicleName=="Convicted_Mover")
			selectedCar=3;
		else if(Constants.currentVehicleName=="Ambulance")
			selectedCar=2;
		else if(Constants.currentVehicleName=="Cart_Van")
			selectedCar=1;
		else if(Constants.currentVehicleName=="Kiddie_School")
			selectedCar=0;
		else if(Constants.currentVehicleName=="Caterpillar")
			selectedCar=4;
		else if(Constants.currentVehicleName=="Peterbilt_379")
			selectedCar=5;
	}
	
	/// <summary>
	/// Each unit button shows the current unit, so pressing KM switches the stored unit to MILES
	/// and swaps which button is shown.
	/// </summary>
	public virtual void KmBtnPressed()
	{
		KmBtn.SetActive(false);
		MilesBtn.SetActive(true);
		PlayerPrefs.SetString(Constants.PREF_DIST_UNIT, "MILES");
	}
	
	public virtual void MilesBtnPressed()
	{
		KmBtn.SetActive(true);
		MilesBtn.SetActive(false);
		PlayerPrefs.SetString(Constants.PREF_DIST_UNIT, "KM");
	}
	
	/// <summary>
	/// The same pattern applies to input: pressing the Tilt button stores Touch.
	/// </summary>
	public virtual void tiltBtnPressed()
	{
		tiltBtn.SetActive(false);
		touchBtn.SetActive(true);
		PlayerPrefs.SetString("INPUT", "Touch");
	}
	
	public virtual void touchBtnPressed()
	{
		touchBtn.SetActive(false);
		tiltBtn.SetActive(true);
		PlayerPrefs.SetString("INPUT", "Tilt");
	}
	
	/// <summary>
	/// Restores both volumes to 0.5 and tells the two sliders, found by scene path, to reset.
	/// Calling the two button handlers leaves the input as Touch and the unit as KM.
	/// </summary>
	public virtual void ResetSettings()
	{
		Constants.musicVolume = 0.5f;
		Constants.soundVolume = 0.5f;
		GameObject.Find("UI Root/Camera/Anchor-Setting/Panel/Slider-Music").SendMessage("ResetValues");
		GameObject.Find("UI Root/Camera/Anchor-Setting/Panel/Slider-Sound").SendMessage("ResetValues");
		
		tiltBtnPressed();
		MilesBtnPressed();
	}
	/// <summary>
	/// Numbers the screenshot files taken with the S key.
	/// </summary>
	public int snapcounter;
	private int AdCount;
	
	public virtual void Update()
	{
		if(Input.GetKeyUp(KeyCode.S))
		{
			Application.CaptureScreenshot("Screen" + snapcounter + ".png");
			snapcounter++;
		}
		if(async != null)
			loadingBar.value = async.progress;
		
		// Escape closes the topmost layer first: difficulty popup, then missions, tracks, car
		// selector, main menu to the exit prompt, purchase popups, and otherwise returns to the
		// main menu, or to the car selector that a store was opened over.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(LevelSelectPopup.activeSelf) LevelSelectPopup.SetActive(false);
			else if(acheivemntSelector.activeSelf) {
				acheivemntSelector.SetActive(false);
				gameSelector.SetActive(true);
			}
			else if(TrackSelectorUI.activeSelf) BackFromTrackSelector();
			else if(gameSelector.activeSelf && !storeMenu.activeSelf) {
				gameSelector.SetActive(false);
				mainMenu.SetActive(true);
			} 
			else if(mainMenu.activeSelf){
				mainMenu.SetActive(false);
				exitMenu.SetActive(true);
			}
			else if(removeAdPopup.activeSelf || StarterInAppPopup.activeSelf || SuperInAppPopup.activeSelf
				|| MegaInAppPopup.activeSelf || SuperMegaInAppPopup.activeSelf || JumboInAppPopup.activeSelf
				|| TwitterInAppPopup.activeSelf || FBInAppPopup.activeSelf) 
				InAppBackBtnClick();
			else 
			{
				settingMenu.SetActive(false);
				helpMenu.SetActive(false);
				storeMenu.SetActive(false);
				mainMenu.SetActive(!gameSelector.activeSelf);
				exitMenu.SetActive(false);
			}
		}
		
		// Refreshes both gem labels every frame while the car selector is open, so gem totals
		// changed elsewhere show up without any extra call.
		if(gameSelector.activeSelf)
		{
			gemCountLabel.text = PlayerPrefs.GetInt("GEMS").ToString();
			GemsCountTrackLabel.text = gemCountLabel.text;
		}
		
		if(acheivemntSelector)
			currentLevelLabel.text = Constants.currentAcheivementNumber + " of 25";
	}
	
	/// <summary>
	/// Spends the car's price when there are enough gems; otherwise it opens the store. With 500
	/// gems, MilitaryCombat (400) leaves 100, while GAZ-66 (600) opens the store.
	/// </summary>
	public virtual void carUnlock()
	{
		int gems = PlayerPrefs.GetInt("GEMS");
		int price = getPriceForCar(currCar.name);
		
		if(gems >= price)
		{
			gems = gems - price;

			PlayerPrefs.SetInt("GEMS", gems);

			PlayerPrefs.SetInt(Constants.CurrentCarPrefs + currCar.name,1);

			lockImage.SetActive(false);
			nextButton.isEnabled = true;
			GemsCountTrackLabel.text = gems.ToString();
		}
		else
		{
			storeMenu.SetActive(true);
		}
	}
	
	/// <summary>
	/// Track names SILVER, DECAYED and WHITE load build scenes 1, 2 and 3; any other value starts
	/// no load.
	/// </summary>
	public virtual IEnumerator StartGame()
	{
		ShowLoading();
		if(Constants.CurrentTrackName == "SILVER")
			async = Application.LoadLevelAsync(1);
		else if(Constants.CurrentTrackName == "DECAYED")	
			async = Application.LoadLevelAsync(2);
		else if(Constants.CurrentTrackName == "WHITE")
			async = Application.LoadLevelAsync(3);
		yield return async;
	}
	
	public virtual void SelectComplexityLevel()
	{
		LevelSelectPopup.SetActive(true);
	}
	
	/// <summary>
	/// The difficulty is stored before the load starts so the next scene can read it.
	/// </summary>
	public virtual void EasyLevelBtn()
	{
		PlayerPrefs.SetString(Constants.PREF_COMPLEXITY_LEVEL, "Easy");
		StartCoroutine(StartGame());
	}
	
	public virtual void HardLevelBtn()
	{
		PlayerPrefs.SetString(Constants.PREF_COMPLEXITY_LEVEL, "Hard");
		StartCoroutine(StartGame());
	}
	
	public virtual void Play ()
	{
		if(!isBackPress)
		{
			mainMenu.SetActive(false);
			gameSelector.SetActive(true);
		}
	}
	
	/// <summary>
	/// Commits the car on show as the selection, in both Constants and PlayerPrefs, before moving
	/// to track selection.
	/// </summary>
	public virtual void carSelectorNext()
	{
		gameSelector.SetActive(false);
		TrackSelectorUI.SetActive(true);
		
		Constants.currentVehicleName = currCar.name;
		PlayerPrefs.SetString(Constants.SeleCarPrefs, currCar.name);
	}
	
	public virtual void TrackSelectorNext()
	{
		gameSelector.SetActive(false);
		acheivemntSelector.SetActive(true);
		TrackSelectorUI.SetActive(false);
	}
	
	/// <summary>
	/// Loads scene 1 whatever the chosen track is.
	/// </summary>
	public virtual IEnumerator RescueOnClick()
	{
		if(!isBackPress)
		{
			loadingContent.SetActive(true);
			async = Application.LoadLevelAsync(1);
			yield return async;
		}
	}
	
	public virtual void ShowLoading()
	{
		loadingContent.SetActive(true);
	}
	
	public virtual IEnumerator EndlessOnClick()
	{
		if(!isBackPress)
		{
			loadingContent.SetActive(true);
			async = Application.LoadLevelAsync(1);
			yield return async;
		}
	}
	
	/// <summary>
	/// Asks objAd to show an interstitial before switching to the settings panel.
	/// </summary>
	public virtual void Settings()
	{
		if(!isBackPress)
		{
			objAd.SendMessage("showInterstitialAd");
			mainMenu.SetActive(false);
			settingMenu.SetActive(true);
		}
	}
	
	public virtual void HelpMenu()
	{
		if(!isBackPress)
		{
			objAd.SendMessage("showInterstitialAd");
			mainMenu.SetActive(false);
			helpMenu.SetActive(true);
		}
	}
	
	public virtual void HighScore()
	{
		if(!isBackPress && RateUsAndroid!=null)
			RateUsAndroid.SendMessage("CreateRateUsPopup");
	}
	
	/// <summary>
	/// If the car on show isn't owned, the saved selection is spawned again, so a locked car never
	/// stays on display.
	/// </summary>
	public virtual void Back()
	{
		mainMenu.SetActive(true);
		settingMenu.SetActive(false);
		helpMenu.SetActive(false);
		storeMenu.SetActive(false);
		gameSelector.SetActive(false);
		
		if(PlayerPrefs.GetInt(Constants.CurrentCarPrefs + currCar.name) == 0)
			InstantiateSelectedCar();
	}

	/// <summary>
	/// The store can be opened over the car selector, for example by carUnlock; the main menu comes
	/// back only when the car selector is not active.
	/// </summary>
	public virtual void BackFromStore()
	{
		
		if(!gameSelector.activeSelf)
			mainMenu.SetActive(true);
		else 
			mainMenu.SetActive(false);

		settingMenu.SetActive(false);
		helpMenu.SetActive(false);
		storeMenu.SetActive(false);
	}

	public virtual void BackFromMission()
	{
		TrackSelectorUI.SetActive(true);
		acheivemntSelector.SetActive(false);
	}
	
	public virtual void BackFromTrackSelector()
	{
		TrackSelectorUI.SetActive(false);
		gameSelector.SetActive(true);
	}
	
	public virtual void Exit()
	{
		isBackPress = false;
		exitMenu.SetActive(false);
		Application.Quit();
	}
	
	/// <summary>
	/// Clears isBackPress, closes the exit prompt and returns to the main menu.
	/// </summary>
	public virtual void dontExit()
	{
		isBackPress = false;
		exitMenu.SetActive(false);
		mainMenu.SetActive(true);
	}
	
	public virtual void StoreOnClick()
	{
		if(!isBackPress)
		{
			objAd.SendMessage("showInterstitialAd");
			mainMenu.SetActive(false);
			storeMenu.SetActive(true);	
		}
	}
	
	public virtual void facebookOnClick()
	{
		Application.OpenURL("https://www.social.example/pages/driving-game");
    }
	public virtual void twitterOnClick()
	{
		Application.OpenURL("https://www.microblog.example/studio");
	}
	public virtual void EasyhardSideClick()
	{
		LevelSelectPopup.SetActive(false);
	}
	
	/// <summary>
	/// Closes every purchase popup at once, whichever one is open.
	/// </summary>
	public virtual void InAppBackBtnClick()
	{
		removeAdPopup.SetActive(false);
		StarterInAppPopup.SetActive(false);
		SuperInAppPopup.SetActive(false);
		MegaInAppPopup.SetActive(false);
		SuperMegaInAppPopup.SetActive(false);
		JumboInAppPopup.SetActive(false);
		TwitterInAppPopup.SetActive(false);
		FBInAppPopup.SetActive(false);
	}
	
	public virtual void RemoveAdOnClick()
	{
		removeAdPopup.SetActive(true);
	}
	
	public virtual void StarterInAppOnClick()
	{
		StarterInAppPopup.SetActive(true);
	}
	
	public virtual void SuperInAppOnClick()
	{
		SuperInAppPopup.SetActive(true);
	}
	
	public virtual void MegaInAppOnClick()
	{
		MegaInAppPopup.SetActive(true);
	}
	
	public virtual void SuperMegaInAppOnClick()
	{
		SuperMegaInAppPopup.SetActive(true);
	}
	
	public virtual void JumboInAppOnClick()
	{
		JumboInAppPopup.SetActive(true);
	}
	
	public virtual void TwitterInAppPopupOnClick()
	{
		TwitterInAppPopup.SetActive(true);
	}
	
	public virtual void FBFreeGemPopupOnClick()
	{
		FBInAppPopup.SetActive(true);
	}
	
	public virtual void RemoveAdBuyOnClick()
	{
	}
	
	/// <summary>
	/// Reuses the loading panel for purchases with its progress bar hidden; StopInAppLoading shows
	/// the bar again for scene loads.
	/// </summary>
	public virtual void ShowInAppLoading()
	{
		loadingBar.gameObject.SetActive(false);
		loadingContent.SetActive(true);   
	}
	
	public virtual void StopInAppLoading()
	{
		loadingBar.gameObject.SetActive(true);
		loadingContent.SetActive(false);   
	}
	
	/// <summary>
	/// The loading panel appears only when BuyGemsProduct returns true, and it stays until
	/// failedPurchase or purchasedGems calls StopInAppLoading.
	/// </summary>
	public virtual void StarterBuyOnClick()
	{
		if(InAppObj.BuyGemsProduct(MilitaryPurchaser.kBundleStarter200Gems, this.gameObject))	
			ShowInAppLoading();
	}
	
	public virtual void SuperBuyOnClick()
	{
		if(InAppObj.BuyGemsProduct(MilitaryPurchaser.kBundleSuperPack500Gems, this.gameObject))	
			ShowInAppLoading();
	}
	
	public virtual void MegaBuyOnClick()
	{
		if(InAppObj.BuyGemsProduct(MilitaryPurchaser.kBundleMegaPack1000Gems, this.gameObject))	
			ShowInAppLoading();
	}
	
	public virtual void SuperMegaBuyOnClick()
	{
		if(InAppObj.BuyGemsProduct(MilitaryPurchaser.kBundleSuperMegaPack3000Gems, this.gameObject))	
			ShowInAppLoading();
	}
	
	public virtual void JumboBuyOnClick()
	{
		if(InAppObj.BuyGemsProduct(MilitaryPurchaser.kBundleJumboPack10000Gems, this.gameObject))	
			ShowInAppLoading();
	}
	
	public virtual void RestoreProducts()
	{
		InAppObj.RestorePurchases();
	}
	
	public virtual void failedUploading(string msg)
	{
		Debug.Log("failedUploading : " + msg);
	}
	
	public virtual void failedPurchase(string msg)
	{
		Debug.Log("failedPurchase : " + msg);
		StopInAppLoading();
	}

	/// <summary>
	/// Adds the bought gems to the stored total; Update shows the new total while the car selector
	/// is open.
	/// </summary>
	public virtual void purchasedGems(int gems)
	{
			int  tempGem = PlayerPrefs.GetInt("GEMS");
			tempGem += gems; 
			PlayerPrefs.SetInt("GEMS", tempGem);
			StopInAppLoading();
	}
	
	public virtual void twitterForGems()
	{
		if(TwitterManager != null) TwitterManager.SendMessage("FollowOnTwitter");
	}
	
	public virtual void fbForGems()
	{
		if(FBManager != null) FBManager.SendMessage("FBLogin");
	}
	
	/// <summary>
	/// The stored track name is what StartGame later reads to pick the scene.
	/// </summary>
	public virtual void SilverHillSelected()
	{
		objAd.SendMessage("showInterstitialAd");
		Constants.CurrentTrackName = "SILVER";
		TrackSelectorNext();
	}
	
	public virtual void DecayedHillSelected()
	{
		objAd.SendMessage("showInterstitialAd");
		Constants.CurrentTrackName = "DECAYED";
		TrackSelectorNext();
	}
	
	public virtual void WhiteHillSelected()
	{
		objAd.SendMessage("showInterstitialAd");
		Constants.CurrentTrackName = "WHITE";
		TrackSelectorNext();
	}
	
	/// <summary>
	/// Follows the same pattern as carUnlock, using Constants.DecayedHillPrice; the flag set to 1
	/// is what Start and GamePurchased read.
	/// </summary>
	public virtual void PurchaseDecayedHill()
	{	
		int gems = PlayerPrefs.GetInt("GEMS");		
		
		if(gems >= Constants.DecayedHillPrice)
		{
			gems = gems - Constants.DecayedHillPrice;

			PlayerPrefs.SetInt("GEMS", gems);

			PlayerPrefs.SetInt(KEY_DECAYED_Hill,1);

			DecayedHillLocked.SetActive(false);
			DecayedHillUnlocked.SetActive(true);
			
			GemsCountTrackLabel.text = gems + string.Empty;
			
			InAppManager.SendMessage("ShowToast", "The Fractured Pinnacle unlocked");
			
		}
		else
		{
			storeMenu.SetActive(true);
		}
	}
	
	public virtual void PurchaseWhiteHills()
	{
		int gems = PlayerPrefs.GetInt("GEMS");		
		
		if(gems >= Constants.WhiteHillPrice)
		{
			gems = gems - Constants.WhiteHillPrice;

			PlayerPrefs.SetInt("GEMS", gems);

			PlayerPrefs.SetInt(KEY_WHITE_HILL,1);

			WhiteHillLocked.SetActive(false);
			WhiteHillUnlocked.SetActive(true);
			
			GemsCountTrackLabel.text = gems + string.Empty;
			
			InAppManager.SendMessage("ShowToast", "The Snowy Highlands unlocked");
		}
		else
		{
			storeMenu.SetActive(true);
		}
	}
	
	/// <summary>
	/// The showcase car is a copy of a game car: its scripts are removed and its body frozen, so it
	/// only stands on show.
	/// </summary>
	public virtual void freeObjectsFromComponenets(GameObject car)
	{
		foreach(MonoBehaviour script in car.GetComponentsInChildren<MonoBehaviour>())
			Destroy(script);
		// Only the root Rigidbody is made kinematic; bodies on child objects are left as they are.
		Rigidbody body = car.GetComponent<Rigidbody>();
		if(body != null)
			body.isKinematic = true;
	}
	
	public virtual void nextCarBtn()
	{
	}
	
	public virtual void previousCarBtn()
	{
	}
	
	public virtual void Main ()
	{
	}
}
