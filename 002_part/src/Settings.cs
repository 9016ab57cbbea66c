/*
 * Binds the UISlider on this object to one of two stored volumes, chosen by whether the slider's
 * name contains Music or Sound. musicVolume and fxSound save the slider value to PlayerPrefs and
 * Constants, and ResetValues re-reads Constants after they change.
 */
using UnityEngine;

[System.Serializable]
public partial class Settings : MonoBehaviour 
{
	public UISlider volSlider;
	
	public void Start()
	{
		volSlider = (UISlider)gameObject.GetComponent(typeof(UISlider));
		if(volSlider.name.Contains("Music"))
			volSlider.value = Constants.musicVolume;
		else if(volSlider.name.Contains("Sound"))
			volSlider.value = Constants.soundVolume;
	}
	
	public void Update()
	{
	}

	/*
	 * Control Background Music
	 * */
	public void musicVolume()
	{
		float val = volSlider.value;
		PlayerPrefs.SetFloat("MUSIC", val);
		
		// Only music also pushes the new value to the BackgroundMusic object.
		GameObject.Find("BackgroundMusic").SendMessage("SetVolume", val);
		
		Constants.musicVolume = val;
	}
	
	/*
	 * Control FX sound Volume 
	 * */
	public void fxSound()
	{
		float val = volSlider.value;
		PlayerPrefs.SetFloat("SOUND", val);
		Constants.soundVolume = val;
	}
	
	public void ResetValues()
	{
		if(volSlider.name.Contains("Music"))
			volSlider.value = Constants.musicVolume;
		else if(volSlider.name.Contains("Sound"))
			volSlider.value = Constants.soundVolume;
	}
}
