using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody))]
public class Movable : MonoBehaviour {

	// Rises with each piece removed in a level, so the removal sounds climb in pitch.
	public static float accumSoundPitch;

	public float speed = 20.0f;
	public float lifeTime = 1.0f;

	private Vector3 velocity = Vector3.zero;

	void Update() {
		transform.position += velocity * Time.deltaTime;
	}

	public void Kill(Vector3 direction) {
		Level level = transform.parent.GetComponent<Level>();

		// leave the level at once, so it no longer counts or bounds this piece
		transform.parent = null;
		collider.enabled = false;
		velocity = direction * speed;

		GameObject.FindGameObjectWithTag("RemoveSound").GetComponent<SoundCollection>().PlayRandom(0.5f, 1.0f + accumSoundPitch, transform.position);
		accumSoundPitch += 0.1f;

		level.MovableRemoved();
		StartCoroutine(DestroyAfterLifeTime());
	}

	IEnumerator DestroyAfterLifeTime() {
		yield return new WaitForSeconds(lifeTime);
		Destroy(gameObject);
	}
}
