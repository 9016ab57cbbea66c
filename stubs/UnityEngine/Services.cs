// Stand-in for the Unity engine (UnityEngine): time, input, screen, saved preferences, the application, scene
// management, the log and the Android bridge. There is no device here: the host feeds the input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float fixedTime { get; internal set; }
		/// <summary>
		/// Fixed at a sixtieth of a second and read-only here; in Unity it can be set and defaults
		/// to 0.02.
		/// </summary>
		public static float fixedDeltaTime => 1f / 60;
		/// <summary> Real time: runs on while timeScale is 0. </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Reset()
		{
			timeScale = 1;
			deltaTime = time = fixedTime = realtimeSinceStartup = 0;
			frameCount = 0;
		}

		internal static void BeginFrame(float dt)
		{
			frameCount++;
			// No upper bound is applied to the step, whereas Unity caps deltaTime at
			// Time.maximumDeltaTime.
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
		}
	}

	/// <summary>
	/// Unity gives these members their own numbers (Escape is 27, S is 115); here they are 1 and 2,
	/// so casts to or from int give other values.
	/// </summary>
	public enum KeyCode { None, Escape, S }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly List<Touch> touches = new List<Touch>();
		static bool lift, fresh;

		public static Vector3 acceleration { get; internal set; }
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		/// <summary> No keyboard or joystick on the device. </summary>
		public static float GetAxis(string axisName) => 0;

		internal static void Reset()
		{
			pressed.Clear();
			down.Clear();
			up.Clear();
			touches.Clear();
			acceleration = Vector3.zero;
		}

		internal static void Hold(float fraction)
		{
			touches.Clear();
			touches.Add(new Touch { position = new Vector2(fraction * Screen.width, Screen.height / 2f), phase = TouchPhase.Began });
			fresh = true;
		}

		internal static void Lift() => lift = true;

		/// <summary> A pressed key is down for one frame, then up for one; a held finger moves from Began to Stationary,
		/// a lifted one is Ended for one frame, then gone. </summary>
		internal static void NextFrame()
		{
			up.Clear();
			up.UnionWith(down);
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
			for(int i = touches.Count - 1; i >= 0; i--)
			{
				Touch t = touches[i];
				if(t.phase == TouchPhase.Ended)
					touches.RemoveAt(i);
				else
				{
					t.phase = lift ? TouchPhase.Ended : fresh ? TouchPhase.Began : TouchPhase.Stationary;
					touches[i] = t;
				}
			}
			lift = fresh = false;
		}
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
		public static bool fullScreen = true;
		public static int sleepTimeout;
	}

	/// <summary> Saved preferences, kept in a plain text file ("key, kind, value" a line) whose path the host gives. </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string path;

		internal static void Open(string file)
		{
			path = file;
			values.Clear();
			if(file == null || !File.Exists(file))
				return;
			foreach(string line in File.ReadAllLines(file))
			{
				string[] p = line.Split('\t');
				if(p.Length == 3)
					values[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
						: p[1] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
			}
		}

		internal static IEnumerable<string> Lines() => values.OrderBy(v => v.Key, StringComparer.Ordinal)
			.Select(v => v.Key + " = " + Text(v.Value));

		static string Text(object v) => Convert.ToString(v, CultureInfo.InvariantCulture);

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}

		/// <summary>
		/// Each change is written to the file at once; Unity keeps changes in memory and writes
		/// them on Save or when the application quits.
		/// </summary>
		static void Set(string key, object value)
		{
			values[key] = value;
			Save();
		}

		public static void Save()
		{
			if(path != null)
				File.WriteAllLines(path, values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : v.Value is float ? "float" : "string") + "\t" + Text(v.Value)));
		}
	}

	public enum RuntimePlatform { WindowsEditor, OSXEditor, IPhonePlayer, Android }

	public sealed class AsyncOperation : YieldInstruction
	{
		public float progress;
		public bool isDone;
	}

	public static class Application
	{
		/// <summary> The game's own target. </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isEditor => false;
		public static int loadedLevel => EngineHost.sceneIndex;

		public static void LoadLevel(int index) => EngineHost.RequestLoad(index);
		public static void LoadLevel(string name) => EngineHost.RequestLoad(EngineHost.SceneIndexOf(name));
		public static AsyncOperation LoadLevelAsync(int index) => EngineHost.RequestLoad(index, true);
		/// <summary>
		/// Only prints the address; Unity opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) => EngineHost.Print("OpenURL " + url);
		public static void Quit() => EngineHost.QuitRequested = true;

		/// <summary> No renderer here: writes a blank PNG of the screen's size. </summary>
		public static void CaptureScreenshot(string filename)
		{
			// The file is written during the call; Unity captures the screenshot at the end of the
			// frame.
			MemoryStream pixels = new MemoryStream();
			using(ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + Screen.width * 3];
				for(int y = 0; y < Screen.height; y++)
					z.Write(row, 0, row.Length);
			}
			using(BinaryWriter png = new BinaryWriter(File.Create(filename)))
			{
				png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
				Chunk(png, "IHDR", Be(Screen.width).Concat(Be(Screen.height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
				Chunk(png, "IDAT", pixels.ToArray());
				Chunk(png, "IEND", new byte[0]);
			}
			EngineHost.Print("Screenshot " + filename);
		}

		static byte[] Be(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

		static void Chunk(BinaryWriter png, string type, byte[] data)
		{
			byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach(byte b in body)
			{
				crc ^= b;
				for(int k = 0; k < 8; k++)
					crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
			}
			png.Write(Be(data.Length));
			png.Write(body);
			png.Write(Be((int)~crc));
		}
	}

	public static class Debug
	{
		/// <summary>
		/// A null message prints an empty line here, where Unity prints "Null".
		/// </summary>
		public static void Log(object message) => EngineHost.Print(Convert.ToString(message, CultureInfo.InvariantCulture));

		public static void LogError(object message)
		{
			EngineHost.Errors++;
			EngineHost.Print("Error: " + message);
		}

		/// <summary> No renderer: nothing to draw. </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary> No Android here: the bridge hands back plain objects named after what they stand for. </summary>
	public class AndroidJavaObject : IDisposable
	{
		public readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject => (T)new AndroidJavaObject(className + "." + fieldName);
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(int index) => EngineHost.RequestLoad(index);
		public static Scene GetActiveScene() => new Scene { buildIndex = EngineHost.sceneIndex, name = EngineHost.SceneName(EngineHost.sceneIndex) };
	}
}
