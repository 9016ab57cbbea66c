using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player at the device: starts the game at the main menu, turns typed command lines (JOBS.md "The start")
/// into taps, slides, keys, tilts and touches, lets frames run, and prints what the screen and the saved
/// prefs hold.
/// </summary>
public static class Player
{
	const string Usage = "commands: tap OBJECT MESSAGE | slide OBJECT VALUE | key KEYCODE | tilt X | touch FRACTION"
		+ " | release | focus false|true | gui TEXT | wait SECONDS | show | prefs";

	/// <summary> Empties the engine, registers the four scenes and loads the main menu. </summary>
	public static void Start(string prefsPath)
	{
		EngineHost.Reset(prefsPath);
		EngineHost.RegisterScene(0, "MainMenu", MainMenuScene.Build);
		string[] tracks = { "SilverHill", "DecayedHill", "WhiteHill" };
		for(int i = 1; i <= tracks.Length; i++)
		{
			int index = i;
			EngineHost.RegisterScene(index, tracks[i - 1], () => TrackScene.Build(index));
		}
		EngineHost.LoadScene(0);
		EngineHost.Frame();
	}

	/// <summary> Runs one command line; input reaches the game inside the frame that follows it. </summary>
	public static void Run(string command)
	{
		string line = command.Trim();
		if(line.Length == 0 || line.StartsWith("#"))
			return;
		string[] word = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		string rest = word.Length > 1 ? line.Substring(word[0].Length).Trim() : "";
		try
		{
			switch(word[0])
			{
			case "tap" when word.Length >= 3:
				if(!Tap(string.Join(" ", word.Skip(1).Take(word.Length - 2)), word[word.Length - 1]))
					return;
				break;
			case "slide" when word.Length >= 3:
				string name = string.Join(" ", word.Skip(1).Take(word.Length - 2));
				UISlider slider = GameObject.Find(name)?.GetComponent<UISlider>();
				if(slider == null)
				{
					Console.WriteLine("no active slider " + name);
					return;
				}
				slider.value = Number(word[word.Length - 1]);
				break;
			case "key" when word.Length == 2:
				EngineHost.PressKey(Enum.Parse<KeyCode>(word[1], true));
				EngineHost.Frame();
				break;
			case "tilt" when word.Length == 2:
				EngineHost.Tilt(Number(word[1]));
				break;
			case "touch" when word.Length == 2:
				EngineHost.Touch(Number(word[1]));
				break;
			case "release":
				EngineHost.Release();
				break;
			case "focus" when word.Length == 2:
				EngineHost.Focus(bool.Parse(word[1]));
				break;
			case "gui" when rest.Length > 0:
				EngineHost.PressGui(rest);
				break;
			case "wait" when word.Length == 2:
				EngineHost.Run(Number(word[1]));
				return;
			case "show":
				Console.Write(Screen());
				return;
			case "prefs":
				foreach(string pref in EngineHost.Prefs())
					Console.WriteLine(pref);
				return;
			default:
				Console.WriteLine(Usage);
				return;
			}
		}
		catch(Exception e) when(e is FormatException || e is ArgumentException)
		{
			Console.WriteLine(Usage);
			return;
		}
		EngineHost.Frame();
	}

	/// <summary>
	/// Touches a button on screen that is wired to send the message to the object (name or path), as a finger would;
	/// where there is none, or it is disabled, nothing happens and one line says so.
	/// </summary>
	static bool Tap(string target, string message)
	{
		List<UIButtonMessage> wired = EngineHost.Objects().Select(g => g.GetComponent<UIButtonMessage>())
			.Where(m => m != null && m.functionName == message && m.target != null
				&& ("/" + PathOf(m.target)).EndsWith("/" + target)).ToList();
		foreach(UIButtonMessage button in wired)
			if(button.GetComponent<UIButton>().Click())
				return true;
		if(wired.Count == 0)
			Console.WriteLine("no button sends " + message + " to " + target);
		else
			Console.WriteLine(PathOf(wired[0].gameObject) + " is " + (wired[0].gameObject.activeInHierarchy ? "disabled" : "not on screen"));
		return false;
	}

	/// <summary> One line per active object with a UI widget: its path from the root, then each widget's state. </summary>
	public static string Screen()
	{
		var screen = new System.Text.StringBuilder();
		foreach(GameObject go in EngineHost.Objects())
		{
			if(!go.activeInHierarchy)
				continue;
			var widgets = new List<string>();
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			UISlider slider = go.GetComponent<UISlider>();
			UIButton button = go.GetComponent<UIButton>();
			if(label != null) widgets.Add("label \"" + label.text + "\"");
			if(sprite != null) widgets.Add("sprite " + sprite.spriteName);
			if(slider != null) widgets.Add("slider " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
			if(button != null) widgets.Add("button " + (button.isEnabled ? "enabled" : "disabled"));
			UIButtonMessage message = go.GetComponent<UIButtonMessage>();
			if(message != null) widgets.Add("-> " + message.target.name + "." + message.functionName);
			foreach(UIButtonActivate activate in go.GetComponents<UIButtonActivate>())
				widgets.Add("-> " + (activate.state ? "shows " : "hides ") + activate.target.name);
			if(widgets.Count > 0)
				screen.AppendLine(PathOf(go) + "  " + string.Join("  ", widgets));
		}
		return screen.ToString();
	}

	/// <summary> The object's path from its root, as GameObject.Find takes it. </summary>
	static string PathOf(GameObject go)
	{
		string path = go.name;
		for(Transform t = go.transform.parent; t != null; t = t.parent)
			path = t.name + "/" + path;
		return path;
	}

	static float Number(string text) => float.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);

	static int Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : null);
		string line;
		while(!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
			Run(line);
		return 0;
	}
}
