/*
 * Lays out the main menu scene in code: a UI camera under the root, one anchor per panel beneath
 * it, and a MainMenu component whose fields are filled in from the objects as they are made. Every
 * button is built by Make.Buttons from a "Name:Message" string and sends its message to the
 * MainMenu object. The arrays Make.Buttons returns follow the order of those strings, and several
 * fields are taken from them by index. The three cars are built as prefabs, out of the scene,
 * followed by the music, the click sound and the service objects.
 */
using System.Collections.Generic;
using UnityEngine;
using Make = Build;

/// <summary>
/// Scene 0, the main menu, laid out as the editor would have: the NGUI root with one anchor per panel
/// (only the main menu showing), the MainMenu script wired to all of them and every button wired to its handler on
/// MainMenu, the three showcase car prefabs,
/// the background music, the ads, billing and sign-in objects, blank art and clips.
/// </summary>
public static class MainMenuScene
{
	/// <summary>
	/// Inside this class, Build names this method, so the helper class is reached through the Make
	/// alias.
	/// </summary>
	public static void Build()
	{
		// Every panel is a child of this camera, so each panel's path reads UI Root/Camera/
		// followed by the anchor name.
		GameObject camera = Make.Obj("Camera", Make.Obj("UI Root"));
		camera.AddComponent<Camera>();
		// The MainMenu object is the target of every button below, so each button's message
		// reaches the MainMenu component.
		MainMenu menu = Make.Obj("MainMenu").AddComponent<MainMenu>();
		GameObject script = menu.gameObject;

		// The main menu is the only anchor built active; the others start hidden.
		menu.mainMenu = Panel(camera, "Anchor-Main", true);
		Make.Buttons(menu.mainMenu, script, "Play:Play", "Rescue:RescueOnClick", "Endless:EndlessOnClick", "Settings:Settings",
			"Help:HelpMenu", "Store:StoreOnClick", "RateUs:HighScore", "Facebook:facebookOnClick", "Twitter:twitterOnClick");

		menu.settingMenu = Panel(camera, "Anchor-Setting");
		GameObject settings = Make.Obj("Panel", menu.settingMenu);
		Make.Slide(settings);
		Make.Label("Title", settings, "Settings");
		// Each pair is a caption and the function the slider calls on its own object, where the
		// Settings component sits: Music calls musicVolume and Sound calls fxSound. Both sliders
		// start at 0.5, the default of the Constants volumes.
		foreach(string[] s in new[] { new[] { "Music", "musicVolume" }, new[] { "Sound", "fxSound" } })
		{
			Make.Label("Label-" + s[0], settings, s[0]);
			Make.Slider("Slider-" + s[0], settings, 0.5f, s[1]).gameObject.AddComponent<Settings>();
		}
		// The first four buttons, KM, Miles, Tilt and Touch, become the toggle fields by position,
		// so reordering the strings reassigns the fields.
		GameObject[] toggles = Make.Buttons(settings, script, "KM:KmBtnPressed", "Miles:MilesBtnPressed", "Tilt:tiltBtnPressed",
			"Touch:touchBtnPressed", "Reset:ResetSettings", "Back:Back");
		(menu.KmBtn, menu.MilesBtn, menu.tiltBtn, menu.touchBtn) = (toggles[0], toggles[1], toggles[2], toggles[3]);

		menu.exitMenu = Panel(camera, "Anchor-Exit");
		Make.Pop(menu.exitMenu);
		Make.Label("Question", menu.exitMenu, "Do you really want to quit?");
		Make.Buttons(menu.exitMenu, script, "Yes:Exit", "No:dontExit");

		menu.loadingContent = Panel(camera, "Anchor-Loading");
		Make.Label("Label", menu.loadingContent, "Loading...");
		menu.loadingBar = Make.Slider("LoadingBar", menu.loadingContent);

		menu.helpMenu = Panel(camera, "Anchor-Help");
		GameObject help = Make.Obj("Panel", menu.helpMenu);
		Make.Slide(help);
		Make.Label("Text", help, "Tilt or touch to steer. Drive the soldiers to the finish line, collect gems, avoid traffic.");
		Make.Buttons(help, script, "Back:Back");

		menu.storeMenu = Panel(camera, "Anchor-Store");
		Make.Label("Title", menu.storeMenu, "Store");
		// The first eight buttons line up with packs and take below; Restore is ninth, at index 8.
		GameObject[] store = Make.Buttons(menu.storeMenu, script, "Starter:StarterInAppOnClick", "Super:SuperInAppOnClick",
			"Mega:MegaInAppOnClick", "SuperMega:SuperMegaInAppOnClick", "Jumbo:JumboInAppOnClick", "RemoveAd:RemoveAdOnClick",
			"Twitter:TwitterInAppPopupOnClick", "Facebook:FBFreeGemPopupOnClick", "Restore:RestoreProducts", "Back:BackFromStore");
		menu.btnRestore = store[8];
		string[] packs = { "Starter: 200 gems", "Super Pack: 500 gems", "Mega Pack: 1000 gems", "Super Mega Pack: 3000 gems",
			"Jumbo Pack: 10000 gems", "Remove ads", "Follow us on Twitter for free gems", "Like us on Facebook for free gems" };
		string[] take = { "Buy:StarterBuyOnClick", "Buy:SuperBuyOnClick", "Buy:MegaBuyOnClick", "Buy:SuperMegaBuyOnClick",
			"Buy:JumboBuyOnClick", "Buy:RemoveAdBuyOnClick", "OK:twitterForGems", "OK:fbForGems" };
		GameObject[] popup = new GameObject[packs.Length];
		// Popup i is named after store button i (for example Popup-Starter) and starts hidden. It
		// holds its pack text, a button that sends take[i], and a Close button.
		for(int i = 0; i < packs.Length; i++)
		{
			popup[i] = Make.Obj("Popup-" + store[i].name, menu.storeMenu, false);
			Make.Pop(popup[i]);
			Make.Label("Text", popup[i], packs[i]);
			Make.Buttons(popup[i], script, take[i], "Close:InAppBackBtnClick");
		}
		(menu.StarterInAppPopup, menu.SuperInAppPopup, menu.MegaInAppPopup, menu.SuperMegaInAppPopup) = (popup[0], popup[1], popup[2], popup[3]);
		(menu.JumboInAppPopup, menu.removeAdPopup, menu.TwitterInAppPopup, menu.FBInAppPopup) = (popup[4], popup[5], popup[6], popup[7]);

		menu.gameSelector = Panel(camera, "Anchor-CarSelector");
		menu.labelVehicleName = Make.Label("VehicleName", menu.gameSelector);
		menu.gemCountLabel = Make.Label("Gems", menu.gameSelector, "0");
		// The price label and the Unlock button are children of the lock image, so hiding the lock
		// hides them too.
		menu.lockImage = Make.Sprite("Lock", menu.gameSelector, "lock").gameObject;
		menu.priceLabel = Make.Label("Price", menu.lockImage);
		Make.Buttons(menu.lockImage, script, "Unlock:carUnlock");
		// The Select button, at index 2, is the one stored as nextButton; index 3 is the store
		// button.
		GameObject[] cars = Make.Buttons(menu.gameSelector, script, "Previous:PreviousCarAction", "NextCar:NextCarAction",
			"Select:carSelectorNext", "Store:StoreOnClick", "Back:Back");
		(menu.nextButton, menu.btnStore) = (cars[2].GetComponent<UIButton>(), cars[3].GetComponent<UIButton>());

		menu.TrackSelectorUI = Panel(camera, "Anchor-TrackSelector");
		menu.GemsCountTrackLabel = Make.Label("Gems", menu.TrackSelectorUI, "0");
		Make.Buttons(menu.TrackSelectorUI, script, "SilverHill:SilverHillSelected", "Back:BackFromTrackSelector");
		string[] trackMessages = { "PurchaseDecayedHill", "DecayedHillSelected", "PurchaseWhiteHills", "WhiteHillSelected" };
		GameObject[] tracks = new GameObject[4];
		for(int i = 0; i < 4; i++)
		{
			// An even i is the locked state, and an i below 2 is the Decayed hill: i = 2 gives the
			// sprite WhiteHill_Locked, the message PurchaseWhiteHills and the caption Unlock for
			// 1000 gems.
			string hill = i < 2 ? "DecayedHill" : "WhiteHill", state = i % 2 == 0 ? "Locked" : "Unlocked";
			tracks[i] = Make.Sprite(hill + state, menu.TrackSelectorUI, hill + "_" + state).gameObject;
			// The prices are read from Constants when the scene is built, so the captions show
			// whatever those fields hold at that moment.
			int price = i < 2 ? Constants.DecayedHillPrice : Constants.WhiteHillPrice;
			Make.Wire(Make.Button("Button", tracks[i], i % 2 == 0 ? "Unlock for " + price + " gems" : hill).gameObject, script, trackMessages[i]);
		}
		(menu.DecayedHillLocked, menu.DecayedHillUnlocked, menu.WhiteHillLocked, menu.WhiteHillUnlocked) = (tracks[0], tracks[1], tracks[2], tracks[3]);

		menu.acheivemntSelector = Panel(camera, "Anchor-Missions");
		menu.currentLevelLabel = Make.Label("CurrentLevel", menu.acheivemntSelector, "1 of 25");
		menu.LevelSelectorScrollView = Make.Obj("LevelSelectorScrollView", menu.acheivemntSelector);
		menu.LevelSelectorScrollView.AddComponent<UIPanel>();
		// There is one row per title in Constants.Achievements, each 130 units below the last:
		// mission 3, at index 2, sits at y -260 and reads 3. Steady Hands.
		for(int i = 0; i < Constants.Achievements.Length; i++)
		{
			UILabel row = Make.Label("Mission" + (i + 1), menu.LevelSelectorScrollView, (i + 1) + ". " + Constants.Achievements[i]);
			row.transform.localPosition = new Vector3(0, -130f * i, 0);
		}
		Make.Buttons(menu.acheivemntSelector, script, "Play:SelectComplexityLevel", "Back:BackFromMission");

		menu.LevelSelectPopup = Panel(camera, "LevelSelectPopup");
		Make.Pop(menu.LevelSelectPopup);
		Make.Buttons(menu.LevelSelectPopup, script, "Easy:EasyLevelBtn", "Hard:HardLevelBtn", "Close:EasyhardSideClick");

		// carNames, carPrefabs and prices run in the same order, so the first car, the default
		// Constants.currentVehicleName, costs 0 and the others cost 400 and 600.
		menu.carPrefabs = new GameObject[3];
		string[] carNames = { "Military_Vehicle", "MilitaryCombat", "GAZ-66" };
		for(int i = 0; i < carNames.Length; i++)
			menu.carPrefabs[i] = Car(carNames[i]);
		menu.prices = new[] { 0, 400, 600 };
		menu.carPoint = Make.Obj("CarPoint", null, new Vector3(0, 0, 6)).transform;
		menu.listGameObject = new List<CarObject>();

		// The music plays from the start at volume 0; MusicSoundManager sits on the same object as
		// its AudioSource.
		AudioSource music = Make.Obj("BackgroundMusic").AddComponent<AudioSource>();
		(music.clip, music.volume) = (Make.Clip("menu_music"), 0);
		music.gameObject.AddComponent<MusicSoundManager>();
		music.Play();
		AudioPlayer click = Make.Obj("ClickSound").AddComponent<AudioPlayer>();
		click.gameObject.AddComponent<AudioSource>();
		click.clip = Make.Clip("click");

		menu.objAd = Make.Obj("AdsManager");
		menu.objAd.AddComponent<AdsManager>();
		menu.InAppManager = Make.Obj("InAppManager");
		// InAppObj is the MilitaryPurchaser component, and InAppManager is the object that holds
		// it.
		menu.InAppObj = menu.InAppManager.AddComponent<MilitaryPurchaser>();
		// The order of services matches the tuple below: TwitterManager, FBManager, then
		// RateUsAndroid.
		GameObject[] signIn = new GameObject[3];
		string[] services = { "TwitterManager", "FBManager", "RateUsAndroid" };
		for(int i = 0; i < services.Length; i++)
			(signIn[i] = Make.Obj(services[i])).AddComponent<SignInStandIn>();
		(menu.TwitterManager, menu.FBManager, menu.RateUsAndroid) = (signIn[0], signIn[1], signIn[2]);
	}

	/// <summary> An anchor under the UI camera; all but the main menu start hidden. </summary>
	static GameObject Panel(GameObject camera, string name, bool active = false) => Make.Obj(name, camera, active);

	/// <summary>
	/// A game car as a prefab, carrying the race scripts, body and rider that the showcase copy has to shed.
	/// </summary>
	static GameObject Car(string name)
	{
		GameObject car = Make.Obj(name);
		car.AddComponent<Rigidbody>();
		car.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
		car.AddComponent<CarControl>();
		car.AddComponent<CarSettings>();
		car.AddComponent<CarCameras>();
		car.AddComponent<CarExternalInput>();
		car.AddComponent<EVP.VehicleController>();
		// VehicleAudio's engine plays through an AudioSource added to the same car.
		car.AddComponent<EVP.VehicleAudio>().engine.audioSource = car.AddComponent<AudioSource>();
		car.AddComponent<GameLogics>();
		// CarCollisionTester looks up GameLogics on its own object, so the two must share the car.
		car.AddComponent<CarCollisionTester>();
		GameObject rider = Make.Obj("Rider", car, new Vector3(0, 1.5f, 0));
		// CharacterOnTop drives the Animator on its own object, so both components sit on the
		// rider.
		rider.AddComponent<Animator>();
		rider.AddComponent<CharacterOnTop>();
		// The car leaves the scene here, so none of its scripts run on it; only copies of it act.
		return Make.Prefab(car);
	}
}
