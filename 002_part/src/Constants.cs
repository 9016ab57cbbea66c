using UnityEngine;

/// <summary>
/// Values the scenes share: the chosen car, track and mission, the volumes, the reward-video flags, the
/// preference keys and the track prices.
/// </summary>
public static class Constants
{
	public static float soundVolume = 0.5f;
	public static float musicVolume = 0.5f;

	// The car every first launch starts with.
	public static string currentVehicleName = "Military_Vehicle";

	// 1-based mission number, and how many missions are done.
	public static int currentAcheivementNumber = 1;
	public static int acheivementsCompleted = 0;

	// The title each mission earns, by 0-based mission index.
	public static string[] Achievements = {
		"Road Rookie", "Convoy Driver", "Steady Hands", "Survivor", "Careful Captain",
		"Iron Escort", "Gem Hunter", "Treasure Keeper", "Safe Collector", "Combat Novice",
		"Combat Veteran", "Combat Collector", "Combat Hoarder", "General's Driver", "Flawless General",
		"Guardian General", "General's Treasury", "Truck Rookie", "Truck Collector", "Truck Guardian",
		"Truck Treasurer", "Truck Survivor", "Truck Master", "Truck Millionaire", "Legend of the Hills" };

	// SILVER, DECAYED or WHITE.
	public static string CurrentTrackName = "SILVER";

	// Set on the way back to the menu to open the mission list at once.
	public static bool moveToMissions = false;

	public static bool IsRewardVideoAvailable = false;
	public static bool IsUnityRewardVideoAvailable = false;

	public const string PREF_COMPLEXITY_LEVEL = "COMPLEXITY_LEVEL";
	public const string PREF_DIST_UNIT = "DIST_UNIT";
	public const string SeleCarPrefs = "SELECTED_CAR";
	// Followed by a car name: 1 when that car is owned.
	public const string CurrentCarPrefs = "CAR_";

	public static int DecayedHillPrice = 500;
	public static int WhiteHillPrice = 1000;
}
