// Stand-in for NGUI, the engine's UI plug-in: widgets only keep their state (there is no renderer); the host
// prints them and drags the sliders.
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
}

/// <summary> A slider tells its receiver, by its function name, whenever its value changes. </summary>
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
			if(current == value)
				return;
			current = value;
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
