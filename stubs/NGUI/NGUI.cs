// Stand-in for the NGUI interface library: the widgets, events, tweens and layout that the game's scripts call; it draws nothing.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class EventDelegate {
	public delegate void Callback();
	public Callback callback;

	public EventDelegate(Callback callback) { this.callback = callback; }
	public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }
	public static void Execute(List<EventDelegate> list) { foreach (EventDelegate d in list.ToArray()) d.callback(); }
}

public static class NGUITools {
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}
}

public class UIWidget : MonoBehaviour {
	public float alpha = 1;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UITexture : UIWidget {
	public Texture2D mainTexture;
}

public class UIButton : MonoBehaviour {
	public List<EventDelegate> onClick = new List<EventDelegate>();
	void OnClick() { if (enabled) EventDelegate.Execute(onClick); }
}

public class UIToggle : MonoBehaviour {
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue;
	public bool value { get { return mValue; } set { if (mValue != value) { mValue = value; EventDelegate.Execute(onChange); } } }
	void OnClick() { if (enabled) value = !value; }
}

public class UIProgressBar : MonoBehaviour {
	public static UIProgressBar current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1;

	public float value {
		get { return mValue; }
		set {
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIPopupList : MonoBehaviour {
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mValue;
	public string value { get { return mValue; } set { if (mValue != value) { mValue = value; EventDelegate.Execute(onChange); } } }
}

public abstract class UITweener : MonoBehaviour {
	public float duration = 1;
	public float tweenFactor;
	public Direction direction = Direction.Forward;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	public void PlayForward() { direction = Direction.Forward; enabled = true; }
	public void PlayReverse() { direction = Direction.Reverse; enabled = true; }

	void Update() {
		tweenFactor = Mathf.Clamp01(tweenFactor + (int)direction * Time.deltaTime / duration);
		OnUpdate(tweenFactor);
		if (tweenFactor == (direction == Direction.Forward ? 1 : 0)) {
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener {
	public Vector3 from, to;
	protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class UIGrid : MonoBehaviour {
	public float cellWidth = 200;
	public void Reposition() {
		int i = 0;
		foreach (Transform t in transform) t.localPosition = new Vector3(cellWidth * i++, 0, 0);
	}
}

public class UICenterOnChild : MonoBehaviour {
	public void Recenter() { transform.parent.localPosition = -transform.localPosition; }
}
