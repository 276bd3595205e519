// Stand-in for the NGUI user interface (global namespace), not NGUI's code: widgets keep their
// state; a button runs its click targets when its object receives OnClick, as NGUI's camera sends
// it on a tap, and UIEventListener hands on OnPress.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget { }

public class UITexture : UIWidget { }

public class UISlider : MonoBehaviour {
	float sliderValue = 1;
	public float value { get { return sliderValue; } set { sliderValue = Mathf.Clamp01(value); } }
}

public class UIButton : MonoBehaviour {
	public List<Action> onClick = new List<Action>();

	void OnClick() {
		if (enabled) foreach (var target in onClick.ToArray()) target();
	}
}

public class UIScrollView : MonoBehaviour { }

public class UIRoot : MonoBehaviour { }

public class UIEventListener : MonoBehaviour {
	public delegate void BoolDelegate(GameObject go, bool state);
	public BoolDelegate onPress;

	void OnPress(bool isPressed) {
		if (onPress != null) onPress(gameObject, isPressed);
	}

	public static UIEventListener Get(GameObject go) {
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}
}
