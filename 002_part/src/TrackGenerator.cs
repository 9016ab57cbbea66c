/*
 * Spawns and removes track patches as waypoints are reached. UpdateTracks looks up the waypoint
 * number in addPointIndexes, and on a match it clones the patch at that same index. Otherwise, a
 * match in removePointIndexes destroys the scene object named Set_0 followed by that index plus
 * one.
 */
using UnityEngine;

[System.Serializable]
public partial class TrackGenerator : MonoBehaviour 
{
	public GameObject[]  trackPatches;
	public int[] addPointIndexes;
	public int[] removePointIndexes;

	// Use this for initialization
	public void Start () 
	{
	 	
	}
	
	// Update is called once per frame
	public void Update () 
	{
	}
	
	public void UpdateTracks(int wayPointNumber)
	{
		int attachTrackToWayPointIndex = findAddTrackIndex(wayPointNumber);
		if(attachTrackToWayPointIndex >= 0 )
		{
			GameObject cloneOBj = Instantiate(trackPatches[attachTrackToWayPointIndex], trackPatches[attachTrackToWayPointIndex].transform.position, Quaternion.identity) as GameObject;
			// Instantiate appends "(Clone)" to the name, so splitting at the first '(' restores
			// the prefab's name, for example Set_01.
			cloneOBj.name = cloneOBj.name.Split("("[0])[0];
		}	
		else
		{
			int destroyTrackToWayPointIndex = findRemoveTrackIndex(wayPointNumber);
			if(destroyTrackToWayPointIndex >=0)
			{
				Debug.Log("Remove Command Set_0"+(destroyTrackToWayPointIndex+1));
				//This track patch needs to destroyed
				GameObject destoyThisBro = GameObject.Find("Set_0"+(destroyTrackToWayPointIndex+1));
				if(destoyThisBro)
					Destroy(destoyThisBro);
			}
		}		
	}
	
	/// <summary>
	/// Returns the first matching position, or -1 if none matches. That position also indexes
	/// trackPatches, so both arrays must line up.
	/// </summary>
	public int findAddTrackIndex(int  number)
	{
		for(int i = 0;i < addPointIndexes.Length;i++)
		{
			if(number == addPointIndexes[i])
			{
				return i;
			}
		}
		return -1;
	}
	
	public int findRemoveTrackIndex(int  number)
	{
		for(int i = 0;i < removePointIndexes.Length;i++)
		{
			if(number == removePointIndexes[i])
			{
				return i;
			}
		}
		return -1;
	}
}
