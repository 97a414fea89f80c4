/*
 * Drives the 3D snake scene through Play with key presses and waits, reading positions, tags and
 * GUI text back from the scene to check movement, food, scoring and game over. Move holds a key
 * until the head steps and records that step in heading. Step reads heading so that it never asks
 * for a reversal, and Eat chains Steps toward the current food until it is gone. Every test begins
 * with Play.Run, which boots a fresh scene.
 */
using UnityEngine;
using Xunit;

public class Snake3DTests {
	static Vector3 Head { get { return GameObject.Find("Head").transform.position; } }
	/// <summary>
	/// Plain food is preferred; special food is the fallback when no plain food is tagged.
	/// </summary>
	static GameObject Food { get { return GameObject.FindWithTag("Food") ?? GameObject.FindWithTag("Special Food"); } }
	Vector3 heading = Vector3.forward;

	// Holds the key until the head steps.
	void Move(string key) {
		Vector3 h = Head;
		Play.Then("press " + key);
		// Polls in 0.02 s waits, up to 100 times, until the head moves; if it never does, heading
		// becomes the zero vector.
		for (int i = 0; i < 100 && Head == h; i++) Play.Then("wait 0.02");
		Play.Then("release " + key);
		heading = Head - h;
	}

	// One step toward the target, first along x; a move back turns aside instead.
	void Step(Vector3 target) {
		// Moves along x while x differs, else along z; e.g. head (0,2,1) and target (3,2,-2) give
		// (1,0,0), and once x is 3 they give (0,0,-1).
		Vector3 h = Head, want = h.x != target.x ? new Vector3(target.x > h.x ? 1 : -1, 0, 0) : new Vector3(0, 0, target.z > h.z ? 1 : -1);
		// A reversal is swapped for a side turn by exchanging the heading's x and z: heading
		// (0,0,1) with want (0,0,-1) becomes (1,0,0).
		if (want == -heading) want = new Vector3(heading.z, 0, heading.x);
		Move(want.x > 0 ? "D" : want.x < 0 ? "A" : want.z > 0 ? "W" : "S");
	}

	void Eat() {
		GameObject food = Food;
		Vector3 p = food.transform.position;
		// Aims at the food's first position; the loop ends after 40 steps or once that food object
		// is destroyed, since a destroyed Unity object tests false.
		for (int i = 0; i < 40 && food; i++) Step(p);
		Play.Then("wait 0.04");
	}

	[Fact]
	public void WasdTurnsOntoTheOtherAxisOnlyAndTheHeadStepsEachInterval() {
		Play.Run("Snake3D", "wait 0.98");
		Assert.Equal(new Vector3(0, 2, 0), Head);
		// The expected (0,2,1) means S, a reverse of the +z travel, is ignored and the head just
		// takes its timed step.
		Play.Then("press S", "wait 0.04", "release S");
		Assert.Equal(new Vector3(0, 2, 1), Head);
		Play.Then("press D", "wait 1", "release D");
		Assert.Equal(new Vector3(1, 2, 1), Head);
		// The light named Directional is expected to face +x after the D turn.
		Assert.Equal(Vector3.right, GameObject.Find("Directional").transform.rotation * Vector3.forward);
	}

	[Fact]
	public void GameKeepsOneFoodAtATimeAndAboutOneInTenIsSpecial() {
		Play.Run("Snake3D", "seed 5");
		int special = 0;
		for (int i = 0; i < 200; i++) {
			// Exactly one food of either tag must exist before each removal; the wait lets the
			// game spawn the next one.
			Assert.Equal(1, GameObject.FindGameObjectsWithTag("Food").Length + GameObject.FindGameObjectsWithTag("Special Food").Length);
			if (Food.tag == "Special Food") special++;
			Object.Destroy(Food);
			Play.Then("wait 0.04");
		}
		// With seed 5, 200 spawns must give 10 to 35 specials, a loose band around one in ten.
		Assert.InRange(special, 10, 35);
	}

	[Fact]
	public void EatingScoresGrowsATailAndSpecialFoodRaisesTheMultiplierAndSpeed() {
		Play.Run("Snake3D", "seed 34");
		Eat();
		Assert.Contains("GUIText Score: Score: 1", Play.Then("show"));
		Assert.True(GameObject.Find("Explosion(Clone)"));
		Assert.True(GameObject.Find("One shot audio").audio.isPlaying);
		Vector3 left = Head;
		// Turns with W when heading +x, else D; after that step the single tail segment must sit
		// where the head was.
		Move(heading.x > 0 ? "W" : "D");
		Assert.Equal(left, GameObject.Find("Tail").transform.position);

		// With seed 34 the food after the first meal is expected to be special.
		Assert.Equal("Special Food", Food.tag);
		Eat();
		Assert.Contains("GUIText Score: Score: 3 / Multiplier(2)", Play.Then("show"));
		Assert.Equal(0.75f, GameObject.Find("Head").GetComponent<Player>().nextInterval);
	}

	[Fact]
	public void RunningOutOfBoundsEndsTheGameThenRReloadsAndQGoesToTheMenu() {
		string shown = Play.Run("Snake3D", "wait 10.5", "show");
		Assert.Contains("GAME OVER / Score: 0 / You ran out of bounds!", shown);
		Assert.Contains("Loaded level Snake3D", Play.Then("press R", "wait 0.04", "release R"));
		// Q is checked from a fresh boot, since R has already reloaded the scene.
		Assert.Contains("Loaded level Menu", Play.Run("Snake3D", "wait 10.5", "press Q", "wait 0.04"));
	}

	[Fact]
	public void RunningOutOfBoundsWithATailKeepsItsMessage() {
		Play.Run("Snake3D", "seed 34");
		Eat();
		// The tail must not replace the out-of-bounds message with the tail one.
		Assert.Contains("You ran out of bounds!", Play.Then("wait 20", "show"));
	}

	[Fact]
	public void RunningIntoTheTailEndsTheGame() {
		Play.Run("Snake3D", "seed 34");
		for (int i = 0; i < 4; i++) Eat();
		// r swaps the heading's x and z, so for f (0,0,1) the turns are +x, -z, -x, bending the
		// head back into the tail grown by four meals.
		Vector3 f = heading, r = new Vector3(f.z, 0, f.x);
		foreach (Vector3 turn in new[] { r, -f, -r }) Move(turn.x > 0 ? "D" : turn.x < 0 ? "A" : turn.z > 0 ? "W" : "S");
		Assert.Contains("You ate your own tail!", Play.Then("wait 0.04", "show"));
	}
}
