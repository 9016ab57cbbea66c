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
