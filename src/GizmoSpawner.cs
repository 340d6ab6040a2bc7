using UnityEngine;

/// <summary>
/// On a left click without Shift, casts a ray from this object's camera. If the ray hits a
/// rigidbody tagged Movable, it creates a gizmo at the hit point and passes it the rigidbody's
/// transform via SetTarget.
/// </summary>
public class GizmoSpawner : MonoBehaviour {

	public Transform gizmoPrefab;

	private Transform hintPanel;
	private Transform menuPanel;

	// Use this for initialization
	void Start () {
		hintPanel = GameObject.FindGameObjectWithTag("HintPanel").transform;
		menuPanel = GameObject.FindGameObjectWithTag("MenuPanel").transform;
	}

	void Update() {
		// Clicks are ignored while either panel has slid to -50 or beyond.
		if (hintPanel.localPosition.x <= -50.0f || menuPanel.localPosition.y <= -50.0f) {
			return;
		}

		if (Input.GetMouseButtonDown(0) && !Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.RightShift)) {

			Ray r = camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(r, out hit, camera.farClipPlane)) {
				if (hit.collider.attachedRigidbody) {
					if (hit.collider.attachedRigidbody.gameObject.tag == "Movable") {
						Transform t = Instantiate(gizmoPrefab, hit.point, Quaternion.identity) as Transform;
						t.SendMessage("SetTarget", hit.collider.attachedRigidbody.transform);
					}
				}
			}

		}
	}
}
