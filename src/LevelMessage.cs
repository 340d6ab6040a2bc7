using UnityEngine;

/// <summary>
/// A message panel: Dismiss plays its dismiss tween forward, and Kill destroys the object.
/// </summary>
public class LevelMessage : MonoBehaviour {

	public UITweener dismissTween;

	public void Dismiss() {
		dismissTween.PlayForward();
	}

	public void Kill() {
		Destroy(gameObject);
	}
}
