using UnityEngine;

/// <summary>
/// Shows earned stars out of possible stars, summing each level's saved LevelStars against three
/// per level. For example, 10 levels with 7 stars saved reads 7/30. The label is left unchanged
/// when no LevelManager is found.
/// </summary>
public class TotalStarCounter : MonoBehaviour {
	public UILabel starCountLabel;

	void Start() {
		LevelManager levelManager = FindObjectOfType<LevelManager>();


		if (levelManager) {
			int starCount = levelManager.levels.Length * 3;

			int currentStarCount = 0;
			for (int i = 0; i < levelManager.levels.Length; i++) {
				currentStarCount += PlayerPrefs.GetInt("LevelStars" + i.ToString(), 0);
			}

			starCountLabel.text = currentStarCount.ToString() + "/" + starCount.ToString();
		}
		
	}

	// Update is called once per frame
	void Update () {
	
	}
}
