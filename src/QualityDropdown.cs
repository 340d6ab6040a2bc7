using UnityEngine;

[RequireComponent(typeof(UIPopupList))]
public class QualityDropdown : MonoBehaviour {
	
	private UIPopupList mPopupList;

	void Awake() {
		// The default is the highest quality level, names.Length - 1; the value goes to
		// SetQualityLevel as it is.
		QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("SavedQualityLevel", QualitySettings.names.Length - 1));
		// get the popup list
		mPopupList = gameObject.GetComponent<UIPopupList>();
		// add the items
		mPopupList.items.Clear();
		for (int i = 0; i < QualitySettings.names.Length; i++)
			mPopupList.items.Add(QualitySettings.names[i]);
		// select the current item based on the quality setting
		mPopupList.value = mPopupList.items[QualitySettings.GetQualityLevel()];

		EventDelegate.Add(mPopupList.onChange, OnChange);
	}

	void OnChange() {
		int level = mPopupList.items.IndexOf(mPopupList.value);
		QualitySettings.SetQualityLevel(level);
		PlayerPrefs.SetInt("SavedQualityLevel", level);
		Global.ChangedQuality();
	}
}
