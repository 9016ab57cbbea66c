/*
 * Waypoint triggers named 1 to 82 send entering Traffic objects the number of the next waypoint,
 * wrapping around the loop. For example, waypoint 1 on the left gives 82, and waypoint 82 on the
 * right gives 1.
 */
using System;
using UnityEngine;

[Serializable]
public class PathUpdater : MonoBehaviour	
{
	public bool isLeft;
	
	public virtual void Start () 
	{
	}
	
	public virtual void Update()
	{
		
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Traffic")
		{
			int thisNum = 0;
			if(isLeft)
			{
				thisNum = int.Parse(gameObject.name) - 1;
				if(thisNum == 0)
					thisNum = 82;
				Debug.Log("Set"+thisNum);
			}
			else 
			{
				thisNum = int.Parse(gameObject.name) + 1;
				if(thisNum == 83)
					thisNum = 1;
			}
			
			other.SendMessage("SetTarget", thisNum);
			
		}	
	}
	
	public virtual void Main ()
	{
	}
}
