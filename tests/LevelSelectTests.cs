/*
 * Runs the level-select scene Breakout and the end scene. It checks that level buttons load their
 * level or stay locked, that a win lights the next level, and that the music toggle is kept in
 * PlayerPrefs and across scenes. It also checks what the donate and share buttons send, mostly
 * through clicks or touches on buttons that Play finds by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectTests {
	[Fact]
	public void WhiteButtonsLoadTheirLevelLockedOnesDoNothingAndAWinUnlocksTheNext() {
		Play.Run("Breakout");
		// Level1 is locked at first, so clicking it loads nothing; Level0 loads and stays pressed
		// at scale 0.7.
		Assert.DoesNotContain("Loaded level", Play.Click("Level1"));
		GameObject level0 = GameObject.Find("Level0"), loading = level0.GetComponent<LevelLauncherScript>().loading_object;
		Assert.Contains("Loaded level Breakout_0", Play.Click("Level0"));
		Assert.Equal(new Vector3(0.7f, 0.7f, 0.7f), level0.transform.localScale);
		Assert.True(level0.audio.isPlaying && loading.activeSelf);

		Play.Then("wait 2.1");
		BricksTests.Win();
		// Return on the won level goes to end, whose BackButton comes back here with Level1 now
		// showing its lit sprite.
		Play.Then("wait 0.02", "press Return", "wait 0.04", "release Return");
		Assert.Contains("Loaded level Breakout", Play.Click("BackButton"));
		Assert.Contains("Sprite Level1: Level1\n", Play.Then("show"));
		Assert.Contains("Loaded level Breakout_1", Play.Then("touch " + Play.ScreenOf("Level1"), "wait 0.04"));
	}

	[Fact]
	public void AfterTheLastLevelIsWonEveryLevelIsLit() {
		Play.Run("Breakout_1", "wait 2.1");
		BricksTests.Win();
		Play.Then("wait 0.02", "press Return", "wait 0.04", "release Return");
		string said = Play.Click("BackButton") + Play.Then("show");
		Assert.DoesNotContain("Exception", said);
		Assert.Contains("Sprite Level0: Level0\n", said);
		Assert.Contains("Sprite Level1: Level1\n", said);
	}

	[Fact]
	public void TheMusicToggleStopsAndRestartsTheMusicAndIsRemembered() {
		Play.Run("Breakout");
		Play.Click("AudioButton");
		Assert.Contains("Sprite AudioButton: music off", Play.Then("show"));
		Assert.Contains("Audio at (0.00, 0.00, 0.00) screen 512 384 sound stopped", Play.Then("where Audio"));
		// Turning the music off sets the audio key to 1 and stops the Audio object; turning it on
		// again plays both sources and sets the key to 0.
		Assert.Equal(1, PlayerPrefs.GetInt("audio"));
		Play.Then("wait 0.5");
		Play.Click("AudioButton");
		Assert.True(GameObject.Find("AudioButton").audio.isPlaying && GameObject.Find("Audio").audio.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("audio"));

		Play.Then("wait 0.5");
		Play.Click("AudioButton");
		// Reloading keeps the music off, and in Breakout_0 a new life after a loss does not
		// restart it either.
		Application.LoadLevel("Breakout");
		Assert.Contains("music off", Play.Then("wait 0.02", "show"));
		Assert.False(GameObject.Find("Audio").audio.isPlaying);
		Play.Click("Level0");
		Play.Then("press LeftArrow", "wait 4", "press Return", "wait 0.02", "release Return");
		Assert.Contains("Lives: 2", Play.Then("show"));
		Assert.False(GameObject.Find("Audio").audio.isPlaying);
	}

	[Fact]
	public void TheMusicGoesOnFromItsPlaceInTheNextScene() {
		Play.Run("Breakout", "wait 1");
		Play.Click("Level0");
		// The level's music is about 1 s in, so it has gone on from the second spent in the menu.
		Assert.InRange(GameObject.Find("Audio").audio.time, 1, 1.2f);
	}

	[Fact]
	public void DonateSendsToTheStoreAtMostEachHalfSecondAndNothingIsPaid() {
		Play.Run("Breakout");
		string said = Play.Click("DonateButton", "1");
		// One click gives exactly two store replies saying nothing was paid; another touch half a
		// second later gives one more.
		Assert.Equal(2, said.Split('\n').Count(l => l == "Store: nothing was paid (no store can be reached)"));
		Assert.Equal(new Vector3(0.7f, 0.7f, 0.7f), GameObject.Find("DonateButton").transform.localScale);
		Assert.Contains("nothing was paid", Play.Then("wait 0.5", "touch " + Play.ScreenOf("DonateButton"), "wait 0.02", "untouch"));
	}

	[Fact]
	public void ShareOpensTheSharerWithTheScoreFormEncodedOrTheNextUrl() {
		Play.Run("end");
		string point = Play.ScreenOf("ShareButton");
		Play.Then("mouse 0 0", "wait 0.02");
		// The sharer's u value is the share link form-encoded, with lowercase escapes and the
		// space in "Level complete!" written as +.
		Assert.Contains("OpenURL https://www.facebook.com/sharer/sharer.php?u=http%3a%2f%2fshare.example%2fshare2.php%3fscore%3dLevel+complete!%26nexturl%3d\n", Play.Then("touch " + point, "wait 0.02", "untouch", "mouse 0 0", "wait 0.02"));
		ShareOnFacebook share = GameObject.Find("ShareButton").GetComponent<ShareOnFacebook>();
		share.directly_to_nexturl = true;
		share.nexturl = "http://next.example/";
		Assert.Contains("OpenURL http://next.example/\n", Play.Then("touch " + point, "wait 0.02", "untouch", "mouse 0 0", "wait 0.02"));
		share.overridestring = true;
		Play.Then("touch " + point, "wait 0.02");
		// With overridestring set, a touch replaces the nexturl set above.
		Assert.NotEqual("http://next.example/", share.nexturl);
	}

	static int Opened(params string[] commands) {
		return Play.Then(commands).Split('\n').Count(line => line.StartsWith("OpenURL"));
	}

	[Fact]
	public void ShareOpensTheLinkOnceForAPressHeldOrAHoverWithTouchOff() {
		Play.Run("end");
		string point = Play.ScreenOf("ShareButton");
		// A press held for 0.1 s opens the link once. With touch off, a hover opens it once and a
		// later press once more.
		Assert.Equal(1, Opened("mouse " + point, "press Mouse0", "wait 0.1", "release Mouse0", "mouse 0 0", "wait 0.02"));
		GameObject.Find("ShareButton").GetComponent<ShareOnFacebook>().touch = false;
		Assert.Equal(1, Opened("mouse " + point, "wait 0.1"));
		Assert.Equal(1, Opened("press Mouse0", "wait 0.1", "release Mouse0", "wait 0.02"));
	}

	[Fact]
	public void ASquareScreenZoomsTheCameraAndMovesTheButtons() {
		string shown = Play.Run(null, "screen 768 768", "wait 0.02", "show");
		Play.Then("mouse " + Play.PointOf(shown, "Bricks"), "press Mouse0", "wait 0.04");
		// After Bricks is clicked on a 768 by 768 screen, the camera's size is 6 and Level0 is
		// moved and squashed to (1, 0.7, 1).
		Assert.Equal(6, Camera.main.orthographicSize);
		Assert.Equal(new Vector3(-1.5f, 1.5f, 0), GameObject.Find("Level0").transform.position);
		Assert.Equal(new Vector3(1, 0.7f, 1), GameObject.Find("Level0").transform.localScale);
	}
}
