using UnityEngine;

/// <summary>
/// The few steps the scene builders share, laying out objects as the editor would: a named object
/// under a parent, UI widgets with their state, prefabs kept out of the scene, blank clips.
/// </summary>
public static class Build
{
	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if(parent != null)
			go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	public static GameObject Obj(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = localPosition;
		return go;
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	public static UISprite Sprite(string name, GameObject parent, string spriteName = "", bool active = true)
	{
		UISprite sprite = Obj(name, parent, active).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary> A button: its UIButton, and its caption as a child label. </summary>
	public static UIButton Button(string name, GameObject parent, string caption = null, bool active = true)
	{
		UIButton button = Obj(name, parent, active).AddComponent<UIButton>();
		if(caption != null)
			Label("Label", button.gameObject, caption);
		return button;
	}

	public static UISlider Slider(string name, GameObject parent, float value = 0, string functionName = null)
	{
		UISlider slider = Obj(name, parent).AddComponent<UISlider>();
		slider.value = value;
		slider.eventReceiver = slider.gameObject;
		slider.functionName = functionName;
		return slider;
	}

	/// <summary> Takes the object out of the scene: it is never updated or found, only copied. </summary>
	public static GameObject Prefab(GameObject go)
	{
		EngineHost.Prefab(go);
		return go;
	}

	/// <summary> A blank placeholder for a sound: no art ships with the scripts. </summary>
	public static AudioClip Clip(string name) => new AudioClip(name);

	/// <summary> Buttons, each given as "Name:Message", captioned with their names and wired to send their messages to target. </summary>
	public static GameObject[] Buttons(GameObject parent, GameObject target, params string[] wiring)
	{
		GameObject[] buttons = new GameObject[wiring.Length];
		for(int i = 0; i < wiring.Length; i++)
		{
			string[] nameAndMessage = wiring[i].Split(':');
			buttons[i] = Wire(Button(nameAndMessage[0], parent, nameAndMessage[0]).gameObject, target, nameAndMessage[1]);
		}
		return buttons;
	}

	/// <summary> Wires a click on the button to send the message to target, as the editor's UIButtonMessage does. </summary>
	public static GameObject Wire(GameObject button, GameObject target, string functionName)
	{
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		(message.target, message.functionName) = (target, functionName);
		return button;
	}

	/// <summary> A panel that slides in from the left each time it opens. </summary>
	public static void Slide(GameObject panel)
	{
		LeftToRightAnimation slide = panel.AddComponent<LeftToRightAnimation>();
		(slide.startValue, slide.doEveryTime) = (-2, true);
	}

	/// <summary> A popup that grows in from a fifth of its size when it opens. </summary>
	public static void Pop(GameObject popup)
	{
		ScaleAnimator scale = popup.AddComponent<ScaleAnimator>();
		(scale.fromScale, scale.addFactor) = (0.2f, 0.1f);
	}
}
