/*
 * Turns the object toward the main camera each frame, then zeroes the rotation's x and z
 * quaternion components.
 */
using UnityEngine;

public class GemLookAt : MonoBehaviour {

	public Transform mainCam;

	public void Start () {
		mainCam = Camera.main.transform;
	}

	public void Update () {
		transform.LookAt(mainCam);
		Quaternion rotation = transform.rotation;
		rotation.x = 0;
		transform.rotation = rotation;
		rotation = transform.rotation;
		rotation.z = 0;
		transform.rotation = rotation;
	}
}
