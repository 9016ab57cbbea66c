// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, behaviours and transforms.
// The scene they live in and the frames that drive them are in EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;	// gone at the end of the frame Destroy was called in
		internal bool dying;		// Destroy was called: no more callbacks
		string objectName;

		public virtual string name { get => objectName; set => objectName = value; }

		/// <summary> False for null and, as in the engine, for a destroyed object. </summary>
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		/// <summary>
		/// Two distinct objects that are both destroyed compare equal here, whereas Unity compares
		/// their instance IDs and finds them different; either one still equals null, as in Unity.
		/// </summary>
		public static bool operator ==(Object a, Object b) => (a ? 1 : 0) + (b ? 1 : 0) == 0 || ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override string ToString() => name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = EngineHost.Clone(source, position, rotation);
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}

		public static void Destroy(Object obj) => EngineHost.Destroy(obj);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeField = true;
		internal bool prefab;
		/// <summary>
		/// Any string can be set, unlike Unity, which throws when the tag is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			EngineHost.Created(this);
		}

		public GameObject() : this("New Game Object") { }

		public Transform transform => (Transform)components[0];
		public bool activeSelf => activeField;
		public bool activeInHierarchy => activeField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary> The old form of activeInHierarchy and SetActive. </summary>
		public bool active { get => activeInHierarchy; set => SetActive(value); }

		public void SetActive(bool value)
		{
			if(value == activeField)
				return;
			bool was = activeInHierarchy;
			activeField = value;
			EngineHost.ActiveChanged(this, was);
		}

		/// <summary> The old form: sets this object and every child below it. </summary>
		public void SetActiveRecursively(bool value)
		{
			foreach(Transform child in transform)
				child.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}

		internal T Attach<T>(T c) where T : Component
		{
			c.owner = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			EngineHost.Added(c);
			return c;
		}

		public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

		/// <summary> Components of this object and its active children. </summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>(GetComponents<T>());
			foreach(Transform child in transform)
				if(child.gameObject.activeSelf)
					found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public void SendMessage(string methodName) => EngineHost.SendMessage(this, methodName, null, false, true);
		public void SendMessage(string methodName, object value) => EngineHost.SendMessage(this, methodName, value, true, true);
		public void SendMessage(string methodName, SendMessageOptions options) => EngineHost.SendMessage(this, methodName, null, false, options == SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => EngineHost.SendMessage(this, methodName, value, true, options == SendMessageOptions.RequireReceiver);

		/// <summary> An active object by name, or by a path of names such as "A/B/C". </summary>
		public static GameObject Find(string name) => EngineHost.Find(name);

		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			EngineHost.Objects().Where(g => g.tag == tag && g.activeInHierarchy && !g.dying).ToArray();
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public string tag { get => owner.tag; set => owner.tag = value; }
		public override string name { get => owner.name; set => owner.name = value; }
		public T GetComponent<T>() => owner.GetComponent<T>();
		public Component GetComponent(Type type) => owner.GetComponent(type);
		public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
		public void SendMessage(string methodName) => owner.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => owner.SendMessage(methodName, options);
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;

		public bool enabled
		{
			get => enabledField;
			set
			{
				if(value == enabledField)
					return;
				enabledField = value;
				EngineHost.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;	// live: OnEnable was called and OnDisable not since
		internal readonly List<EngineHost.Routine> routines = new List<EngineHost.Routine>();
		internal readonly List<EngineHost.Invocation> invocations = new List<EngineHost.Invocation>();

		public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartRoutine(this, routine);

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			invocations.Add(new EngineHost.Invocation { method = methodName, at = Time.time + time, rate = repeatRate });

		public void CancelInvoke() => invocations.Clear();
	}

	public sealed class Transform : Component, IEnumerable
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get => parentField == null ? localPosition : parentField.TransformPoint(localPosition);
			set => localPosition = parentField == null ? value : parentField.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentField == null ? localRotation : parentField.rotation * localRotation;
			set => localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value;
		}

		public Vector3 lossyScale => parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale);
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Transform root => parentField == null ? this : parentField.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public Transform parent
		{
			get => parentField;
			set => SetParent(value);
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			if(parentField != null)
				parentField.children.Remove(this);
			else
				EngineHost.roots.Remove(gameObject);
			parentField = newParent;
			if(newParent != null)
				newParent.children.Add(this);
			else if(!gameObject.prefab)
				EngineHost.roots.Add(gameObject);
			// Only position and rotation are kept: localScale is left as it was, whereas Unity
			// also changes it so that the world scale stays the same.
			if(worldPositionStays)
			{
				position = p;
				rotation = r;
			}
		}

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 d = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
		}

		/// <summary> A child by name, or by a path of names such as "A/B"; inactive children count. </summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach(string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
				if(t == null)
					return null;
			}
			return t;
		}

		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 point)
		{
			Vector3 d = point - position;
			if(d.sqrMagnitude > 1e-10f)
				rotation = Quaternion.LookRotation(d);
		}

		/// <summary> Turns by Euler degrees about the object's own axes. </summary>
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal EngineHost.Routine routine;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
