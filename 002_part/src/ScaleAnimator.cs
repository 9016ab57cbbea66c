using UnityEngine;

[System.Serializable]
public partial class ScaleAnimator : MonoBehaviour 
{
	
	public float fromScale;//from which scale we need to start the scale both width and height will be the same
	public float addFactor;//Factor to be added for each cycle
	
	public void OnEnable()
	{
		
	}

	// Use this for initialization
	public void Start () 
	{
		Vector3 scale = transform.localScale;
		// Width and height both start at fromScale. Depth keeps its authored value.
		scale.x = fromScale;
		transform.localScale = scale;

		scale = transform.localScale;
		scale.y = fromScale;
		transform.localScale = scale;
	}
	
	// Update is called once per frame
	public void Update () 
	{
		Vector3 scale = transform.localScale;
		// This grows by addFactor per frame, not per second, so the speed depends on frame rate.
		scale.x = transform.localScale.x+addFactor;
		transform.localScale = scale;

		scale = transform.localScale;
		scale.y = transform.localScale.y+addFactor;
		transform.localScale = scale;

		// Clamps at 1. For example, fromScale 0.2 with addFactor 0.1 reaches full size after 8
		// frames.
		if(transform.localScale.x > 1)
		{
			scale = transform.localScale;
			scale.x = 1;
			transform.localScale = scale;
		}
		
		if(transform.localScale.y > 1)
		{
			scale = transform.localScale;
			scale.y = 1;
			transform.localScale = scale;
		}
	}
}
