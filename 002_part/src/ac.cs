/*
 * Draws an on-screen Generate button that spawns a new traffic car from the prefab half a unit
 * above the left spawn point. The car is set to drive toward the left target along the LP path at
 * speed 15.
 */
using UnityEngine;

[System.Serializable]
public partial class ac : MonoBehaviour 
{
	public Transform spawnPointLeft;
	public Transform targetPointLeft;
	public GameObject traffic;

	public void Start () 
	{
		
	}
	// Update is called once per frame
	public void Update () 
	{

	}

	public void OnGUI()
	{
		Vector3 spawnAt;
		if(GUI.Button(new Rect(0, 0, 150, 100), "Generate" ))
		{
			spawnAt = spawnPointLeft.position;
			spawnAt.y = spawnAt.y+.5f;
			GameObject go = Instantiate(traffic,spawnAt, Quaternion.identity) as GameObject;
			VehicleScript vs = (VehicleScript)go.GetComponent(typeof(VehicleScript));
			vs.isLeft = true;
			vs.target = targetPointLeft;
			vs.leftPath = GameObject.Find("LP");
			go.transform.LookAt(targetPointLeft);
			Quaternion rotation = go.transform.rotation;
			// Zeroing x and z and then normalizing keeps only the yaw, so the car stays level.
			rotation.x = 0;
			rotation.z = 0;
			go.transform.rotation = rotation.normalized;
			go.GetComponent<Rigidbody>().isKinematic = false;
			vs.canMove = true;
			vs.movementSpeed = 15;
		}
	}
}
