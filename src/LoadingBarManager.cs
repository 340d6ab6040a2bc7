using UnityEngine;

/// <summary>
/// Shows the streaming progress of all scenes on a slider and spins an object faster as progress
/// grows. On mobile, Awake loads MainMenuScene at once. Otherwise, doneTween plays a single time
/// once every scene can be loaded.
/// </summary>
[RequireComponent(typeof(UISlider))]
public class LoadingBarManager : MonoBehaviour {

	public UITweener doneTween;

	public Transform spinObject;

	private UISlider mSlider;
	public float spinSpeed = 10.0f;

	private bool didFinishLoading = false;

	void Awake() {
		if(Global.IsMobile())
		{
			Application.LoadLevel("MainMenuScene");
		}
		mSlider = gameObject.GetComponent<UISlider>();
	}

	void Update() {
		float progress = GetProgress();
		mSlider.value = progress;
		spinObject.Rotate(0, progress * Time.deltaTime * spinSpeed, 0);
		if (DoneLoading() && !didFinishLoading) {
			doneTween.PlayForward();
			didFinishLoading = true;
		}
	}

	bool DoneLoading() {
		for (int level = 0; level < Application.levelCount; level++) {
           if (Application.CanStreamedLevelBeLoaded(level) == false)
               return false;
       }
       return true;
	}

	float GetProgress() {
		float progress = 0;
       for (int level = 0; level < Application.levelCount; level++) {
           progress += Application.GetStreamProgressForLevel(level);
       }
       // Average over all scenes: with two scenes at 1.0 and 0.5, the bar shows 0.75.
       progress /= Application.levelCount;
       return progress;
	}
}
