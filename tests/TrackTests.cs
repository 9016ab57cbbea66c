/*
 * Plays the track scenes from the main menu and checks what a player meets: the race setup and
 * tutorial, steering by tilt or touch with the HUD following, traffic and horns, gem pickups and
 * track patches, crashes through the continue screen to game over, the reward video, the finish
 * line, pause with its countdown and menus, sound volumes, small scene helpers, and buttons that
 * must ignore a tap. Each test starts fresh through Harness, mixes Run commands with direct
 * changes such as Place, and reads the scene by path, tag, name and the engine log.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

/// <summary> Jobs 8 to 17: the track scenes, raced from the main menu. </summary>
public class TrackTests
{
	/// <summary>
	/// Camera path of the track scene's UI, the prefix for its anchors.
	/// </summary>
	const string Ui = "UI Root-Scene/Camera/";

	/// <summary>
	/// Counts objects of that name that are active in the hierarchy, so a copy that is hidden, or
	/// whose parent is, is left out.
	/// </summary>
	static int Active(string name) => EngineHost.Objects().Count(g => g.name == name && g.activeInHierarchy);

	[Fact]
	public void ARaceStartsWithTheChosenVehicleTheMissionAndTheTutorial()
	{
		Start();
		// The 5 saved gems appear on the HUD once the race starts.
		PlayerPrefs.SetInt("GEMS", 5);
		Race();
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Car);
		// Only the chosen vehicle is in the scene; the combat vehicle is absent.
		Assert.Null(Find("MilitaryCombat"));
		LevelLogic level = Get<LevelLogic>("LevelLogic");
		// With no mission done, the end point sits at x -13.1, there are 80 waypoints and no
		// sections, while grounds 16 and 28 are present.
		Assert.Equal(new Vector3(-13.1f, 0, 0), level.endPoint.transform.position);
		Assert.Equal(80, Logic.maxWayPoint);
		Assert.Equal(0, Find("Sections").transform.childCount);
		Assert.True(Shown("SectionGrounds/Ground-16") && Shown("SectionGrounds/Ground-28"));
		Assert.Equal("0.00 km", Text("Distance"));
		Assert.Equal("5", Text("Gem"));
		Assert.Equal("1 of 25", Hud.levelLabel.text);
		Assert.Equal("badge_1", Hud.badgeSprite.spriteName);
		// A first play: lower top speed for 30 s, and the tutorial before any steering, the race standing until the
		// input is chosen.
		Assert.Equal(25, Logic.vehCtrl.maxSpeedForward);
		Assert.True(Shown(Ui + "Anchor-Tutorial"));
		Assert.False(Hud.car.canSendInput);
		Vector3 start = Car.transform.position;
		Run("wait 1");
		// Time scale 0 holds the car where it started until an input is picked; once tilt is
		// chosen, 30.1 s later the cap rises from 25 to 35.
		Assert.Equal((0f, start), (Time.timeScale, Car.transform.position));
		Run("tap HUD tiltPressed", "wait 30.1");
		Assert.Equal(35, Logic.vehCtrl.maxSpeedForward);

		Leave();
		// The second race, on Hard, shows no tutorial, takes input at once and caps the speed at
		// about 40.
		Race("Hard");
		Assert.False(Shown(Ui + "Anchor-Tutorial"));
		Assert.True(Hud.car.canSendInput);
		Assert.InRange(Logic.vehCtrl.maxSpeedForward, 40, 40.1f);
		Assert.Equal(0, EngineHost.Errors);
	}

	[Fact]
	public void TiltOrTouchSteersAndTheHudFollowsTheDrive()
	{
		Start();
		Race();
		Run("tap HUD tiltPressed", "tilt 0.1", "wait 3");
		CarControl control = Car.GetComponent<CarControl>();
		Assert.Equal(0.029f, control.steerInput, 3);
		// GetChild(0).parent is the car's own transform, so Rider1 is looked up among the car's
		// direct children.
		Assert.True(Car.transform.GetChild(0).parent.Find("Rider1").GetComponent<Animator>().GetBool("Right"));
		Assert.EndsWith(" km", Text("Distance"));
		Assert.NotEqual("0.00 km", Text("Distance"));
		// The speed reads as a whole number with no leading zero, two spaces, then kmph.
		Assert.Matches("^[1-9][0-9]*  kmph$", Text("Speed"));
		Assert.True(Logic.cooperSlider.value > 0);

		// Touch, chosen in the pause menu's settings, steers once the race resumes.
		Run("tilt 0", "key Escape", "tap Pause Settings", "tap Pause tiltBtnPressed", "tap Pause Back", "tap Pause Resumed", "wait 1.5",
			"touch 0.2", "wait 0.2");
		// The touch at 0.2 steers left at -0.1 and sets Rider5's Left flag.
		Assert.Equal(-0.1f, control.steerInput, 3);
		Assert.True(Car.transform.Find("Rider5").GetComponent<Animator>().GetBool("Left"));
		Run("release");
		Leave();
		// Leaving the race has saved a best distance above 10 under MaxDistance.
		Assert.True(PlayerPrefs.GetFloat("MaxDistance") > 10);

		// With MILES saved, the next race shows distance in mi and speed in MPH.
		PlayerPrefs.SetString(Constants.PREF_DIST_UNIT, "MILES");
		Race();
		Run("wait 2");
		Assert.EndsWith(" mi", Text("Distance"));
		Assert.EndsWith("  MPH", Text("Speed"));
	}

	[Fact]
	public void TrafficSpawnsAheadFromThePoolAndOncomingCarsHonk()
	{
		Start();
		Race("Hard");
		// After 8 s on Hard all traffic is clones, twelve in all, with at least one more than 50
		// ahead of the car.
		Run("tap HUD tiltPressed", "wait 8");
		GameObject[] traffic = GameObject.FindGameObjectsWithTag("Traffic");
		Assert.NotEmpty(traffic);
		Assert.All(traffic, t => Assert.EndsWith("(Clone)", t.name));
		Assert.Contains(traffic, t => t.transform.position.z > Car.transform.position.z + 50);
		Assert.Equal(12, EngineHost.Objects().Count(g => g.tag == "Traffic"));

		// The Generate GUI button adds one more, set on the left side.
		Run("gui Generate");
		GameObject generated = EngineHost.Objects().Last(g => g.tag == "Traffic");
		Assert.True(generated.GetComponent<VehicleScript>().isLeft);
		Place(9, -3);
		// The car goes to x -3 past waypoint 9, then 30 behind and 1.7 below that car; viewFront
		// then makes the car ahead honk.
		Car.transform.position = generated.transform.position - new Vector3(0, 1.7f, 30);
		Run("tap " + Constants.currentVehicleName + " viewFront");
		Assert.True(generated.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void GemsArePickedUpAndTrackPatchesComeAndGo()
	{
		Start();
		Race();
		// Set_01 is shown after 8 s and gone 12 s later, with its removal logged.
		Run("tap HUD tiltPressed", "wait 8");
		Assert.True(Shown("Set_01"));
		Run("wait 12");
		// Picked-up gems are saved at once and shown on the HUD, and each has one active GemEffect
		// clone; no kits appear while undamaged.
		Assert.True(PlayerPrefs.GetInt("GEMS") > 0);
		Assert.Equal(PlayerPrefs.GetInt("GEMS").ToString(), Text("Gem"));
		Assert.Equal(PlayerPrefs.GetInt("GEMS"), Active("GemEffect(Clone)"));
		Assert.Equal(0, EngineHost.Objects().Count(g => g.tag == "Health"));
		Assert.False(Shown("Set_01"));
		Assert.True(Logged("Remove Command Set_01"));
	}

	[Fact]
	public void CrashesCostLivesUntilTheContinueScreenAndGameOver()
	{
		Start();
		Race();
		Run("tap HUD tiltPressed", "tilt 0.3");
		// Frames run with the tilt held until a crash costs a life, at most 600 of them.
		for(int frame = 0; frame < 600 && Hud.life == 3; frame++)
			EngineHost.Frame();
		Assert.Equal(2, Hud.life);
		// lives[2] hides and lifeFinish[2] shows, BuyLife appears, all traffic is cleared and the
		// car is frozen at its current waypoint, then freed within 0.4 s.
		Assert.False(Hud.lives[2].activeSelf);
		Assert.True(Hud.lifeFinish[2].activeSelf);
		Assert.True(Shown("HUD/BuyLife"));
		Assert.Equal(0, EngineHost.Objects().Count(g => g.tag == "Traffic" && g.activeInHierarchy));
		Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(Logic.currentPoint.position, Car.transform.position);
		Run("wait 0.4");
		Assert.False(Car.GetComponent<Rigidbody>().isKinematic);

		Run("wait 8");
		// At 0 lives the continue screen shows with its gem button disabled.
		Assert.Equal(0, Hud.life);
		Assert.True(Shown(Ui + "Anchor-Continue"));
		Assert.False(Hud.continueGemsBtn.isEnabled);
		Run("tap HUD CancelContinue", "wait 1");
		Assert.True(Shown(Ui + "Anchor-GameOver"));
		Assert.EndsWith(" m", Text(Ui + "Anchor-GameOver/DistanceValue"));
		// The game-over total equals maxDistance cut to whole metres.
		Assert.Equal(((int)Hud.maxDistance).ToString(), Text(Ui + "Anchor-GameOver/TotalScoreValue"));

		// Restart reloads scene 1 with 3 lives.
		Run("tap " + Ui + "Anchor-GameOver Restart", "wait 0.1");
		Assert.Equal(3, Hud.life);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void AWatchedVideoAddsGemsAndNoVideoSaysSo()
	{
		Start();
		Race();
		Run("tap HUD watchAdsOnClick");
		// With no ad result set, asking for a video reports it unavailable.
		Assert.True(Logged("Toast: Video unavailable"));
		// A completed video adds 50 gems, saved and shown, which enables the continue button.
		Find("HUD").SendMessage("IsVideoWatchedComplete", true);
		Assert.Equal(50, PlayerPrefs.GetInt("GEMS"));
		Assert.Equal("50", Text("Gem"));
		Assert.True(Hud.continueGemsBtn.isEnabled);
	}

	[Fact]
	public void CrossingTheFinishLineCompletesOrFailsTheMission()
	{
		Start();
		Race();
		Run("tap HUD tiltPressed");
		// Passing waypoint 80 finishes the race: time stops, the completed panel names the title
		// and the saved count becomes 1.
		Place(79);
		Run("wait 3");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown(Ui + "Anchor-Completed"));
		Assert.Equal("You have earned  'Road Rookie'", Text(Ui + "Anchor-Completed/CompleteText"));
		Assert.Equal(1, PlayerPrefs.GetInt("AcheivementsCompleted"));

		// Next plays the next mission, and the first again after the last.
		Run("tap HUD RescueNextLevel", "wait 0.1");
		Assert.Equal(("2 of 25", "badge_2"), (Hud.levelLabel.text, Hud.badgeSprite.spriteName));
		Place(79);
		Run("wait 3");
		Assert.Equal(2, PlayerPrefs.GetInt("AcheivementsCompleted"));
		// Set to the last mission, Next wraps to mission 1.
		Constants.currentAcheivementNumber = 25;
		Run("tap HUD RescueNextLevel", "wait 0.1");
		Assert.Equal(("1 of 25", "badge_1"), (Hud.levelLabel.text, Hud.badgeSprite.spriteName));
		Place(79);
		// ReturnToLevels loads scene 0 with the mission list showing 3 of 25 after three missions
		// were passed.
		Run("wait 3", "tap HUD ReturnToLevels", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Shown("UI Root/Camera/Anchor-Missions"));
		Assert.Equal("3 of 25", Text("UI Root/Camera/Anchor-Missions/CurrentLevel"));

		Run("tap MainMenu BackFromMission", "tap MainMenu SilverHillSelected", "tap MainMenu SelectComplexityLevel", "tap MainMenu EasyLevelBtn",
			"wait 0.2");
		// One minor collision breaks mission 3's no-collision condition: the incomplete panel
		// marks it crossed and the count stays 2.
		Logic.carState.minorColls = 1;
		Place(79);
		Run("wait 3");
		Assert.True(Shown(Ui + "Anchor-Incomplete"));
		Assert.Equal("Full passengers power", Text(Ui + "Anchor-Incomplete/Condition1/Label"));
		Assert.Equal("cross-box", Get<UISprite>(Ui + "Anchor-Incomplete/Condition1/Sprite").spriteName);
		Assert.False(Shown(Ui + "Anchor-Incomplete/EmptyMsg"));
		Assert.Equal(2, PlayerPrefs.GetInt("AcheivementsCompleted"));
		// Retry reloads scene 1 and sets time running again.
		Run("tap HUD RescueRetry");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseAndResumeCountsDownAndItsMenusWork()
	{
		Start();
		Race();
		// Escape pauses: time scale 0, pause panel and blur shown, music at 0.
		Run("tap HUD tiltPressed", "wait 1", "key Escape");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown(Ui + "Anchor-Pause") && Shown(Ui + "ScreenBlur"));
		Assert.Equal(0, Get<AudioSource>("BackgroundMusic").volume);

		// Resume counts down 3, 2, 1 at half a second each with time held at 0, then runs again
		// with the label back at 3 and counter_tick as the last one-shot.
		Run("tap Pause Resumed", "wait 0.5");
		Assert.Equal("2", Get<Pause>("Pause").resumeCount.text);
		Assert.Equal(0, Time.timeScale);
		Run("wait 0.5");
		Assert.Equal("1", Get<Pause>("Pause").resumeCount.text);
		Run("wait 0.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("3", Get<Pause>("Pause").resumeCount.text);
		Assert.Equal("counter_tick", Get<AudioSource>("Pause").lastOneShot.name);

		// Losing focus pauses the game too.
		Run("focus false");
		Assert.True(Get<Pause>("Pause").isPaused);
		// The pause settings switch input the same way the menu's do.
		Run("tap Pause Settings", "tap Pause tiltBtnPressed");
		Assert.Equal("Touch", PlayerPrefs.GetString("INPUT"));
		// The restart asks to confirm first, then reloads scene 1 with time running.
		Run("tap Pause ResetSettings", "tap Pause Back", "tap Pause RestartConfirmation");
		Assert.True(Shown(Ui + "Anchor-ConfirmRestart"));
		Run("tap Pause Restart");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, Application.loadedLevel);
		// Menu likewise asks to confirm, then loads scene 0.
		Run("key Escape", "tap Pause MenuBtnClicked");
		Assert.True(Shown(Ui + "Anchor-ConfirmMenu"));
		Run("tap Pause MenuConfirmationOkBtnClicked");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void SoundsFollowTheVolumesAndPause()
	{
		Start();
		// A sound volume saved before loading reaches the menu click and, in the race, the skid
		// and engine sounds, while music keeps its 0.5.
		PlayerPrefs.SetFloat("SOUND", 0.2f);
		PlayerPrefs.SetString("INPUT", "Tilt");
		EngineHost.LoadScene(0);
		Run("wait 0.1");
		Assert.Equal(0.2f, Get<AudioSource>("ClickSound").volume);
		Race();
		Run("wait 0.1");
		Assert.Equal(0.2f, Get<AudioSource>("SkidSound").volume);
		Assert.Equal(0.2f, Logic.engineSound.volume);
		Assert.Equal(0.5f, Get<AudioSource>("BackgroundMusic").volume);
		// A new sound volume from the pause settings reaches Constants at once and the engine
		// after resuming; SkidSound is not found while paused.
		Run("key Escape", "tap Pause Settings", "slide " + Ui + "Anchor-Setting/Panel/Slider-Sound 0.7", "tap Pause Back");
		Assert.Equal(0.7f, Constants.soundVolume, 3);
		Assert.False(Shown("SkidSound"));
		Run("tap Pause Resumed", "wait 2");
		Assert.Equal(0.7f, Logic.engineSound.volume, 3);
	}

	[Fact]
	public void SmallPartsShakeNameFaceSlideAndScale()
	{
		Start();
		Race();
		GameObject camera = Find("Main Camera");
		Vector3 origin = camera.transform.position;
		// Shake moves the camera within one frame and puts it back exactly within 0.2 s.
		camera.SendMessage("Shake", 0.05f);
		EngineHost.Frame();
		Assert.NotEqual(origin, camera.transform.position);
		Run("wait 0.2");
		Assert.Equal(origin, camera.transform.position);

		// LP's children are named by their 1-based position, so index 11 is "12".
		Assert.Equal("12", Find("LP").transform.GetChild(11).name);
		// Running RightPath's Start again renames a child from its position: index 4 becomes "5".
		Find("RightPath").transform.GetChild(4).name = "Node";
		Find("RightPath").SendMessage("Start");
		Assert.Equal("5", Find("RightPath").transform.GetChild(4).name);

		Run("tap HUD tiltPressed", "wait 10");
		// An active gem turns only about the vertical axis, so its rotation's x and z are 0.
		Quaternion gem = EngineHost.Objects().First(g => g.tag == "Gem" && g.activeInHierarchy).transform.rotation;
		Assert.Equal(0, gem.x);
		Assert.Equal(0, gem.z);

		// After 0.2 s the pause panel has grown to full scale.
		Run("key Escape", "wait 0.2");
		Assert.Equal(1, Find(Ui + "Anchor-Pause").transform.localScale.x);
		// The HUD thumb takes its sprite from the vehicle's name plus -icon.
		Constants.currentVehicleName = "Ambulance";
		Find(Ui + "HUD/Thumb").SendMessage("Start");
		Assert.Equal("Ambulance-icon", Get<UISprite>(Ui + "HUD/Thumb").spriteName);
	}

	[Fact]
	public void AHiddenOrDisabledButtonIgnoresATouchAndThePauseMenusStoreComesAndGoes()
	{
		Start();
		// Reset lies in the closed settings, Select is disabled while a locked car is on show: neither acts.
		Run("tap MainMenu ResetSettings", "tap MainMenu Play", "tap MainMenu NextCarAction", "tap MainMenu carSelectorNext");
		Assert.True(Get<MainMenu>("MainMenu").gameSelector.activeSelf);
		// The selected car is unchanged and no error was raised.
		Assert.Equal("Military_Vehicle", PlayerPrefs.GetString(Constants.SeleCarPrefs));
		Assert.Equal(0, EngineHost.Errors);

		Start();
		Race();
		// The pause menu's store hides the pause panel and opens its pack popups; backing out of
		// both shows the pause panel again.
		Run("tap HUD tiltPressed", "key Escape", "tap Pause Store", "tap HUD MegaInAppOnClick");
		Assert.True(Shown(Ui + "Anchor-Store/Popup-MegaPack"));
		Assert.False(Shown(Ui + "Anchor-Pause"));
		Run("tap HUD InAppBackBtnClick", "tap Pause Back");
		Assert.False(Shown(Ui + "Anchor-Store"));
		Assert.True(Shown(Ui + "Anchor-Pause"));
	}
}
