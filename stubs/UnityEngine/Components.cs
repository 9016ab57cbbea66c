// Stand-in for the Unity engine (UnityEngine): bodies and box colliders with their events, renderers, lights,
// cameras, sound sources that only keep their state (no sound is played), the animator and the immediate GUI.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;

		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		public void MoveRotation(Quaternion rot) => transform.rotation = rot;
	}

	/// <summary> A collider is a unit box; a BoxCollider has its own size and center. </summary>
	public class Collider : Behaviour
	{
		public bool isTrigger;
		internal virtual Vector3 boxSize => Vector3.one;
		internal virtual Vector3 boxCenter => Vector3.zero;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for(Transform t = transform; t != null; t = t.parent)
					if(t.GetComponent<Rigidbody>() is Rigidbody body)
						return body;
				return null;
			}
		}

		/// <summary> The world box, as its lowest and highest corners around the turned and scaled box. </summary>
		internal (Vector3 min, Vector3 max) Bounds()
		{
			Vector3 c = transform.TransformPoint(boxCenter);
			Vector3 h = Vector3.Scale(boxSize, transform.lossyScale) / 2;
			Quaternion r = transform.rotation;
			Vector3 ax = r * new Vector3(h.x, 0, 0), ay = r * new Vector3(0, h.y, 0), az = r * new Vector3(0, 0, h.z);
			Vector3 e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
				Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			return (c - e, c + e);
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
		internal override Vector3 boxSize => size;
		internal override Vector3 boxCenter => center;
	}

	public sealed class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() => EngineHost.Objects().Where(g => g.activeInHierarchy && !g.dying)
			.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.dying).ToList();

		/// <summary> Moves every free body by its velocity, then tells both sides of each pair that began to overlap. </summary>
		internal static void Step(float dt)
		{
			foreach(Rigidbody body in EngineHost.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
				if(!body.isKinematic)
					body.transform.position += body.velocity * dt;
			List<Collider> all = Colliders();
			(Vector3 min, Vector3 max)[] boxes = all.Select(c => c.Bounds()).ToArray();
			Rigidbody[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> began = new List<(Collider, Collider)>();
			for(int i = 0; i < all.Count; i++)
			{
				if(bodies[i] == null)
					continue;
				for(int j = 0; j < all.Count; j++)
				{
					Rigidbody ra = bodies[i], rb = bodies[j];
					if(ra == rb || (rb != null && j < i) || !Overlap(boxes[i], boxes[j]))
						continue;
					Collider a = all[i], b = all[j];
					if(!a.isTrigger && !b.isTrigger && ra.isKinematic && (rb == null || rb.isKinematic))
						continue;
					now.Add((a, b));
					if(!touching.Contains((a, b)))
						began.Add((a, b));
				}
			}
			touching.Clear();
			touching.UnionWith(now);
			foreach((Collider a, Collider b) in began)
			{
				if(a.isTrigger || b.isTrigger)
				{
					Send(a, "OnTriggerEnter", b);
					Send(b, "OnTriggerEnter", a);
				}
				else
				{
					Send(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
					Send(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			}
		}

		internal static void Reset() => touching.Clear();

		static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
			a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;

		static void Send(Collider to, string message, object other)
		{
			if(to.gameObject.activeInHierarchy && !to.dying)
				to.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary> The nearest box along the ray within maxDistance; a box the ray starts inside is not hit. </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach(Collider c in Colliders())
			{
				(Vector3 min, Vector3 max) = c.Bounds();
				float near = 0, far = maxDistance;
				float[] o = { origin.x, origin.y, origin.z }, v = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				bool inside = true;
				for(int k = 0; k < 3 && near <= far; k++)
				{
					inside &= o[k] > lo[k] && o[k] < hi[k];
					if(Math.Abs(v[k]) < 1e-8f)
					{
						if(o[k] < lo[k] || o[k] > hi[k])
							far = -1;
						continue;
					}
					float t1 = (lo[k] - o[k]) / v[k], t2 = (hi[k] - o[k]) / v[k];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if(!inside && near <= far && near < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, distance = near };
			}
			return hitInfo.collider != null;
		}
	}

	public class Renderer : Behaviour { }

	public sealed class Light : Behaviour { }

	public sealed class Camera : Behaviour
	{
		/// <summary> The first active camera tagged MainCamera. </summary>
		public static Camera main => EngineHost.Objects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public sealed class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary> Keeps what a sound source would do; nothing is heard. </summary>
	public sealed class AudioSource : Behaviour
	{
		public float volume = 1;
		public float pitch = 1;
		public AudioClip clip;
		public bool isPlaying;
		/// <summary> The last clip played once, for a reader of the state. </summary>
		public AudioClip lastOneShot;

		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip oneShot) => lastOneShot = oneShot;
		public void PlayOneShot(AudioClip oneShot, float volumeScale) => lastOneShot = oneShot;
		public static void PlayClipAtPoint(AudioClip oneShot, Vector3 position, float volume) { }
	}

	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
	}

	public sealed class GUIStyleState
	{
		public Color textColor;
	}

	public sealed class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	public sealed class GUISkin : Object { }

	/// <summary> The immediate GUI: a button is pressed on the frame the host presses a button with its text. </summary>
	public static class GUI
	{
		public static bool Button(Rect position, string text) => text == EngineHost.guiPressed;
		public static void Box(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
	}
}
