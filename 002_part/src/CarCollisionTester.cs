using UnityEngine;

/// <summary>
/// The player car's hits: traffic costs the passengers' power one minor collision, a rock or the off-track
/// wall is a crash. Health kits and bought health give the power back.
/// </summary>
public class CarCollisionTester : MonoBehaviour
{
	// The passengers' power is full while this is 0.
	public int minorColls = 0;

	public void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Traffic")
		{
			minorColls++;
			GetComponent<GameLogics>().hudValues.buyHealthBtn.SetActive(true);
		}
		else if(collision.gameObject.tag == "Rock" || collision.gameObject.tag == "OffTrack")
		{
			GetComponent<GameLogics>().ActionOnCollision();
		}
	}

	/// <summary> A health kit repairs one collision. </summary>
	public void RecoverHealth()
	{
		if(minorColls > 0)
			minorColls--;
	}

	/// <summary> Bought health repairs them all. </summary>
	public void RecoverCompleteHealth()
	{
		minorColls = 0;
	}
}
