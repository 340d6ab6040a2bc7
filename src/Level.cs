/*
 * Drives one puzzle level: it drops in from y = 25 toward the origin, keeps levelBounds fitted to
 * its enabled colliders, and advances once its movables are cleared. MovableRemoved starts a check
 * that counts the movables after one frame. With one movable left it kills that movable; with none
 * it runs NextLevel. NextLevel may show an interstitial, sets isDestroying, plays the completion
 * sound, and after half a second asks the LevelManager for the next level.
 */
using UnityEngine;
using System.Collections;

public class Level : MonoBehaviour {

	public Texture2D screenshot;
	public Bounds levelBounds;

	public bool isInPosition;

	public int estimatedDifficulty = -1;
	public int minMoves = 1;

	public GameObject levelMessage;
	public GameObject levelHint;

	public bool isDestroying;
	private GameObject levelHintInstance;
	private GameObject levelMessageInstance;

	void Start() {
		LevelNumberText = GameObject.Find("LevelNumberText");
		InterstetialManager = GameObject.Find("InterstetialManager");
		Advert = GameObject.Find("Advert");

		Movable.accumSoundPitch = 0.0f;

		transform.position = new Vector3(0, 25.0f, 0);
		isInPosition = false;

		if (levelMessage) {
			levelMessageInstance = NGUITools.AddChild(GameObject.FindGameObjectWithTag("MessageboxContainer"), levelMessage);
		}

		if (levelHint) {
			levelHintInstance = NGUITools.AddChild(GameObject.FindGameObjectWithTag("HintContainer"), levelHint);
		}

	}

	// Update is called once per frame
	void Update () {
		transform.position = Vector3.Lerp(transform.position, Vector3.zero, Time.deltaTime * 5.0f);
		// Snaps to the origin once within 0.025 and sets isInPosition. The camera pans to the
		// bounds only after this flag is set.
		if (transform.position.magnitude < 0.025f) {
			transform.position = Vector3.zero;
			isInPosition = true;
		}

		Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();
		// The first enabled collider seeds the bounds and later ones extend them. If no collider
		// is enabled, levelBounds keeps its previous value.
		bool isFirst = true;
		foreach (Collider c in colliders) {
			if (c.enabled) {
				if (isFirst == true) {
					levelBounds = new Bounds(c.bounds.center, c.bounds.size);
					isFirst = false;
				} else {
					levelBounds.Encapsulate(c.bounds);
				}
			}
		}
	}

	void OnDrawGizmos() {
		Gizmos.DrawWireCube(levelBounds.center, levelBounds.size);
	}

	public void MovableRemoved() {
		StartCoroutine(CheckLevelComplete());
	}

	IEnumerator CheckLevelComplete() {
		yield return 1;

		Movable[] movables = gameObject.GetComponentsInChildren<Movable>();

		if (movables != null) {
			if (movables.Length == 1) {
				movables[0].Kill(Vector3.up);
			} else if (movables.Length == 0) {
				StartCoroutine(NextLevel());
			}
		} else {
			StartCoroutine(NextLevel());
		}
	}

	void OnDestroy() {
		if (levelMessageInstance) {
			levelMessageInstance.SendMessage("Dismiss");
		}

		if (levelHintInstance) {
			Destroy(levelHintInstance);
		}
	}

    public GameObject LevelNumberText;
	public GameObject InterstetialManager;
    public GameObject Advert;

    IEnumerator NextLevel() {
		// The interstitial table is indexed by the number shown in the LevelNumberText label,
		// parsed as an int.
		if (InterstetialManager.GetComponent<InterstetialManager>().LoadInterstitialInLevel[int.Parse(LevelNumberText.GetComponent<UILabel>().text)])
			InterstetialManager.GetComponent<InterstetialManager>().DisplayInterstitial();
		
		isDestroying = true;
		// DontRequireReceiver lets children that lack a KillingLevel method ignore the message
		// without an error.
		BroadcastMessage("KillingLevel", SendMessageOptions.DontRequireReceiver);
		GameObject.FindGameObjectWithTag("LevelCompleteSound").GetComponent<SoundCollection>().PlayRandom(0.75f, 1.0f, Vector3.zero);

		if (levelMessageInstance) {
			levelMessageInstance.SendMessage("Dismiss");
		}

		GameObject.FindGameObjectWithTag("HintPanel").GetComponent<TweenPosition>().PlayReverse();
		yield return new WaitForSeconds(0.5f);
		GameObject.FindGameObjectWithTag("LevelManager").SendMessage("NextLevel");

        if (Advert)
            Advert.GetComponent<AdvertSprite>().ShowNextAd();
	
    }
}
