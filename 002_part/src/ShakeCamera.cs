using UnityEngine;

/*----------------------------------------------------------
	Camera Shake Effect Script
--------------------------------------------------------------

*/
[System.Serializable]
public partial class ShakeCamera : MonoBehaviour 
{
	public Vector3 originPosition;
	public Quaternion originRotation;
	public float shake_decay;
	public float shake_intensity;


	/*
	 *Shake Camera 
	 * */
	public void Shake(float length)
	{
		// Stores the pose the shake starts from. length is kept as shake_decay, and the intensity
		// always starts at 0.3.
		originPosition = transform.position;
		originRotation = transform.rotation;
		shake_intensity = .3f;
		shake_decay = length;
	}
}
