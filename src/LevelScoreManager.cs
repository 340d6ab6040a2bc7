using UnityEngine;
using System.Collections;

/// <summary>
/// Awards up to three stars per level from a draining progress bar and saves the best count under
/// LevelStars plus the level index. LoadedLevel refills the bar and shows the saved stars. Each
/// time the bar reaches zero, OnProgress flips one star's border, lowers starIndex and refills the
/// bar. LevelComplete stores and animates the stars that remain, then notifies the LevelManager.
/// </summary>
public class LevelScoreManager : MonoBehaviour {
	public GameObject[] stars;
	public UIProgressBar progressBar;

	/// <summary>
	/// Index of the highest star still earned: 2 means three stars, and -1 means none.
	/// </summary>
	private int starIndex;
	private int levelIndex;

	void Start() {
		EventDelegate.Add(progressBar.onChange, OnProgress);
	}

	public void LoadedLevel(int level) {
		progressBar.value = 1.0f;
		starIndex = 2;
		levelIndex = level;
		
		for (int i = 0; i < stars.Length; i++) {
			// reset border
			stars[i].transform.FindChild("Border").gameObject.GetComponent<UITweener>().PlayReverse();
			// reset / initialize fill
			if (PlayerPrefs.GetInt("LevelStars" + level.ToString(), 0) > i) {
				stars[i].transform.FindChild("Fill").gameObject.GetComponent<UITweener>().PlayForward();
			} else {
				stars[i].transform.FindChild("Fill").gameObject.GetComponent<UITweener>().PlayReverse();
			}
		}
	}

	public void LevelComplete() {
		// Example: the bar emptied once, so starIndex is 1 and newStars is 2. With one star saved,
		// 2 is stored and ShowStars fills only star index 1. At -1, nothing is stored and no star
		// is filled.
		int newStars = starIndex+1;

		int savedStars = PlayerPrefs.GetInt("LevelStars" + levelIndex.ToString(), 0);

		if (savedStars < newStars) {
			PlayerPrefs.SetInt("LevelStars" + levelIndex.ToString(), newStars);
			PlayerPrefs.Save();
		}

		StartCoroutine(ShowStars(savedStars, starIndex));
	}

	IEnumerator ShowStars(int prefHighest, int highestStar) {
		for (int i = prefHighest; i <= highestStar; i++) {
			Transform starTransform = stars[i].transform.FindChild("Fill");
			starTransform.gameObject.GetComponent<UITweener>().PlayForward();

			if (starTransform.localScale.magnitude < 0.1f) {
				starTransform.audio.Play();
			}

			yield return new WaitForSeconds(0.5f);
		}

		yield return new WaitForSeconds(1.0f);

		// tell the level manager that it's done showing the stars
		GameObject.FindGameObjectWithTag("LevelManager").SendMessage("DoneShowingStars");
	}

	public void OnProgress() {
		// Acts only when the bar is empty and a star remains. After the last drop, from starIndex
		// 0 to -1, the bar is not refilled and stays at zero.
		if (progressBar.value <= 0.001f && starIndex+1 > 0) {
			// reset border
			stars[starIndex].transform.FindChild("Border").gameObject.GetComponent<UITweener>().PlayForward();
			starIndex--;
			// update progress
			if (starIndex >= 0) {
				progressBar.value = 1.0f;
			}
		}
	}
}
