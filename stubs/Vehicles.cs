// Stand-in for the vehicle physics and camera assets: CarControl drives its Rigidbody from its inputs; the rest
// only hold the state the game's scripts set and read.
using System;
using UnityEngine;

/// <summary> Drives the body from its inputs each fixed step, keeping no speed of its own: it reads the body's
/// velocity and sets it again, so a stopped body starts from rest. Forward speed is capped by the
/// VehicleController's maxSpeedForward on the same object; steering turns the car about its up axis. </summary>
public class CarControl : MonoBehaviour
{
	public float motorInput, brakeInput, gearInput, steerInput, handbrakeInput;
	public float acceleration = 8, braking = 20, turnRate = 100;

	void FixedUpdate()
	{
		Rigidbody body = GetComponent<Rigidbody>();
		if(body == null || body.isKinematic)
			return;
		EVP.VehicleController controller = GetComponent<EVP.VehicleController>();
		float dt = Time.fixedDeltaTime;
		float speed = Vector3.Dot(body.velocity, transform.forward);
		speed += (motorInput * Math.Sign(gearInput) * acceleration - (brakeInput + handbrakeInput) * braking * Math.Sign(speed)) * dt;
		speed = Mathf.Clamp(speed, 0, controller != null ? controller.maxSpeedForward : float.MaxValue);
		if(speed > 0.5f)
			transform.Rotate(0, steerInput * turnRate * dt, 0);
		Vector3 v = transform.forward * speed;
		v.y = body.velocity.y;
		body.velocity = v;
	}
}

public class CarSettings : MonoBehaviour
{
	public bool externalInput;
}

public class CarCameras : MonoBehaviour
{
	public bool showFixedCams;
	public Transform CameraLookAtPoint;
}

public class CarTelemetry : MonoBehaviour
{
	public CarControl Target;
}

public class CameraControl : MonoBehaviour
{
	public Transform Target2;
}

public class CamSmoothFollow : MonoBehaviour { }

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
		public float maxSpeedForward = 27;
		public float steerInput, throttleInput;
	}

	[Serializable]
	public class EngineAudio
	{
		public AudioSource audioSource;
	}

	public class VehicleAudio : MonoBehaviour
	{
		public EngineAudio engine = new EngineAudio();

		public void StopAllAudios()
		{
			if(engine.audioSource != null)
				engine.audioSource.Stop();
		}
	}
}
