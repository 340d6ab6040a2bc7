// The engine's host part, in place of Unity: registers the scenes, builds the play scene's objects as the scene would
// hold them, runs frames and passes typed input. Commands: "click X Y" (screen point), "ui NAME" (a UI click), "wait SECONDS".
using System;
using System.Linq;
using AnimationOrTween;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Example {
	public const float Step = 1 / 30f;

	public static void Main() {
		RegisterScenes();
		Engine.Load("PlayScene");
		Wait(2);
		Print();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 3 && w[0] == "click") Click(float.Parse(w[1]), float.Parse(w[2]));
			else if (w.Length == 2 && w[0] == "ui") { GameObject.Find(w[1]).SendMessage("OnClick"); Wait(Step); }
			else if (w.Length == 2 && w[0] == "wait") Wait(float.Parse(w[1]));
			Print();
		}
	}

	public static void RegisterScenes() {
		if (Application.levelCount > 0) return;
		Engine.AddScene("PlayScene", BuildPlayScene);
		Engine.AddScene("MainMenuScene", () => { });
		Engine.AddScene("LevelSelectScene", () => { });
	}

	public static void Click(float x, float y) {
		Input.mousePosition = new Vector3(x, y, 0);
		Input.held[0] = Input.down[0] = true;
		Wait(Step);
		Input.held[0] = false;
		Wait(0.1f);
	}

	public static void Wait(float seconds) {
		for (float t = 0; t < seconds; t += Step) Engine.Frame(Step);
	}

	// Once a level has dropped in, prints what the screen shows that play needs.
	static void Print() {
		LevelManager m = Object.FindObjectOfType<LevelManager>();
		if (!m || !m.curLevel || !m.curLevel.isInPosition) {
			Console.WriteLine("Scene " + Application.loadedLevelName);
			return;
		}
		int onOffer = Object.FindObjectOfType<LevelScoreManager>().stars.Count(s => {
			UITweener border = s.transform.FindChild("Border").GetComponent<UITweener>();
			return !(border.direction == Direction.Forward && border.tweenFactor > 0);
		});
		Console.WriteLine("Level " + GameObject.Find("LevelNumberText").GetComponent<UILabel>().text + ", stars on offer: " + onOffer
			+ ", saved stars: " + string.Join(" ", m.levels.Select((l, i) => PlayerPrefs.GetInt("LevelStars" + i, 0))));
		Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
		foreach (Movable p in m.curLevel.gameObject.GetComponentsInChildren<Movable>()) {
			Vector3 v = cam.WorldToViewportPoint(p.transform.position);
			Console.WriteLine("  piece " + p.name + " at " + (int)(v.x * Screen.width) + " " + (int)(v.y * Screen.height));
		}
	}

	public static GameObject Make(string name, string tag = "Untagged", GameObject parent = null) {
		GameObject go = new GameObject(name) { tag = tag };
		if (parent) go.transform.parent = parent.transform;
		return go;
	}

	static TweenPosition Tween(GameObject go, Vector3 to) {
		TweenPosition t = go.AddComponent<TweenPosition>();
		t.enabled = false;
		t.to = to;
		t.duration = 0.25f;
		return t;
	}

	public static GameObject Prefab(string name) {
		GameObject go = Make(name);
		go.prefab = true;
		return go;
	}

	static Level LevelPrefab(string name, params Vector3[] pieces) {
		GameObject go = Prefab(name);
		for (int i = 0; i < pieces.Length; i += 2) {
			GameObject piece = Make(((char)('A' + i / 2)).ToString(), "Movable", go);
			piece.transform.localPosition = pieces[i];
			piece.AddComponent<BoxCollider>().size = pieces[i + 1];
			piece.AddComponent<Movable>();
		}
		Level level = go.AddComponent<Level>();
		level.screenshot = new Texture2D(128, 96);
		return level;
	}

	static void BuildPlayScene() {
		GameObject rig = Make("CameraRig");
		rig.AddComponent<CameraOrbiter>();
		GameObject cam = Make("Main Camera", "MainCamera", rig);
		cam.transform.localPosition = new Vector3(0, 0, -10);
		cam.AddComponent<CameraZoom>().childCamera = cam.AddComponent<Camera>();
		cam.AddComponent<GizmoSpawner>().gizmoPrefab = Prefab("Gizmo").AddComponent<Gizmo>().transform;

		Vector3 cube = Vector3.one;
		Level first = LevelPrefab("Level1", Vector3.zero, cube, new Vector3(1, 0, 0), cube, new Vector3(2, 0, 0), cube);
		GameObject message = Prefab("LevelMessage");
		message.AddComponent<UILabel>().text = "Click a piece to push it out.";
		LevelMessage levelMessage = message.AddComponent<LevelMessage>();
		levelMessage.dismissTween = Tween(message, new Vector3(0, 400, 0));
		levelMessage.dismissTween.onFinished.Add(new EventDelegate(levelMessage.Kill));
		first.levelMessage = message;
		first.levelHint = Prefab("LevelHint");
		first.levelHint.AddComponent<UILabel>().text = "A piece leaves when nothing stands in its way.";
		// Piece A has piece B behind it until B is pushed out.
		Level second = LevelPrefab("Level2", Vector3.zero, cube, new Vector3(1, 0, 1), new Vector3(3, 1, 1));
		Make("LevelManager", "LevelManager").AddComponent<LevelManager>().levels = new[] { first, second };

		Make("UIRoot", "UIRoot");
		Tween(Make("HintPanel", "HintPanel"), new Vector3(-300, 0, 0));
		Make("MenuPanel", "MenuPanel");
		Make("MessageboxContainer", "MessageboxContainer");
		Make("HintContainer", "HintContainer");
		foreach (string tag in new[] { "LevelCompleteSound", "RemoveSound" })
			Make(tag, tag).AddComponent<SoundCollection>().clips = new[] { new AudioClip() };

		GameObject number = Make("LevelNumberText");
		number.AddComponent<Animation>().clips.AddRange(new[] {
			new AnimationClip { name = "Dismiss", length = 0.25f, function = "Dismissed" },
			new AnimationClip { name = "BringIn", length = 0.25f } });
		LevelNumberText numberText = number.AddComponent<LevelNumberText>();
		numberText.label = number.AddComponent<UILabel>();
		numberText.dismissAnimation = "Dismiss";
		numberText.bringInAnimation = "BringIn";

		LevelScoreManager score = Make("LevelScoreManager").AddComponent<LevelScoreManager>();
		score.progressBar = Make("ScoreBar").AddComponent<UIProgressBar>();
		score.stars = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			score.stars[i] = Make("Star" + i);
			Tween(Make("Border", "Untagged", score.stars[i]), new Vector3(0, -10, 0));
			GameObject fill = Make("Fill", "Untagged", score.stars[i]);
			Tween(fill, new Vector3(0, 10, 0));
			fill.AddComponent<AudioSource>();
		}
		Make("ResetButton").AddComponent<LevelResetButton>();

		// Indexed by the level number shown, so there is an entry for each number.
		Make("InterstetialManager").AddComponent<InterstetialManager>().LoadInterstitialInLevel = new[] { false, false, true };
		Make("IAS").AddComponent<IAS>();
		GameObject advert = Make("Advert");
		advert.AddComponent<UITexture>();
		advert.AddComponent<AdvertSprite>();
	}
}
