using UnityEngine;

public class Global {

	// Touch deltas are in pixels; this brings them near the scale of the mouse axes.
	public static float mobileInputMultiplier = 0.1f;

	public static bool IsMobile() {
		return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
	}

	public static void ChangedQuality() {
		Debug.Log("Quality level: " + QualitySettings.GetQualityLevel());
	}
}
