using UnityEngine;

/// <summary>
/// Changes the shown level number in two steps. SetLevel stores the number and plays the dismiss
/// animation; Dismissed then writes the label and plays the bring-in animation.
/// </summary>
public class LevelNumberText : MonoBehaviour {
	public string dismissAnimation;
	public string bringInAnimation;

	public UILabel label;

	private int curLevel = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	public void SetLevel(int level) {
		curLevel = level;
		animation.Play(dismissAnimation);
	}

	public void Dismissed() {
		label.text = curLevel.ToString();
		animation.Play(bringInAnimation);
	}
}
