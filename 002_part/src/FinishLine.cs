using UnityEngine;

/// <summary> The end of the mission's road: the player car crossing it wins, and the HUD checks the mission. </summary>
public class FinishLine : MonoBehaviour
{
	public void OnTriggerEnter(Collider other)
	{
		if(other.tag == "PlayerCar")
		{
			other.SendMessage("WonRescueMode");
			GameObject.Find("HUD").SendMessage("WonRescueMode");
		}
	}
}
