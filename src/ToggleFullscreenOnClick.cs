using UnityEngine;

/// <summary>
/// On click, leaves fullscreen at 800 by 600, or enters fullscreen at the last entry of
/// Screen.resolutions.
/// </summary>
public class ToggleFullscreenOnClick : MonoBehaviour {

	void OnClick() {
		if (Screen.fullScreen) {
			Screen.SetResolution(800, 600, false);
		} else {
			Resolution r = Screen.resolutions[Screen.resolutions.Length-1];
			Screen.SetResolution(r.width, r.height, true);
		}
	}
}
