/*
 * Guards a track section whose object name is a number. On enable, sections 16, 20, 24 and 28 show
 * the ground and destroy themselves when the achievement number is low enough. Otherwise the first
 * player-car trigger enables one object and disables another.
 */
using UnityEngine;

[System.Serializable]
public partial class TrackEnabler : MonoBehaviour 
{
	public bool actionDone=false;
	public GameObject enableTrack;
	public GameObject disableTrack;
	public GameObject ground;

	public void Start()
	{

	}

	public void OnEnable()
	{
		actionDone=false;
		// The object name must parse as an integer, or int.Parse throws.
		int currentTrack = int.Parse(this.gameObject.name);
		// The thresholds are achievement 1 exactly for section 16, and at most 5, 10 or 14 for
		// sections 20, 24 and 28.
		if(currentTrack == 16)
		{
			if(Constants.currentAcheivementNumber == 1)
			{
				ground.SetActive(true);
				Destroy(this.gameObject);	
			}
		}
		else if(currentTrack == 20)
		{
			if(Constants.currentAcheivementNumber <=5)
			{
				ground.SetActive(true);
				Destroy(this.gameObject);	
			}
		}
	 	else if(currentTrack == 24)
		{
			if(Constants.currentAcheivementNumber <=10)
			{
				ground.SetActive(true);
				Destroy(this.gameObject);	
			}
		}
		else if(currentTrack == 28)
		{
			if(Constants.currentAcheivementNumber <= 14)
			{
				ground.SetActive(true);
				Destroy(this.gameObject);	
			}
		}	
	}

	public void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "PlayerCar" && actionDone == false)
		{
			actionDone=true;
			
			if(enableTrack)
				enableTrack.SetActive(true);
			if(disableTrack)
				disableTrack.SetActive(false);
		}
	}
}
