/*
 * Plays music at the stored music volume and mutes the AudioSource whenever timeScale is 0.
 * SetVolume changes the volume while it is playing.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicSoundManager : MonoBehaviour	
{
	public float volume;
	
	public virtual void Awake()
	{
		volume = 0;
	}
	
	public virtual void Start () 
	{
		volume = Constants.musicVolume;
	}
	
	public virtual void Update()
	{
		if(Time.timeScale == 0)
			GetComponent<AudioSource>().volume = 0;
		else 
			GetComponent<AudioSource>().volume = volume;
	}
	
	public virtual void SetVolume(float vol)
	{
		volume = vol;
	}
	
	public virtual void Main ()
	{
	}
}
