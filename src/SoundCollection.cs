using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundCollection : MonoBehaviour {

	public AudioClip[] clips;

	public void PlayRandom(float volume, float pitch, Vector3 position) {
		audio.clip = clips[Random.Range(0, clips.Length)];
		audio.volume = volume;
		audio.pitch = pitch;
		transform.position = position;
		audio.Play();
	}
}
