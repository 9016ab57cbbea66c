/*
 * Sets up the level for the chosen achievement when the scene starts, and later decides whether
 * the run earned it, then shows a win or loss menu. Start finds the GameLogics and
 * CarCollisionTester components on the object named by Constants.currentVehicleName, enables extra
 * track pieces, and moves the end point and ground according to the achievement's tier.
 * checkIfCompleted relies on those references, so Start must run first; it calls checkAcheivement,
 * which tests the HUD's lives and gems, the collision count and the vehicle name. When a condition
 * fails, the helper methods fill the LostConditions rows with ticks and crosses before the
 * incomplete menu appears. On a win, the highest achievement number reached is saved in
 * PlayerPrefs.
 */
using UnityEngine;

public class LevelLogic : MonoBehaviour
{
	public GameObject completedMenu;
	public GameObject inCompleteMenu;
	
	public UILabel completeText;
	public UILabel compliment;
	public UILabel inCompleteText;
	
	/// <summary>
	/// Start sets this to true, and checkIfCompleted overwrites it with checkAcheivement's result.
	/// </summary>
	public bool acheivementCompleted;
	/// <summary>
	/// Zero-based copy of Constants.currentAcheivementNumber, so achievement 1 is 0; Start uses it
	/// to pick a tier and checkIfCompleted uses it to index Constants.Achievements.
	/// </summary>
	public int currentAcheivementNumber;
	
	/// <summary>
	/// Needs at least three entries, because checkIfCompleted picks index 0, 1 or 2.
	/// </summary>
	public string[] compliments;
	
	public HUDValues hud;
	public CarCollisionTester collisionInfo;

	public GameLogics gameLogic;
	/// <summary>
	/// Start turns these on by tier: tier two enables element 0 and tier three enables elements 0
	/// and 1, so at least two entries are required.
	/// </summary>
	public GameObject[] additionalTracks;
	/// <summary>
	/// groundYAddition and wayPointAdditions are read by tier index 0 to 2, so each needs three
	/// entries.
	/// </summary>
	public float[] groundYAddition;
	public GameObject ground;
	public int[] wayPointAdditions;
	public GameObject endPoint;

	public UISprite WonBadge;
	public UISprite LostBadge;

	public GameObject EmptyMsg;
	/// <summary>
	/// Four result rows, each with a direct child "Sprite" carrying a UISprite and a child "Label"
	/// carrying a UILabel; the helpers below index rows 0 to 3.
	/// </summary>
	public GameObject[] LostConditions;

	public string TickSpriteName="tick-box";
	public string CrossSpriteName="cross-box";

	public void Start () {
		// Both components are read from the same GameObject, found by the current vehicle name; if
		// no object has that name, GameObject.Find returns null and these calls throw.
		gameLogic = (GameLogics)GameObject.Find(Constants.currentVehicleName).GetComponent(typeof (GameLogics));
		collisionInfo = (CarCollisionTester)GameObject.Find(Constants.currentVehicleName).GetComponent(typeof (CarCollisionTester));

		acheivementCompleted = true;
		currentAcheivementNumber = Constants.currentAcheivementNumber-1;
		
		float valueToAdd=0;
		// Default for indexes outside 0..25: the ground still moves to the first tier's height,
		// but the end point and maxWayPoint stay as they are.
		valueToAdd = groundYAddition[0];
		// Tiers use the zero-based index. Example: achievement 7 gives index 6, which is the
		// second tier, so track 0 is enabled, the end point goes to x 0 at groundYAddition[1], and
		// maxWayPoint becomes wayPointAdditions[1].
		if(currentAcheivementNumber>=0 && currentAcheivementNumber <= 4){
			valueToAdd = groundYAddition[0];
			// Only the first tier places the end point at x -13.1; the longer tiers put it at x 0.
			endPoint.transform.position = new Vector3(-13.1f,valueToAdd,0);
			gameLogic.maxWayPoint = wayPointAdditions[0];
		}
		else if(currentAcheivementNumber>=5 && currentAcheivementNumber<=12){
			additionalTracks[0].SetActive(true);
			valueToAdd = groundYAddition[1];
			endPoint.transform.position = new Vector3(0,valueToAdd,0);
			gameLogic.maxWayPoint = wayPointAdditions[1];
		}
		else if(currentAcheivementNumber>=13 && currentAcheivementNumber<=25){
			additionalTracks[0].SetActive(true);
			additionalTracks[1].SetActive(true);
			valueToAdd = groundYAddition[2];
			endPoint.transform.position = new Vector3(0,valueToAdd,0);
			gameLogic.maxWayPoint = wayPointAdditions[2];
		}

		//change endPointYValue here and ground height here.
		Vector3 temp = ground.transform.position;
		// Only y changes, so the ground keeps its x and z and just sits at the tier's height.
		temp.y = valueToAdd;
		ground.transform.position = temp;
	}

	public void checkIfCompleted(){
		// On failure, checkAcheivement has already filled the condition rows, so the incomplete
		// menu opens with them populated.
		acheivementCompleted = checkAcheivement();
		if(acheivementCompleted){
			// The int overload excludes the upper bound, so this chooses among the first three
			// compliments.
			compliment.text = compliments[Random.RandomRange(0,3)];
			completeText.text = "You have earned ";
			// Uses the zero-based index, so achievement 1 shows Constants.Achievements[0].
			completeText.text +=" '"+Constants.Achievements[currentAcheivementNumber]+"'";
			// The badge shown in the menu is copied from whatever sprite the HUD is currently
			// showing.
			WonBadge.spriteName = hud.badgeSprite.spriteName;
			completedMenu.SetActive(true);
			
			//set the current count, only if the current count is greater than previous achivement count..
			//achivments count will be set when the player has earnred the achivment..
			int SavedAchivementCount = PlayerPrefs.GetInt("AcheivementsCompleted");
			if(SavedAchivementCount < Constants.currentAcheivementNumber){
				PlayerPrefs.SetInt("AcheivementsCompleted",Constants.currentAcheivementNumber);			
			}
		}
		else{
			// Reached only for achievements 3 to 25, because every other number passes
			// checkAcheivement without conditions.
			LostBadge.spriteName = hud.badgeSprite.spriteName;
			inCompleteMenu.SetActive(true);
		}
	}

	/// <summary>
	/// Reads the one-based Constants.currentAcheivementNumber, not the zero-based field.
	/// Achievements 1, 2 and any number outside 1..25 always pass. Each other branch needs all of
	/// its conditions: no minor collisions, lives of at least N, gems of at least N, or an exact
	/// vehicle name. On failure it passes one flag per condition, so met conditions show a tick and
	/// unmet ones a cross.
	/// </summary>
	public bool checkAcheivement(){
		int retVal=0;
		if(Constants.currentAcheivementNumber == 1){ //reach the end
			retVal = 1;
		}
		else if(Constants.currentAcheivementNumber == 2){ //reach end again
			retVal = 1;
		}
		else if(Constants.currentAcheivementNumber == 3){ //no major collision
			// With a single condition, reaching the else means it failed, so the flag passed is
			// simply false.
			if(collisionInfo.minorColls == 0){
				retVal = 1;
			}
			else{
				OneMsgUI ("Full passengers power",false);
				retVal = 0;	
			}
		}
		else if(Constants.currentAcheivementNumber == 4){ // remaining lives more than 1  (2)
			if(hud.life >= 2){
				retVal = 1;
			}
			else{
				OneMsgUI ("2x lives remaining",false);
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 5){ // remaining lives more than 1 (2) + no major collision
			if(collisionInfo.minorColls == 0 && hud.life >= 2){
				retVal = 1;
			}
			else{
				// Example: with minorColls 0 and life 1, row 0 shows a tick with "Full passengers
				// power" and row 1 shows a cross with "2x Lives Remaining".
				TwoMsgUI("Full passengers power",collisionInfo.minorColls == 0,"2x Lives Remaining",(hud.life >= 2));	
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 6){ // remaining lives  3  + no majorCollision
			if(collisionInfo.minorColls == 0 && hud.life >= 3){
				retVal = 1;
			}
			else{
				TwoMsgUI("Full passengers power",collisionInfo.minorColls == 0,"3x Lives Remaining",(hud.life >= 3));
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 7){ // remaining gems  > 120
			if(collisionInfo.minorColls == 0 && hud.gem >= 120){
				retVal = 1;
			}
			else{
				TwoMsgUI("Full passengers power",collisionInfo.minorColls == 0,"120 Gems in count",(hud.gem >= 120));
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 8){ // remaining gems  > 140  + lives > 1 (2)
			if(hud.life >= 2 && hud.gem >= 140){
				retVal = 1;
			}
			else{
				TwoMsgUI("2x Lives Remaining",(hud.life >= 2),"140 Gems in count",(hud.gem >= 140));
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 9){ // remaining gems  > 160  + lives 2    + no major col
			if(hud.life >= 2 && hud.gem >= 160 && collisionInfo.minorColls == 0){
				retVal = 1;
			}
			else{
				ThreeMsgUI("2x Lives Remaining",(hud.life >= 2),"160 Gems in count",(hud.gem >= 160),"Full passengers power", collisionInfo.minorColls == 0);
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 10){ // no maj col + played with millitary combat
			// The vehicle check is an exact, case-sensitive string comparison against the name
			// that Start also used to find the vehicle object.
			if(collisionInfo.minorColls == 0 && Constants.currentVehicleName == "MilitaryCombat"){
				retVal = 1;
			}
			else{
				TwoMsgUI("Full passengers power",collisionInfo.minorColls == 0,"Played with Millitary Combat",Constants.currentVehicleName == "MilitaryCombat");	
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 11){ // lives 2 +played with combat...
			if(hud.life >= 2 && Constants.currentVehicleName == "MilitaryCombat"){
				retVal = 1;
			}
			else{
				TwoMsgUI("2x Lives Remaining",(hud.life >= 2),"Played with General's combat",Constants.currentVehicleName == "MilitaryCombat");		
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 12){ // no col + gems 160  + playeed with combat
			if(collisionInfo.minorColls == 0 && hud.gem >= 160 && Constants.currentVehicleName == "MilitaryCombat"){
				retVal = 1;
			}
			else{
				ThreeMsgUI("Full passengers power",collisionInfo.minorColls == 0,"160 Gems in count",(hud.gem >= 160),"Played with General's combat",Constants.currentVehicleName == "MilitaryCombat");	
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 13){ // lives 2   + gems 180 + combat
			if(hud.life >= 2 && hud.gem >= 180 && Constants.currentVehicleName == "MilitaryCombat"){
				retVal = 1;
			}
			else{
				ThreeMsgUI("2x Lives Remaining",(hud.life >= 2),"180 Gems in count",(hud.gem >= 180),"Played with General's combat",Constants.currentVehicleName == "MilitaryCombat");
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 14){ // combat
			if(Constants.currentVehicleName == "MilitaryCombat"){
				retVal = 1;
			}
			else{
				// Here the flag is re-evaluated rather than passed as a literal, and it is false
				// on this path.
				OneMsgUI("Played with General's combat",Constants.currentVehicleName == "MilitaryCombat");
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 15){ // combat + gems 200  + no maj col.
			if(collisionInfo.minorColls==0 && hud.gem>=200 && Constants.currentVehicleName == "MilitaryCombat"){
				retVal = 1;
			}
			else{
				ThreeMsgUI("Full passengers power",collisionInfo.minorColls == 0,"200 Gems in count",(hud.gem >= 200),"Played with General's combat",Constants.currentVehicleName == "MilitaryCombat");
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 16){ // 2lives +combat + no majcol
			if(hud.life >= 2 && collisionInfo.minorColls == 0 && Constants.currentVehicleName == "MilitaryCombat"){
				retVal = 1;
			}
			else{
				ThreeMsgUI("2x Lives remaining",(hud.life >= 2),"Full passengers power",collisionInfo.minorColls == 0,"Played with General's combat",Constants.currentVehicleName == "MilitaryCombat"	);
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 17){ // 2 lives + combat + gems 250
			if(hud.life >= 2 && hud.gem >= 250 && Constants.currentVehicleName == "MilitaryCombat"){
				retVal = 1;
			}
			else{
				ThreeMsgUI("2x Lives remaining",(hud.life >= 2),"250 Gems in count",(hud.gem >= 250),"Played with General's combat",Constants.currentVehicleName == "MilitaryCombat");
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 18){ //  2lives + played with SUV.
			// Achievements 18 to 25 require the vehicle named "GAZ-66", in the same way that 10 to
			// 17 require "MilitaryCombat".
			if(hud.life >= 2 && Constants.currentVehicleName == "GAZ-66"){
				retVal = 1;
			}
			else{
				TwoMsgUI("2x Lives remaining",(hud.life >= 2),"Played with Major's truck",Constants.currentVehicleName == "GAZ-66");
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 19){ // no maj col + gem 300 + played with SUV.
			if(collisionInfo.minorColls == 0 && hud.gem >= 300 && Constants.currentVehicleName == "GAZ-66"){
				retVal = 1;
			}
			else{
				ThreeMsgUI("Full passengers power",collisionInfo.minorColls == 0,"300 Gems in count",(hud.gem >= 300),"Played with Major's truck",Constants.currentVehicleName == "GAZ-66");
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 20){ // no maj col + 3 lives + suv
			if(collisionInfo.minorColls == 0 && hud.life >= 3 && Constants.currentVehicleName == "GAZ-66"){
				retVal = 1;
			}
			else{
				ThreeMsgUI("Full passengers power",collisionInfo.minorColls == 0,"3x Lives remaining",(hud.life >= 3),"Played with Major's truck",Constants.currentVehicleName == "GAZ-66");
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 21){ // gems 300  + 3 lives  + suv
			if(hud.gem >= 300 && hud.life >= 3 && Constants.currentVehicleName == "GAZ-66"){
				retVal = 1;
			}
			else{
				ThreeMsgUI("300 Gems in count",(hud.gem >= 300),"3x Lives remaining",(hud.life >= 3),"Played with Major's truck",Constants.currentVehicleName == "GAZ-66");
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 22){ // 3 lives 22  + suv
			if(hud.life >= 3 && Constants.currentVehicleName == "GAZ-66"){
				retVal = 1;
			}
			else{
				TwoMsgUI("3x Lives remaining",(hud.life >= 3),"Played with Major's truck",Constants.currentVehicleName == "GAZ-66");	
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 23){ // gems 350 + 2lives + no maj col + suv
			if(hud.gem >= 350 && hud.life >= 2 && collisionInfo.minorColls == 0 && Constants.currentVehicleName == "GAZ-66"){
				retVal = 1;
			}
			else{
				// The two four-condition achievements use all four LostConditions rows.
				fourMsgUI("350 Gems in count",(hud.gem >= 350),"2x Lives remaining",(hud.life >= 2),"Full passengers power",collisionInfo.minorColls == 0,"Played with Major's truck",Constants.currentVehicleName == "GAZ-66");
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 24){ // gems 500 + suv
			if(hud.gem >= 500 && Constants.currentVehicleName == "GAZ-66"){
				retVal = 1;
			}
			else{
				TwoMsgUI("500 Gems in count",(hud.gem >= 500),"Played with Major's truck",Constants.currentVehicleName == "GAZ-66");	
				retVal = 0;
			}
		}
		else if(Constants.currentAcheivementNumber == 25){ // gems 400 + lives 3 + no majcol + suv
			if(hud.gem >= 400 && hud.life >= 3 && collisionInfo.minorColls == 0 && Constants.currentVehicleName == "GAZ-66"){
				retVal = 1;
			}
			else{
				fourMsgUI("400 Gems in count",(hud.gem >= 400),"3x Lives remaining",(hud.life >= 3),"Full passengers power",collisionInfo.minorColls == 0,"Played with Major's truck",Constants.currentVehicleName == "GAZ-66");
				retVal = 0;
			}
		}
		else{
			retVal = 1;
		}
		// Turns the integer flag into the bool that checkIfCompleted stores.
		return retVal != 0;
	}
	/// <summary>
	/// Hides all four condition rows and shows only the empty message.
	/// </summary>
	public void EmptyMsgUI(){ 	//Empty Messagee
		for(int i=0;i<4;i++){
			LostConditions[i].SetActive(false);
		}
		EmptyMsg.SetActive(true);
	}
	/// <summary>
	/// Activates and fills only row 0; rows 1 to 3 keep whatever active state they already had.
	/// </summary>
	public void OneMsgUI(string Msg,bool Condi1){ //single Messagee
		EmptyMsg.SetActive(false);
		LostConditions[0].SetActive(true);
		
		// Transform.Find searches by name and returns null if no such child exists, in which case
		// the GetComponent calls below throw.
		Transform LostCondSprite = LostConditions[0].transform.Find("Sprite");
		Transform LostCondText = LostConditions[0].transform.Find("Label");
		
		UISprite LostSprite = LostCondSprite.GetComponent(typeof(UISprite)) as UISprite;
		UILabel LostText = LostCondText.GetComponent(typeof(UILabel)) as UILabel;
		
		// A tick marks a met condition and a cross marks an unmet one, using the configurable
		// sprite names.
		if(Condi1) { LostSprite.spriteName= TickSpriteName; }
		else { LostSprite.spriteName= CrossSpriteName; }
		LostText.text= Msg;
	}
	/// <summary>
	/// Activates rows 0 and 1 and matches each loop index to its message and flag pair through the
	/// if chain.
	/// </summary>
	public void TwoMsgUI(string Msg1,bool Condi1,string Msg2,bool Condi2){ 	//two Messages
		EmptyMsg.SetActive(false);
		for(int  i=0;i<2;i++){
			LostConditions[i].SetActive(true);
			Transform LostCondSprite = LostConditions[ i ].transform.Find("Sprite");
			Transform LostCondText = LostConditions[ i ].transform.Find("Label");
			
			UISprite LostSprite = LostCondSprite.GetComponent(typeof(UISprite)) as UISprite;
			UILabel LostText = LostCondText.GetComponent(typeof(UILabel)) as UILabel;
			
			if(i==0) { if(Condi1) { LostSprite.spriteName= TickSpriteName; } else { LostSprite.spriteName= CrossSpriteName; }
				LostText.text= Msg1;
			}
			else if(i==1) { if(Condi2) { LostSprite.spriteName= TickSpriteName; } else { LostSprite.spriteName= CrossSpriteName; }
				LostText.text= Msg2;
			}
		}
	}
	
	/// <summary>
	/// Same pattern as TwoMsgUI, extended to rows 0 to 2; row 3 is left unchanged.
	/// </summary>
	public void ThreeMsgUI(string Msg1,bool Condi1,string Msg2,bool Condi2,string Msg3,bool Condi3){  //three message
		EmptyMsg.SetActive(false);
		for(int  i=0;i<3;i++){
			LostConditions[i].SetActive(true);
			Transform LostCondSprite = LostConditions[ i ].transform.Find("Sprite");
			Transform LostCondText = LostConditions[ i ].transform.Find("Label");
			
			UISprite LostSprite = LostCondSprite.GetComponent(typeof(UISprite)) as UISprite;
			UILabel LostText = LostCondText.GetComponent(typeof(UILabel)) as UILabel;
			
			if(i==0) { if(Condi1) { LostSprite.spriteName= TickSpriteName; } else { LostSprite.spriteName= CrossSpriteName; }
				LostText.text= Msg1;
			}
			else if(i==1) { if(Condi2) { LostSprite.spriteName= TickSpriteName; } else { LostSprite.spriteName= CrossSpriteName; }
				LostText.text= Msg2;
			}
			else if(i==2) { if(Condi3) { LostSprite.spriteName= TickSpriteName; } else { LostSprite.spriteName= CrossSpriteName; }
				LostText.text= Msg3;
			}
		}
	}
	/// <summary>
	/// Fills all four rows, so LostConditions must hold at least four entries.
	/// </summary>
	public void fourMsgUI(string Msg1,bool Condi1,string Msg2,bool Condi2,string Msg3,bool Condi3,string Msg4,bool Condi4){ 	// four messages..
		EmptyMsg.SetActive(false);
		for(int  i=0;i<4;i++){
			// Each row is activated before its children are looked up and filled.
			LostConditions[i].SetActive(true);
			Transform LostCondSprite = LostConditions[ i ].transform.Find("Sprite");
			Transform LostCondText = LostConditions[ i ].transform.Find("Label");
			
			UISprite LostSprite = LostCondSprite.GetComponent(typeof(UISprite)) as UISprite;
			UILabel LostText = LostCondText.GetComponent(typeof(UILabel)) as UILabel;

			if(i==0) { if(Condi1) { LostSprite.spriteName= TickSpriteName; } else { LostSprite.spriteName= CrossSpriteName; }
				LostText.text= Msg1;
			}
			else if(i==1) { if(Condi2) { LostSprite.spriteName= TickSpriteName; } else { LostSprite.spriteName= CrossSpriteName; }
				LostText.text= Msg2;
			}
			else if(i==2) { if(Condi3) { LostSprite.spriteName= TickSpriteName; } else { LostSprite.spriteName= CrossSpriteName; }
				LostText.text= Msg3;
			}
			else if(i==3) { if(Condi4) { LostSprite.spriteName= TickSpriteName; } else { LostSprite.spriteName= CrossSpriteName; }
				LostText.text= Msg4;
			}
		}
	}
}
