/*
 * Clears objects that enter its trigger: gems and health pickups are hidden at once, and traffic
 * cars are hidden two seconds later.
 */
using System.Collections;

using UnityEngine;

[System.Serializable]
public partial class TrafficDestroyer : MonoBehaviour 
{
	public IEnumerator OnTriggerEnter(Collider other)
	{
		if(other.tag == "Gem" || other.gameObject.tag == "Health")
		{
			other.gameObject.SetActiveRecursively(false);
		}
		else if(other.tag == "Traffic")
		{
			yield return new WaitForSeconds(2);
			other.gameObject.SetActive(false);
		}
	}
}
