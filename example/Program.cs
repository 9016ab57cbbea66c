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
	const string Usage = "commands: tap OBJECT MESSAGE [ARG] | slide OBJECT VALUE | key KEYCODE | tilt X | touch FRACTION"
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
				// The object's name may hold spaces: the shortest run of words naming an active object.
				int n = 1;
				while(n < word.Length - 2 && GameObject.Find(string.Join(" ", word.Skip(1).Take(n))) == null)
					n++;
				GameObject target = GameObject.Find(string.Join(" ", word.Skip(1).Take(n)));
				if(target == null)
				{
					Console.WriteLine("no active object " + word[1]);
					return;
				}
				if(word.Length == n + 2)
					target.SendMessage(word[n + 1]);
				else
					target.SendMessage(word[n + 1], Arg(string.Join(" ", word.Skip(n + 2))));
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
			if(widgets.Count == 0)
				continue;
			string path = go.name;
			for(Transform t = go.transform.parent; t != null; t = t.parent)
				path = t.name + "/" + path;
			screen.AppendLine(path + "  " + string.Join("  ", widgets));
		}
		return screen.ToString();
	}

	/// <summary> A typed argument: an int if it parses, else a float, else the text. </summary>
	static object Arg(string text)
	{
		if(int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
			return i;
		if(float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
			return f;
		return text;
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
