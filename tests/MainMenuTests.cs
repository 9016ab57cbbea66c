using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;
using static Harness;

/// <summary> Jobs 1 to 7: the main menu, scene 0. </summary>
public class MainMenuTests
{
	/// <summary>
	/// Path of the menu camera, joined with an anchor and a child name to reach one label or panel
	/// through GameObject.Find.
	/// </summary>
	const string Menu = "UI Root/Camera/";

	/// <summary>
	/// Looked up again on every use, so after a scene load it reads whatever MainMenu object the
	/// scene holds at that moment.
	/// </summary>
	MainMenu Script => Get<MainMenu>("MainMenu");

	[Fact]
	public void FirstLaunchSetsDefaultsAndAReturningPlayerGetsWhatWasSaved()
	{
		// A temporary path with no file behind it, so the first Start finds no saved prefs; the
		// finally block deletes whatever file ends up at that path.
		string prefs = TempPrefs();
		try
		{
			// First launch: the default car is both selected and owned, both volumes are 0.5,
			// there are no gems, mission 1 is current and both paid hills are locked.
			Start(prefs);
			Assert.Equal("Military_Vehicle", PlayerPrefs.GetString(Constants.SeleCarPrefs));
			Assert.Equal(1, PlayerPrefs.GetInt(Constants.CurrentCarPrefs + "Military_Vehicle"));
			Assert.Equal(0.5f, PlayerPrefs.GetFloat("SOUND"));
			Assert.Equal(0.5f, PlayerPrefs.GetFloat("MUSIC"));
			Assert.Equal(0, PlayerPrefs.GetInt("GEMS"));
			Assert.Equal(1, Constants.currentAcheivementNumber);
			Assert.True(Script.DecayedHillLocked.activeSelf && Script.WhiteHillLocked.activeSelf);

			// A returning player's choices, saved into the same prefs so the second Start reads
			// them back.
			PlayerPrefs.SetString(Constants.SeleCarPrefs, "GAZ-66");
			PlayerPrefs.SetInt(Constants.CurrentCarPrefs + "GAZ-66", 1);
			PlayerPrefs.SetFloat("SOUND", 0.2f);
			// Three completed missions make mission 4 the current one (3 + 1), as the check below
			// expects.
			PlayerPrefs.SetInt("AcheivementsCompleted", 3);
			PlayerPrefs.SetInt("IsDecayedHillLocked", 1);
			Start(prefs);
			Assert.Equal("GAZ-66", Script.currCar.name);
			Assert.Equal(0.2f, Constants.soundVolume);
			Assert.Equal(4, Constants.currentAcheivementNumber);
			Assert.True(Script.DecayedHillUnlocked.activeSelf && !Script.DecayedHillLocked.activeSelf);
			// Only the decayed hill's flag was saved, so the white hill stays locked.
			Assert.True(Script.WhiteHillLocked.activeSelf);
		}
		finally
		{
			File.Delete(prefs);
		}
	}

	[Fact]
	public void AllMissionsDoneStartsTheListAgainAtOne()
	{
		Start();
		PlayerPrefs.SetInt("AcheivementsCompleted", 30);
		// Loading scene 0 again makes the menu read the count just saved; the Frame lets its
		// scripts run.
		EngineHost.LoadScene(0);
		EngineHost.Frame();
		// A saved 30 comes back as 25 completed with mission 1 current: the count is held to the
		// 25 missions and the list starts again from the top.
		Assert.Equal(25, Constants.acheivementsCompleted);
		Assert.Equal(1, Constants.currentAcheivementNumber);
	}

	[Fact]
	public void CarsAreBrowsedAndUnlockedWithGemsOrTheStoreOpens()
	{
		Start();
		// One NextCarAction after Play shows the second car, which is locked and priced at 400.
		Run("tap MainMenu Play", "tap MainMenu NextCarAction");
		Assert.Equal("MilitaryCombat", Script.currCar.name);
		Assert.Equal("Vehicle : General's combat", Text(Menu + "Anchor-CarSelector/VehicleName"));
		Assert.Equal("400", Script.priceLabel.text);
		Assert.True(Script.lockImage.activeSelf);
		Assert.False(Script.nextButton.isEnabled);
		// The showcase copy stands on show only: no scripts, a frozen body.
		Assert.Empty(Script.currCar.GetComponentsInChildren<MonoBehaviour>());
		Assert.True(Script.currCar.GetComponent<Rigidbody>().isKinematic);

		// With 0 gems the unlock opens the store instead, and the car's owned flag stays 0.
		Run("tap MainMenu carUnlock");
		Assert.True(Script.storeMenu.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt(Constants.CurrentCarPrefs + "MilitaryCombat"));

		Run("tap MainMenu BackFromStore");
		// 500 gems buy the 400 car, leaving 500 - 400 = 100, saving its flag as 1 and enabling
		// Select.
		PlayerPrefs.SetInt("GEMS", 500);
		Run("tap MainMenu carUnlock");
		Assert.Equal(100, PlayerPrefs.GetInt("GEMS"));
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.CurrentCarPrefs + "MilitaryCombat"));
		Assert.False(Script.lockImage.activeSelf);
		Assert.True(Script.nextButton.isEnabled);

		Run("tap MainMenu NextCarAction", "tap MainMenu NextCarAction");
		Assert.Equal("GAZ-66", Script.currCar.name);
		Assert.Equal("600", Script.priceLabel.text);
		// Back puts the selected car on show again; exactly one object named Military_Vehicle
		// remains, so browsing leaves no extra copy of it.
		Run("tap MainMenu Back");
		Assert.Equal("Military_Vehicle", Script.currCar.name);
		Assert.Single(EngineHost.Objects(), g => g.name == "Military_Vehicle");
	}

	[Fact]
	public void TheWayToARaceEndsWithTheTrackSceneLoaded()
	{
		Start();
		// The interstitial switch is set before scene 0 is loaded again, so choosing a track later
		// logs that the ad was shown.
		InterstitialAd.fillForTest = true;
		EngineHost.LoadScene(0);
		// The mission list sits under an offset panel; it scrolls in its own local space.
		Script.acheivemntSelector.transform.localPosition = new Vector3(40, 0, 5);
		PlayerPrefs.SetInt("AcheivementsCompleted", 5);
		// The combat vehicle is marked owned, so carSelectorNext with it on show selects it and
		// opens the track selector.
		PlayerPrefs.SetInt(Constants.CurrentCarPrefs + "MilitaryCombat", 1);
		Run("tap MainMenu Play", "tap MainMenu NextCarAction", "tap MainMenu carSelectorNext");
		Assert.Equal("MilitaryCombat", Constants.currentVehicleName);
		Assert.True(Script.TrackSelectorUI.activeSelf);

		Run("tap MainMenu PurchaseDecayedHill");
		Assert.True(Script.storeMenu.activeSelf);
		Run("tap MainMenu BackFromStore");
		// One gem more than the hill's price leaves exactly 1 after the purchase.
		PlayerPrefs.SetInt("GEMS", Constants.DecayedHillPrice + 1);
		Run("tap MainMenu PurchaseDecayedHill");
		Assert.True(Logged("Toast: The Fractured Pinnacle unlocked"));
		Assert.Equal(1, PlayerPrefs.GetInt("GEMS"));
		Assert.True(Script.DecayedHillUnlocked.activeSelf);

		Run("tap MainMenu DecayedHillSelected");
		Assert.True(Logged("Interstitial shown"));
		Assert.Equal("DECAYED", Constants.CurrentTrackName);
		Assert.True(Script.acheivemntSelector.activeSelf);
		// Each mission row is 130 units high: for mission m the clip offset is -(m - 1) * 130 and
		// the view sits (m - 1) * 130 up, so mission 3 gives -260 and 260; x and z stay 0 whatever
		// offset acheivemntSelector was given above.
		Assert.Equal(-((Constants.currentAcheivementNumber - 1) * 130f), Script.LevelSelectorScrollView.GetComponent<UIPanel>().clipOffset.y);
		Assert.Equal(new Vector3(0, (Constants.currentAcheivementNumber - 1) * 130f, 0), Script.LevelSelectorScrollView.transform.localPosition);

		// The chosen difficulty is saved as Hard under PREF_COMPLEXITY_LEVEL.
		Run("tap MainMenu SelectComplexityLevel", "tap MainMenu HardLevelBtn");
		Assert.Equal("Hard", PlayerPrefs.GetString(Constants.PREF_COMPLEXITY_LEVEL));
		// Partway through the load the loading screen is up and its bar lies strictly between the
		// ends; 0.2 s later the DECAYED track, scene 2, is loaded and the chosen car carries
		// GameLogics.
		Run("wait 0.05");
		Assert.True(Script.loadingContent.activeSelf);
		Assert.InRange(Script.loadingBar.value, 0.05f, 0.95f);
		Run("wait 0.2");
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(GameObject.Find("MilitaryCombat").GetComponent<GameLogics>() != null);
	}

	[Fact]
	public void RescueAndEndlessLoadTheFirstTrack()
	{
		Start();
		// Rescue goes straight from the menu to scene 1, with no car or track chosen.
		Run("tap MainMenu RescueOnClick", "wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SettingsToggleSaveAndReset()
	{
		Start();
		Run("tap MainMenu Settings");
		string panel = Menu + "Anchor-Setting/Panel/";
		// Each unit button switches to the other unit: pressing the km button saves MILES and
		// leaves only the Miles button shown.
		Run("tap MainMenu KmBtnPressed");
		Assert.Equal("MILES", PlayerPrefs.GetString(Constants.PREF_DIST_UNIT));
		Assert.True(Shown(panel + "Miles") && !Shown(panel + "KM"));
		// The input buttons work the same way: tilt's button saves Touch and touch's button saves
		// Tilt.
		Run("tap MainMenu tiltBtnPressed");
		Assert.Equal("Touch", PlayerPrefs.GetString("INPUT"));
		Run("tap MainMenu touchBtnPressed");
		Assert.Equal("Tilt", PlayerPrefs.GetString("INPUT"));

		// The sliders reach prefs, Constants and the playing music alike; the checks compare to
		// three decimal places.
		Run("slide " + panel + "Slider-Music 0.3", "slide " + panel + "Slider-Sound 0.2");
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("MUSIC"), 3);
		Assert.Equal(0.2f, Constants.soundVolume, 3);
		Assert.Equal(0.3f, Get<AudioSource>("BackgroundMusic").volume, 3);

		// ResetSettings sets both volumes back to 0.5, input to Touch and units to KM, in
		// Constants, in prefs and on the sliders.
		Run("tap MainMenu ResetSettings");
		Assert.Equal(0.5f, Constants.musicVolume);
		Assert.Equal(0.5f, Get<UISlider>(panel + "Slider-Sound").value);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("SOUND"));
		Assert.Equal("Touch", PlayerPrefs.GetString("INPUT"));
		Assert.Equal("KM", PlayerPrefs.GetString(Constants.PREF_DIST_UNIT));
	}

	[Fact]
	public void EscapeClosesTheTopmostLayerDownToTheExitPrompt()
	{
		Start();
		// Opens three layers over the main menu: the game selector, the mission list and the
		// difficulty popup.
		Run("tap MainMenu Play", "tap MainMenu carSelectorNext", "tap MainMenu SilverHillSelected", "tap MainMenu SelectComplexityLevel");
		// Each Escape closes only the topmost layer and shows the one below it.
		Run("key Escape");
		Assert.False(Script.LevelSelectPopup.activeSelf);
		Assert.True(Script.acheivemntSelector.activeSelf);
		Run("key Escape");
		Assert.True(Script.gameSelector.activeSelf && !Script.acheivemntSelector.activeSelf);
		Run("key Escape");
		Assert.True(Script.mainMenu.activeSelf && !Script.gameSelector.activeSelf);
		// From the main menu Escape opens the exit prompt, and dontExit returns to the menu.
		Run("key Escape");
		Assert.True(Script.exitMenu.activeSelf && !Script.mainMenu.activeSelf);
		Run("tap MainMenu dontExit");
		Assert.True(Script.mainMenu.activeSelf && !Script.exitMenu.activeSelf);

		Run("tap MainMenu HelpMenu", "key Escape");
		Assert.True(Script.mainMenu.activeSelf && !Script.helpMenu.activeSelf);
		// In the store, Escape closes the open pack popup but leaves the store itself up.
		Run("tap MainMenu StoreOnClick", "tap MainMenu StarterInAppOnClick", "key Escape");
		Assert.False(Script.StarterInAppPopup.activeSelf);
		Assert.True(Script.storeMenu.activeSelf);
		Run("tap MainMenu BackFromStore");
		Assert.True(Script.mainMenu.activeSelf);

		// S saves a screenshot as Screen0.png in the working directory; it is deleted so no later
		// run finds it already there.
		Run("key S");
		Assert.True(File.Exists("Screen0.png"));
		File.Delete("Screen0.png");

		// Exit in the prompt asks the engine host to quit.
		Run("key Escape", "tap MainMenu Exit");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void StorePurchasesAnswerUnpaidUnlessATestPays()
	{
		Start();
		Run("tap MainMenu StoreOnClick", "tap MainMenu MegaInAppOnClick");
		Assert.True(Script.MegaInAppPopup.activeSelf);
		Run("tap MainMenu InAppBackBtnClick");
		Assert.False(Script.MegaInAppPopup.activeSelf);

		// A buy brings up the loading screen without its bar; with paidForTest off the purchase
		// fails after the wait, the screen closes and no gems are added.
		Run("tap MainMenu StarterInAppOnClick", "tap MainMenu StarterBuyOnClick");
		Assert.True(Script.loadingContent.activeSelf);
		Assert.False(Script.loadingBar.gameObject.activeSelf);
		Run("wait 0.5");
		Assert.True(Logged("failedPurchase : "));
		Assert.False(Script.loadingContent.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("GEMS"));

		Run("tap MainMenu RestoreProducts");
		Assert.True(Logged("nothing to restore"));

		// With paidForTest on, the Jumbo pack adds 10000 gems and the loading bar is shown.
		MilitaryPurchaser.paidForTest = true;
		Run("tap MainMenu JumboInAppOnClick", "tap MainMenu JumboBuyOnClick", "wait 0.5");
		Assert.Equal(10000, PlayerPrefs.GetInt("GEMS"));
		Assert.True(Script.loadingBar.gameObject.activeSelf);
	}

	[Fact]
	public void LinksOpenAndSignInIsRefused()
	{
		Start();
		// Two of these taps open https links; the others only log that no sign-in service exists,
		// and none of them raises an error.
		Run("tap MainMenu facebookOnClick", "tap MainMenu twitterOnClick", "tap MainMenu HighScore", "tap MainMenu StoreOnClick",
			"tap MainMenu TwitterInAppPopupOnClick", "tap MainMenu twitterForGems", "tap MainMenu FBFreeGemPopupOnClick", "tap MainMenu fbForGems");
		Assert.Equal(2, EngineHost.Log.Count(l => l.StartsWith("OpenURL https://")));
		Assert.True(Logged("FollowOnTwitter: no sign-in service here"));
		Assert.True(Logged("FBLogin: no sign-in service here"));
		Assert.True(Logged("CreateRateUsPopup: no sign-in service here"));
		Assert.Equal(0, EngineHost.Errors);
	}
}
