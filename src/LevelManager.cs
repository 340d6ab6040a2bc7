using UnityEngine;

public class LevelManager : MonoBehaviour {

	public Level[] levels;
	public Level curLevel;

	// seconds for the score bar to drain once, which costs one star
	public float starTime = 10.0f;

	private LevelScoreManager scoreManager;

	/// <summary>
	/// Kept in PlayerPrefs, so the level chosen in the level select scene reaches the play scene.
	/// </summary>
	public int requestedLevel {
		get { return PlayerPrefs.GetInt("RequestedLevel", 0); }
		set { PlayerPrefs.SetInt("RequestedLevel", value); }
	}

	void Start() {
		if (Application.loadedLevelName == "PlayScene") {
			scoreManager = FindObjectOfType<LevelScoreManager>();
			StartLevel();
		}
	}

	void StartLevel() {
		curLevel = Instantiate(levels[requestedLevel]) as Level;
		scoreManager.LoadedLevel(requestedLevel);
		FindObjectOfType<LevelNumberText>().SetLevel(requestedLevel + 1);
	}

	void Update() {
		// the bar drains only while the level is in play
		if (curLevel && curLevel.isInPosition && !curLevel.isDestroying) {
			scoreManager.progressBar.value -= Time.deltaTime / starTime;
		}
	}

	/// <summary>
	/// Sent by the level once its last piece is gone. HighestCompletedLevel counts completed levels.
	/// </summary>
	void NextLevel() {
		if (PlayerPrefs.GetInt("HighestCompletedLevel", 0) < requestedLevel + 1) {
			PlayerPrefs.SetInt("HighestCompletedLevel", requestedLevel + 1);
		}
		scoreManager.LevelComplete();
	}

	void DoneShowingStars() {
		Destroy(curLevel.gameObject);
		if (requestedLevel + 1 < levels.Length) {
			requestedLevel++;
			StartLevel();
		} else {
			Application.LoadLevel("LevelSelectScene");
		}
	}

	public void Reset() {
		Destroy(curLevel.gameObject);
		StartLevel();
	}
}
