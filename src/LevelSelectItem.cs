using UnityEngine;

public class LevelSelectItem : MonoBehaviour {
	public UIToggle toggle;
	public GameObject lockedGO;
	public UITexture texture;
	public UILabel levelNumber;
	public GameObject starContainer;
	public GameObject[] starFills;
	
	private int levelIndex;

	void Awake() {

	}

	public void Initialize() {
		// The object name must be the level index as a number; FormatException otherwise.
		levelIndex = int.Parse(name);

		levelNumber.text = (levelIndex+1).ToString();

		int highest = PlayerPrefs.GetInt("HighestCompletedLevel", 0);

		// A level is open when the one before it is completed or it is level 0. Highest 3: levels
		// up to 3 open.
		if (highest < levelIndex && levelIndex != 0) {
			texture.alpha = 0.5f;
			toggle.enabled = false;
			starContainer.SetActive(false);
		} else {
			int stars = PlayerPrefs.GetInt("LevelStars" + levelIndex, 0);
			for (int i = 0; i < starFills.Length; i++) {
				// Hides fills from the saved count upward; 2 stars hides index 2 and above.
				if (i > stars-1)
					starFills[i].SetActive(false);
			}
			lockedGO.SetActive(false);
		}
	}
	
	public void SelectLevel() {
		if (gameObject.GetComponent<UIToggle>().value == true) {
			// tell the level manager what level was requested
			LevelManager _levelManager = (LevelManager)FindObjectOfType(typeof(LevelManager));
			_levelManager.requestedLevel = levelIndex;
		}
	}
}
