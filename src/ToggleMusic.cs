using UnityEngine;

/// <summary>
/// Flips the enabled state of the audio source on the object tagged Music.
/// </summary>
public class ToggleMusic : MonoBehaviour {

	public void Toggle() {
		GameObject go = GameObject.FindGameObjectWithTag("Music");
		go.audio.enabled = !go.audio.enabled;
	}
	
}
