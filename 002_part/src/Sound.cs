using System;


using UnityEngine;

/* 
 * Game Sound Controller
 * 
 * */

[System.Serializable]
public partial class Sound : MonoBehaviour 
{
	public  AudioSource car;
	
	
	public void Start () 
	{
		// A missing key returns 0, so the first run starts muted until the sliders save values.
		float bgMusicVoulme = PlayerPrefs.GetFloat("MUSIC");//Retrive Background Music Volume
		float fxSound = PlayerPrefs.GetFloat("SOUND");//Retrive Game FX Volume
		float sensitivity = PlayerPrefs.GetFloat("SENS");//Retrieve Sensitivity
		
		GetComponent<AudioSource>().volume = bgMusicVoulme;//Set Background Music Volume
		car.GetComponent<AudioSource>().volume = fxSound;//Set Game FX Volume
	}
	
	public void Update () 
	{
	}
}
