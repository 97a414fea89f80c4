/*
 * Plays the space combat scene through Play, mostly booted by Begin with seed 1 and a short wait.
 * Spawn instantiates a prefab from Resources, lets one frame pass, then places it and zeroes its
 * velocity, so tests can stage fights at chosen points. Shoot uses Spawn to put a shot half a unit
 * beyond a target along z. Score parses the Score GUI text as an integer, so it throws if that
 * text is anything else.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpaceTests {
	static GameObject Ship { get { return GameObject.Find("Player"); } }
	static int Score { get { return int.Parse(GameObject.Find("Score").guiText.text); } }
	static string Text(string label) { return GameObject.Find(label).guiText.text; }

	static void Begin() {
		Play.Run("SpaceCombat", "seed 1", "wait 0.04");
	}

	// A copy of a prefab, as the game makes them, put in place once its script has started.
	static GameObject Spawn(string prefab, Vector3 at) {
		GameObject g = (GameObject)Object.Instantiate(Resources.Load(prefab));
		Play.Then("wait 0.02");
		g.transform.position = at;
		// Clearing velocity keeps the object where it was placed; each prefab used must carry a
		// rigidbody.
		g.rigidbody.velocity = Vector3.zero;
		return g;
	}

	static void Shoot(GameObject target) {
		Spawn("Shot", target.transform.position + new Vector3(0, 0, 0.5f));
		Play.Then("wait 0.02");
	}

	[Fact]
	public void TheHudShowsLivesBombsTimeHighScoreAndMessagesAndTheSplashesGo() {
		string shown = Play.Run("SpaceCombat", "wait 1", "show");
		foreach (string text in new[] { "Lives : 3", "Bombs : 3", "Time Survived : 0.9", "High Score: 0", "MessageDisplayGUI: New Game Started", "GUITexture FireSplashTexture" })
			Assert.Contains(text, shown);
		// By about 5.1 s the message must have cleared to a newline and the splash textures must
		// be gone, while the background remains.
		shown = Play.Then("wait 4.1", "show");
		Assert.Contains("MessageDisplayGUI: \n", shown);
		Assert.DoesNotContain("Splash", shown);
		Assert.Contains("CoyoteWarsBG", shown);
	}

	[Fact]
	public void ArrowsFlyTheShipUpToTheEdgeItFacesTheMouseAndTheCameraFollows() {
		Play.Run("SpaceCombat", "seed 2", "wait 0.04");
		// With the mouse to the ship's right it must face +x, and holding D for 1 s must leave it
		// near x 20.
		Play.Then("mouse 1024 384", "press D", "wait 1", "release D");
		Assert.InRange(Ship.transform.position.x, 19, 21);
		Assert.True(Vector3.Distance(Ship.transform.rotation * Vector3.forward, Vector3.right) < 0.01f);
		// The camera must trail the ship at 0.7 to 0.76 of its x.
		Assert.InRange(GameObject.Find("Main Camera").transform.position.x / Ship.transform.position.x, 0.7f, 0.76f);
		Play.Then("press UpArrow", "wait 3");
		// UpArrow held for 3 s must stop the ship at the z edge near 50.
		Assert.InRange(Ship.transform.position.z, 49, 50);
	}

	[Fact]
	public void Fire1ShootsAtTheFireRateShotsDieAfterTheirLifeAndHitsScore() {
		Begin();
		// Holding LeftControl for about 1 s must leave 4 or 5 shots alive; 1.1 s after release
		// they have all expired.
		Play.Then("mouse 1000 384", "press LeftControl", "wait 1.02");
		Assert.InRange(GameObject.FindGameObjectsWithTag("Shot").Length, 4, 5);
		Play.Then("release LeftControl", "wait 1.1");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Shot"));
		Play.Then("press Mouse0");
		// Re-aims at the EnemyParent0 clone every 0.2 s, up to 100 times, until a hit raises the
		// score.
		for (int i = 0; i < 100 && Score == 0; i++) Play.Then("mouse " + Play.ScreenOf("EnemyParent0(Clone)").Split('\n')[0], "wait 0.2");
		Assert.True(Score > 0);
	}

	[Fact]
	public void EscapePausesAndResumesGameTime() {
		Begin();
		Play.Then("press Escape", "wait 0.02", "release Escape");
		float paused = Time.time;
		Play.Then("wait 1");
		// Paused game time must not advance during 1 s of waiting; after the second Escape, 1 s
		// must add more than 0.9 s.
		Assert.Equal(paused, Time.time);
		Play.Then("press Escape", "wait 0.02", "release Escape", "wait 1");
		Assert.True(Time.time > paused + 0.9f);
	}

	[Fact]
	public void WavesBringEachEnemyTypeInTurnWithinTheirCapsAndPowerUpsDrop() {
		Begin();
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("Enemy0").Length);
		SpaceCombatGame game = GameObject.Find("Game").GetComponent<SpaceCombatGame>();
		// No type 1 enemy may appear before 29.9 s; by 35.9 s there must be type 1 enemies, two
		// power-ups and a wave interval of 5.
		Play.Then("wait 29.9");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy1"));
		Play.Then("wait 6");
		Assert.Equal(2, Enumerable.Range(0, 4).Sum(i => GameObject.FindGameObjectsWithTag("Powerup" + i).Length));
		Assert.Equal(5, game.waveInterval);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Enemy1"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy2"));
		Play.Then("wait 60");
		Assert.InRange(GameObject.FindGameObjectsWithTag("Enemy2").Length, 1, 2);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Enemy3"));
		Assert.InRange(GameObject.FindGameObjectsWithTag("Enemy0").Length, 1, 24);
		Assert.InRange(GameObject.FindGameObjectsWithTag("Enemy1").Length, 1, 24);
	}

	[Fact]
	public void ShotAsteroidsSplitByTheirSizeForTheirPoints() {
		Begin();
		GameObject large = Spawn("EnemyParent0", new Vector3(40, 0.5f, -40));
		Shoot(large);
		// The large asteroid is worth 3. One piece is worth 2 (3 to 5), and the other, rescaled to
		// 1, is worth 1 (5 to 6), so points follow scale.
		Assert.Equal(3, Score);
		// Only pieces below scale 3 are kept, so the asteroids already on the field must be
		// larger.
		GameObject[] pieces = GameObject.FindGameObjectsWithTag("Enemy0").Where(g => g.transform.localScale.x < 3).ToArray();
		Assert.Equal(2, pieces.Length);
		Assert.All(pieces, p => Assert.Equal(1.5f, p.transform.localScale.x));
		Assert.All(pieces, p => Assert.True(Vector3.Distance(p.transform.position, large.transform.position) < 4));
		Shoot(pieces[0]);
		Assert.Equal(5, Score);
		pieces[1].transform.localScale = Vector3.one;
		Shoot(pieces[1]);
		Assert.Equal(6, Score);
	}

	[Fact]
	public void ChasersDieToOneShotAndBlackHolesToTheirHpAndPullShotsAndAsteroids() {
		Begin();
		GameObject chaser = Spawn("EnemyParent1", new Vector3(40, 0.5f, -40));
		Vector3 from = chaser.transform.position;
		Play.Then("wait 0.1");
		// The chaser must close on the origin within 0.1 s and is worth 3.
		Assert.True(Vector3.Distance(chaser.transform.position, Vector3.zero) < Vector3.Distance(from, Vector3.zero));
		Shoot(chaser);
		Assert.Equal(3, Score);
		GameObject hole = Spawn("EnemyParent2", new Vector3(-40, 0.5f, 40));
		GameObject shot = Spawn("Shot", new Vector3(-40, 0.5f, 45));
		Play.Then("wait 0.02");
		// The hole must pull a shot 5 units above it back along -z; ten shots then kill it for 10
		// points, 3 to 13.
		Assert.True(shot.rigidbody.velocity.z < 0);
		for (int i = 0; i < 10; i++) Shoot(hole);
		Assert.Equal(13, Score);
		hole = Spawn("EnemyParent2", new Vector3(40, 0.5f, 40));
		GameObject rock = Spawn("EnemyParent0", new Vector3(40, 0.5f, 34));
		rock.rigidbody.velocity = new Vector3(3, 0, 0);
		Play.Then("wait 2");
		// A passing asteroid must survive and end within 5 units of the second hole.
		Assert.True(rock && Vector3.Distance(rock.transform.position, hole.transform.position) < 5);
	}

	[Fact]
	public void BlobsMergeIntoTheSumOfTheirPointsTurnMadAndBombsHalveThem() {
		Begin();
		GameObject a = Spawn("EnemyParent3", new Vector3(30, 0.5f, 30)), b = Spawn("EnemyParent3", new Vector3(31, 0.5f, 30));
		// Two blobs worth 2 each merge into one worth 4, and the frame's output must mention 4.
		Assert.Contains("4", Play.Then("wait 0.02"));
		Assert.False(a || b);
		SpaceEnemy3 merged = Assert.Single(GameObject.FindGameObjectsWithTag("Enemy3")).GetComponent<SpaceEnemy3>();
		Assert.Equal(4, merged.totalPointValue);
		// These values are set so the blob turns mad within 50 frames.
		merged.enrageValue = 4;
		merged.hp = 7;
		for (int i = 0; i < 50 && !merged.mad; i++) Play.Then("wait 0.02");
		Assert.True(merged.mad);
		Assert.Equal("Enemy3Mad", merged.renderer.material.name);
		int hp = merged.hp;
		Play.Then("wait 3");
		// Counts type 0 and 1 enemies before the bomb. The bomb must clear type 0, score their
		// count, spend a bomb and halve the blob's hp by integer division, e.g. 7 gives 3.
		int killable = GameObject.FindGameObjectsWithTag("Enemy0").Length + GameObject.FindGameObjectsWithTag("Enemy1").Length;
		Play.Then("press Mouse1", "wait 0.04");
		Assert.True(merged);
		Assert.Equal(hp / 2, merged.hp);
		Assert.Contains("Bombs : 2", Play.Then("show"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy0"));
		Assert.Equal(killable, Score);
	}

	// Chasers fly into the ship until its last life is gone.
	static void LoseAllLives() {
		for (int life = 3; life > 0; life--) {
			// Each chaser spawns 1.5 units ahead of the ship. The first two hits show Ship Lost
			// and hide the ship at some point within 20 frames; the third shows Game Over.
			Spawn("EnemyParent1", new Vector3(0, 0.5f, 1.5f));
			Play.Then("wait 0.2");
			Assert.Equal(life > 1 ? "Ship Lost" : "Game Over", Text("MessageDisplayGUI"));
			if (life > 1) Assert.Contains(false, Enumerable.Range(0, 20).Select(i => { Play.Then("wait 0.02"); return Ship.renderer.enabled; }));
			Play.Then("wait 2");
		}
	}

	[Fact]
	public void HitsCostLivesWithABlinkThenGameOverSavesTheHighScoreForTheNextGame() {
		Begin();
		SpaceEventHandler.updateScore(5);
		Assert.Equal("5", Text("Score"));
		LoseAllLives();
		Assert.Contains("Your score was: 5", Text("GameOver"));
		// R restarts, and the next game must show the saved high score of 5; Q after a second game
		// over loads the menu.
		Assert.Contains("High Score: 5", Play.Then("press R", "wait 0.04", "release R", "show"));
		LoseAllLives();
		Assert.Contains("Loaded level Menu", Play.Then("press Q", "wait 0.02"));
	}

	[Fact]
	public void PowerUpsGiveABombAShipAFasterAndAWiderVolley() {
		Begin();
		string[] messages = { "Bomb Gained", "Ship Gained", "Shot Rate Increased", "Shot Count Increased" };
		for (int i = 0; i < 4; i++) {
			// A power-up spawned on the ship is collected at once; codes 0 to 3 give a bomb, a
			// life, a faster fire rate and more shots.
			Spawn("PowerupParent" + i, Ship.transform.position);
			Play.Then("wait 0.02");
			Assert.Equal(messages[i], Text("MessageDisplayGUI"));
		}
		Assert.True(GameObject.Find("PowerupSound").audio.isPlaying);
		Assert.Contains("Bombs : 4", Play.Then("show"));
		Assert.Contains("Lives : 4", Play.Then("show"));
		// Fire rate must be 0.15 to four decimals, and one press must fire a two-shot volley.
		Assert.Equal(0.15f, Ship.GetComponent<SpaceCombatPlayer>().fireRate, 4);
		Play.Then("press Mouse0", "wait 0.1");
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Shot").Length);
	}
}
