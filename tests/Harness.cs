using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The game keeps static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the example as a player would, with the Constants and the stand-ins' test switches
/// back at their first-launch values, and reads what the scene holds.
/// </summary>
static class Harness
{
	public static void Start(string prefsPath = null)
	{
		Constants.soundVolume = Constants.musicVolume = 0.5f;
		Constants.currentVehicleName = "Military_Vehicle";
		Constants.currentAcheivementNumber = 1;
		Constants.acheivementsCompleted = 0;
		Constants.CurrentTrackName = "SILVER";
		Constants.moveToMissions = Constants.IsRewardVideoAvailable = Constants.IsUnityRewardVideoAvailable = false;
		InterstitialAd.fillForTest = false;
		Advertisement.resultForTest = null;
		MilitaryPurchaser.paidForTest = false;
		UnityEngine.Random.InitState(7);
		Player.Start(prefsPath);
	}

	/// <summary> From the main menu to the start of a race on the SILVER track, with the car on show. </summary>
	public static void Race(string level = "Easy")
	{
		Run("tap MainMenu Play", "tap MainMenu carSelectorNext", "tap MainMenu SilverHillSelected", "tap MainMenu SelectComplexityLevel",
			"tap MainMenu " + level + "LevelBtn", "wait 0.2");
	}

	/// <summary> From a race back to the main menu through the pause menu and its confirmation. </summary>
	public static void Leave()
	{
		Run("key Escape", "tap Pause MenuBtnClicked", "tap Pause MenuConfirmationOkBtnClicked");
	}

	public static GameObject Car => GameObject.Find(Constants.currentVehicleName);
	public static GameLogics Logic => Car.GetComponent<GameLogics>();
	public static HUDValues Hud => Get<HUDValues>("HUD");
	public static Vector3 Waypoint(int number) => Find("RightPath").transform.Find(number.ToString()).position;

	/// <summary> Puts the car on the road just past a waypoint, as if it had driven there. </summary>
	public static void Place(int number, float x = 3)
	{
		Logic.currentPoint = Find("RightPath").transform.Find(number.ToString());
		Logic.nextPoint = Find("RightPath").transform.Find((number + 1).ToString());
		Car.transform.position = Logic.lastPosition = new Vector3(x, 0, Waypoint(number).z + 1);
		Car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
	}

	public static void Run(params string[] commands)
	{
		foreach(string command in commands)
			Player.Run(command);
	}

	public static GameObject Find(string path) => GameObject.Find(path);
	public static bool Shown(string path) => GameObject.Find(path) != null;
	public static T Get<T>(string path) => GameObject.Find(path).GetComponent<T>();
	public static string Text(string path) => Get<UILabel>(path).text;
	public static bool Logged(string line) => EngineHost.Log.Any(l => l.Contains(line));

	public static string TempPrefs()
	{
		string path = Path.GetTempFileName();
		File.Delete(path);
		return path;
	}
}
