using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary> Handling the whole game logic. </summary>
public class GameLogics : MonoBehaviour {

	// Input variables.
	public EVP.VehicleController vehCtrl;
	public float distanceTravelled;
	public Vector3 lastPosition;
	public Renderer[] renderers;

	//Simple way points.
	public GameObject wayPoints;
	public GameObject leftWayPoints;
	public Transform currentPoint;
	public Transform nextPoint;

	// Traffic generator reference.
    public TrafficGenerator2 trafficGenerator;

	// Values for instantiating traffic.
	public int trafficDensity = 10;
	public int TrafficDistance = 7;

	// Values for instantiating gems.
	public int gemDensity = 4;
	public int gemPoolSize = 6;
	public int GemDistance = 8;

	// Values for instantiating heart.
	public int heartDensity = 5;

	// Gameobject that will be instantiated for gems and health-kit.
	public GameObject gem;
	public GameObject heart;
	public bool gemAtLeft;
    public bool gemAtRight;

	// Car collision state.
	public CarCollisionTester carState;

	// Track-updater reference.
	public GameObject trackUpdater;

	//Audio stuff.
	public AudioSource engineSound;
	public AudioSource windSound;
	public GameObject headLights;
	public float engineVolume;
	public float windVolume;

	// Reference to HUD-values.
	public HUDValues hudValues;

	public GameObject skidObject;

	private int speedRightTraffic = 10;	// Limit to the velocity of traffic in right lane.
	private int speedLeftTraffic = 30;	// Same for left lane.
	private bool isBlinking = false;	// Decides if the blinking behaviour of car on hitting obstacle.

	/* ------------------------------------------------------------------------------------------------- */
	/* -------------------------------------- RESCUE-MODE STUFF ----------------------------------------*/
	/* ------------------------------------------------------------------------------------------------- */

	// Used as a reference to the maximum waypoints.	(Only for rescue-mode)
	public bool isRescueMode = false;
	public int maxWayPoint = 444;
	public float currentSpeed;
	public UISlider cooperSlider;

	public float sliderVal;
	public float sliderTempVal;
	public bool checkWrongWay = true;
	public GameObject shadowObject;

	public bool gameWon; // To check whether we have finished the droping of gems.
	/* ------------------------------------------------------------------------------------------------- */
	/* ------------------------------------------------------------------------------------------------- */

	private bool canSpawnRight;	// Traffic on right side of road.
	private bool canSpawnLeft;	// Traffic on left side of road. (For two-way roads)
	
	private int tempPointsSwitched = 0;
	private int tempGemPointsSwitched = 0;
	private int tempHeartPointsSwitched = 0;

	private int spawnPointNumber = 1;

	private List<GameObject> GemsArray = new List<GameObject>();	// List of gems.
	private int LastGemIndex = 0;	// Last index of gems taken.

    public int nextNumber;
    public bool inAction = true;

	private bool IsPlayingFirstTime;
	private int CarMaxSpeed = 45,
						EASY_MAX_SPEED = 35, HARD_MAX_SPEED = 50;

	private string ComplexityLevel = string.Empty;

	/// <summary>
	/// Waypoint names are parsed as integers, so the track must hold children named "1" to
	/// maxWayPoint. Tracking starts between "3" and "4", which means the car must spawn near
	/// waypoint 3.
	/// </summary>
	public void Start () {
		sliderVal = 0;
		sliderTempVal = 0;
		lastPosition = transform.position;
        currentPoint = wayPoints.transform.Find("3");
        nextPoint = wayPoints.transform.Find("4");
        engineSound = GetComponent<EVP.VehicleAudio>().engine.audioSource;

		setVolumes();
		speedLeftTraffic = 20;
		
		checkWrongWay = true;

		LoadGems();

		// A missing MaxDistance preference is taken to mean a first play. The cap is then lowered
		// by 10 for 30 seconds, e.g. Hard gives 50 - 10 = 40 until ResetCarSpeedForFirstPlayer
		// runs.
		IsPlayingFirstTime = !PlayerPrefs.HasKey("MaxDistance");

		// When no complexity preference is stored, the field default of 45 is kept.
		SetCarMaxSpeed();

		if(IsPlayingFirstTime){
			CarMaxSpeed -= 10;
			Invoke("ResetCarSpeedForFirstPlayer", 30f);
		}
	}

	/// <summary> Sets the maximum speed of the in-game car from the preferred complexity level. </summary>
	public void SetCarMaxSpeed(){

		if(PlayerPrefs.HasKey(Constants.PREF_COMPLEXITY_LEVEL)){
			ComplexityLevel = PlayerPrefs.GetString(Constants.PREF_COMPLEXITY_LEVEL); 	// Read the preferred level.

			if(ComplexityLevel == "Easy")
				CarMaxSpeed = EASY_MAX_SPEED;
			else 
				CarMaxSpeed = HARD_MAX_SPEED;
		}
	}

	/// <summary> Updates the traffic-density upon change in preferred-complexity-level. </summary>
	public void SetTrafficDensity(){
		if(PlayerPrefs.HasKey(Constants.PREF_COMPLEXITY_LEVEL)){
			ComplexityLevel = PlayerPrefs.GetString(Constants.PREF_COMPLEXITY_LEVEL);
			if(ComplexityLevel == "Easy")
				trafficDensity = 15;	// Less traffic.
			else 
				trafficDensity = 8;		// More traffic.
		}
	}

	/// <summary> Functions that resets the vehicle speed after certain interval of time when a first time player plays 
	/// the game. </summary>
	public void ResetCarSpeedForFirstPlayer () => SetCarMaxSpeed();

	/// <summary>
	/// Gems are pooled and reused rather than destroyed, because removeTraffic only deactivates
	/// them. A gemPoolSize of 0 would leave instantiateGem indexing an empty list.
	/// </summary>
	public void LoadGems () {

		for(int i=0; i<gemPoolSize; i++){
			GemsArray.Add((GameObject)Instantiate(gem, new Vector3(0, 0, 0), Quaternion.Euler(0,0,90)));
			GemsArray[i].SetActive(false);
		}
	}

	public void setVolumes () => engineSound.volume = 1*Constants.soundVolume;

	/// <summary> Called every frame. </summary>
	public void Update () {

		// This implies the game-won situation.
		if(gameWon) return;

		// The factor 2.6 turns m/s into the displayed speed unit. This is a display value only and
		// does not feed any physics.
		currentSpeed = GetComponent<Rigidbody>().velocity.magnitude*2.6f;
		distanceTravelled += Vector3.Distance(transform.position, lastPosition);

		doSoundChanges();
		lastPosition = transform.position;

		// The top speed grows by 2 per kilometre travelled, starting from 40. For example, 2500 m
		// gives 40 + 2.5 * 2 = 45, which is then capped by the difficulty limit.
		vehCtrl.maxSpeedForward = 40 + (distanceTravelled / 1000) * 2;  	// Acceleration;
		if(vehCtrl.maxSpeedForward > CarMaxSpeed)
			vehCtrl.maxSpeedForward = CarMaxSpeed;
		

		// With t = 2, Mathf.Lerp clamps to 1, so the slider jumps straight to sliderVal rather
		// than easing.
		sliderTempVal = Mathf.Lerp(sliderTempVal, sliderVal, 2.0f);

		cooperSlider.sliderValue = sliderTempVal;

		//Blinking effect.
		if(isBlinking){
			// The renderers are hidden for 0.2 s out of every 0.3 s cycle, which makes the car
			// blink while it is invulnerable after a respawn.
			if((Time.fixedTime%0.3f)<0.2f){
				foreach (Renderer ren in renderers) {
					ren.enabled = false;
					shadowObject.SetActive(false);
				}
			}
			else{
				foreach (Renderer ren in renderers) {
					ren.enabled = true;
					shadowObject.SetActive(true);
				}
			}
		}

		updateCurrentPoint();
	}

	/// <summary> This function increases rev of the car with increase in velocity. </summary>
	public void doSoundChanges()
    {
        if (Time.timeScale == 0)
		{
			engineSound.volume = 0;
            return;
        }
		else
		{
			// The car's speed drives the pitch, and the clamp below keeps it within 1 to 2.
			float speed = GetComponent<Rigidbody>().velocity.magnitude;

			engineSound.pitch = Mathf.Lerp(engineSound.pitch, 1+(speed/10), 0.3f*Time.deltaTime);

			engineSound.pitch = Mathf.Clamp(engineSound.pitch, 1, 2);

			setVolumes();
		}
    }

	/// <summary> Randomize the currently spanwed traffic. </summary>
	/// The function is useful to spawn traffic at different distances on the highway.
	public void randomizeTraffic () {
		
		// Traffic spawns once every trafficDensity waypoint switches, so a higher density value
		// means sparser traffic. Only one lane is chosen per spawn.
		if(tempPointsSwitched >= trafficDensity){
			tempPointsSwitched = 0;
			canSpawnRight = randomBoolean();
			canSpawnLeft = !canSpawnRight;
		}
		else{
			canSpawnRight = false;
			canSpawnLeft = false;
		}
	}

	/// <summary> Updates the currently selected waypoint to the next point. </summary>
	/// The function also updates other variables and conditions that depend upon this.
	public void updateCurrentPoint () {
		
		// Distance between player and previous point.
		float distPlayerPrev = Vector3.Distance(transform.position, currentPoint.position);
		float distPlayerNext = Vector3.Distance(transform.position, nextPoint.position);

		// The car has passed currentPoint once it is closer to nextPoint, so the pair advances by
		// exactly one waypoint per frame at most.
		if(distPlayerPrev > distPlayerNext){

	        //Update the currentPoint and nextPoint.
			currentPoint = nextPoint;

			tempPointsSwitched += 1;
			tempGemPointsSwitched += 1; 

	        nextNumber = UnityScript.Lang.UnityBuiltins.parseInt(nextPoint.name) + 1;
			// nextNumber is taken from the old nextPoint plus 1. It wraps to 1 after maxWayPoint
			// so that a lap loops.
			spawnPointNumber = nextNumber - 3;
			//Do this if \["n" > maxWayPoint\]
	        if (nextNumber > maxWayPoint)
	            nextNumber = 1;

			sliderVal = UnityScript.Lang.UnityBuiltins.parseFloat(nextNumber)/maxWayPoint;
			// Wrapping to waypoint 1 means the lap is complete, so the slider is shown full
			// instead of 1/maxWayPoint.
			if(nextNumber == 1)
				sliderVal = 1;

			nextPoint = wayPoints.transform.Find(nextNumber.ToString());
			trackUpdater.SendMessage("UpdateTracks", nextNumber);

			randomizeTraffic();
			instantiateTraffic();
			// updateTrafficDensity runs after every switch, so any density set by
			// SetTrafficDensity or a crash lasts only until the next waypoint.
			updateTrafficDensity();

			instantiateGem();
		}

		//WrongWay!!!
		if(distPlayerPrev > 50 && checkWrongWay){
			gameObject.SendMessage("ActionOnCollision", true);
		}

	}

	public void WonRescueMode () {
		gameWon = true;
		checkWrongWay = false;
		vehCtrl.steerInput = 0;
		vehCtrl.throttleInput = 0;

		//Camera-motion disabled.
		((CamSmoothFollow)(Camera.main.GetComponent(typeof(CamSmoothFollow)))).enabled = false;
		((CarCollisionTester)(gameObject.GetComponent(typeof(CarCollisionTester)))).enabled = false;

		GetComponent<Rigidbody>().isKinematic = true;
		((EVP.VehicleAudio)(gameObject.GetComponent(typeof(EVP.VehicleAudio)))).StopAllAudios();
		
		// Freezing time stops every Update and WaitForSeconds call. GameOver.MainMenu and Restart
		// set timeScale back to 1.
		Time.timeScale = 0;
	}

	public void toggleHeadLights (bool val) => headLights.SetActive(val);

	/// <summary> Updates the traffic-density as time passes by. </summary>
	public void updateTrafficDensity () {
		
		// Density falls by 1 per 700 m: 7 at the start and 4 by about 2100 m. Easy is held at 7,
		// so it never gets denser than the start.
		trafficDensity = (int)(7 - (distanceTravelled/700));
		
		//Update levels to be fixed.
		if(ComplexityLevel == "Easy"){
			if(trafficDensity< 7)
				trafficDensity = 7;
		}
		else 
			if(trafficDensity < 4)
				trafficDensity = 4;
	}

	/// <summary> Instantiate the traffic for the game. </summary>
	/// The function instantiates the traffic on both sides of the road if allowed. The traffic distance is
	/// set by the user in the different complexity levels.
	public void instantiateTraffic(){
		
		int nextNumber = UnityScript.Lang.UnityBuiltins.parseInt(nextPoint.name) + TrafficDistance;
		
		// A spawn point that wraps past the lap end is skipped, because the else branch is the
		// only one that spawns. The result is no traffic near the finish.
		if(nextNumber > maxWayPoint){
			nextNumber -= maxWayPoint;
		}
		else{

			// In rescue mode, nothing spawns within 25 waypoints of the end.
			if(nextNumber > maxWayPoint-25 && isRescueMode)
				return;

			if(canSpawnRight){
				Transform p1 = wayPoints.transform.Find(nextNumber.ToString());
				// Right-lane cars face forward, towards the next higher index. Left-lane cars
				// below face the lower index, i.e. oncoming traffic.
				int num = nextNumber + 1;
				if(num > maxWayPoint)
					num = 1;
				
				Transform p2 = wayPoints.transform.Find(num.ToString());
				
				trafficGenerator.generateRightCar(p1, p2, speedRightTraffic, maxWayPoint);	
			}

			if(canSpawnLeft){
				Transform p1 = leftWayPoints.transform.Find(nextNumber.ToString());
				int num = nextNumber - 1;
				if(num < 1)
					num = maxWayPoint;

				Transform p2 = leftWayPoints.transform.Find(num.ToString());

				trafficGenerator.generateLeftCar
					(p1, p2, speedLeftTraffic, maxWayPoint);
			}
		}
	}

	/// <summary> Instantiate gems along the race-track of the game. </summary>
	/// The function adds objects like health-kits and gems along the race-track depending on the game-complexity
	/// level set by the user.
	public void instantiateGem(){
		
		// Gems come every gemDensity switches. Hearts are counted per gem slot, so with the
		// defaults a heart needs 4 * 5 = 20 switches.
		if(tempGemPointsSwitched >= gemDensity){
			tempGemPointsSwitched = 0;
			tempHeartPointsSwitched += 1;

		}
		else
			return;
		
		int _nextNumber = UnityScript.Lang.UnityBuiltins.parseInt(nextPoint.name) + GemDistance;

		if(_nextNumber > maxWayPoint)
			_nextNumber -= maxWayPoint;
		else{

			gemAtRight = randomBoolean();
			gemAtLeft = !gemAtRight;
			
			if(gemAtRight){

				Transform p1 = wayPoints.transform.Find(_nextNumber.ToString());

				int num = _nextNumber + 1;
				if(num > maxWayPoint)
					num = 1;

				Transform p2 = wayPoints.transform.Find(num.ToString());
				Vector3 gemPosition = p2.position;
				gemPosition.y -= 1;
				var h = Quaternion.Euler(0,0,90);

				// A health kit only replaces a gem once the player has taken a minor collision.
				// Otherwise the heart counter keeps growing until that happens.
				if(tempHeartPointsSwitched >= heartDensity && carState.minorColls > 0 ){
					Instantiate(heart, gemPosition, h);
					tempHeartPointsSwitched = 0;
				}
				else{
					// The pool is used round-robin, so when more gems are needed than the pool
					// holds, the oldest active gem is moved.
					if(LastGemIndex >= GemsArray.Count)
						LastGemIndex = 0;

					GemsArray[LastGemIndex].SetActiveRecursively(true);
					GemsArray[LastGemIndex].transform.position = gemPosition;
					GemsArray[LastGemIndex].transform.rotation = Quaternion.Euler(0,0,90);
					LastGemIndex++;
				}
			}
			
			if(gemAtLeft){
				
				Transform p1 = leftWayPoints.transform.Find(_nextNumber.ToString());

				int num = _nextNumber - 1;
				if(num < 1)
					num = maxWayPoint;

				Transform p2 = leftWayPoints.transform.Find(num.ToString());
				Vector3 gemPosition = p2.position;
				gemPosition.y -= 1;
				var h = Quaternion.Euler(0,0,90);

				if(tempHeartPointsSwitched >= heartDensity && carState.minorColls > 0){
					Instantiate(heart, gemPosition, h);
					tempHeartPointsSwitched = 0;
				}
				else{
					if(LastGemIndex >= GemsArray.Count)
						LastGemIndex = 0;

					GemsArray[LastGemIndex].SetActiveRecursively(true);
					GemsArray[LastGemIndex].transform.position = gemPosition;
					GemsArray[LastGemIndex].transform.rotation = Quaternion.Euler(0,0,90);
					LastGemIndex++;
				}
			}
		}
	}

	/// <summary> Action upon collision with a static object. </summary>
	/// The function resets the camera, car-position, sliders, distance-travelled and car-velocity.
	public void ActionOnCollision () {

		// The inAction flag blocks re-entry while a crash is being handled, and crashes after a
		// win are ignored.
		if(!inAction || gameWon) return;
        	inAction = false;


        	if ((bool)engineSound )
		{
            		engineSound.Pause();
		}
		skidObject.SetActive(false);
	

		// This bump is overwritten by updateTrafficDensity at the next waypoint switch.
		trafficDensity += 1;

		removeTraffic();
		
		//Rest camera and car position.
		Camera.main.transform.position = currentPoint.position;
		Vector3 cameraPosition = Camera.main.transform.position;
		cameraPosition.y = Camera.main.transform.position.y + 10;
		
		Camera.main.transform.position = cameraPosition;
		
		// resetCarValues leaves the body kinematic. Only respawn makes it dynamic again, so the
		// car stays frozen when no lives are left.
		resetCarValues();
		
		((CamSmoothFollow)(Camera.main.GetComponent(typeof(CamSmoothFollow)))).enabled = true;
		// A result of 0 or less means no lives remain. No respawn is started, and game over is
		// left to whatever decreaseLife triggers.
		int result =  hudValues.decreaseLife();

		if(result > 0)
			StartCoroutine(respawn());


        	inAction = true;
	}

	/// <summary> Respawns the in-game-car upon collision. </summary>
	/// The function respawns the in-game-car depending upon the life-count.
	public System.Collections.IEnumerator respawn () {
		
		yield return new WaitForSeconds(0.3f);
		
		if ((bool) engineSound )
		{
			engineSound.Play();
		}

		GetComponent<Rigidbody>().isKinematic = false;
		isBlinking = true;
				
		yield return new WaitForSeconds(2f);

		isBlinking = false;
		foreach (Renderer ren in renderers)
		{
			ren.enabled  = true;
			shadowObject.SetActive(true);
		}
	}

	/// <summary> Reset all the velocity variables and set the car and the steering to default stationary values. </summary>
	public void resetCarValues () 
	{
		// Reset velocity.
		if(!GetComponent<Rigidbody>().isKinematic){
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

			GetComponent<Rigidbody>().isKinematic = true;
		}

		vehCtrl.steerInput = 0;
		vehCtrl.throttleInput = 0;
		// Reset transform to new values.
		transform.position = currentPoint.position;

		// At the lap wrap, the next waypoint is "1", so the car is aimed at the FinishLine object
		// instead. An object with that name must exist in the scene.
		if(nextPoint.gameObject.name == "1") {
			transform.LookAt (GameObject.Find("FinishLine").transform);
		}
		else
		{
			transform.LookAt (nextPoint);
		}
	}
	

	/// <summary> Removes all traffic from the scene. </summary>
	public void removeTraffic () {
		// FindGameObjectsWithTag only returns active objects, so deactivated traffic and gems are
		// not touched again.
		GameObject[] cars = GameObject.FindGameObjectsWithTag("Traffic");
		for (int i = 0; i < cars.Length; i++) {
			cars[i].SetActive(false);
		}

		// Try to remove all gems from screen as well on collisions.
		cars = GameObject.FindGameObjectsWithTag("Gem");
		// Cannot destroy, so only do this.
		for(int i=0; i<cars.Length; i++)
			cars[i].SetActive(false);

		cars = GameObject.FindGameObjectsWithTag("Health");
		for(int i=0; i<cars.Length; i++)
			Destroy(cars[i]);
	}

	/// <summary> Returns a random boolean value when called. </summary>
	/// <returns> A random boolean value upon each call. </returns>
	public bool randomBoolean () => UnityEngine.Random.value < 0.5f;
}
