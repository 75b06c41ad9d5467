// Stand-in for the NGUI user-interface kit (outside code, not served here): the widgets that the
// game's scripts use, with NGUI 2's message joins (eventReceiver + functionName, UIButtonMessage).
// Nothing is drawn; the host prints the widgets' state.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget {
	public string text = string.Empty;
}

public class UISprite : UIWidget {
	public string spriteName = string.Empty;
}

public class UITexture : UIWidget {
	public Texture mainTexture;
}

/// <summary>
/// What the player types becomes the value and is sent as functionName(text) to eventReceiver.
/// </summary>
public class UIInput : MonoBehaviour {
	public string value = string.Empty;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";

	public void Submit(string text) {
		value = text;
		if (eventReceiver != null) {
			eventReceiver.SendMessage(functionName, text);
		}
	}
}

/// <summary>
/// A new value is sent as functionName(value) to eventReceiver.
/// </summary>
public class UISlider : MonoBehaviour {
	private float sliderValue = 1f;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	public float value {
		get { return sliderValue; }
		set {
			if (value != sliderValue) {
				sliderValue = value;
				if (eventReceiver != null) {
					eventReceiver.SendMessage(functionName, value);
				}
			}
		}
	}
}

/// <summary>
/// A click sends functionName to target (this object when no target is set).
/// </summary>
public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick() {
		(target != null ? target : gameObject).SendMessage(functionName);
	}
}
