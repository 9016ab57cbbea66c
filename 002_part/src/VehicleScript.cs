using System.Collections;

using UnityEngine;

[System.Serializable]
public partial class VehicleScript : MonoBehaviour 
{
	public Transform target;
	
	public GameObject center;
	public GameObject[]  tyres;
	
	public float rotationSpeed;
	public float movementSpeed;
	
	public GameObject rightPath;
	public GameObject leftPath;
	
	public bool isLeft;
	public bool canMove;
	public int maxWayPoints;
	
	private object angle;
	private float speed;

	public void Start() 
	{
		speed = 1;
	}

	/*
	 * Collision Handler
	 * -If player Collide to a traffic then moveforward the car for some time
	 * -If rock or non racing zone then just delete it
	 * */
	public void OnCollisionEnter(Collision collision) 
	{
		if(collision.gameObject.tag == "PlayerCar")
		{
			canMove = false;
			// After hitting the player the car stops at once and returns to the pool 2 seconds
			// later.
			Invoke("InactiveMe",2);		
		}
		else if(collision.gameObject.tag == "Rock" || collision.gameObject.tag == "OffTrack")
		{
			// The car is parked at the same spot the pool uses and hidden immediately.
			this.gameObject.transform.position = new Vector3(0,100,0);
			this.gameObject.transform.Rotate(0,0,0);
			this.gameObject.SetActive(false);
		}
		else if(collision.gameObject.tag == "Traffic")
		{
			Invoke("InactiveMe",2);
		}
	}
	
	public void InactiveMe()
	{
		this.gameObject.transform.position = new Vector3(0,100,0);
		this.gameObject.transform.Rotate(0,0,0);
		this.gameObject.SetActive(false);
	}
	/*
	 * Find next waypoint
	 * */
	public void findNext()
	{
		int k = 0;
		if(isLeft)
		{
			// The left lane runs waypoints downward. For example, with maxWayPoints 8, 1 wraps to
			// 8.
			k = int.Parse(target.name)-1;
			if(k==0)
				k = maxWayPoints;//Set waypoint to max waypoints
		}
		else
		{
			// The right lane runs upward. For example, with maxWayPoints 8, 8 wraps to 1.
			k = int.Parse(target.name)+1;
			if(k==(maxWayPoints + 1))//Out of range
				k=1;	//Again set it to absolute 1 number
		}
		SetTarget(k);
	}
	
	/*
	 * Set target 
	 * */
	public void SetTarget(int num)
	{
		if(isLeft)
			target = leftPath.transform.Find(num+"");
		else
			target = rightPath.transform.Find(num+"");
			
		// A waypoint number with no matching child destroys the car instead of returning it to the
		// pool.
		if(!target)
			Destroy(this.gameObject);
	}
	
	/*
	 * Update Physics
	 * */
	public void FixedUpdate()
	{

		if(canMove)
		{
			Vector3 velocity = transform.forward * speed;	
			// Keeps the vertical velocity so gravity still acts while forward speed is driven
			// directly.
			velocity.y = GetComponent<Rigidbody>().velocity.y;	
			GetComponent<Rigidbody>().velocity = velocity;
			
			// Speed eases toward movementSpeed, starting from 1 as set in Start.
			speed = Mathf.Lerp( speed, movementSpeed, 1* Time.deltaTime);
			
			if(Time.deltaTime!=0)//Don't rotate if the game is pause
				rotateTyres();
			
			float dist = 0;
			dist = Vector3.Distance(this.transform.position, target.transform.position);
			// The next waypoint is taken within 10 units, before steering, so the turn aims at the
			// new target.
			if(dist < 10)
				findNext();		

			
			if(target)
				rotateTowardsTarget();

		}
	}
	/*
	 * Destroy this vehicle after a short delay
	 * */
	public  IEnumerator DestroyItSelf()
	{
		yield return new WaitForSeconds(2.5f);
		Destroy(this.gameObject);
	}
	
	/*
	 * Rotate Towards current target
	 * */
	public void rotateTowardsTarget()
	{
		Vector3 direction = target.transform.position - transform.position;
		Vector3 vel = transform.forward ;
		Vector3 localTarget = transform.InverseTransformPoint(target.transform.position);
		// Signed heading to the target in degrees: positive to the right, and 0 when straight
		// ahead.
		angle  = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;
		Vector3 eulerAngleVelocity = new Vector3(0, (float)angle, 0);
		
		// The turn scales with deltaTime, so a car turns at most its angle in degrees per second.
		Quaternion deltaRotation = Quaternion.Euler(eulerAngleVelocity * Time.deltaTime);
			GetComponent<Rigidbody>().MoveRotation(GetComponent<Rigidbody>().rotation * deltaRotation);
	}
	
	/*
	 * Rotate tyres near the tyres
	 * */
	public void rotateTyres()
	{
		// This always rotates exactly four tyres, so tyres must hold at least 4 entries.
		for(int i=0;i<4;i++)
			tyres[i].transform.Rotate(speed,0,0);
	}
	
	/*
	 * Vehicle Sound during free play mode
	 * */
	public void  StrikeHorn()
	{
		if(isLeft == true)
		{
			GetComponent<AudioSource>().volume= Constants.soundVolume;
			GetComponent<AudioSource>().Play();
		}
	}
}
