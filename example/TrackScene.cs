/*
 * Lays out one track scene in code for scene index 1 to 3; the index only picks the title shown on
 * the HUD. Waypoints are placed by Z, 20 units apart along +z and ending at the finish line, and
 * the road, walls, sections, pickups and traffic are all placed against them. The UI panels, pause
 * and mission check are built before the vehicles. The vehicle loop runs last because it wires the
 * chosen vehicle into the camera, sound, HUD, pause, mission check and horn button that already
 * exist. Helpers at the end build the paths, the traffic and pickup prefabs, colliders, sound
 * sources and hidden menus.
 */
using UnityEngine;
using Make = Build;

/// <summary>
/// Scenes 1, 2 and 3, the SILVER, DECAYED and WHITE tracks, laid out as the editor would have: a straight road along
/// +z whose 82 numbered waypoints (the right path the player drives, the left path of oncoming traffic) rise toward
/// the finish line; walls, locked sections and a track patch; the three vehicles (only the chosen one is woken, by
/// VehicleActivator); the traffic, gem and health-kit prefabs; the NGUI root with the HUD, pause, settings, store,
/// continue, game-over and mission menus, each button wired to its handler on the HUD, Pause, GameOver or the chosen
/// vehicle; the services' stand-ins. The tracks differ only in their title.
/// </summary>
public static class TrackScene
{
	/// <summary>
	/// Indexed by scene number; scene 0 is the main menu, so entry 0 is blank.
	/// </summary>
	static readonly string[] Titles = { "", "Silver Hill", "Decayed Hill", "White Hill" };
	/// <summary>
	/// Matched against Constants.currentVehicleName to pick which vehicle the scene wires up.
	/// </summary>
	static readonly string[] VehicleNames = { "Military_Vehicle", "MilitaryCombat", "GAZ-66" };

	/// <summary> Where waypoint n of either path lies along the road: 82 just short of the finish line at 0. </summary>
	static float Z(int n) => 20 * (n - 82) - 10;

	/// <summary>
	/// Z(n) = 20(n - 82) - 10, so Z(1) = -1630, Z(3) = -1590 and Z(82) = -10.
	/// </summary>
	public static void Build(int index)
	{
		Light light = Make.Obj("Directional Light").AddComponent<Light>();
		// The camera starts 12 units behind the vehicles' start at Z(3), at z -1602, 6 units up
		// and over the right path.
		GameObject cam = Make.Obj("Main Camera", null, new Vector3(3, 6, Z(3) - 12));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<CamSmoothFollow>();
		CameraControl cameraControl = cam.AddComponent<CameraControl>();
		// The shake's rest pose is the camera's starting position with no rotation.
		ShakeCamera shake = cam.AddComponent<ShakeCamera>();
		(shake.originPosition, shake.originRotation, shake.shake_decay) = (cam.transform.position, Quaternion.identity, 0.02f);

		// The road. Path nodes are triggers above the road: traffic passes through them, the player car and the
		// horn's low rays do not.
		GameObject right = Path("RightPath", 3, false), left = Path("LeftPath", -3, true);
		GameObject lp = Make.Obj("LP");	// the debug spawner's copy of the first left waypoints, named by NameChanger
		lp.AddComponent<NameChanger>();
		// LP_1 to LP_12 copy the left path's first twelve positions, from z -1630 to z -1410.
		for(int n = 1; n <= 12; n++)
			Make.Obj("LP_" + n, lp, new Vector3(-3, 0, Z(n)));
		GameObject finish = Make.Obj("FinishLine");
		// The 20-deep trigger is centred at z 0, so its near face lies at -10, which is Z(82),
		// where the last waypoint of each path sits.
		Box(finish, new Vector3(60, 20, 20), true);
		finish.AddComponent<FinishLine>();
		foreach(int x in new[] { -10, 10 })
		{
			// Each wall is centred at z -820 and is 1700 long, spanning -1670 to 30, so it flanks
			// every waypoint and the finish. At x ±10, it stands 7 units beyond either path.
			GameObject wall = Make.Obj(x < 0 ? "OffTrack-Left" : "OffTrack-Right", null, new Vector3(x, 0, -820));
			// The walls are solid and tagged OffTrack, so CarCollisionTester calls
			// ActionOnCollision when the car hits one.
			wall.tag = "OffTrack";
			Box(wall, new Vector3(1, 20, 1700), false);
		}
		GameObject ground = Make.Obj("Ground");
		GameObject extra = Make.Obj("AdditionalTracks");
		// Both extra tiers start hidden and go to LevelLogic.additionalTracks, alongside its
		// three-entry groundYAddition and wayPointAdditions.
		GameObject[] additionalTracks = { Make.Obj("Track-Tier2", extra, false), Make.Obj("Track-Tier3", extra, false) };
		GameObject sections = Make.Obj("Sections"), sectionGrounds = Make.Obj("SectionGrounds");
		// Sections sit at waypoints 16, 20, 24 and 28; section 16, for example, is at z -1330.
		foreach(int n in new[] { 16, 20, 24, 28 })
		{
			// Locked below a mission level, a section gives way to its plain ground. Its trigger lies low: the car's
			// underside reaches it, the horn's rays pass above it.
			GameObject section = Make.Obj(n.ToString(), sections, new Vector3(0, 0, Z(n)));
			// The trigger spans y -5.2 to -0.8, so a player box at y 0, spanning -1 to 1, overlaps
			// only the trigger's top 0.2.
			Box(section, new Vector3(19, 4.4f, 2), true).center = new Vector3(0, -3, 0);
			TrackEnabler enabler = section.AddComponent<TrackEnabler>();
			// Each section starts with Closed showing, and with Open and its ground hidden.
			enabler.ground = Make.Obj("Ground-" + n, sectionGrounds, false);
			(enabler.enableTrack, enabler.disableTrack) = (Make.Obj("Open", section, false), Make.Obj("Closed", section));
		}
		TrackGenerator trackGenerator = Make.Obj("TrackGenerator").AddComponent<TrackGenerator>();
		// The patch sits at Z(15), which is z -1350, and becomes the generator's only prefab.
		GameObject patch = Make.Obj("Set_01", null, new Vector3(0, 0, Z(15)));
		Make.Obj("Road", patch);
		trackGenerator.trackPatches = new[] { Make.Prefab(patch) };
		(trackGenerator.addPointIndexes, trackGenerator.removePointIndexes) = (new[] { 10 }, new[] { 20 });

		// Prefabs: traffic, pickups and their effects.
		GameObject[] traffic = { Traffic("Jeep", right, left), Traffic("Truck", right, left), Traffic("Bus", right, left) };
		// Both pickups get the scene camera for GemLookAt; their tags, Gem and Health, come from
		// the tag argument.
		GameObject gem = Pickup("GemPickup", "Gem", false, cam), heart = Pickup("HealthKit", "Health", true, cam);
		// The generator gets the three traffic prefabs in the order Jeep, Truck, Bus.
		TrafficGenerator2 trafficGenerator = Make.Obj("TrafficGenerator").AddComponent<TrafficGenerator2>();
		trafficGenerator.trafficList = traffic;
		EffectGenerator effects = Make.Obj("EffectGenerator").AddComponent<EffectGenerator>();
		(effects.gemEffect, effects.healthEffect) = (Make.Prefab(Make.Obj("GemEffect")), Make.Prefab(Make.Obj("HealthEffect")));
		// It gets LP_12 as its left spawn point, LP_11 (20 units nearer the start) as its left
		// target, and the Jeep prefab.
		ac spawner = Make.Obj("ac").AddComponent<ac>();
		(spawner.spawnPointLeft, spawner.targetPointLeft, spawner.traffic) = (lp.transform.Find("LP_12"), lp.transform.Find("LP_11"), traffic[0]);

		// Services and sound.
		GameObject ads = Make.Obj("AdsManager");
		ads.AddComponent<AdsManager>();
		GameObject inApp = Make.Obj("InAppManager");
		// The same ads object serves the HUD as both objAd and AdmobMang, and serves Pause as
		// objAd.
		MilitaryPurchaser purchaser = inApp.AddComponent<MilitaryPurchaser>();
		GameObject[] services = new GameObject[4];
		string[] serviceNames = { "TwitterManager", "FBManager", "ChartBoostObj", "UnityAdObj" };
		for(int i = 0; i < 4; i++)
		{
			services[i] = Make.Obj(serviceNames[i]);
			if(i < 2)
				services[i].AddComponent<SignInStandIn>();
			else
				services[i].AddComponent<RewardVideoStandIn>();
		}
		// This one skid object is shared by every vehicle's GameLogics.
		GameObject skid = Make.Obj("SkidSound");
		Audio(skid, "skid");
		skid.AddComponent<SkidSoundController>();
		Audio(Make.Obj("BackgroundMusic"), "track_music", true).gameObject.AddComponent<MusicSoundManager>();
		// Sound's car is filled in by the vehicle loop with the chosen vehicle's engine source.
		Sound sound = Make.Obj("Sound").AddComponent<Sound>();
		Audio(sound.gameObject, "ambience");

		// The NGUI root, away from the road (the pause button's collider meets nothing): the HUD and the hidden menus.
		GameObject ui = Make.Obj("Camera", Make.Obj("UI Root-Scene", null, new Vector3(0, -1000, 0)));
		ui.AddComponent<Camera>();
		// FinishLine finds this object by the name HUD and sends it WonRescueMode, so the name
		// must stay.
		GameObject hudObject = Make.Obj("HUD", ui);
		Audio(hudObject, "hud");
		HUDValues hud = hudObject.AddComponent<HUDValues>();
		(hud.objAd, hud.AdmobMang, hud.InAppManager, hud.InAppObj) = (ads, ads, inApp, purchaser);
		(hud.TwitterManager, hud.FBManager, hud.ChartBoostObj, hud.UnityAdObj) = (services[0], services[1], services[2], services[3]);
		// This is the only place the scene index is used.
		Make.Label("Track", hudObject, Titles[index]);
		hud.distance = Make.Label("Distance", hudObject, "0.00 km");
		hud.speed = Make.Label("Speed", hudObject, "0  kmph");
		hud.gemText = Make.Label("Gem", hudObject, "0");
		hud.maxDistLabel = Make.Label("MaxDistance", hudObject, "0.00 km");
		hud.levelLabel = Make.Label("Level", hudObject, "1 of 25");
		hud.badgeSprite = Make.Sprite("Badge", hudObject, "badge_1");
		// The names run badge_1 to badge_25, one per mission title in Constants.Achievements.
		hud.badgesName = new string[25];
		for(int i = 0; i < 25; i++)
			hud.badgesName[i] = "badge_" + (i + 1);
		UISprite thumb = Make.Sprite("Thumb", hudObject, "Military-Vehicle-icon");
		thumb.gameObject.AddComponent<ThumbChanger>().thumbSprite = thumb;
		// Every vehicle's GameLogics gets this slider as cooperSlider.
		UISlider progress = Make.Slider("Progress", hudObject);
		(hud.lives, hud.lifeFinish) = (new GameObject[3], new GameObject[3]);
		// Three life sprites start shown and three lost-life sprites start hidden, paired by
		// index.
		for(int i = 0; i < 3; i++)
		{
			hud.lives[i] = Make.Sprite("Life" + (i + 1), hudObject, "life").gameObject;
			hud.lifeFinish[i] = Make.Sprite("LifeLost" + (i + 1), hudObject, "life-lost", false).gameObject;
		}
		hud.animatedText = Make.Label("AnimatedText", hudObject);
		hud.animGem = Make.Sprite("AnimGem", hudObject, "gem", false).gameObject;
		hud.animator = Make.Obj("TrophyPopup", hudObject).AddComponent<Animator>();
		(hud.popUpSound, hud.mileStoneSound, hud.healthSound, hud.lifeSound) = (Make.Clip("popup"), Make.Clip("milestone"), Make.Clip("health"), Make.Clip("life"));
		hud.LifeBtn = Make.Button("BuyLife", hudObject, "+1 Life: 70 gems", false);
		// Both buy buttons start hidden; a traffic hit in CarCollisionTester shows the health one.
		hud.healthBtn = Make.Button("BuyHealth", hudObject, "Full health: 30 gems", false);
		(hud.buyLifeBtn, hud.buyHealthBtn) = (hud.LifeBtn.gameObject, hud.healthBtn.gameObject);
		// The Pause object exists before its component so that buttons can target it; the
		// component is added later, with the pause menus.
		GameObject pauseObject = Make.Obj("Pause");
		Make.Wire(hud.LifeBtn.gameObject, hudObject, "buyLife");
		Make.Wire(hud.healthBtn.gameObject, hudObject, "buyHealth");
		// This button also gets the BoxCollider that becomes pause.pauseCollider.
		GameObject pauseButton = Make.Wire(Make.Button("PauseBtn", hudObject, "Pause").gameObject, pauseObject, "checkPause");
		GameObject horn = Make.Button("Horn", hudObject, "Horn").gameObject;	// wired to the chosen vehicle below
		Make.Buttons(hudObject, hudObject, "WatchVideo:watchAdsOnClick");
		// The countdown label starts at 3 and is handed to Pause as resumeCount.
		UILabel resumeCount = Make.Label("ResumeCount", hudObject, "3");

		// The blur is a sibling of the menus; it starts hidden and is shared with Pause.
		hud.screenBlur = Make.Sprite("ScreenBlur", ui, "blur", false).gameObject;
		hud.tutorialScreen = Menu(ui, "Anchor-Tutorial", "Tilt the phone or touch a side of the screen to steer", hudObject,
			"Tilt:tiltPressed", "Touch:touchePressed");
		hud.continueScreen = Menu(ui, "Anchor-Continue", "Continue for 50 gems?", hudObject, "ContinueWithGems:ContinueWithGems",
			"WatchVideo:watchAdsOnClick", "GiveUp:CancelContinue", "EndMission:CancelContinueRescue");
		hud.continueGemsLabel = Make.Label("GemCount", hud.continueScreen, "0");
		// Found by its child name, which Make.Buttons takes from the wiring string, so renaming
		// ContinueWithGems would make this lookup fail.
		hud.continueGemsBtn = hud.continueScreen.transform.Find("ContinueWithGems").GetComponent<UIButton>();
		hud.notEnoughGemsScreen = Menu(ui, "Anchor-NotEnoughGems", "Not enough gems", hudObject, "BuyGems:BuyGems", "GiveUp:CancelContinue");
		// Built with no buttons, because the game-over buttons added next send to this panel
		// itself, where GameOver is added.
		GameObject gameOverMenu = Menu(ui, "Anchor-GameOver", "Game Over", null);
		Make.Buttons(gameOverMenu, gameOverMenu, "Restart:Restart", "Menu:MainMenu");
		Audio(gameOverMenu, "tally");
		GameOver gameOver = gameOverMenu.AddComponent<GameOver>();
		(gameOver.distanceLabel, gameOver.gemsLabel) = (Make.Label("DistanceValue", gameOverMenu), Make.Label("GemsValue", gameOverMenu));
		(gameOver.healthLabel, gameOver.TotalScoreLabel) = (Make.Label("HealthKitValue", gameOverMenu), Make.Label("TotalScoreValue", gameOverMenu));
		hud.gameOverMenu = gameOverMenu;
		hud.rescueGameOver = Menu(ui, "Anchor-MissionFailed", "Mission failed", hudObject, "Retry:RescueRetry", "Menu:ReturnToMainMenu");
		hud.LostBadge = Make.Sprite("LostBadge", hud.rescueGameOver, "badge_1");
		// The store buttons send to the HUD, but its Back button, added next, sends to Pause.
		GameObject store = Menu(ui, "Anchor-Store", "Store", hudObject, "Starter:StarterInAppOnClick", "Super:SuperInAppOnClick",
			"Mega:MegaInAppOnClick", "SuperMega:SuperMegaInAppOnClick", "Jumbo:JumboInAppOnClick", "RemoveAd:RemoveAdOnClick",
			"Twitter:TwitterInAppPopupOnClick", "Facebook:FBFreeGemPopupOnClick");
		Make.Buttons(store, pauseObject, "Back:Back");
		// popupNames and take run in parallel; RemoveAd comes first here, and the HUD fields below
		// are assigned in this order.
		GameObject[] popups = new GameObject[8];
		string[] popupNames = { "RemoveAd", "Starter", "SuperPack", "MegaPack", "SuperMegaPack", "JumboPack", "Twitter", "Facebook" };
		string[] take = { "Buy:RemoveAdBuyOnClick", "Buy:StarterBuyOnClick", "Buy:SuperBuyOnClick", "Buy:MegaBuyOnClick",
			"Buy:SuperMegaBuyOnClick", "Buy:JumboBuyOnClick", "OK:twitterForGems", "OK:fbForGems" };
		// Each popup is a hidden child of the store panel.
		for(int i = 0; i < 8; i++)
			popups[i] = Menu(store, "Popup-" + popupNames[i], popupNames[i], hudObject, take[i], "Close:InAppBackBtnClick");
		(hud.removeAdPopup, hud.StarterInAppPopup, hud.SuperInAppPopup, hud.MegaInAppPopup) = (popups[0], popups[1], popups[2], popups[3]);
		(hud.SuperMegaInAppPopup, hud.JumboInAppPopup, hud.TwitterInAppPopup, hud.FBInAppPopup) = (popups[4], popups[5], popups[6], popups[7]);

		// The mission check and its menus.
		LevelLogic level = Make.Obj("LevelLogic").AddComponent<LevelLogic>();
		// The HUD and LevelLogic hold references to each other.
		hud.levelLogic = level;
		level.hud = hud;
		level.completedMenu = Menu(ui, "Anchor-Completed", "Mission completed", hudObject, "Next:RescueNextLevel", "Menu:ReturnToMainMenu",
			"Levels:ReturnToLevels");
		level.compliment = Make.Label("Compliment", level.completedMenu);
		level.completeText = Make.Label("CompleteText", level.completedMenu);
		level.WonBadge = Make.Sprite("WonBadge", level.completedMenu, "badge_1");
		level.compliments = new[] { "Well driven, soldier!", "Outstanding convoy!", "Mission accomplished!" };
		level.inCompleteMenu = Menu(ui, "Anchor-Incomplete", "Mission incomplete", hudObject, "Retry:RescueRetry", "Menu:ReturnToMainMenu",
			"Levels:ReturnToLevels");
		level.inCompleteText = Make.Label("InCompleteText", level.inCompleteMenu, "You missed:");
		level.LostBadge = Make.Sprite("LostBadge", level.inCompleteMenu, "badge_1");
		level.EmptyMsg = Make.Label("EmptyMsg", level.inCompleteMenu, "Reach the finish line").gameObject;
		// Four hidden rows, each made of a cross sprite named by LevelLogic.CrossSpriteName and an
		// empty label.
		level.LostConditions = new GameObject[4];
		for(int i = 0; i < 4; i++)
		{
			level.LostConditions[i] = Make.Obj("Condition" + (i + 1), level.inCompleteMenu, false);
			Make.Sprite("Sprite", level.LostConditions[i], level.CrossSpriteName);
			Make.Label("Label", level.LostConditions[i]);
		}
		(level.additionalTracks, level.ground, level.endPoint) = (additionalTracks, ground, finish);
		(level.groundYAddition, level.wayPointAdditions) = (new[] { 0, 0.5f, 1 }, new[] { 80, 81, 82 });

		// Pause, its menus and the settings sliders.
		Pause pause = pauseObject.AddComponent<Pause>();
		Audio(pauseObject, "pause");
		(pause.objAd, pause.storeMenu, pause.gameOverMenu, pause.screenBlur) = (ads, store, gameOverMenu, hud.screenBlur);
		(pause.resumeCount, pause.counterSound) = (resumeCount, Make.Clip("counter_tick"));
		// The pause button's own collider becomes pauseCollider.
		pause.pauseCollider = pauseButton.AddComponent<BoxCollider>();
		pause.pauseMenu = Menu(ui, "Anchor-Pause", "Paused", pauseObject, "Resume:Resumed", "Settings:Settings", "Restart:RestartConfirmation",
			"Menu:MenuBtnClicked", "Store:Store");
		// The pause menu's Store shows the store and hides the pause menu by the editor's wiring alone, after Pause.Store has noted it.
		GameObject storeButton = pause.pauseMenu.transform.Find("Store").gameObject;
		storeButton.AddComponent<UIButtonActivate>().target = store;
		// A second UIButtonActivate on the same button, set to hide the pause menu.
		UIButtonActivate hidePause = storeButton.AddComponent<UIButtonActivate>();
		(hidePause.target, hidePause.state) = (pause.pauseMenu, false);
		Make.Pop(pause.pauseMenu);
		// Found by the child name Resume, which comes from the wiring string.
		pause.ResumeButton = pause.pauseMenu.transform.Find("Resume").GetComponent<UIButton>();
		pause.settingsMenu = Make.Obj("Anchor-Setting", ui, false);
		GameObject settings = Make.Obj("Panel", pause.settingsMenu);
		foreach(string[] s in new[] { new[] { "Music", "musicVolume" }, new[] { "Sound", "fxSound" } })
		{
			UISlider slider = Make.Slider("Slider-" + s[0], settings, 0.5f, s[1]);
			// Unlike in the main menu, these sliders are linked to their Settings component
			// through volSlider.
			slider.gameObject.AddComponent<Settings>().volSlider = slider;
		}
		// Tilt and Touch are the first two buttons and are read back by index.
		GameObject[] inputButtons = Make.Buttons(settings, pauseObject, "Tilt:tiltBtnPressed", "Touch:touchBtnPressed", "Reset:ResetSettings",
			"Back:Back");
		(pause.tiltBtn, pause.touchBtn) = (inputButtons[0], inputButtons[1]);
		pause.ConfirmationMsg = Menu(ui, "Anchor-ConfirmMenu", "Leave the mission?", pauseObject, "Yes:MenuConfirmationOkBtnClicked", "No:CancelMenu");
		pause.RestartConfirmationObj = Menu(ui, "Anchor-ConfirmRestart", "Restart the mission?", pauseObject, "Yes:Restart", "No:CancelRestart");
		pause.InfoMsgPopup = Menu(ui, "InfoMsgPopup", "This vehicle is in use", pauseObject, "Close:ToastSideClick");

		// The three vehicles, all asleep; VehicleActivator wakes the chosen one.
		CarMain carMain = Make.Obj("CarMain").AddComponent<CarMain>();
		// CarTelemetry shares its object with CarMain.
		carMain.gameObject.AddComponent<CarTelemetry>();
		(carMain.MainCamera, carMain.MainLight, carMain.startupCar) = (cameraControl, light, 0);
		(carMain.BigTextStyle, carMain.TextStyle, carMain.BoxStyle, carMain.guiSkin) = (new GUIStyle(), new GUIStyle(), new GUIStyle(), new GUISkin());
		// Cars, vehicles and VehicleNames share indexes, so Cars[i] is the CarControl of
		// VehicleNames[i].
		carMain.Cars = new CarControl[3];
		hud.car = carMain;
		GameObject[] vehicles = new GameObject[3];
		for(int i = 0; i < 3; i++)
		{
			// All three vehicles start inactive at (3, 0, -1590), on right-path waypoint 3, which
			// matches currentPoint and nextPoint below.
			GameObject car = vehicles[i] = Make.Obj(VehicleNames[i], null, false);
			car.transform.position = new Vector3(3, 0, Z(3));
			// FinishLine reacts only to this tag.
			car.tag = "PlayerCar";
			// The box is solid, so the car collides with the walls and with traffic.
			Box(car, new Vector3(2, 2, 4), false);
			Rigidbody body = car.AddComponent<Rigidbody>();
			// The engine source is shared by VehicleAudio, by GameLogics and, for the chosen car,
			// by Sound.
			AudioSource engine = Audio(car, "engine", true);
			carMain.Cars[i] = car.AddComponent<CarControl>();
			car.AddComponent<CarSettings>();
			CarCameras cameras = car.AddComponent<CarCameras>();
			cameras.CameraLookAtPoint = Make.Obj("LookAt", car, new Vector3(0, 1, 4)).transform;
			EVP.VehicleController controller = car.AddComponent<EVP.VehicleController>();
			car.AddComponent<EVP.VehicleAudio>().engine.audioSource = engine;
			// CarCollisionTester calls GetComponent<GameLogics> on its own object, so both must be
			// on the car; logic.carState points back at it.
			CarCollisionTester collisions = car.AddComponent<CarCollisionTester>();
			// The horn's centre sits 1.8 units up and 2.5 units ahead of the car's origin.
			car.AddComponent<HornManager>().center = Make.Obj("Center", car, new Vector3(0, 1.8f, 2.5f));
			GameLogics logic = car.AddComponent<GameLogics>();
			(logic.vehCtrl, logic.wayPoints, logic.leftWayPoints, logic.trafficGenerator) = (controller, right, left, trafficGenerator);
			(logic.gem, logic.heart, logic.carState, logic.trackUpdater) = (gem, heart, collisions, trackGenerator.gameObject);
			(logic.engineSound, logic.windSound, logic.hudValues, logic.skidObject) = (engine, Audio(Make.Obj("Wind", car), "wind", true), hud, skid);
			(logic.cooperSlider, logic.isRescueMode, logic.maxWayPoint) = (progress, true, 82);
			// The headlights start off, as a hidden child holding a Light.
			logic.headLights = Make.Obj("HeadLights", car, false);
			logic.headLights.AddComponent<Light>();
			logic.renderers = new[] { Make.Obj("Body", car).AddComponent<Renderer>(), Make.Obj("Cabin", car).AddComponent<Renderer>() };
			logic.shadowObject = Make.Obj("Shadow", car);
			(logic.currentPoint, logic.nextPoint) = (right.transform.Find("3"), right.transform.Find("4"));
			// The five riders alternate sides and step 0.7 from back to front: rider 5, at r = 4,
			// sits at x -0.5, z 1.3.
			GameObject[] riders = new GameObject[5];
			for(int r = 0; r < 5; r++)
			{
				riders[r] = Make.Obj("Rider" + (r + 1), car, new Vector3(r % 2 == 0 ? -0.5f : 0.5f, 1.5f, -1.5f + 0.7f * r));
				riders[r].AddComponent<Animator>();
				riders[r].AddComponent<CharacterOnTop>();
			}
			// A trigger 12 wide, 15 units behind the car, that travels with it as its child.
			GameObject destroyer = Make.Obj("TrafficDestroyer", car, new Vector3(0, 0, -15));
			Box(destroyer, new Vector3(12, 6, 4), true);
			destroyer.AddComponent<TrafficDestroyer>();
			// Only the vehicle named in Constants.currentVehicleName is wired into the camera,
			// sound, pause, HUD, mission check and horn; if no name matches, those fields stay
			// unset.
			if(VehicleNames[i] == Constants.currentVehicleName)
			{
				(carMain.charactersOnTop, carMain.Payload, cameraControl.Target2) = (riders, body, cameras.CameraLookAtPoint);
				(sound.car, pause.playerCar, hud.playerCar) = (engine, car, car);
				(hud.gameLogics, level.gameLogic, level.collisionInfo) = (logic, logic, collisions);
				Make.Wire(horn, car, "viewFront");
			}
		}
		// VehicleActivator gets all three vehicles, which the loop above left inactive.
		Make.Obj("VehicleActivator").AddComponent<VehicleActivator>().vehicles = vehicles;
	}

	/// <summary> A path of waypoints "1".."82" at x; each node hands passing traffic its next waypoint. </summary>
	static GameObject Path(string name, float x, bool isLeft)
	{
		GameObject path = Make.Obj(name);
		// startNumber is 1, the first node name.
		path.AddComponent<NameChangerAdder>().startNumber = 1;
		for(int n = 1; n <= 82; n++)
		{
			// Nodes are named 1 to 82, which are the names Find looks up: 3 and 4 for the player's
			// start, and 1 for traffic's first target.
			GameObject node = Make.Obj(n.ToString(), path, new Vector3(x, 0, Z(n)));
			// The trigger spans y 2 to 5, above a player box at y 0 that tops out at 1.
			Box(node, new Vector3(6, 3, 2), true).center = new Vector3(0, 3.5f, 0);
			node.AddComponent<PathUpdater>().isLeft = isLeft;
		}
		return path;
	}

	/// <summary> A traffic car prefab: a tall box that reaches the path nodes above the road, four tyres. </summary>
	static GameObject Traffic(string name, GameObject right, GameObject left)
	{
		GameObject car = Make.Obj(name);
		car.tag = "Traffic";
		Box(car, new Vector3(2, 4, 4), false);
		// Being kinematic, the car is not pushed by collisions.
		car.AddComponent<Rigidbody>().isKinematic = true;
		Audio(car, "horn");
		VehicleScript vs = car.AddComponent<VehicleScript>();
		(vs.center, vs.rightPath, vs.leftPath, vs.target) = (Make.Obj("Center", car), right, left, right.transform.Find("1"));
		(vs.rotationSpeed, vs.movementSpeed, vs.maxWayPoints) = (5, 10, 82);
		vs.tyres = new GameObject[4];
		// The tyres sit at x ±1, with the front pair at z 1.5 and the rear pair at -1.5: Tyre4, at
		// i = 3, is at (1, -1, -1.5).
		for(int i = 0; i < 4; i++)
			vs.tyres[i] = Make.Obj("Tyre" + (i + 1), car, new Vector3(i % 2 == 0 ? -1 : 1, -1, i < 2 ? 1.5f : -1.5f));
		return Make.Prefab(car);
	}

	/// <summary> A gem or health-kit prefab: a trigger that turns to face the camera. </summary>
	static GameObject Pickup(string name, string tag, bool isHealth, GameObject cam)
	{
		GameObject pickup = Make.Obj(name);
		pickup.tag = tag;
		// A 1.4 trigger cube, so the car passes through it.
		Box(pickup, new Vector3(1.4f, 1.4f, 1.4f), true);
		RotateGem rotate = pickup.AddComponent<RotateGem>();
		(rotate.gemSound, rotate.healthSound, rotate.isHealth) = (Make.Clip("gem"), Make.Clip("health"), isHealth);
		pickup.AddComponent<GemLookAt>().mainCam = cam.transform;
		return Make.Prefab(pickup);
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		(box.size, box.isTrigger) = (size, trigger);
		// Returned so that callers can move its centre.
		return box;
	}

	/// <summary> A sound source with a blank clip; a looping one plays from the start, as set to play on awake. </summary>
	static AudioSource Audio(GameObject go, string clip, bool playOnAwake = false)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = Make.Clip(clip);
		// Only sources marked playOnAwake are started here; the others stay silent.
		if(playOnAwake)
			source.Play();
		return source;
	}

	/// <summary> A hidden panel with its title and buttons ("Name:Message") wired to target. </summary>
	static GameObject Menu(GameObject parent, string name, string title, GameObject target, params string[] buttons)
	{
		// Every menu starts hidden; with no button strings, it gets only its title.
		GameObject menu = Make.Obj(name, parent, false);
		Make.Label("Title", menu, title);
		Make.Buttons(menu, target, buttons);
		return menu;
	}
}
