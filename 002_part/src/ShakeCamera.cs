/*
 * Shakes this transform around a saved pose. Shake stores the current position and rotation, sets
 * the intensity to 0.3 and uses its argument as the per-frame decay. Update then jitters the
 * position and rotation by that intensity until it drops to zero, and then snaps back to the saved
 * pose.
 */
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
		originPosition = transform.position;
		originRotation = transform.rotation;
		shake_intensity = .3f;
		shake_decay = length;
	}

	/*
	 *Apply the shake: a random offset of the intensity's size each frame, settling back to the stored pose
	 * */
	public void Update()
	{
		if(shake_intensity > 0)
		{
			transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
			transform.rotation = new Quaternion(
				originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f,
				originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f,
				originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f,
				originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
			// Example: Shake(0.05) runs 0.3, 0.25, 0.2 and so on, giving about six frames of
			// jitter before the reset.
			shake_intensity -= shake_decay;
			if(shake_intensity <= 0)
			{
				shake_intensity = 0;
				transform.position = originPosition;
				transform.rotation = originRotation;
			}
		}
	}
}
