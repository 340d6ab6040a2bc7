using UnityEngine;

/// <summary>
/// On an NGUI click, adds the levelSwapper prefab under the UIRoot and passes it the scene name
/// through SetTargetLevel. Before any level has been completed, a request for LevelSelectScene is
/// redirected to PlayScene.
/// </summary>
public class FadeToLevelOnClick : MonoBehaviour {

	public string levelName;
	public GameObject levelSwapper;

	void Start() {
		if (levelName == "LevelSelectScene" && PlayerPrefs.GetInt("HighestCompletedLevel", 0) == 0 && Application.loadedLevelName != "PlayScene")
			levelName = "PlayScene";
	}

	void OnClick() {
		if (!string.IsNullOrEmpty(levelName)) {
			GameObject t = NGUITools.AddChild(GameObject.FindGameObjectWithTag("UIRoot"), levelSwapper);
			t.SendMessage("SetTargetLevel", levelName);
		}
	}

}
