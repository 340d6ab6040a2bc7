using UnityEngine;

public class CameraOrbiter : MonoBehaviour {

	public float rotSpeed = 5.0f;
	public float rotLerpSpeed = 10.0f;
	public float posLerpSpeed = 10.0f;

	private Vector3 rotTarget = Vector3.zero;

	private LevelManager levelManager;

	void Start() {
		levelManager = FindObjectOfType<LevelManager>();
	}

	void Update () {
		bool isMobile = Global.IsMobile();

		if (!isMobile)
		{
			// get our angular velocity
			if (Input.GetMouseButton(1) || (Input.GetMouseButton(0) && (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)))) {
				rotTarget += new Vector3(-Input.GetAxis("Mouse Y") * rotSpeed, Input.GetAxis("Mouse X") * rotSpeed, 0);
			}
		}

		// If on mobile rotate with 2 fingers
		if(isMobile && Input.touchCount > 1)
		{
			// The two fingers' movements are summed, then scaled by 0.75 and the global mobile
			// multiplier.
			Vector2 delta = (Input.GetTouch(0).deltaPosition + Input.GetTouch(1).deltaPosition) * 0.75f * Global.mobileInputMultiplier;
			rotTarget += new Vector3(-delta.y * rotSpeed, delta.x * rotSpeed, 0);
		}

		// rotate
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(rotTarget), Time.deltaTime * rotLerpSpeed);

		// pan to center of bounds
		if (levelManager && levelManager.curLevel) {

			// check if the level finished setting up
			if (levelManager.curLevel.isInPosition) {
				// Panning waits until the level has finished dropping in, so the camera does not
				// chase a moving box.
				transform.position = Vector3.Lerp(transform.position, levelManager.curLevel.levelBounds.center, Time.deltaTime * posLerpSpeed);
			}

			// if we're destroying, pan back to origin
			if (levelManager.curLevel.isDestroying) {
				// Reset at once so the next level starts from a neutral view.
				transform.position = Vector3.zero;
				transform.rotation = Quaternion.identity;
				rotTarget = Vector3.zero;
			}
		}

	}
}
