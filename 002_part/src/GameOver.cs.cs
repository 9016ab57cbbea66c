/*
 * Counts the final distance, gems, health kits and total score up on their labels, playing this
 * object's audio until the total finishes. Each Update* call stores a target and, except for the
 * total, starts that counter; finishing one counter starts the next, in the order distance, gems,
 * health kits, total.
 */
using UnityEngine;

/// <summary> Stuff after the game is over. </summary>
/// Shows score and all.
public class GameOver : MonoBehaviour {

	public UILabel distanceLabel;
	public UILabel gemsLabel;
	public UILabel healthLabel;
	public UILabel TotalScoreLabel;

	private float distanceCovered;
	private int gemsTaken;
	private int healthKitTaken;
	private int TotalScoreValue;

	private float distanceCoveredTxt;
	private int gemsTakenTxt;
	private int healthKitTakenTxt;
	private int TotalScoreValueTxt;

	private bool startDist;
	private bool startGems;
	private bool startHealthKit;
	private bool startTotal;

	public float volume;

	public void Start () {

	}

    /// <summary> This function is called when this script is enabled. </summary>
    public void OnEnable() {
		// Every enable clears the flags and targets, so no counter runs until a new value arrives.
		startDist = false;
		startGems = false;
		startHealthKit = false;
		startTotal = false;

		distanceCovered = 0;
		gemsTaken = 0;
		healthKitTaken = 0;
		TotalScoreValue = 0;

		if(PlayerPrefs.HasKey("SOUND")){
			volume = PlayerPrefs.GetFloat("SOUND");
		}
		else
			volume = 0.5f;

		GetComponent<AudioSource>().volume = volume;
		GetComponent<AudioSource>().Play();
	}

	public void Update () {

		// Steps 100 per frame and snaps to the target on reaching or passing it. For example, a
		// target of 250 shows 100, then 200, then 300, which snaps to 250 and starts the gem
		// counter.
		if(startDist){
			distanceCoveredTxt += 100;
			if(distanceCoveredTxt >= distanceCovered){
				startDist = false;
				distanceCoveredTxt = distanceCovered;
				startGems = true;
			}
		}

		if(startGems){
			gemsTakenTxt += 10;
			if(gemsTakenTxt >= gemsTaken){
				startGems = false;
				gemsTakenTxt = gemsTaken;
				startHealthKit = true;
			}
		}

		if(startHealthKit){
			healthKitTakenTxt += 10;
			if(healthKitTakenTxt >= healthKitTaken){
				startHealthKit = false;
				healthKitTakenTxt = healthKitTaken;
				startTotal = true;
			}
		}

		if(startTotal){
			// Totals above 20000 step by 400 per frame instead of 150 so they finish quickly, and
			// reaching the total stops the audio.
			if(TotalScoreValue > 20000)
				TotalScoreValueTxt += 400;
			else TotalScoreValueTxt += 150;

			if(TotalScoreValueTxt >= TotalScoreValue){
				startTotal = false;
				TotalScoreValueTxt = TotalScoreValue;
				GetComponent<AudioSource>().Stop();
			}
		}

		distanceLabel.text = distanceCoveredTxt + " m";
		gemsLabel.text = gemsTakenTxt.ToString();
		healthLabel.text = healthKitTakenTxt.ToString();
		TotalScoreLabel.text = TotalScoreValueTxt.ToString();
	}

	public void MainMenu () {

		Time.timeScale = 1;
		Debug.Log(Time.timeScale);
		Application.LoadLevel("MainMenu");
	}

	public void Restart () {

		Time.timeScale = 1;
		Debug.Log(Time.timeScale);
		Application.LoadLevel(Application.loadedLevel);
	}

	public void UpdateDistance (float dist) {
		distanceCovered = dist;
		startDist = true;
	}

	public void UpdateGems (int gem) {
		gemsTaken = gem;
		startGems = true;
	}

	public void UpdateHealthKit (int kit) {
		healthKitTaken = kit;
		startHealthKit = true;
	}

	/// <summary>
	/// Only stores the total; its counter starts once the health-kit counter completes.
	/// </summary>
	public void updateTotalScore (int total) => TotalScoreValue = total;
}
