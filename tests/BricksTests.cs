/*
 * Plays Breakout scenes through Play, whose Run starts a scene with commands and whose Then goes
 * on with more, and checks the results by finding objects by name or tag in the one live scene.
 * Both calls return the text they produce. Hit and BounceOffPaddleAt move the ball between 0.02 s
 * frames. Begin fixes the seed and waits until the ball is in play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BricksTests {
	static GameObject Ball { get { return GameObject.Find("Ball"); } }
	static float Paddle { get { return GameObject.Find("Player").transform.position.x; } }

	/// <summary>
	/// Reads the number after the seven characters of "Score: ", so "Score: 25" gives 25.
	/// </summary>
	static int Score { get { return int.Parse(GameObject.Find("Score").GetComponent<TextMesh>().text.Substring(7)); } }

	// Parks the ball for a frame, then puts it where its next step ends on the centre of the bricks.
	static string Hit(params string[] bricks) {
		Vector3 park = new Vector3(0, 0, 3.96f);
		Ball.transform.position = park;
		Play.Then("wait 0.02");
		Vector3 centre = bricks.Aggregate(Vector3.zero, (sum, brick) => sum + GameObject.Find(brick).transform.position) / bricks.Length;
		// The step taken during the parked frame is subtracted: if the ball moved (0.1, 0.3, 0)
		// and the brick is at (2, 3, 4), it is put at (1.9, 2.7, 3.96), and at the same velocity
		// the next frame ends at (2, 3, 3.96).
		Ball.transform.position = centre - new Vector3(0, 0, 0.04f) - (Ball.transform.position - park);
		return Play.Then("wait 0.02");
	}

	static string Begin(string scene = "Breakout_0") {
		return Play.Run(scene, "seed 2", "wait 2.1");
	}

	// The ball's step along x after it meets the paddle there.
	static float BounceOffPaddleAt(float x) {
		Ball.transform.position = new Vector3(x, 0, 3.96f);
		Play.Then("wait 0.02");
		Ball.transform.position = new Vector3(x, -4.9f, 3.96f);
		Play.Then("wait 0.02");
		float from = Ball.transform.position.x;
		Play.Then("wait 0.02");
		return Ball.transform.position.x - from;
	}

	[Fact]
	public void TheLevelHasFiveRowsOfTenBricksWallsAndThreeLives() {
		string shown = Play.Run("Breakout_0", "show");
		Assert.Equal(50, GameObject.FindGameObjectsWithTag("Blocks").Length);
		foreach (string row in new[] { "Red", "Yellow", "Green", "Blue" }) Assert.True(GameObject.Find(row + "Block9"));
		Assert.True(GameObject.Find("Top14") && GameObject.Find("Wall28"));
		Assert.Contains("TextMesh Lives: Lives: 3", shown);
		Assert.Contains("TextMesh Score: Score: 0", shown);
	}

	[Fact]
	public void ArrowsOrALowTouchMoveThePaddleUpToTheWalls() {
		Play.Run("Breakout_0", "press RightArrow", "wait 1", "release RightArrow");
		// One second of RightArrow takes the paddle to about 4.5. A two-second touch at x 100
		// stops it near -5.5. A 0.1 s touch at x 1000 then takes it back by about 1.
		Assert.InRange(Paddle, 4.4f, 4.6f);
		Play.Then("touch 100 100", "wait 2", "untouch");
		Assert.InRange(Paddle, -5.6f, -5.4f);
		Play.Then("touch 1000 100", "wait 0.1", "untouch");
		Assert.InRange(Paddle, -4.6f, -4.4f);
	}

	[Fact]
	public void TheBallWaitsThenBouncesOffThePaddleAtAnAngleOffBricksAndWalls() {
		Play.Run("Breakout_0", "wait 1.9");
		Assert.False(Ball);
		Play.Then("wait 0.2");
		Assert.True(Ball);
		// Landing at -0.35 sends the ball left by about 0.14 per frame, and landing at 1.2 sends
		// it right by about 0.15.
		Assert.InRange(BounceOffPaddleAt(-0.35f), -0.15f, -0.13f);
		Assert.InRange(BounceOffPaddleAt(1.2f), 0.14f, 0.16f);
		BounceOffPaddleAt(-0.35f);
		// The test waits up to 150 frames, 3 s, for the first brick to score; then the ball must
		// be below y 4, so it has turned back down.
		for (int i = 0; i < 150 && Score == 0; i++) Play.Then("wait 0.02");
		Assert.True(Ball.transform.position.y < 4);
		float[] xs = Enumerable.Range(0, 40).Select(i => { Play.Then("wait 0.02"); return Ball.transform.position.x; }).ToArray();
		Assert.InRange(xs.Min(), -6.6f, 0);
		Assert.Contains(Engine.objects.Where(g => g.audio), g => g.audio.isPlaying && g.audio.clip == Resources.Load("hit"));
	}

	[Fact]
	public void ABallMeetingABrickFromBelowTurnsDownAndKeepsOnSideways() {
		Begin();
		Vector3 brick = GameObject.Find("BlueBlock4").transform.position;
		Ball.transform.position = brick + new Vector3(0.2f, -0.6f, -0.04f);
		Ball.GetComponent<Ball>().setVelocity(new Vector3(0.05f, 0.15f, 0));
		for (int i = 0; i < 10 && Ball.GetComponent<Ball>().getVelocity().y > 0; i++) Play.Then("wait 0.02");
		Assert.Equal(new Vector3(0.05f, -0.15f, 0), Ball.GetComponent<Ball>().getVelocity());
		Assert.False(GameObject.Find("BlueBlock4"));
	}

	[Fact]
	public void BricksTakeHitsByColourScoreAndShakeTheCamera() {
		Begin();
		Hit("RedBlock0");
		// The first hit moves the camera off (0, 0, -10) and gives the red brick the yellow
		// texture; after the later 0.3 s wait the camera is back.
		Assert.NotEqual(new Vector3(0, 0, -10), GameObject.Find("Main Camera").transform.position);
		Assert.Equal(Resources.Load("TextureYellow"), GameObject.Find("RedBlock0").renderer.material.mainTexture);
		Hit("RedBlock0");
		Assert.Contains("Score: 25", Play.Then("show"));
		Hit("RedBlock0");
		Hit("YellowBlock0");
		Hit("YellowBlock0");
		Hit("BlueBlock0");
		// Three red hits, two yellow hits and one blue hit bring the score to 115, with 25 after
		// the first two red hits.
		Assert.Contains("Score: 115", Play.Then("wait 0.3", "show"));
		Assert.False(GameObject.Find("RedBlock0") || GameObject.Find("YellowBlock0") || GameObject.Find("BlueBlock0"));
		Assert.Equal(new Vector3(0, 0, -10), GameObject.Find("Main Camera").transform.position);
	}

	[Fact]
	public void AboutOneBrickInFiveDropsAPowerUpThatThePaddleCatches() {
		Begin();
		for (int i = 0; i < 10; i++) Hit("BlueBlock" + i);
		GameObject[] drops = GameObject.FindGameObjectsWithTag("powerup");
		Assert.InRange(drops.Length, 1, 4);
		GameObject drop = drops[0];
		string key = drop.transform.position.x > Paddle ? "RightArrow" : "LeftArrow";
		// With the arrow held toward the drop, frames pass with no limit until the paddle is
		// within 0.3 of it in x, and then up to 100 more for the drop to be gone.
		Play.Then("press " + key);
		while (Mathf.Abs(drop.transform.position.x - Paddle) > 0.3f) Play.Then("wait 0.02");
		Play.Then("release " + key);
		for (int i = 0; i < 100 && drop; i++) Play.Then("wait 0.02");
		PlayerBlock player = GameObject.Find("Player").GetComponent<PlayerBlock>();
		// Any one of three effects counts as caught: paddle width 3.5, increment_speed 0.3 or a
		// second ball. After 10 s all of them are undone.
		Assert.True(GameObject.Find("Player").transform.localScale.x == 3.5f || player.increment_speed == 0.3f || GameObject.Find("Ball(Clone)"));
		Play.Then("wait 10");
		Assert.Equal(2, GameObject.Find("Player").transform.localScale.x);
		Assert.Equal(0, player.increment_speed);
		Assert.False(GameObject.Find("Ball(Clone)"));
	}

	[Fact]
	public void LosingTheBallCostsALifeUntilGameOverThenReloads() {
		Begin();
		// Holding LeftArrow for 2 s loses the ball and stops the music; Return then starts the
		// next life with the music back on.
		Play.Then("press LeftArrow", "wait 2");
		string shown = Play.Then("show");
		Assert.Contains("You Lose", shown);
		Assert.False(GameObject.Find("Audio").audio.isPlaying);
		Assert.Contains("Lives: 2", Play.Then("press Return", "wait 0.02", "release Return", "show"));
		Assert.True(GameObject.Find("Audio").audio.isPlaying);
		for (int i = 0; i < 2; i++) Play.Then("wait 2", "press Return", "wait 0.02", "release Return");
		Assert.Contains("Game Over", Play.Then("wait 2", "show"));
		Assert.Contains("Loaded level Breakout_0", Play.Then("press Return", "wait 0.02"));
		Assert.Contains("Quit", Play.Run("Breakout_0", "press LeftArrow", "wait 4", "press Backspace", "wait 0.02"));
	}

	/// <summary>
	/// Hits every brick until it counts as destroyed. The tagged list is read only once. A hidden
	/// blinking brick only costs more loops, since each Hit moves two frames on.
	/// </summary>
	internal static void Win() {
		foreach (GameObject brick in GameObject.FindGameObjectsWithTag("Blocks"))
			while (brick) Hit(brick.name);
	}

	[Fact]
	public void TheLastBrickWinsSavesTheLevelAndReturnGoesToTheEnd() {
		Begin();
		Win();
		Assert.Contains("Won Level!", Play.Then("wait 0.02", "show"));
		Assert.False(GameObject.Find("Audio").audio.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("leveldone"));
		Assert.Contains("Loaded level end", Play.Then("press Return", "wait 0.04"));
	}

	[Fact]
	public void TheLastTwoBricksBrokenInOneFrameWinTheLevel() {
		Begin();
		// Leaves only BlueBlock0 and BlueBlock1, so one Hit at their midpoint breaks both in the
		// same frame.
		foreach (GameObject brick in GameObject.FindGameObjectsWithTag("Blocks"))
			while (brick && brick.name != "BlueBlock0" && brick.name != "BlueBlock1") Hit(brick.name);
		Assert.Contains("WIN", Hit("BlueBlock0", "BlueBlock1"));
		Assert.Contains("Won Level!", Play.Then("wait 0.02", "show"));
	}

	[Fact]
	public void TheBlinkingBrickCanOnlyBeHitWhileShown() {
		Begin("Breakout_1");
		Play.Then("wait 3");
		GameObject brick = GameObject.Find("BlinkingBlock");
		// After 3 s more the blinking brick is hidden, with its renderer and collider off, and a
		// hit leaves the score unchanged. Once shown, it goes in one hit.
		Assert.False(brick.renderer.enabled || brick.collider.enabled);
		int score = Score;
		Hit("BlinkingBlock");
		Assert.Equal(score, Score);
		Play.Then("wait 5");
		Assert.True(brick.renderer.enabled && brick.collider.enabled);
		Hit("BlinkingBlock");
		Assert.False(brick);
	}
}
