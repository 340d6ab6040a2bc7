using UnityEngine;

public class Gizmo : MonoBehaviour {

	/// <summary>
	/// Sent by GizmoSpawner, which placed this gizmo where the piece was clicked. The piece is
	/// pushed away from the clicked face, along that world axis, when no other piece is in the way.
	/// </summary>
	public void SetTarget(Transform target) {
		Bounds b = target.collider.bounds;
		Vector3 d = transform.position - b.center;
		Vector3 f = new Vector3(Mathf.Abs(d.x / b.extents.x), Mathf.Abs(d.y / b.extents.y), Mathf.Abs(d.z / b.extents.z));

		// the clicked face is the one the point lies nearest to, relative to the box's size
		Vector3 axis;
		if (f.x >= f.y && f.x >= f.z) {
			axis = new Vector3(-Mathf.Sign(d.x), 0, 0);
		} else if (f.y >= f.z) {
			axis = new Vector3(0, -Mathf.Sign(d.y), 0);
		} else {
			axis = new Vector3(0, 0, -Mathf.Sign(d.z));
		}

		RaycastHit hit;
		if (!Physics.Raycast(new Ray(b.center, axis), out hit, Mathf.Infinity)) {
			target.GetComponent<Movable>().Kill(axis);
		}

		Destroy(gameObject);
	}
}
