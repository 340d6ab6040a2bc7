/*
 * Moves the camera rig along its local z axis so that the current level fills a target share of
 * the view. Each frame, Update measures the level's bounds through childCamera and SmoothDamps
 * toward or away from the level, with z held between -20 and -2. While the level is being
 * destroyed, it resets the target and eases back to z = -10.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour {
	
	public Camera childCamera;

	public float maxBoundsThreshold = 1.0f;
	public float minBoundsThreshold = 0.1f;
	public float scrollSpeed = 100.0f;

	private float boundsThreshold = 0.01f;
	/// <summary>
	/// Target average distance of the level's corners from the viewport centre. It is clamped
	/// between minBoundsThreshold and maxBoundsThreshold.
	/// </summary>
	private float targetBoundsMag = 0.3f;

	private Vector3 dampVel = Vector3.zero;

	private LevelManager levelManager;

	void Start() {
		levelManager = FindObjectOfType<LevelManager>();
	}

	void Update () {
		// check for scroll
		float scrollDelta = 0;

		// target bounds mag
		targetBoundsMag = Mathf.Clamp(targetBoundsMag + scrollDelta * Time.deltaTime * scrollSpeed, minBoundsThreshold, maxBoundsThreshold);

		// bounds scale
		if (levelManager) {
			if (levelManager.curLevel) {
				if (!levelManager.curLevel.isDestroying) {
					float mag = GetBoundsMagnitude(levelManager.curLevel.levelBounds);
					// When the level looks too small (average below the target), the camera moves
					// closer while z is below -2. When it looks too large (above the target plus
					// boundsThreshold), it moves away while z is above -20. Inside that band,
					// neither branch moves the camera.
					if (mag < targetBoundsMag && transform.localPosition.z < -2.0f) {
						transform.localPosition = Vector3.SmoothDamp(transform.localPosition, transform.localPosition + new Vector3(0, 0, 10.0f), ref dampVel, 1.0f);
					} else if (mag > targetBoundsMag+boundsThreshold && transform.localPosition.z > -20.0f) {
						transform.localPosition = Vector3.SmoothDamp(transform.localPosition, transform.localPosition - new Vector3(0, 0, 10.0f), ref dampVel, 1.0f);
					}
				} else {
					targetBoundsMag = 0.3f;
					transform.localPosition = Vector3.SmoothDamp(transform.localPosition, new Vector3(0, 0, -10), ref dampVel, 1.0f);
				}
			}
		}
	}

	/// <summary>
	/// Returns the average distance of the bounds' eight corners from the viewport centre, in
	/// viewport units with depth dropped. For example, a corner projecting to viewport (1, 0.5)
	/// adds 0.5.
	/// </summary>
	private float GetBoundsMagnitude(Bounds bounds) {
		// a list of all the points we want to check
		Vector3[] p =
		{
			// Positive Permutations
			bounds.center + bounds.extents,
			bounds.center - bounds.extents,

			// Negative Permutations
			bounds.center + new Vector3(bounds.extents.x, bounds.extents.y, -bounds.extents.z),
			bounds.center + new Vector3(bounds.extents.x, -bounds.extents.y, -bounds.extents.z),
			bounds.center + new Vector3(-bounds.extents.x, bounds.extents.y, -bounds.extents.z),

			// Positive/Negative Permutations
			bounds.center + new Vector3(bounds.extents.x, -bounds.extents.y, bounds.extents.z),
			bounds.center + new Vector3(-bounds.extents.x, bounds.extents.y, bounds.extents.z),
			bounds.center + new Vector3(-bounds.extents.x, -bounds.extents.y, bounds.extents.z),

		};

		// resultant magnitude of all points
		float mag = 0;

		foreach (Vector3 pt in p) {
			Vector3 vp = childCamera.WorldToViewportPoint(pt) - new Vector3(0.5f, 0.5f, 0);

			vp.z = 0;

			mag += vp.magnitude;
		}

		mag /= p.Length;

		return mag;
	}
}
