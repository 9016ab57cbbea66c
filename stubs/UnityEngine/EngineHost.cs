// Stand-in for the Unity engine (UnityEngine): the scene, its lifecycle and its frames. This is the engine's loop
// reduced to what the game's scripts rest on; the example program (the host) registers the scenes and drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public object wait;
			public float wakeAt;
			public int frame;
			public bool done;
		}

		internal sealed class Invocation
		{
			public string method;
			public float at, rate;
		}

		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static int building;
		static AsyncOperation pendingLoad;
		static int pendingIndex = -1;
		static float fixedAccumulator;
		internal static int sceneIndex = -1;
		internal static string guiPressed, guiNext;

		/// <summary> Every line printed since Reset. </summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary> How many errors were logged since Reset (an exception in a callback is one). </summary>
		public static int Errors;
		public static bool QuitRequested { get; internal set; }

		public static void Reset(string prefsPath)
		{
			foreach(GameObject go in roots.ToList())
				MarkDestroyed(go);
			roots.Clear();
			pendingStart.Clear();
			destroyQueue.Clear();
			Physics.Reset();
			pendingLoad = null;
			pendingIndex = -1;
			sceneIndex = -1;
			fixedAccumulator = 0;
			guiPressed = guiNext = null;
			Log.Clear();
			Errors = 0;
			QuitRequested = false;
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Open(prefsPath);
		}

		public static void RegisterScene(int index, string name, Action build) => scenes[index] = (name, build);

		internal static int SceneIndexOf(string name) => scenes.First(s => s.Value.name == name).Key;
		internal static string SceneName(int index) => scenes.TryGetValue(index, out var s) ? s.name : "";

		/// <summary> Replaces the scene now: the old one is unloaded, the new one built, then woken. </summary>
		public static void LoadScene(int index)
		{
			foreach(GameObject go in roots.ToList())
			{
				Deactivate(go);
				MarkDestroyed(go);
			}
			roots.Clear();
			pendingStart.Clear();
			Physics.Reset();
			sceneIndex = index;
			building++;
			try
			{
				scenes[index].build();
			}
			finally
			{
				building--;
			}
			foreach(GameObject go in roots.ToList())
				if(go.activeSelf)
					Activate(go);
		}

		/// <summary> A plain load replaces the scene at the end of this frame; an async one after ten frames, its progress
		/// rising meanwhile. </summary>
		internal static AsyncOperation RequestLoad(int index, bool async = false)
		{
			pendingIndex = index;
			pendingLoad = new AsyncOperation { progress = async ? 0 : 1 };
			return pendingLoad;
		}

		/// <summary> Takes the object, with its children, out of the scene: it is only ever copied. </summary>
		public static void Prefab(GameObject go)
		{
			go.transform.SetParent(null);
			roots.Remove(go);
			go.prefab = true;
		}

		public static IEnumerable<GameObject> Objects()
		{
			foreach(GameObject go in roots.ToList())
				foreach(GameObject g in Tree(go))
					yield return g;
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach(Transform child in go.transform)
				foreach(GameObject g in Tree(child.gameObject))
					yield return g;
		}

		public static IEnumerable<string> Prefs() => PlayerPrefs.Lines();

		public static void PressKey(KeyCode key) => Input.pressed.Add(key);
		public static void Tilt(float x) => Input.acceleration = new Vector3(x, 0, 0);
		public static void Touch(float fraction) => Input.Hold(fraction);
		public static void Release() => Input.Lift();
		public static void PressGui(string text) => guiNext = text;

		public static void Focus(bool focused)
		{
			foreach(MonoBehaviour mb in Behaviours(false))
				Call(mb, "OnApplicationFocus", focused, true);
		}

		public static void Run(float seconds)
		{
			for(int i = (int)Math.Round(seconds * 60); i > 0 && !QuitRequested; i--)
				Frame();
		}

		/// <summary> One frame of 1/60 s: Starts, fixed steps with physics, Updates, coroutines and Invokes, OnGUI, then
		/// the end of the frame (destroys, a scene load, a quit). </summary>
		public static void Frame()
		{
			Input.NextFrame();
			// Each frame is given a fixed 1/60 s of game time, however long it took to run, where
			// Unity uses the measured time between frames.
			Time.BeginFrame(1f / 60);
			RunStarts();
			fixedAccumulator += Time.deltaTime;
			while(Time.timeScale > 0 && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.fixedTime += Time.fixedDeltaTime;
				foreach(MonoBehaviour mb in Behaviours(true))
					Call(mb, "FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				RunStarts();
			}
			foreach(MonoBehaviour mb in Behaviours(true))
				Call(mb, "Update");
			foreach(MonoBehaviour mb in Behaviours(false))
			{
				foreach(Routine r in mb.routines.ToList())
					if(!r.done && Ready(r))
						Advance(r);
				foreach(Invocation i in mb.invocations.ToList())
				{
					if(Time.time < i.at || mb.dying)
						continue;
					if(i.rate > 0)
						i.at += i.rate;
					else
						mb.invocations.Remove(i);
					Call(mb, i.method);
				}
			}
			guiPressed = guiNext;
			guiNext = null;
			// OnGUI runs once per frame here, so a button pressed with PressGui is seen by a
			// single call; Unity calls OnGUI at least twice a frame, for its layout and repaint
			// events.
			foreach(MonoBehaviour mb in Behaviours(true))
				Call(mb, "OnGUI");
			guiPressed = null;
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			foreach(Object o in destroyQueue.ToList())
			{
				if(o is GameObject go)
				{
					if(go.activeInHierarchy)
						Deactivate(go);
					if(go.transform.parent != null)
						go.transform.parent.children.Remove(go.transform);
					roots.Remove(go);
					MarkDestroyed(go);
				}
				else if(o is Component c)
				{
					if(c is MonoBehaviour mb)
						Disable(mb);
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
			}
			destroyQueue.Clear();
			if(pendingLoad != null && (pendingLoad.progress += 0.1f) > 0.95f)
			{
				AsyncOperation op = pendingLoad;
				pendingLoad = null;
				LoadScene(pendingIndex);
				op.progress = 1;
				op.isDone = true;
			}
			// Quitting only deactivates the roots, so enabled behaviours get OnDisable; Unity
			// first sends OnApplicationQuit, which this host never calls.
			if(QuitRequested)
				foreach(GameObject go in roots.ToList())
					Deactivate(go);
		}

		/// <summary> Enabled behaviours of active objects in the scene, in hierarchy order (started ones only when asked). </summary>
		internal static List<MonoBehaviour> Behaviours(bool startedAndEnabled)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach(GameObject go in Objects())
				if(go.activeInHierarchy)
					foreach(Component c in go.components)
						if(c is MonoBehaviour mb && !mb.dying && (!startedAndEnabled || (mb.started && mb.enabled)))
							list.Add(mb);
			return list;
		}

		internal static bool InScene(GameObject go) => !go.transform.root.gameObject.prefab && !go.destroyed;

		internal static void Created(GameObject go)
		{
			roots.Add(go);
		}

		internal static void Added(Component c)
		{
			if(building == 0 && c is MonoBehaviour mb && InScene(c.gameObject) && c.gameObject.activeInHierarchy)
				Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if(!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if(!mb.live && mb.enabled && !mb.dying && mb.gameObject.activeInHierarchy)
			{
				mb.live = true;
				Call(mb, "OnEnable");
				if(!mb.started)
					pendingStart.Add(mb);
			}
		}

		/// <summary> Awake and OnEnable for every behaviour of an object that just became active, and its active children. </summary>
		static void Activate(GameObject go)
		{
			foreach(Component c in go.components.ToList())
				if(c is MonoBehaviour mb && !mb.dying && go.activeInHierarchy)
					Wake(mb);
			foreach(Transform child in go.transform)
				if(child.gameObject.activeSelf)
					Activate(child.gameObject);
		}

		/// <summary> OnDisable for every enabled behaviour of an object that is no longer active; its coroutines stop. </summary>
		static void Deactivate(GameObject go)
		{
			if(!go.activeSelf)
				return;
			foreach(Component c in go.components.ToList())
				if(c is MonoBehaviour mb)
				{
					Disable(mb);
					mb.routines.Clear();
				}
			foreach(Transform child in go.transform)
				Deactivate(child.gameObject);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if(building > 0 || !InScene(go) || was == go.activeInHierarchy)
				return;
			if(was)
			{
				go.activeField = true;
				Deactivate(go);
				go.activeField = false;
			}
			else
				Activate(go);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if(building > 0 || !(b is MonoBehaviour mb) || !InScene(b.gameObject) || !b.gameObject.activeInHierarchy)
				return;
			if(b.enabled)
				Wake(mb);
			else
				Disable(mb);
		}

		static void Disable(MonoBehaviour mb)
		{
			if(!mb.live)
				return;
			mb.live = false;
			Call(mb, "OnDisable");
		}

		static void RunStarts()
		{
			while(pendingStart.Count > 0)
			{
				List<MonoBehaviour> now = pendingStart.ToList();
				pendingStart.Clear();
				foreach(MonoBehaviour mb in now)
					if(!mb.started && !mb.dying && mb.enabled && mb.gameObject.activeInHierarchy)
					{
						mb.started = true;
						Call(mb, "Start");
					}
			}
		}

		internal static void Destroy(Object obj)
		{
			if(!obj || obj.dying)
				return;
			if(obj is GameObject go)
				foreach(GameObject g in Tree(go))
				{
					g.dying = true;
					g.components.ForEach(c => c.dying = true);
				}
			obj.dying = true;
			destroyQueue.Add(obj);
		}

		/// <summary>
		/// This only marks the objects and stops their coroutines. No OnDestroy is sent, whether
		/// the object was destroyed or its scene unloaded, unlike Unity, which sends OnDestroy to
		/// each behaviour that had been awoken.
		/// </summary>
		static void MarkDestroyed(GameObject go)
		{
			foreach(GameObject g in Tree(go).ToList())
			{
				g.destroyed = g.dying = true;
				foreach(Component c in g.components)
				{
					c.destroyed = c.dying = true;
					if(c is MonoBehaviour mb)
						mb.routines.Clear();
				}
			}
		}

		internal static GameObject Find(string path)
		{
			string[] parts = path.TrimStart('/').Split('/');
			foreach(GameObject go in Objects())
			{
				if(!go.activeInHierarchy || go.dying || go.name != parts[parts.Length - 1])
					continue;
				Transform t = go.transform;
				int i = parts.Length - 2;
				for(; i >= 0 && t.parent != null && t.parent.name == parts[i]; i--)
					t = t.parent;
				if(i < 0 && (!path.StartsWith("/") || t.parent == null))
					return go;
			}
			return null;
		}

		/// <summary> Instantiate: copies the object with its children and components into the scene. References
		/// inside the copied tree point at the copies; the rest are kept. </summary>
		internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			building++;
			GameObject copy;
			try
			{
				copy = CopyTree(source, map);
				foreach(KeyValuePair<Object, Object> pair in map)
					if(pair.Key is Component from && !(from is Transform))
						CopyFields(from, pair.Value, from.GetType(), map);
			}
			finally
			{
				building--;
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if(copy.activeSelf)
				Activate(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, activeField = source.activeField };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach(Component c in source.components.Skip(1).Where(c => !c.destroyed))
			{
				Component n = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
				if(n is Behaviour b)
					b.enabledField = ((Behaviour)c).enabledField;
				map[c] = n;
			}
			foreach(Transform child in source.transform)
				CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}

		/// <summary> Copies what the engine would save of a component: public fields of the game's types, every field
		/// of the stand-ins' own types. </summary>
		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
		{
			for(Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if(!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || t.Assembly == typeof(EngineHost).Assembly))
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if(value is Object o)
				return map.TryGetValue(o, out Object copy) ? copy : o;
			if(value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array copy = (Array)array.Clone();
				for(int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if(value != null && value.GetType().IsClass && value.GetType().IsSerializable && !(value is IEnumerable) && !(value is Delegate))
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, value.GetType(), map);
				return copy;
			}
			// A List, or an array of plain values, comes back as the same instance, so the clone
			// shares it with its source. Unity's Instantiate gives the clone its own copy of
			// serialized lists and arrays.
			return value;
		}

		internal static void SendMessage(GameObject go, string method, object value, bool hasValue, bool require)
		{
			bool received = false;
			if(go.activeInHierarchy && !go.dying)
				foreach(Component c in go.components.ToList())
					if(c is MonoBehaviour mb && !mb.dying)
						received |= Call(mb, method, value, hasValue);
			if(!received && require)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		/// <summary> Calls a method of that name (any access) on the behaviour, with the value where it takes one;
		/// an IEnumerator result runs as a coroutine. An exception is logged as the engine logs it. </summary>
		internal static bool Call(MonoBehaviour mb, string method, object value = null, bool hasValue = false)
		{
			MethodInfo[] found = Methods(mb.GetType(), method);
			MethodInfo m = found.FirstOrDefault(x => x.GetParameters().Length == (hasValue ? 1 : 0)) ?? found.FirstOrDefault();
			if(m == null)
				return false;
			ParameterInfo[] ps = m.GetParameters();
			try
			{
				object result = m.Invoke(mb, ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) });
				if(result is IEnumerator routine)
					mb.StartCoroutine(routine);
			}
			catch(Exception e)
			{
				LogException(e is TargetInvocationException ? e.InnerException : e);
			}
			return true;
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			if(methods.TryGetValue((type, name), out MethodInfo[] found))
				return found;
			found = new MethodInfo[0];
			for(Type t = type; t != typeof(MonoBehaviour) && found.Length == 0; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod).ToArray();
			return methods[(type, name)] = found;
		}

		static object Convert(object value, Type type)
		{
			if(value == null || type.IsInstanceOfType(value))
				return value ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			owner.routines.Add(r);
			Advance(r);
			return new Coroutine { routine = r };
		}

		static bool Ready(Routine r)
		{
			switch(r.wait)
			{
				case WaitForSeconds _: return Time.time >= r.wakeAt;
				case AsyncOperation op: return op.isDone;
				case Coroutine c: return c.routine.done;
				default: return Time.frameCount > r.frame;
			}
		}

		/// <summary> Runs a coroutine to its next yield. </summary>
		static void Advance(Routine r)
		{
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch(Exception e)
			{
				LogException(e);
				more = false;
			}
			if(!more)
			{
				r.done = true;
				r.owner.routines.Remove(r);
				return;
			}
			r.wait = r.body.Current is IEnumerator nested ? r.owner.StartCoroutine(nested) : r.body.Current;
			r.frame = Time.frameCount;
			if(r.wait is WaitForSeconds w)
				r.wakeAt = Time.time + w.seconds;
		}

		static void LogException(Exception e) =>
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());

		internal static void Print(string line)
		{
			Log.Add(line);
			Console.WriteLine(line);
		}
	}
}
