/*
 * Handles a pickup touched by the player's car. A gem plays its sound, spawns a gem effect and
 * tells the HUD to count it. A health pickup plays its sound, asks the current vehicle to recover
 * health, spawns a health effect and raises the HUD kit count.
 */
using UnityEngine;

[System.Serializable]
public partial class RotateGem : MonoBehaviour 
{
	public AudioClip gemSound;
	public AudioClip healthSound;
	public bool isHealth;
	public void OnTriggerEnter(Collider other) 
	{
		// Only colliders tagged PlayerCar collect the pickup; all others are ignored.
		if(other.tag == "PlayerCar")
		{
			if(!isHealth)
			{
				AudioSource.PlayClipAtPoint(gemSound, transform.position, Constants.soundVolume);
				gameObject.transform.root.gameObject.SetActive(false);
				GameObject.Find("EffectGenerator").SendMessage("CreateGemEffect", transform.position);//Create Gem Effect
				// With DontRequireReceiver, a HUD that lacks a gemCount handler causes no error.
				GameObject.Find("HUD").SendMessage("gemCount", SendMessageOptions.DontRequireReceiver);
				gameObject.transform.root.gameObject.SetActive(false);
			}
			else
			{
				AudioSource.PlayClipAtPoint(healthSound, transform.position, Constants.soundVolume);
				GameObject.Find(Constants.currentVehicleName).SendMessage("RecoverHealth");
				GameObject.Find("EffectGenerator").SendMessage("CreateHealthEffect", transform.position);//Create Health Effect
				GameObject.Find("HUD").SendMessage("increaseHealthKitCount", SendMessageOptions.DontRequireReceiver);
				gameObject.transform.root.gameObject.SetActive(false);

			}
		}
	}
}
