/*
 * Pools twelve traffic cars made from random prefabs at startup and reuses them in turn for both
 * lanes. generateLeftCar and generateRightCar place the next pooled car 1.2 units above the spawn
 * point and aim it at a waypoint. They then set its VehicleScript lane, path, speed and waypoint
 * count, and start it moving. Each side skips spawning while its last car is under 50 units from
 * the new spawn point, and both sides share one pool index.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public partial class TrafficGenerator2 : MonoBehaviour 
{
	public GameObject[] trafficList;

	private Transform lastRightCar;//Last generated right car
	private Transform lastLeftCar;//Last Generated Left car


	/*
	 * Code to generate car before hand
	 * */
	 
	private List<GameObject> TrafficListGO = new List<GameObject>();
	private int TrafficListIndex = 0;

	public void Start()
	{
	 	//First Generate 12 traffic cars
	 	for(int i=0;i  < 12;i++)
	  	{
	  		int rand = Random.Range(0,trafficList.Length);
	  		// Pooled cars wait inactive at (0,100,0) until a generate call places them.
	  		TrafficListGO.Add(Instantiate(trafficList[rand], new Vector3(0, 100, 0), Quaternion.identity) as GameObject);
	  		TrafficListGO[i].SetActive(false);
	  	}
	}

	/*
	 * Generate Left Car
	 * */
	public void generateLeftCar(Transform spawnAt, Transform lookAt, int speed, int maxWayPoint)
	{
		if(lastLeftCar)
		{
			int leftDistance=0;
			// The distance is truncated to an int, so 49.9 counts as 49 and still blocks the
			// spawn.
			leftDistance = (int)Vector3.Distance(lastLeftCar.position, spawnAt.position);
			if(leftDistance < 50)
			{
				return;
			}
		}
		
		// After the twelfth car, the shared index wraps back to the first pooled car.
		if(TrafficListIndex >= TrafficListGO.Count)
			TrafficListIndex=0;
			
		Vector3 spawnAt_;
		spawnAt_ = spawnAt.position;
		spawnAt_.y=spawnAt_.y+1.2f;
		
		
		GameObject go = TrafficListGO[TrafficListIndex];
		go.transform.position=spawnAt_;
		go.transform.rotation=Quaternion.identity;
		go.SetActive(true);
		
		VehicleScript vs = (VehicleScript)go.GetComponent(typeof(VehicleScript));
		vs.isLeft = true;
		vs.target = lookAt;
		
		vs.leftPath = GameObject.Find("LeftPath");
		go.transform.LookAt(lookAt);
		
		go.GetComponent<Rigidbody>().isKinematic = false;
		vs.canMove = true;
		vs.movementSpeed = speed;
		vs.maxWayPoints =  maxWayPoint;

		// Stored so the next left spawn can check its spacing against this car.
		lastLeftCar = go.transform;
		go.SetActive(true);
		
		TrafficListIndex++;
	}

	/*
	 * Generate Right Car
	 * */
	public void generateRightCar(Transform spawnAt, Transform lookAt, int speed, int maxWayPoint)
	{
		
		
		if(lastRightCar)
		{
			int rightDistance=0;
			rightDistance = (int)Vector3.Distance(lastRightCar.position, spawnAt.position);
			if(rightDistance < 50)
			{
				return;
			}
		}
		
			
		Vector3 spawnAt_;
		if(TrafficListIndex >= TrafficListGO.Count)
			TrafficListIndex=0;
		
		spawnAt_ = spawnAt.position;
		spawnAt_.y=spawnAt_.y+1.2f;
		
		GameObject go = TrafficListGO[TrafficListIndex];
		go.transform.position=spawnAt_;
		go.transform.rotation=Quaternion.identity;
		
		VehicleScript vs = (VehicleScript)go.GetComponent(typeof(VehicleScript));
		vs.isLeft = false;
		vs.target = lookAt;
		
		vs.rightPath = GameObject.Find("RightPath");
		go.transform.LookAt(lookAt);
		
		go.GetComponent<Rigidbody>().isKinematic = false;
		vs.canMove = true;
		vs.movementSpeed = speed;
		vs.maxWayPoints =  maxWayPoint;

		lastRightCar = go.transform;
		go.SetActive(true);
		
		TrafficListIndex++;
	}
}
