using UnityEngine;

/// <summary>
/// Holds a scene name, set by SetTargetLevel and defaulting to PlayScene, and loads that scene when
/// GotoLevel is called.
/// </summary>
public class LevelFadeSwapper : MonoBehaviour {

	public string targetLevel = "PlayScene";

	public void SetTargetLevel(string levelName) {
		targetLevel = levelName;
	}

	public void GotoLevel() {
		Application.LoadLevel(targetLevel);
	}

}
