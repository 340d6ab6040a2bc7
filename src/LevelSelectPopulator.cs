using UnityEngine;

/// <summary>
/// Fills a UIGrid with one level select item per level in the LevelManager, inserting an advert
/// slot before every third level after the first. Each item is named by its index, offset along x
/// by its index plus the adverts placed so far, initialized by broadcast, and given its level's
/// screenshot.
/// </summary>
[RequireComponent(typeof(UIGrid))]
public class LevelSelectPopulator : MonoBehaviour {

	public GameObject levelSelectItemPrefab;
	public GameObject advertSlot;
	public int AdvertsUsed;
	// Use this for initialization
	void Start () {
		UIGrid grid = gameObject.GetComponent<UIGrid>();
		// find the level manager
		LevelManager levelManager = (LevelManager)FindObjectOfType(typeof(LevelManager));

		UICenterOnChild centerOnChild = null;

		for (int i = 0; i < levelManager.levels.Length; i++) {
			//Add AD
			if(i > 0)
			{
				// Adverts go before levels 3, 6, 9 and so on. For level 3, the advert sits at x +
				// 3 and the item at x + 4.
				if( i % 3 == 0)
				{
					GameObject advert = NGUITools.AddChild(grid.gameObject, advertSlot);
					advert.transform.position += new Vector3(i+AdvertsUsed, 0, 0);
					AdvertsUsed++;
				}
			}
			// create level object
			Level level = levelManager.levels[i];
			// create level select button
			GameObject go = NGUITools.AddChild(grid.gameObject, levelSelectItemPrefab);
			go.name = i.ToString();
			go.transform.position += new Vector3(i+AdvertsUsed, 0, 0);
			go.BroadcastMessage("Initialize");

			// add center on child
			if (i == PlayerPrefs.GetInt("HighestCompletedLevel", 0) || (i == levelManager.levels.Length-1 && PlayerPrefs.GetInt("HighestCompletedLevel", 0) > levelManager.levels.Length-1)) {
				centerOnChild = go.AddComponent(typeof(UICenterOnChild)) as UICenterOnChild;
			}
			
			foreach (Transform t in go.transform) {
				if (t.tag == "LevelScreenshot") {
					t.gameObject.GetComponent<UITexture>().mainTexture = level.screenshot;
				}
			}
		}

		grid.Reposition();

		// After Reposition, the grid is recentred once on that item and the component is disabled.
		if (centerOnChild) {
			centerOnChild.Recenter();
			centerOnChild.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
