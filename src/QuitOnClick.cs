using UnityEngine;

/// <summary>
/// Quits the application when NGUI sends a click to this object.
/// </summary>
public class QuitOnClick : MonoBehaviour {

	void OnClick() {
		Application.Quit();
	}
}
