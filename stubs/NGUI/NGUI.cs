// Stand-in for the NGUI UI library: widgets hold their values, tweens play, UICamera sends touches as NGUI's event system would.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISprite : MonoBehaviour {
	public string spriteName = "";
}

public class UITexture : MonoBehaviour {
	public Texture mainTexture;
}

public class UISlider : MonoBehaviour {
	float value = 1;
	public float sliderValue { get { return value; } set { this.value = Mathf.Clamp01(value); } }
}

public class UIGrid : MonoBehaviour {
	public float cellWidth = 200;

	// Lays the children along x, cellWidth apart.
	public void Reposition() {
		int i = 0;
		foreach (Transform child in transform) child.localPosition = new Vector3(cellWidth * i++, 0, child.localPosition.z);
	}
}

public class UICamera : MonoBehaviour {
	internal static readonly List<UICamera> list = new List<UICamera>();
	static GameObject pressed;
	public static Camera currentCamera;
	public static Vector2 lastTouchPosition;
	public static int currentTouchID = -1;

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	// The host's touch, sent to the collider under it as OnPress(true).
	public static void Press(Vector2 position) {
		lastTouchPosition = position;
		pressed = null;
		foreach (var ui in list) {
			RaycastHit hit;
			currentCamera = ui.GetComponent<Camera>();
			if (Physics.Raycast(currentCamera.ScreenPointToRay(position), out hit)) {
				pressed = hit.collider.gameObject;
				pressed.SendMessage("OnPress", true);
				return;
			}
		}
	}

	public static void Drag(Vector2 position) {
		var delta = position - lastTouchPosition;
		lastTouchPosition = position;
		if (pressed != null) pressed.SendMessage("OnDrag", delta);
	}

	public static void Release(Vector2 position) {
		lastTouchPosition = position;
		if (pressed != null) pressed.SendMessage("OnPress", false);
		pressed = null;
	}
}

// Plays from `from` to `to` over `duration` while enabled; at the end it takes `to`, sends callWhenFinished
// to eventReceiver and disables itself unless that message rewound it.
public abstract class UITweener : MonoBehaviour {
	public float duration = 1;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float factor;

	public void Reset() { factor = 0; }

	void Update() {
		factor = duration > 0 ? factor + Time.deltaTime / duration : 1;
		if (factor < 1) {
			Sample(factor);
			return;
		}
		factor = 1;
		Sample(1);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this);
		if (factor >= 1) enabled = false;
	}

	protected abstract void Sample(float f);
}

public class TweenAlpha : UITweener {
	public float from = 1, to = 1, alpha = 1;
	protected override void Sample(float f) { alpha = Mathf.Lerp(from, to, f); }
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener {
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}
