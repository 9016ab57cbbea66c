/*
 * Drives the in-game HUD and the gem balance of a run. Start reads the saved gems, distance unit,
 * record distance and volume from PlayerPrefs and finds the player car's GameLogics. Update then
 * turns its distance and speed into km or miles each frame, tracks the record and greys out
 * purchase buttons by gem balance. The gem field is the working balance, written back to the
 * "GEMS" pref after each change. decreaseLife opens the continue screen at zero lives, from which
 * ContinueWithGems, watchAdsOnClick or CancelContinue lead on.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HUDValues : MonoBehaviour {

	public GameObject objAd;
	public GameLogics gameLogics;
	public CarMain car;
	public int gem=0;
	public UILabel distance;
	public UILabel speed;
	public UILabel gemText;
	public GameObject playerCar;
	public GameObject[] lives;
	public GameObject[] lifeFinish;
	public int life=3;
	public UILabel animatedText;
	public GameObject animGem;
	public GameObject gameOverMenu;
	public GameObject notEnoughGemsScreen;
	public GameObject continueScreen;
	public bool alreadyDecrease = false;
	public UILabel maxDistLabel;
	/// <summary>
	/// Best distance in meters, loaded from "MaxDistance" in Start and saved back in OnDisable and
	/// CancelContinue.
	/// </summary>
	public float maxDistance=0;
	public Animator animator;
	public float vloume;
	public AudioClip popUpSound;
	public AudioClip mileStoneSound;
	public GameObject tutorialScreen;
	public GameObject rescueGameOver;
	public bool popUp = true;
	/// <summary>
	/// Cleared only in an Update frame where the run is still short of maxDistance, and TrophyPop
	/// plays nothing while it is true; on a run with no stored record maxDistance starts at 0, so
	/// it never clears.
	/// </summary>
	public bool firstTime=false;
	public int curSpeed=0;
	public LevelLogicV3 levelLogicV3;
	public LevelLogicV2 levelLogicV2;
	public LevelLogic levelLogic;

	private int mileStone=1500;
	/// <summary>
	/// Current run distance in whole meters, floored from gameLogics each frame.
	/// </summary>
	private float distancetravel=0;
	public int healthKitCollected=0;
	public int gemsCollected=0;
	public GameObject screenBlur;
	public GameObject AdmobMang;
	public GameObject InAppManager;
	public MilitaryPurchaser InAppObj;
	public GameObject TwitterManager;
	public GameObject FBManager;
	public GameObject buyLifeBtn;
	public GameObject buyHealthBtn;
	public UISprite badgeSprite;
	public UISprite LostBadge;
	public UILabel levelLabel;
	public string[] badgesName;
	public AudioClip healthSound;
	public AudioClip lifeSound;
	public GameObject ChartBoostObj;
	public GameObject UnityAdObj;
	public UIButton continueGemsBtn;
	public UILabel continueGemsLabel;
	public UIButton healthBtn;
	public UIButton LifeBtn;
	public bool IsKmCurrentDistance = true;
	public GameObject removeAdPopup;
	public GameObject StarterInAppPopup;
	public GameObject SuperInAppPopup;
	public GameObject MegaInAppPopup;
	public GameObject SuperMegaInAppPopup;
	public GameObject JumboInAppPopup;
	public GameObject TwitterInAppPopup;
	public GameObject FBInAppPopup;


	void Start () {
		// The car is found by the name in Constants.currentVehicleName, and GameLogics must be on
		// that same object for the distance and speed reads below.
		playerCar = GameObject.Find(Constants.currentVehicleName);
		gameLogics = (GameLogics)playerCar.GetComponent(typeof(GameLogics));
		
		distance = (UILabel)GameObject.Find("Distance").GetComponent(typeof(UILabel));
		distance.text = ""+gameLogics.distanceTravelled;

		if(PlayerPrefs.HasKey("GEMS")){
			gem = PlayerPrefs.GetInt("GEMS");
		}else{
			gem = 0;
		}

		gemText = (UILabel)GameObject.Find("Gem").GetComponent(typeof(UILabel));
		gemText.text = ""+gem;
		healthKitCollected = 0;
		life = 3;

		// A missing unit pref counts as kilometers; any stored value other than "KM" selects
		// miles.
		if (PlayerPrefs.HasKey (Constants.PREF_DIST_UNIT)) {
			if(PlayerPrefs.GetString(Constants.PREF_DIST_UNIT) == "KM"){
				IsKmCurrentDistance = true;
			}else{
				IsKmCurrentDistance = false;
			}
		}else{
			IsKmCurrentDistance = true;
		}

		if (PlayerPrefs.HasKey("MaxDistance") == false) {
			// With no stored record, distancetravel is still 0 here, so the record starts at 0.
			maxDistance = distancetravel;
			if(IsKmCurrentDistance){
				// Meters are shown with two decimals: 2500 m reads "2.50 km", or divided by
				// 1609.344 m per mile, "1.55 mi".
				maxDistLabel.text = ((float)(maxDistance/1000)).ToString("F2")+" km";
			}else{
				maxDistLabel.text = ((float)(maxDistance/1609.344f)).ToString("F2")+" mi";
			}
		}else{
			
			maxDistance = PlayerPrefs.GetFloat("MaxDistance");
			Debug.Log ("Current Max Dist = " + maxDistance);
			if(IsKmCurrentDistance){
				maxDistLabel.text = ((float)(maxDistance/1000)).ToString("F2")+" km";
			}else{
				maxDistLabel.text = ((float)(maxDistance/1609.344f)).ToString("F2")+" mi";
			}
			
		}
		popUp = true;
		firstTime = true;
		if(PlayerPrefs.HasKey("SOUND")){
			vloume = PlayerPrefs.GetFloat("SOUND");
		}else{
			vloume = 0.5f;
		}
		gameOverMenu.active = false;

		buyLifeBtn.SetActive(false);

		levelLabel.text = ""+Constants.currentAcheivementNumber+" of 25";
		// badgesName is indexed by the 1-based achievement number, so it needs an entry for each
		// number from 1 to 25.
		badgeSprite.spriteName = badgesName[Constants.currentAcheivementNumber-1];

		healthBtn = (UIButton)buyHealthBtn.GetComponent(typeof(UIButton));
		LifeBtn = (UIButton)buyLifeBtn.GetComponent(typeof(UIButton));
	}

	public void ShowTutorial(){
		objAd.SendMessage ("showInterstitialAd");
		tutorialScreen.SetActive (true);
	}
	
	public void tiltPressed(){
		// The chosen input is saved under "INPUT", car input is switched on and timeScale set to 1
		// so the run proceeds.
		PlayerPrefs.SetString ("INPUT", "Tilt");
		car.canSendInput = true;
		car.tiltEnabled = true;
		tutorialScreen.SetActive (false);
		Time.timeScale = 1;
	}
	
	public void touchePressed(){
		PlayerPrefs.SetString ("INPUT", "Touch");
		car.canSendInput = true;
		car.tiltEnabled = false;
		tutorialScreen.SetActive (false);
		Time.timeScale = 1;
	}

	void OnDisable(){
		// Saves the record whenever this component is disabled, which includes leaving the scene.
		PlayerPrefs.SetFloat ("MaxDistance", maxDistance);
	}

	// Update is called once per frame
	void Update () {

		distancetravel = gameLogics.distanceTravelled;
		// Flooring keeps the record and the final score in whole meters.
		distancetravel = Mathf.FloorToInt (distancetravel);

		if(IsKmCurrentDistance){
			distance.text = ((float)(distancetravel/1000)).ToString("F2")+" km";
			// Lerp with t = 1 returns the target, so curSpeed is simply the car's speed truncated
			// to int.
			curSpeed = (int)Mathf.Lerp ((float)curSpeed, gameLogics.currentSpeed, 1);
			speed.text = curSpeed + "  kmph";
		}else{
			distance.text = ((float)(distancetravel/1609.344f)).ToString("F2")+" mi";
			curSpeed = (int)Mathf.Lerp ((float)curSpeed, gameLogics.currentSpeed, 1);
			// Miles per hour come from km/h times 0.6214, rounded: 100 kmph shows "62  MPH".
			speed.text = Mathf.Round(curSpeed *0.6214f)+"  MPH";
		}
		
		// With <= the record follows the run upward as soon as the run reaches it; otherwise the
		// stored record is shown and firstTime is cleared.
		if(maxDistance <= distancetravel){
			maxDistance = distancetravel;
			if(IsKmCurrentDistance){
				maxDistLabel.text = ((float)(distancetravel/1000)).ToString("F2")+" km";
			}else{
				maxDistLabel.text = ((float)(distancetravel/1609.344f)).ToString("F2")+" mi";
			}
		}else{
			if(IsKmCurrentDistance){
				maxDistLabel.text = ((float)(maxDistance/1000)).ToString("F2")+" km";
			}else{
				maxDistLabel.text = ((float)(maxDistance/1609.344f)).ToString("F2")+" mi";
			}
			firstTime = false;
		}

		// The buttons stay visible but are disabled while gems are below the price: 70 for a life,
		// 30 for health.
		if(buyLifeBtn.active){
			if(gem < 70){
				LifeBtn.isEnabled = false;
			}else{
				LifeBtn.isEnabled = true;
			}
		}
		
		if(buyHealthBtn.active){
			if(gem < 30){
				healthBtn.isEnabled = false;
			}else{
				healthBtn.isEnabled = true;
			}
		}
	}

	public void buyHealth(){
		if(gem < 30)
			return;
		// Each spend writes the new balance to "GEMS" right away.
		gem -= 30;
		PlayerPrefs.SetInt ("GEMS", gem);
		gemText.text = gem.ToString ();
		playerCar.SendMessage ("RecoverCompleteHealth");
		buyHealthBtn.SetActive(false);
		AudioSource.PlayClipAtPoint (healthSound, Vector3.zero, Constants.soundVolume);
		// After the full repair, every object tagged "Health" in the scene is destroyed.
		GameObject[] healthBarrels = GameObject.FindGameObjectsWithTag ("Health");
		for (int i = 0; i < healthBarrels.Length; i++) {
			Object.Destroy(healthBarrels[i]);
		}
	}

	public void buyLife(){
		// Nothing is bought at three lives. life is raised first, so lives[life - 1] is the new
		// life's icon: going from 1 to 2 shows lives[1] and hides lifeFinish[1].
		if(gem < 70 || life == 3)
			return;
		life++;
		lives[life-1].active = true;
		lifeFinish[life-1].active = false;
		gem -= 70;
		gemText.text = gem.ToString ();
		PlayerPrefs.SetInt ("GEMS", gem);
		if(life == 3)
			buyLifeBtn.SetActive(false);
		AudioSource.PlayClipAtPoint (lifeSound, Vector3.zero, Constants.soundVolume);
	}
	
	public IEnumerator TrophyPop(){
		// Plays at most once per scene load, since Start sets popUp true and the 3.9 s animation
		// ends by setting it false; it also needs firstTime cleared and a life left.
		if (popUp && !firstTime && life>0) {
			GetComponent<AudioSource>().PlayOneShot (popUpSound, vloume);
			animator.SetBool ("TrophyPopUp", true);
			yield return new WaitForSeconds (3.9F);
			animator.SetBool ("TrophyPopUp", false);
			popUp = false;
		}
	}

	public IEnumerator gemCount(){
		// The gem counts only after the 0.63 s animation; the label is found again by name before
		// it is updated.
		animGem.active = true;
		yield return new WaitForSeconds (0.63f);
		animGem.active = false;
		gem++;
		gemsCollected++;
		gemText = (UILabel)GameObject.Find("Gem").GetComponent(typeof(UILabel));
		gemText.text = ""+gem;
		PlayerPrefs.SetInt ("GEMS", gem);
	}

	public void SetGemCountInAppPurchase(){
		// Reloads the balance from the pref, replacing the in-memory count, and refreshes both
		// labels and the 50-gem continue button.
		gem = PlayerPrefs.GetInt ("GEMS");
		gemText = (UILabel)GameObject.Find ("Gem").GetComponent (typeof(UILabel));
		gemText.text = "" + gem;
		continueGemsLabel.text = "" + gem;

		if(gem < 50){
			continueGemsBtn.isEnabled = false;
		}else{
			continueGemsBtn.isEnabled = true;
		}
	}

	public void increaseHealthKitCount(){
		healthKitCollected++;
	}

	public int decreaseLife(){
		life--;
		// The loop body runs once, for i equal to the new life count: going from 3 lives to 2
		// hides lives[2] and shows lifeFinish[2].
		for (int i=life; i>life-1; i--) {
			lives[i].active = false;
			lifeFinish[i].active = true;
		}
		// At zero lives the continue screen opens showing the balance, its button enabled only at
		// 50 gems or more; with lives left, one can be bought back.
		if (life <= 0) {
			continueScreen.SetActive(true);
			screenBlur.SetActive(true);
			continueGemsLabel.text = "" + gem;
			if(gem < 50){
				continueGemsBtn.isEnabled = false;
			}else{
				continueGemsBtn.isEnabled = true;
			}
		}else{
			buyLifeBtn.SetActive(true);
		}
		return life;
	}
	
	public void CancelContinue(){
		PlayerPrefs.SetFloat ("MaxDistance", maxDistance);
		continueScreen.SetActive (false);
		notEnoughGemsScreen.SetActive (false);
		gameOverMenu.SetActive (true);
		gameOverMenu.SendMessage ("UpdateDistance", distancetravel);
		gameOverMenu.SendMessage ("UpdateGems", gemsCollected);
		gameOverMenu.SendMessage ("UpdateHealthKit", healthKitCollected);
		// Each gem and health kit picked up this run adds 100 points, so 2500 m with 3 gems and 1
		// kit scores 2900.
		int score = (int)(distancetravel + (gemsCollected) * 100 + (healthKitCollected) * 100);
		gameOverMenu.SendMessage ("updateTotalScore", score);
	}

	public void CancelContinueRescue(){
		continueScreen.SetActive (false);
		notEnoughGemsScreen.SetActive (false);
		rescueGameOver.SetActive (true);
		// The lost screen shows the same badge as the current level.
		LostBadge.spriteName = badgeSprite.spriteName;
	}

	public void watchAdsOnClick(){
		if (ChartBoostObj != null) {
			// SendMessage runs its receivers before returning, so the Constants flags are read
			// right after; the Unity video is preferred, then the other, else a toast. UnityAdObj
			// is only used when ChartBoostObj is set.
			ChartBoostObj.SendMessage ("IsRewardVideoAvailable");
			UnityAdObj.SendMessage("IsUnityAdVideoAvailable");
			if (Constants.IsUnityRewardVideoAvailable) {
				UnityAdObj.SendMessage ("ShowUnityRewardVideo");
			} else if (Constants.IsRewardVideoAvailable) {
				ChartBoostObj.SendMessage ("ShowRewardVideo");
			}else{
				InAppManager.SendMessage ("ShowToast", "Video unavailable");
			}
		}
	}

	public void WonRescueMode(){
		objAd.SendMessage("showVideoAds");
		// levelLogicV3 is checked on its own; levelLogic is used only when levelLogicV2 is null.
		if (levelLogicV3 != null) {
			levelLogicV3.checkIfCompleted();
		}
		if (levelLogicV2 != null) {
			levelLogicV2.checkIfCompleted();
		} else if (levelLogic != null) {
			levelLogic.checkIfCompleted ();
		}
		screenBlur.SetActive (true);
	}

	public void RescueRetry(){
		UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
	}

	public void RescueNextLevel(){
		// Advances the 1-based achievement number and wraps after 25: 7 becomes 8, 25 becomes 1.
		Constants.currentAcheivementNumber = Constants.currentAcheivementNumber % 25 + 1;
		Application.LoadLevel(1);
	}

	public void ReturnToMainMenu(){
		Application.LoadLevel (0);
	}

	public void ReturnToLevels() {
		Constants.moveToMissions = true;
		// timeScale carries across scene loads, so it is set back to 1 before leaving.
		Time.timeScale = 1;
		Application.LoadLevel (0);
	}
	
	public void ContinueWithGems(){
		objAd.SendMessage("showInterstitialAd");
		// A continue costs 50 gems and restores exactly one life, the first icon; the car is
		// respawned and time resumed. Below 50 gems, the not-enough-gems screen replaces the
		// continue screen.
		if (gem >= 50) {
			life = 1;
			continueScreen.SetActive (false);
			lives [0].active = true;
			lifeFinish [0].active = false;
			gem -= 50;
			PlayerPrefs.SetInt ("GEMS", gem);
			playerCar.SendMessage ("respawn");
			gemText = (UILabel)GameObject.Find ("Gem").GetComponent (typeof(UILabel));
			gemText.text = "" + gem;
			Time.timeScale = 1;
			screenBlur.SetActive (false);
		} else {
			continueScreen.SetActive (false);
			notEnoughGemsScreen.SetActive (true);
		}
	}
	
	public void StoreFromContinue(){
	}

	public void BuyGems(){
		notEnoughGemsScreen.SetActive (false);
	}

	public void InAppBackBtnClick(){
		// Closes all eight in-app popups at once, whichever is open.
		removeAdPopup.SetActive (false);
		StarterInAppPopup.SetActive (false);
		SuperInAppPopup.SetActive (false);
		MegaInAppPopup.SetActive (false);
		SuperMegaInAppPopup.SetActive (false);
		JumboInAppPopup.SetActive (false);
		TwitterInAppPopup.SetActive (false);
		FBInAppPopup.SetActive (false);
	}

	public void RemoveAdOnClick(){
		removeAdPopup.SetActive (true);
	}

	public void StarterInAppOnClick(){
		StarterInAppPopup.SetActive (true);
	}

	public void SuperInAppOnClick(){
		SuperInAppPopup.SetActive (true);
	}

	public void MegaInAppOnClick(){
		MegaInAppPopup.SetActive (true);
	}
	
	public void SuperMegaInAppOnClick(){
		SuperMegaInAppPopup.SetActive (true);
	}

	public void JumboInAppOnClick(){
		JumboInAppPopup.SetActive (true);
	}

	public void TwitterInAppPopupOnClick(){
		TwitterInAppPopup.SetActive (true);
	}
	
	public void FBFreeGemPopupOnClick(){
		FBInAppPopup.SetActive (true);
	}

	public void RemoveAdBuyOnClick(){
	}
	
	public void StarterBuyOnClick(){
	}

	public void SuperBuyOnClick(){
	}

	public void MegaBuyOnClick(){
	}
	
	public void SuperMegaBuyOnClick(){
	}

	public void JumboBuyOnClick(){
	}

	public void twitterForGems(){
		if(TwitterManager!=null)
			TwitterManager.SendMessage ("FollowOnTwitter");
	}
	
	public void fbForGems(){
		if(FBManager!=null)
			FBManager.SendMessage ("FBLogin");
	}

	public void IsVideoWatchedComplete(bool isWatched){
		// A watched video grants 50 gems, the price of a continue, so the continue button is
		// enabled without a further check.
		if (isWatched) {
			gem += 50;
			PlayerPrefs.SetInt ("GEMS", gem);
			gemText.text = "" + gem;
			continueGemsLabel.text = "" + gem;
			continueGemsBtn.isEnabled = true;
			InAppManager.SendMessage ("ShowToast", "Wow!! 50 Gems added");
		}
	}

}
