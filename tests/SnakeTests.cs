/*
 * Plays the 2D snake scene through Play. Begin boots it with seed 3 and presses Return to leave
 * the title; Step, GoTo and Patrol then steer the head with arrow keys held for 0.16 s. The last
 * field keeps the head's previous position, so Step can derive the heading and refuse reversals;
 * tests that patrol first seed it with (0,-1,0), which marks upward travel. Some tests call Move's
 * ApplyPowerUp, increaseScore and usingPower directly to reach states quickly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SnakeTests {
	static Vector3 Head { get { return GameObject.Find("Head").transform.position; } }
	Vector3 last;

	static string Begin() {
		return Play.Run("Snake", "seed 3", "press Return", "wait 0.02", "release Return");
	}

	// One cell toward the target, first along x; a move back onto the body turns aside instead.
	void Step(Vector3 target) {
		// Heading is the head's last displacement; want is a unit step along x while x differs,
		// else along y. Abs(d)/d gives the sign of d, e.g. a difference of -3 gives -1.
		Vector3 h = Head, heading = h - last, want = h.x != target.x ? new Vector3(Mathf.Abs(target.x - h.x) / (target.x - h.x), 0, 0) : new Vector3(0, target.y > h.y ? 1 : -1, 0);
		// A reversal becomes a side turn by exchanging x and y: heading (0,1,0) gives (1,0,0).
		if (want == -heading) want = new Vector3(heading.y, heading.x, 0);
		string key = want.x > 0 ? "RightArrow" : want.x < 0 ? "LeftArrow" : want.y > 0 ? "UpArrow" : "DownArrow";
		// If the head has not moved by the next call, heading is zero and no turn is blocked.
		last = h;
		Play.Then("press " + key, "wait 0.16", "release " + key);
	}

	// Steers onto the object until it is taken or moves.
	void GoTo(string name) {
		Vector3 p = GameObject.Find(name).transform.position;
		// The object is re-found on each pass, so the loop ends after 40 steps, once the object is
		// gone, or once it has moved. The target is p rounded to the nearest cell, e.g. 2.6 gives
		// 3.
		for (int i = 0; i < 40 && GameObject.Find(name) && GameObject.Find(name).transform.position == p; i++)
			Step(new Vector3(Mathf.Floor(p.x + 0.5f), Mathf.Floor(p.y + 0.5f), 0));
	}

	[Fact]
	public void TitleShowsUntilReturnThenTheHeadStepsUpEverySpeedTicks() {
		Assert.Contains("GUITexture Title", Play.Run("Snake", "wait 1", "show"));
		Assert.Equal(Vector3.zero, Head);
		// 0.12 s after release the head has not stepped yet; 0.02 s more brings its first step up
		// to (0,1,0).
		Play.Then("press Return", "wait 0.02", "release Return", "wait 0.12");
		Assert.Equal(Vector3.zero, Head);
		Assert.DoesNotContain("Title", Play.Then("wait 0.02", "show"));
		Assert.Equal(new Vector3(0, 1, 0), Head);
	}

	[Fact]
	public void ArrowsTurnTheHeadButNeverBackOntoItself() {
		Begin();
		// Down would reverse the upward travel, so the head keeps climbing to (0,2,0).
		Play.Then("wait 0.14", "press DownArrow", "wait 0.16", "release DownArrow");
		Assert.Equal(new Vector3(0, 2, 0), Head);
		// Right is a side turn, so two steps along +x reach (2,2,0).
		Play.Then("press RightArrow", "wait 0.16", "release RightArrow", "wait 0.16");
		Assert.Equal(new Vector3(2, 2, 0), Head);
	}

	[Fact]
	public void EatingScoresGrowsTheSnakeMovesTheFoodAndPlaysTheEatSound() {
		Begin();
		// With seed 3 the food is expected in the head's upward path, scoring 100 within 0.6 s.
		string shown = Play.Then("wait 0.6", "show");
		Assert.Contains("GUIText Score: Score: 100", shown);
		Assert.Contains("Body1 at (0.00, 3.00, 0.00)", Play.Then("wait 0.04", "where Body1"));
		Vector3 food = GameObject.Find("Food").transform.position;
		Assert.NotEqual(new Vector3(0, 3, 0), food);
		Assert.NotEqual(Head, food);
		// Some object with an audio source must be playing the eat clip loaded from Resources.
		Assert.Contains(Engine.objects.Where(g => g.audio), g => g.audio.isPlaying && g.audio.clip == Resources.Load("eat"));
	}

	// Rounds a square of cells until the condition holds.
	void Patrol(System.Func<bool> until, int size = 3) {
		// Corners trace the square clockwise from the top middle, e.g. size 3 gives (0,3), (3,3),
		// (3,-3), (-3,-3), (-3,3); i % 5 cycles them, and the inner check stops the patrol partway
		// along a side.
		Vector3[] corners = { new Vector3(0, size, 0), new Vector3(size, size, 0), new Vector3(size, -size, 0), new Vector3(-size, -size, 0), new Vector3(-size, size, 0) };
		for (int i = 0; !until(); i++)
			while (Head != corners[i % 5] && !until()) Step(corners[i % 5]);
	}

	[Fact]
	public void APowerUpAppearsAfterItsTicksAndTakingItShowsItsEffectFlashing() {
		Begin();
		last = new Vector3(0, -1, 0);
		Patrol(() => GameObject.Find("PowerUp"));
		// The first power-up is expected between 10 and 10.2 s of game time.
		Assert.InRange(Time.time, 10, 10.2f);
		GoTo("PowerUp");
		string shown = Play.Then("wait 0.02", "show");
		// Whichever of the four effects was drawn, its label must show.
		Assert.Contains(new[] { "SCOREx2.5", "FREE FOOD", "SLOW", "SCORE +200" }, power => shown.Contains("PowerUpTxt: " + power));
		// Sampling 17 frames 0.02 s apart must catch the text both shown and hidden, so it
		// flashes.
		bool[] visible = Enumerable.Range(0, 17).Select(i => Play.Then("wait 0.02", "show").Contains("PowerUpTxt")).ToArray();
		Assert.Contains(true, visible);
		Assert.Contains(false, visible);
	}

	[Fact]
	public void AnUntakenPowerUpExpiresAndTheNextIsScheduled() {
		Begin();
		last = new Vector3(0, -1, 0);
		Patrol(() => GameObject.Find("PowerUp"));
		float shown = Time.time;
		Patrol(() => !GameObject.Find("PowerUp"));
		// The untaken power-up must vanish 4 to 8 s after it appeared, and a later patrol must
		// meet the next one.
		Assert.InRange(Time.time - shown, 4, 8);
		Patrol(() => GameObject.Find("PowerUp"));
	}

	[Fact]
	public void EachPowerUpCodeHasItsEffect() {
		Begin();
		Move move = GameObject.Find("Head").GetComponent<Move>();
		string[] labels = { "SCOREx2.5", "FREE FOOD", "SLOW", "SCORE +200" };
		for (int code = 0; code < 4; code++) {
			// Codes 0 to 3 must set these labels in order.
			move.ApplyPowerUp(code);
			Assert.Equal(labels[code], GameObject.Find("PowerUpTxt").guiText.text);
		}
		Assert.True(GameObject.Find("Body1"));
	}

	[Fact]
	public void APowerUpTakenLateInAnEarlierEffectEndsAfterItsOwnTicks() {
		Begin();
		last = new Vector3(0, -1, 0);
		Move move = GameObject.Find("Head").GetComponent<Move>();
		move.ApplyPowerUp(0);
		float taken = Time.time;
		// Size 1 keeps the head near the origin. Code 3 is taken more than 4 s after code 0, and
		// 3.1 s later usingPower must be empty, so the later effect's own duration decides when it
		// ends.
		Patrol(() => Time.time > taken + 4, 1);
		move.ApplyPowerUp(3);
		taken = Time.time;
		Patrol(() => Time.time > taken + 3.1f, 1);
		Assert.Equal("", move.usingPower());
	}

	[Fact]
	public void WhenAnEffectEndsTheHeadKeepsTheLevelsSpeed() {
		Begin();
		last = new Vector3(0, -1, 0);
		Move move = GameObject.Find("Head").GetComponent<Move>();
		// One obstacle round a tick, so the level-up clears them all.
		for (int i = 0; i < 4; i++) {
			move.increaseScore(300);
			Play.Then("wait 0.02");
		}
		move.ApplyPowerUp(3);
		// The 12 s cap stops the patrol even if the effect never ends.
		Patrol(() => move.usingPower() == "" || Time.time > 12, 1);
		Vector3 h = Head;
		// Waits for one step to line up with the head's timing, then counts 0.02 s frames to the
		// next step; 6 frames is the level's interval.
		for (int i = 0; i < 20 && Head == h; i++) Play.Then("wait 0.02");
		h = Head;
		int ticks = 0;
		for (; ticks < 20 && Head == h; ticks++) Play.Then("wait 0.02");
		Assert.Equal(6, ticks);
	}

	[Fact]
	public void ThreeObstaclesAppearPast300AndANewLevelClearsThemPast1200() {
		Begin();
		// Three meals at 100 each take the score to 300, the obstacle threshold.
		for (int i = 0; i < 3; i++) GoTo("Food");
		Play.Then("wait 0.02");
		Assert.Equal(3, Enumerable.Range(1, 3).Count(i => GameObject.Find("Wall_O" + i)));
		Vector3 h = Head;
		// No obstacle may be placed within one unit of the head.
		for (int i = 1; i <= 3; i++) Assert.True(Vector3.Distance(GameObject.Find("Wall_O" + i).transform.position, h) > 1);
		// Four meals under the score power-up, one a tick, before the head steps again.
		for (int i = 0; i < 4; i++) {
			GameObject.Find("Head").GetComponent<Move>().increaseScore(250);
			Play.Then("wait 0.02");
		}
		// 300 from the meals plus four 250s gives 1300, past 1200, so the new level must have
		// removed the obstacles.
		Assert.Contains("Score: 1300", Play.Then("show"));
		Assert.False(GameObject.Find("Wall_O1"));
	}

	[Fact]
	public void RunningIntoTheWallEndsTheGameAndReturnLoadsTheMenu() {
		Begin();
		// With no steering the head reaches the wall within 2 s; the game-over text must show and
		// the music must stop.
		string shown = Play.Then("wait 2", "show");
		Assert.Contains("PowerUpTxt: GAMEOVER / press enter", shown);
		Assert.False(GameObject.Find("Music").audio.isPlaying);
		Assert.Contains("Loaded level Menu", Play.Then("press Return", "wait 0.04"));
	}

	[Fact]
	public void TheGameOverTextShowsThoughThePowerUpFlashingHadHiddenIt() {
		Begin();
		Play.Then("wait 0.1");
		GameObject.Find("Head").GetComponent<Move>().ApplyPowerUp(3);
		// Code 3 starts the flashing just before the crash, yet the game-over text must still be
		// visible.
		Assert.Contains("PowerUpTxt: GAMEOVER / press enter", Play.Then("wait 2", "show"));
	}
}
