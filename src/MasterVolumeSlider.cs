using UnityEngine;

/// <summary>
/// Restores the saved master volume (1.0 if none is saved) to AudioListener and the slider. Each
/// slider change is then written to both AudioListener.volume and the SavedMasterVolume pref.
/// </summary>
[RequireComponent(typeof(UISlider))]
public class MasterVolumeSlider : MonoBehaviour {
	
	private UISlider mSlider;

	void Awake() {
		AudioListener.volume = PlayerPrefs.GetFloat("SavedMasterVolume", 1.0f);
		mSlider = GetComponent<UISlider>();
		mSlider.value = AudioListener.volume;
		EventDelegate.Add(mSlider.onChange, OnChange);
	}

	void OnChange() {
		AudioListener.volume = UIProgressBar.current.value;
		PlayerPrefs.SetFloat("SavedMasterVolume", AudioListener.volume);
	}
}
