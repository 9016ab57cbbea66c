// Stand-in for NGUI, the engine's UI plug-in: widgets only keep their state (there is no renderer); the host
// prints them, drags the sliders and touches the buttons, whose click components do what the editor wired.
using UnityEngine;

public class UIWidget : MonoBehaviour { }

public class UILabel : UIWidget
{
	public string text = "";
	public Color gradientTop, gradientBottom;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UIButton : UIWidget
{
	public bool isEnabled = true;

	/// <summary> A touch: the button's click components get OnClick, only while it is on screen and enabled. </summary>
	public bool Click()
	{
		if(!gameObject.activeInHierarchy || !isEnabled)
			return false;
		SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}
}

/// <summary> The editor's wiring of a click: it sends functionName to target. </summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick() => target.SendMessage(functionName);
}

/// <summary> The editor's wiring of a click that shows (state true) or hides target. </summary>
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick() => target.SetActive(state);
}

/// <summary> A slider keeps its value between 0 and 1 and tells its receiver, by its function name, whenever it changes. </summary>
public class UISlider : UIWidget
{
	public GameObject eventReceiver;
	public string functionName;
	float current;

	public float value
	{
		get => current;
		set
		{
			float clamped = Mathf.Clamp01(value);
			if(current == clamped)
				return;
			current = clamped;
			if(eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, current, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary> The older name of value. </summary>
	public float sliderValue { get => value; set => this.value = value; }
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
}

public class UICamera : MonoBehaviour
{
	/// <summary> No pointer hovers over a widget on a touch screen. </summary>
	public static GameObject hoveredObject;
}
