using UnityEngine;

/// <summary>
/// Hooks the button's onClick in Awake and, when it is pressed, calls Reset on the LevelManager
/// that FindObjectOfType returns.
/// </summary>
[RequireComponent(typeof(UIButton))]
public class LevelResetButton : MonoBehaviour {

	private UIButton mButton;

	void Awake() {
		mButton = gameObject.GetComponent<UIButton>();
		EventDelegate.Add(mButton.onClick, OnPressed);
	}

	void OnPressed() {
		Debug.Log("Pressed Button");
		// find the level manager
		LevelManager levelManager = FindObjectOfType<LevelManager>();

		levelManager.Reset();
	}
}
