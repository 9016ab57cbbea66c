using UnityEngine;

[System.Serializable]
public partial class SkidSoundController : MonoBehaviour 
{
	public float vloume;

	// Use this for initialization
	public void Start () 
	{
	 	
	}
	
	// Update is called once per frame
	public void Update () 
	{
		// This object switches itself off while paused and stays off until something else
		// re-enables it.
		if(Time.timeScale == 0)
			gameObject.SetActive(false);
		
		GetComponent<AudioSource>().volume = Constants.soundVolume;
	}
	
	public void Awake()
	{
		// Starts silent so nothing plays before the first Update applies the sound volume.
		GetComponent<AudioSource>().volume = 0;
	}
}
