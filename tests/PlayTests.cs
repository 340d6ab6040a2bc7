/*
 * Tests for the play scene, covering clicking pieces away, level completion, stars, reset, camera
 * pan and zoom, and the level number label. Play resets the preferences, requests a level and
 * loads PlayScene. Click turns a piece's world position into screen pixels through the camera and
 * clicks there. The assembly attribute turns off parallel test runs, because the stub engine keeps
 * all its state in static fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The play scene as the example builds it: level 1 is a row of pieces A, B, C; in level 2 piece B stands behind A.
public class PlayTests {
	/// <summary>
	/// Waits 2 simulated seconds by default before handing back the scene's LevelManager.
	/// </summary>
	public static LevelManager Play(int level, float seconds = 2) {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("RequestedLevel", level);
		Example.RegisterScenes();
		Engine.Load("PlayScene");
		Example.Wait(seconds);
		return Object.FindObjectOfType<LevelManager>();
	}

	// A click on the screen point where the camera shows the piece's centre.
	public static void Click(LevelManager m, string piece) {
		// Viewport coordinates run from 0 to 1, so on 800x600 a centre of (0.5, 0.5) becomes the
		// click (400, 300).
		Vector3 v = Object.FindObjectOfType<Camera>().WorldToViewportPoint(m.curLevel.transform.FindChild(piece).position);
		Example.Click(v.x * Screen.width, v.y * Screen.height);
	}

	/// <summary>
	/// Counts only the direct children of the object with the tag.
	/// </summary>
	static int Children(string tag) { return GameObject.FindGameObjectWithTag(tag).transform.Cast<Transform>().Count(); }

	[Fact]
	public void ClickedPiecesLeaveTheLastGoesByItselfAndTheNextLevelStarts() {
		LevelManager m = Play(0);
		Level first = m.curLevel;
		// Only A and B are clicked; C leaves by itself, completing level 0 with all three stars.
		Click(m, "A");
		Click(m, "B");
		Example.Wait(4);
		Assert.False(first);
		Assert.Equal("Level2", m.curLevel.name);
		Assert.Equal(1, PlayerPrefs.GetInt("HighestCompletedLevel", 0));
		Assert.Equal(3, PlayerPrefs.GetInt("LevelStars0", 0));
	}

	[Fact]
	public void ABlockedPieceStaysAndTheLastLevelEndsInLevelSelect() {
		LevelManager m = Play(1);
		Click(m, "A");
		Example.Wait(0.5f);
		// Piece A stands in front of B, so it stays and its collider remains enabled.
		Assert.True(m.curLevel.transform.FindChild("A").collider.enabled);
		Click(m, "B");
		Example.Wait(4);
		Assert.Equal("LevelSelectScene", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("HighestCompletedLevel", 0));
	}

	[Fact]
	public void AStarIsLostEachTimeTheBarEmptiesAndAWorseResultIsNotSaved() {
		LevelManager m = Play(0);
		// With starTime 1, after 2.2 s only the first star's border tween has moved from 0.
		m.starTime = 1;
		Example.Wait(2.2f);
		LevelScoreManager score = Object.FindObjectOfType<LevelScoreManager>();
		Assert.Equal(new[] { false, true, true }, score.stars.Select(s => s.transform.FindChild("Border").GetComponent<UITweener>().tweenFactor > 0));
		Assert.True(score.progressBar.value > 0.5f);
		// A saved 3 stars must survive finishing with fewer.
		PlayerPrefs.SetInt("LevelStars0", 3);
		Click(m, "A");
		Click(m, "B");
		Example.Wait(1);
		Assert.Equal(3, PlayerPrefs.GetInt("LevelStars0", 0));
	}

	[Fact]
	public void ResetStartsTheLevelAgainAndTheOldMessageIsKilledByItsTweenAndTheHintGoes() {
		LevelManager m = Play(0);
		Level first = m.curLevel;
		Click(m, "A");
		GameObject.Find("ResetButton").SendMessage("OnClick");
		Example.Wait(2);
		Assert.False(first);
		Assert.Equal(3, m.curLevel.gameObject.GetComponentsInChildren<Movable>().Length);
		// Exactly one message and one hint remain after the reset.
		Assert.Equal(1, Children("MessageboxContainer"));
		Assert.Equal(1, Children("HintContainer"));
	}

	[Fact]
	public void TheCameraPansToTheLevelAndResetsWhenItLeaves() {
		LevelManager m = Play(0);
		Transform rig = GameObject.Find("CameraRig").transform;
		Assert.Equal(1, rig.position.x, 2);
		// Holding mouse button 1 while Mouse X reads 10 turns the rig.
		Input.held[1] = true;
		Input.axes["Mouse X"] = 10;
		Example.Wait(0.5f);
		Input.held[1] = false;
		Assert.NotEqual(0, rig.rotation.y, 2);
		Click(m, "A");
		Click(m, "B");
		Example.Wait(0.2f);
		// Completing the level puts the rig back to x 0 with no rotation.
		Assert.Equal(0, rig.position.x);
		Assert.Equal(Quaternion.identity, rig.rotation);
	}

	[Fact]
	public void TheCameraZoomsOutAndIn() {
		Play(0);
		CameraZoom zoom = Object.FindObjectOfType<CameraZoom>();
		float z = zoom.transform.localPosition.z;
		// A threshold of 0.1 makes the camera move out (lower z); 0.5 then makes it move back in.
		zoom.minBoundsThreshold = zoom.maxBoundsThreshold = 0.1f;
		Example.Wait(1.5f);
		Assert.True(zoom.transform.localPosition.z < z - 1);
		z = zoom.transform.localPosition.z;
		zoom.minBoundsThreshold = zoom.maxBoundsThreshold = 0.5f;
		Example.Wait(1.5f);
		Assert.True(zoom.transform.localPosition.z > z + 1);
	}

	[Fact]
	public void TheLevelNumberChangesAfterItsDismissAnimation() {
		Play(1, 0.1f);
		UILabel label = GameObject.Find("LevelNumberText").GetComponent<UILabel>();
		// At 0.1 s the label is still empty; by 0.3 s it shows "2" for level index 1.
		Assert.Equal("", label.text);
		Example.Wait(0.3f);
		Assert.Equal("2", label.text);
	}
}
