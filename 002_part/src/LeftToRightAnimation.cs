/*
 * Slides an object in: Start, and OnEnable when doEveryTime is set, put its world x at startValue,
 * then Update eases its local x toward 0.
 */
using UnityEngine;

[System.Serializable]
public class LeftToRightAnimation : MonoBehaviour {

	public int startValue;
	public bool doEveryTime;
	// Use this for initialization
	void Start () {
		int dx = startValue;
		Vector3 tmp1 = transform.position;
		tmp1.x = dx;
		transform.position = tmp1;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 tmp = transform.localPosition;
		// Each frame closes 6 × deltaTime of the gap, about a tenth at 60 fps.
		tmp.x = Mathf.Lerp (transform.localPosition.x, 0, 6.0F * Time.deltaTime);
		transform.localPosition = tmp;
	}

	void OnEnable(){
		if (doEveryTime) {
			int dx = startValue;
			Vector3 tmp1 = transform.position;
			tmp1.x = dx;
			transform.position = tmp1;
		}
	}
}
