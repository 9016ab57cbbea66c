/*
 * Sets up and steers the player's car. Start puts the vehicle named by
 * Constants.currentVehicleName in the first slot, brakes every car and selects one. It then reads
 * the saved sensitivity and input mode, and either freezes time for the tutorial or allows input
 * at once. Each frame, unless the selected car's settings mark external input, SendInput steers
 * the car from tilt, touch or the Horizontal axis at full throttle. It also tells five
 * charactersOnTop objects to lean left, right or center.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;

public class CarMain : MonoBehaviour {
	public CarControl[] Cars;
	public int startupCar;
	public CameraControl MainCamera;
	public Light MainLight;
	public bool reverseRequiresStop = true;
	public Rigidbody Payload;
	public float slowTime = 0.25f;
	public bool showHelp;
	public bool guiEnabled = true;
	public GUIStyle BigTextStyle;
	public GUIStyle TextStyle;
	public GUIStyle BoxStyle;
	public GUISkin guiSkin;
	public bool isMobile;
	public int SpeedMS = 0;
	public float tiltPower = 0f;
	public bool canSendInput = false;
	public bool tiltEnabled = false;
	public GameObject[] charactersOnTop;
	int m_currentCar = 0;
	CarControl m_Car = null;
	CarTelemetry m_CarTelemetry = null;
	CarSettings m_CarSettings = null;
	CarCameras m_CarCameras = null;
	CarControl m_SecondaryCar = null;
	bool m_bBrakeRelease = true;
	bool m_bAccelRelease = true;
	float GEARSPEEDMIN = 0.2f;
	public bool showTutorial = true;
	public bool leftOrRight = false;

	public virtual CarControl getSelectedCar() {
		return Cars[m_currentCar];
	}

	public virtual IEnumerator Start() {
		// Slot 0 is always replaced by the named scene object, whatever startupCar says.
		Cars[0] = (GameObject.Find(Constants.currentVehicleName).GetComponent(typeof(CarControl)) as CarControl);
		isMobile = true;
		// Editor runs count as non-mobile, so the Horizontal axis steers there.
		if (Application.isEditor){
			isMobile = false;
		}
		if (PlayerPrefs.HasKey("SENS")){
			tiltPower = PlayerPrefs.GetFloat("SENS");
		}else{
			tiltPower = 0.5f;
		}
		// -1 keeps the screen from sleeping during play.
		Screen.sleepTimeout = -1;
		m_CarTelemetry = (GetComponent(typeof(CarTelemetry)) as CarTelemetry);
		m_currentCar = startupCar;
		// An index past the end picks the last car, e.g. startupCar 5 with three cars selects
		// index 2.
		if (m_currentCar >= Cars.Length){
			m_currentCar = (Cars.Length - 1);
		}
		for (int i = 0; i < Cars.Length; i += 1) {
			DisableCar(Cars[i]);
		}
		showTutorial = false;
		SelectCar(Cars[m_currentCar]);
		// Only an exact "Tilt" or "Touch" counts as a saved choice. Any other value, or no key,
		// shows the tutorial.
		if (PlayerPrefs.HasKey("INPUT")){
			if (PlayerPrefs.GetString("INPUT") == "Tilt"){
				tiltEnabled = true;
			}else if (PlayerPrefs.GetString("INPUT") == "Touch"){
				tiltEnabled = false;
			}else{
				showTutorial = true;
			}
		}else{
			showTutorial = true;
		}
		// A first play opens the tutorial and stands the race still until its input choice starts steering and
		// time again; otherwise steering starts now.
		if (showTutorial){
			GameObject.Find("HUD").SendMessage("ShowTutorial");
			Time.timeScale = 0;
		}else{
			canSendInput = true;
		}
		// Both the repeat and the wait use scaled time, so while the tutorial holds timeScale at 0
		// neither advances. CancelInvoke stops every invoke on this component.
		InvokeRepeating("toggleLeftRight", 0, 0.8f);
		yield return new WaitForSeconds(3f);
		CancelInvoke();
		yield return null;
	}

	public virtual void Update() {
		if (!m_CarSettings.externalInput){
			SendInput(m_Car);
		}
	}

	/// <summary>
	/// Only the sign of iDir is used, and the index wraps. Mathf.Sign(0) is 1, so zero moves
	/// forward. With three cars at index 2, any positive iDir selects index 0.
	/// </summary>
	public virtual void SwitchCar(int iDir) {
		if (Cars.Length < 2){
			return;
		}
		DisableCar(Cars[m_currentCar]);
		m_currentCar = (int)(m_currentCar + Mathf.Sign(iDir));
		if (m_currentCar < 0){
			m_currentCar = (Cars.Length - 1);
		}else{
			if (m_currentCar >= Cars.Length){
				m_currentCar = 0;
			}
		}
		SelectCar(Cars[m_currentCar]);
	}

	/// <summary>
	/// Zero throttle and full brake park the car. Steering is left as it was.
	/// </summary>
	public virtual void DisableCar(CarControl Car) {
		CarCameras CarCameras = (Car.GetComponent(typeof(CarCameras)) as CarCameras);
		CarCameras.showFixedCams = false;
		Car.motorInput = 0;
		Car.brakeInput = 1;
	}

	public virtual void SelectCar(CarControl Car) {
		// The car being replaced keeps a role: its look-at point becomes the camera's second
		// target.
		if (m_Car){
			MainCamera.Target2 = m_CarCameras.CameraLookAtPoint;
			m_SecondaryCar = m_Car;
		}
		m_Car = Car;
		m_CarSettings = (m_Car.GetComponent(typeof(CarSettings)) as CarSettings);
		m_CarCameras = (m_Car.GetComponent(typeof(CarCameras)) as CarCameras);
		if (m_CarTelemetry){
			m_CarTelemetry.Target = Car;
		}
	}

	public virtual void toggleLeftRight() {
		leftOrRight = !leftOrRight;
	}

	public virtual void moveRight() {
		// SpeedMS comes from the previous SendInput. The loop expects at least five characters.
		if (SpeedMS < 10)
			return;
		for (int i = 0; i < 5; i++ ) {
			charactersOnTop[i].SendMessage("moveRight");
		}
	}

	public virtual void moveLeft() {
		if (SpeedMS < 10)
			return;
		for (int i = 0; i < 5; i++ ) {
			charactersOnTop[i].SendMessage("moveLeft");
		}
	}

	public virtual void moveCenter() {
		for (int i = 0; i < 5; i++ ) {
			charactersOnTop[i].SendMessage("inCenter");
		}
	}

	public virtual void SendInput(CarControl Car) {
		float steer = 0;
		// The mode is re-read each frame so a choice saved by the tutorial takes effect at once.
		if (PlayerPrefs.HasKey("INPUT")){
			if (PlayerPrefs.GetString("INPUT") == "Tilt"){
				tiltEnabled = true;
			}else if (PlayerPrefs.GetString("INPUT") == "Touch"){
				tiltEnabled = false;
			}
		}
		if (isMobile && canSendInput && tiltEnabled){
			// A tilt of 0.3 gives 0.87. A tilt of 0.4 gives 1.16, which is clamped to 1.
			steer=Input.acceleration.x * 2.9f;
			steer = Mathf.Clamp(steer, -1, 1);
		}else if (isMobile && canSendInput && !tiltEnabled){
			if (Input.touchCount > 0 && !UICamera.hoveredObject){
				Touch t = Input.GetTouch(0);
				// On the release frame the push halves to ±0.5. A touch exactly at mid-screen
				// leaves steer at 0.
				if (t.position.x < (Screen.width/2)){
					steer = -1;
					if (t.phase == TouchPhase.Ended){
						steer = -0.5f;
					}
					moveLeft();
				}else if (t.position.x > (Screen.width/2)){
					steer = 1;
					if (t.phase == TouchPhase.Ended){
						steer = 0.5f;
					}
					moveRight();
				}else{
					moveCenter();
				}
				steer = Mathf.Clamp(steer,-1,1);
			}
		}else if (canSendInput){
			steer = Mathf.Clamp(Input.GetAxis("Horizontal"),-1,1);
		}
		// Touch release (±0.5) and gentle axis or tilt input lean the characters here. Stronger
		// tilt does not.
		if (!(Mathf.Abs(steer) > 0.5f)){
			if (steer > 0){
				moveRight();
			}else if (steer < 0){
				moveLeft();
			}else{
				moveCenter();
			}
		}
		// Full input becomes a steerInput of 0.1.
		steer*=0.1f;
		Car.gearInput = 1;
		// Speed uses only the forward and sideways parts of the velocity and is truncated twice,
		// e.g. 10.7 becomes 10, then 28.
		SpeedMS = (int)new Vector2(Vector3.Dot(Car.GetComponent<Rigidbody>().velocity, Car.transform.forward), Vector3.Dot(Car.GetComponent<Rigidbody>().velocity, Car.transform.right)).magnitude;
		SpeedMS = (int)(SpeedMS * 2.8f);
		Car.steerInput = steer;
		Car.motorInput = 1;
		Car.brakeInput = 0;
		Car.handbrakeInput = 0;
	}

	/// <summary>
	/// Arguments are fractions of the screen. On a 1920x1080 screen, (0.5, 0, 0.5, 0.1) becomes x
	/// 960, width 960 and height 108.
	/// </summary>
	Rect ScrRect(float x, float y, float wd, float ht) {
		return new Rect(x*Screen.width, y*Screen.height, wd*Screen.width, ht*Screen.height);
	}

	void GUIBoxedText(Rect pos, string text, GUIStyle textStyle, Color textColor) {
		GUI.Box(pos,"");
		// The shared style's color is restored so later labels are not tinted.
		Color oldColor = textStyle.normal.textColor;
		textStyle.normal.textColor = textColor;
		GUI.Label(pos,text,textStyle);
		textStyle.normal.textColor = oldColor;
	}
}
