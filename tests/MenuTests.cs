/*
 * Tests for the main menu and level select scenes. The Scene helper resets the in-memory
 * preferences, registers the example scenes and loads one. Each test then builds the objects it
 * needs by hand through Example.Make, Prefab and AddComponent, and advances simulated time with
 * Example.Wait. Results are read back from the static state of the stub engine: Application,
 * Screen, AudioListener and PlayerPrefs. Because that state is shared, the tests run one at a
 * time, as set by the assembly attribute in PlayTests.cs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests {
	/// <summary>
	/// Every call starts from cleared preferences, then sets HighestCompletedLevel to highest and
	/// LevelStars0 to 2, so level 0 always shows two stars.
	/// </summary>
	static void Scene(string name, int highest = 0) {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("HighestCompletedLevel", highest);
		PlayerPrefs.SetInt("LevelStars0", 2);
		Example.RegisterScenes();
		Engine.Load(name);
	}

	/// <summary>
	/// Creates a fresh object through Example.Make with the given name and tag and adds one T to
	/// it.
	/// </summary>
	static T Add<T>(string name = "UI", string tag = "Untagged") where T : Component { return Example.Make(name, tag).AddComponent<T>(); }

	/// <summary>
	/// Wires the fade prefab so that the end of its TweenPosition calls LevelFadeSwapper.GotoLevel.
	/// It then clicks a link pointing at levelName, lets 1.5 s of the fade run, and reports which
	/// level ended up loaded.
	/// </summary>
	static string Fade(string levelName, int highest) {
		Scene("MainMenuScene", highest);
		Example.Make("UIRoot", "UIRoot");
		GameObject swapper = Example.Prefab("Fade");
		swapper.AddComponent<TweenPosition>().onFinished.Add(new EventDelegate(swapper.AddComponent<LevelFadeSwapper>().GotoLevel));
		FadeToLevelOnClick link = Add<FadeToLevelOnClick>();
		link.levelName = levelName;
		link.levelSwapper = swapper;
		Example.Wait(0.1f);
		link.SendMessage("OnClick");
		Example.Wait(1.5f);
		return Application.loadedLevelName;
	}

	[Fact]
	public void ALinkFadesToItsSceneAndToPlayBeforeAnyLevelIsCompleted() {
		Assert.Equal("LevelSelectScene", Fade("LevelSelectScene", 1));
		// With no level completed, the same link goes to PlayScene instead of LevelSelectScene.
		Assert.Equal("PlayScene", Fade("LevelSelectScene", 0));
		// An empty level name leaves the main menu loaded.
		Assert.Equal("MainMenuScene", Fade("", 0));
	}

	// Four levels, two of them completed; items hold a screenshot, a lock and three star fills.
	static LevelSelectPopulator LevelSelect() {
		// A highest value of 2 marks levels 0 and 1 as completed.
		Scene("LevelSelectScene", 2);
		// Four Level prefabs, L0 to L3, make up the manager's level list.
		Add<LevelManager>().levels = Enumerable.Range(0, 4).Select(i => Example.Prefab("L" + i).AddComponent<Level>()).ToArray();
		GameObject item = Example.Prefab("Item");
		LevelSelectItem select = item.AddComponent<LevelSelectItem>();
		select.toggle = item.AddComponent<UIToggle>();
		select.toggle.onChange.Add(new EventDelegate(select.SelectLevel));
		select.levelNumber = item.AddComponent<UILabel>();
		select.texture = Example.Make("Shot", "LevelScreenshot", item).AddComponent<UITexture>();
		select.lockedGO = Example.Make("Lock", "Untagged", item);
		select.starContainer = Example.Make("Stars", "Untagged", item);
		// Three fills under the star container, one for each star a level can earn.
		select.starFills = new[] { 1, 2, 3 }.Select(n => Example.Make("Fill", "Untagged", select.starContainer)).ToArray();
		LevelSelectPopulator populator = Example.Make("Grid", "Untagged", Example.Make("Panel")).AddComponent<LevelSelectPopulator>();
		populator.levelSelectItemPrefab = item;
		populator.advertSlot = Example.Prefab("AdvertSlot");
		Example.Wait(0.1f);
		return populator;
	}

	/// <summary>
	/// Items are found by their index as the object name, which is the naming the grid assertion
	/// below shows.
	/// </summary>
	static LevelSelectItem Item(int index) { return GameObject.Find(index.ToString()).GetComponent<LevelSelectItem>(); }

	// A level is open only when the one before it is completed.
	[Fact]
	public void LevelSelectListsTheLevelsWithAdvertsCentresOnTheNextAndOpensTheChosenOne() {
		Transform grid = LevelSelect().transform;
		// The advert slot sits in the grid after the third level item.
		Assert.Equal(new[] { "0", "1", "2", "AdvertSlot", "3" }, grid.Cast<Transform>().Select(t => t.name));
		// Numbers are shown one-based, so item 0 reads "1".
		Assert.Equal("1", Item(0).levelNumber.text);
		// LevelStars0 is 2 from Scene, so two of the three fills are active.
		Assert.Equal(new[] { true, true, false }, Item(0).starFills.Select(s => s.activeSelf));
		// Item 2 is open because level 1 is completed; item 3 is dimmed to alpha 0.5 instead.
		Assert.False(Item(2).lockedGO.activeSelf);
		Assert.Equal(0.5f, Item(3).texture.alpha);
		Assert.Equal(-400, grid.localPosition.x);
		// The first click chooses item 1. The click on item 3, still locked, does not change that
		// choice, so PlayScene starts Level2.
		GameObject.Find("1").SendMessage("OnClick");
		GameObject.Find("3").SendMessage("OnClick");
		Engine.Load("PlayScene");
		Example.Wait(0.1f);
		Assert.Equal("Level2", Object.FindObjectOfType<LevelManager>().curLevel.name);
	}

	[Fact]
	public void TotalStarsAreCountedOutOfThreeALevel() {
		LevelSelect();
		TotalStarCounter counter = Add<TotalStarCounter>();
		counter.starCountLabel = counter.gameObject.AddComponent<UILabel>();
		Example.Wait(0.1f);
		// Only level 0 has stars (2), out of 4 levels times 3 stars, which gives 2/12.
		Assert.Equal("2/12", counter.starCountLabel.text);
	}

	[Fact]
	public void TheLoadingBarShowsProgressAndMobileGoesToTheMainMenu() {
		Scene("LevelSelectScene");
		TweenPosition done = Add<TweenPosition>();
		done.enabled = false;
		LoadingBarManager bar = Add<LoadingBarManager>();
		bar.spinObject = bar.transform;
		bar.doneTween = done;
		// The slider starts empty, so the 1.5 s wait must fill it to 1 and run the done tween to
		// its end.
		bar.GetComponent<UISlider>().value = 0;
		Example.Wait(1.5f);
		Assert.Equal(1, bar.GetComponent<UISlider>().value);
		Assert.Equal(1, bar.doneTween.tweenFactor);
		Assert.False(bar.doneTween.enabled);
		// The second bar is added while the platform reads Android and is disabled at once. The
		// platform is restored before the wait, and 0.1 s later the main menu is loaded.
		Application.platform = RuntimePlatform.Android;
		Add<LoadingBarManager>().enabled = false;
		Application.platform = RuntimePlatform.WindowsPlayer;
		Example.Wait(0.1f);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void TheMasterVolumeIsAppliedAndSaved() {
		Scene("MainMenuScene");
		// The saved volume is set before the slider exists, so it must be read when the component
		// is added.
		PlayerPrefs.SetFloat("SavedMasterVolume", 0.25f);
		UISlider slider = Add<MasterVolumeSlider>().GetComponent<UISlider>();
		Assert.Equal(0.25f, AudioListener.volume);
		slider.value = 0.75f;
		Assert.Equal(0.75f, AudioListener.volume);
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("SavedMasterVolume", 0));
	}

	[Fact]
	public void QualityStartsAtTheHighestLevelAndAChangeIsSaved() {
		Scene("MainMenuScene");
		UIPopupList list = Add<QualityDropdown>().GetComponent<UIPopupList>();
		// The list starts at the last quality name, the highest level.
		Assert.Equal(QualitySettings.names.Last(), list.value);
		// Choosing the second entry sets quality level 1 and saves that index.
		list.value = list.items[1];
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal(1, PlayerPrefs.GetInt("SavedQualityLevel", 0));
	}

	[Fact]
	public void QuitQuits() {
		Scene("MainMenuScene");
		Add<QuitOnClick>().SendMessage("OnClick");
		Assert.True(Application.quit);
	}

	[Fact]
	public void FullScreenTurnsOnAtTheLargestResolutionAndOffToAWindow() {
		// Screen starts at 800x600, and the largest listed resolution is 1920x1080.
		Scene("MainMenuScene");
		ToggleFullscreenOnClick toggle = Add<ToggleFullscreenOnClick>();
		toggle.SendMessage("OnClick");
		Assert.True(Screen.fullScreen);
		Assert.Equal(1920, Screen.width);
		toggle.SendMessage("OnClick");
		Assert.False(Screen.fullScreen);
		Assert.Equal(800, Screen.width);
	}

	[Fact]
	public void MusicTurnsOffAndOn() {
		Scene("MainMenuScene");
		// The music source is tagged Music, which is how the toggle can reach it.
		AudioSource music = Add<AudioSource>("Music", "Music");
		ToggleMusic toggle = Add<ToggleMusic>();
		toggle.Toggle();
		Assert.False(music.enabled);
		toggle.Toggle();
		Assert.True(music.enabled);
	}

	[Fact]
	public void TheUrlIsShown() {
		Scene("MainMenuScene");
		Application.absoluteURL = "http://localhost/game";
		GUIText text = Add<GUIText>();
		text.gameObject.AddComponent<ShowURL>();
		Example.Wait(0.1f);
		Assert.Equal("http://localhost/game", text.text);
	}

	[Fact]
	public void TheWideAdvertIsShownOpensItsStoreAndGoesOnceAdvertsAreRemoved() {
		Scene("MainMenuScene");
		Add<IAS>("IAS");
		// AdvertTexture is static and so outlives a test; it is cleared here.
		AdvertSprite.AdvertTexture = null;
		UITexture texture = Add<UITexture>("Advert");
		AdvertSprite advert = texture.gameObject.AddComponent<AdvertSprite>();
		Example.Wait(0.1f);
		Assert.Equal(1024, texture.mainTexture.width);
		Assert.Equal("ias://store/Wide/1", AdvertSprite.StoreLink);
		// After showing slot 8 the static slot reads 1, so the next ad wraps back to the first.
		AdvertSprite.AdvertSlot = 8;
		advert.ShowNextAd();
		Example.Wait(0.1f);
		Assert.Equal("ias://store/Wide/8", AdvertSprite.StoreLink);
		Assert.Equal(1, AdvertSprite.AdvertSlot);
		advert.OpenStore();
		Assert.Equal(AdvertSprite.StoreLink, Application.openedURL);
		PlayerPrefs.SetInt("AdvertRemoved", 1);
		Example.Wait(0.1f);
		// The advert object is destroyed within 0.1 s of the AdvertRemoved preference being set.
		Assert.False(advert);
	}

	[Fact]
	public void TheScrollViewAdvertIsShownAndOpensItsStoreThenTheNext() {
		Scene("LevelSelectScene");
		Add<IAS>("IAS");
		ScrollViewAdvert advert = Add<ScrollViewAdvert>();
		UITexture texture = advert.gameObject.AddComponent<UITexture>();
		advert.AdvertTexture = advert.gameObject;
		// Before any texture has arrived, visitStore opens nothing.
		Application.openedURL = null;
		advert.visitStore();
		Assert.Null(Application.openedURL);
		Example.Wait(2.2f);
		Texture2D first = texture.mainTexture;
		Assert.Equal(450, first.width);
		advert.visitStore();
		Assert.Equal("ias://store/MEDIUM_RECTANGLE/0", Application.openedURL);
		Example.Wait(0.1f);
		// After a store visit the next advert replaces the texture.
		Assert.NotSame(first, texture.mainTexture);
		advert.visitStore();
		// The old texture is cleared and the scene reloaded, to check that a fresh advert does not
		// write into the texture it last used.
		texture.mainTexture = null;
		Engine.Load("LevelSelectScene");
		Add<IAS>("IAS");
		Add<ScrollViewAdvert>();
		Example.Wait(0.1f);
		Assert.Null(texture.mainTexture);
	}
}
