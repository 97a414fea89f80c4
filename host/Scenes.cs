// The scenes, built in code as the engine's scene loader would build them: only the objects that
// the scripts look up or need. Also the assets the scripts load (blank placeholders for the art).
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Assets run first so that the builders and the scripts can load them. Registration order is
	/// the build order, giving Menu index 0 through Credits index 8, as numbered in each builder's
	/// comment.
	/// </summary>
	public static void Register() {
		Assets();
		Application.AddScene("Menu", Menu);
		Application.AddScene("Snake3D", Snake3D);
		Application.AddScene("Snake", Snake);
		Application.AddScene("Breakout", Breakout);
		// Both bricks levels share one builder, and the flag adds only the blinking brick. The
		// names follow "Breakout_" + i as the level select builds them.
		Application.AddScene("Breakout_0", () => Bricks(false));
		Application.AddScene("Breakout_1", () => Bricks(true));
		Application.AddScene("end", End);
		Application.AddScene("SpaceCombat", SpaceCombat);
		Application.AddScene("Credits", Credits);
	}

	static void Assets() {
		// Every clip is empty; only the name matters, because scripts load the clips by it.
		foreach (string clip in new[] { "hit", "Win", "Lose", "die", "eat", "power-up" }) Resources.Add(clip, new AudioClip());
		foreach (string texture in new[] { "Texture2", "Texture3", "Texture5", "Texture8", "TextureRed", "TextureYellow", "TextureBlue", "SnakeTitle" })
			Resources.Add(texture, new Texture2D(1, 1));
		GameObject powerup = Prefab("powerup", PrimitiveType.Cube, "powerup");
		// Prefab switches gravity off; this one asset switches it back on, and its trigger
		// collider reports contacts without blocking.
		powerup.rigidbody.useGravity = true;
		powerup.collider.isTrigger = true;
		powerup.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

		// Asset names differ from tags: the asset is loaded as EnemyParent0, but its copies carry
		// the tag Enemy0.
		GameObject asteroid = Prefab("EnemyParent0", PrimitiveType.Cube, "Enemy0");
		asteroid.transform.localScale = new Vector3(3, 1, 3);
		asteroid.rigidbody.mass = 20;
		asteroid.AddComponent<SpaceEnemy0>();
		Prefab("EnemyParent1", PrimitiveType.Cube, "Enemy1").AddComponent<SpaceEnemy1>();
		GameObject hole = Prefab("EnemyParent2", PrimitiveType.Sphere, "Enemy2");
		hole.transform.localScale = new Vector3(2, 2, 2);
		hole.AddComponent<SpaceEnemy2>();
		Prefab("EnemyParent3", PrimitiveType.Sphere, "Enemy3").AddComponent<SpaceEnemy3>();
		// Makes PowerupParent0 to PowerupParent3, tagged Powerup0 to Powerup3.
		for (int i = 0; i < 4; i++) Prefab("PowerupParent" + i, PrimitiveType.Cube, "Powerup" + i);
		Resources.Add("Enemy3Mad", new Material());
		GameObject shot = Prefab("Shot", PrimitiveType.Sphere, "Shot");
		shot.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		shot.AddComponent<ShotScript>();
	}

	// An asset outside the scene, with a body that gravity leaves alone. Its copies start below
	// the play area, clear of everything until their scripts place them.
	static GameObject Prefab(string name, PrimitiveType shape, string tag) {
		GameObject g = GameObject.CreatePrimitive(shape);
		// Resources.Add takes the object out of Engine.objects, so the asset is neither updated
		// nor shown. It must come after CreatePrimitive, which made it.
		Resources.Add(name, g);
		g.tag = tag;
		g.transform.position = new Vector3(0, -50, 0);
		// Gravity is off by default. Callers that want the object to fall, such as powerup, turn
		// it back on.
		g.AddComponent<Rigidbody>().useGravity = false;
		return g;
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static Camera MainCamera(Vector3 position, Vector3 euler, bool orthographic, float size) {
		GameObject g = Make("Main Camera", position.x, position.y, position.z);
		// Unity's Camera.main finds the camera by this tag, and both Host.Where and the engine's
		// mouse ray go through Camera.main.
		g.tag = "MainCamera";
		g.transform.eulerAngles = euler;
		Camera cam = g.AddComponent<Camera>();
		cam.orthographic = orthographic;
		// Size is the half-height of an orthographic view and has no effect on a perspective
		// camera.
		cam.orthographicSize = size;
		return cam;
	}

	static GameObject Text(string name, string text = "") {
		GameObject g = Make(name);
		g.AddComponent<GUIText>().text = text;
		return g;
	}

	static TextMesh Mesh(string name, string text = "") {
		TextMesh mesh = Make(name).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static AudioSource Music(string name) {
		AudioSource music = Make(name).AddComponent<AudioSource>();
		music.clip = new AudioClip();
		// Music plays from load, so each frame advances its time by 0.02 s and Where reports it as
		// playing.
		music.Play();
		return music;
	}

	// 0. The games menu.
	static void Menu() {
		MainCamera(new Vector3(0, 1, -10), Vector3.zero, false, 5);
		GetSomeGui gui = Make("Menu").AddComponent<GetSomeGui>();
		// The three settings work together by index: entry i shows gameNames[i] and goes to
		// sceneNames[i], with six of each.
		gui.numFields = 6;
		gui.gameNames.AddRange(new[] { "Snake", "Snake 3D", "Bricks", "Space Combat", "Credits", "Quit" });
		gui.sceneNames.AddRange(new[] { "Snake", "Snake3D", "Breakout", "SpaceCombat", "Credits", "Quit" });
	}

	// 1. The 3D snake, seen from above.
	static void Snake3D() {
		// The perspective camera sits 25 units up and is pitched 90°, so it looks straight down on
		// the head at height 2.
		MainCamera(new Vector3(0, 25, 0), new Vector3(90, 0, 0), false, 5);
		GameObject head = GameObject.CreatePrimitive(PrimitiveType.Cube);
		head.name = "Head";
		head.transform.position = new Vector3(0, 2, 0);
		head.AddComponent<Rigidbody>().useGravity = false;
		Player player = head.AddComponent<Player>();
		player.player = head;
		player.gui = Text("Score");
		player.directional = Make("Directional");
		player.explosion = Make("Explosion");
		// Built inactive, so at load the explosion is neither updated nor listed by Show.
		player.explosion.SetActive(false);
		// This only works because Assets, called first in Register, has already added "eat".
		player.explosionSound = Resources.Load<AudioClip>("eat");
		player.tailMaterial = new Material();
		Make("Game").AddComponent<Game>().foodMaterial = new Material();
	}

	// 2. The grid snake: Move builds the walls and the backdrop.
	static void Snake() {
		// An orthographic size of 8 shows 16 units from top to bottom.
		MainCamera(new Vector3(0, 0, -10), Vector3.zero, true, 8);
		GameObject head = GameObject.CreatePrimitive(PrimitiveType.Cube);
		head.name = "Head";
		head.AddComponent<Rigidbody>().useGravity = false;
		head.AddComponent<Move>();
		GameObject food = GameObject.CreatePrimitive(PrimitiveType.Cube);
		food.name = "Food";
		food.transform.position = new Vector3(0, 3, 0);
		// A trigger collider lets the head pass through the food while still reporting the
		// contact.
		food.collider.isTrigger = true;
		food.AddComponent<FoodChangePos>();
		Text("Score");
		Text("PowerUpTxt");
		Music("Music");
	}

	// A sprite button with a collider to point at and a click sound.
	static GameObject Button(string name, float x, float y) {
		GameObject g = Make(name, x, y);
		// The sprite takes the button's name, so Show prints lines such as "Sprite Level0:
		// Level0".
		g.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		// The collider is what the engine's mouse ray hits, giving the button OnMouseEnter and
		// OnMouseOver.
		g.AddComponent<BoxCollider>();
		g.AddComponent<AudioSource>().clip = new AudioClip();
		return g;
	}

	/// <summary>
	/// With no stars passed, stars is an empty array rather than null, as for the back button in
	/// End.
	/// </summary>
	static LevelLauncherScript Launcher(GameObject button, string level, params GameObject[] stars) {
		LevelLauncherScript launcher = button.AddComponent<LevelLauncherScript>();
		launcher.nextlevel = level;
		launcher.stars = stars;
		return launcher;
	}

	// 3. The bricks level select, with the music toggle and the donate button.
	static void Breakout() {
		q10check square = MainCamera(new Vector3(0, 0, -10), Vector3.zero, true, 5).gameObject.AddComponent<q10check>();
		AudioSource music = Music("Audio");
		music.gameObject.AddComponent<dontdestroyonload>();
		GameObject loading = Mesh("Loading", "Loading...").gameObject;
		loading.SetActive(false);
		// Both launchers receive the same array, which includes themselves. Button i loads
		// "Breakout_" + i, so Level0 loads Breakout_0.
		GameObject[] stars = { Button("Level0", -2, 1), Button("Level1", 2, 1) };
		for (int i = 0; i < stars.Length; i++) {
			Launcher(stars[i], "Breakout_" + i, stars).loading_object = loading;
			// All level buttons start grey, so Show marks them "(dimmed)".
			stars[i].GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f);
		}
		square.size2 = 6;
		square.move1 = stars[0].transform;
		square.position1 = new Vector3(-1.5f, 1.5f, 0);
		square.move2 = stars[1].transform;
		square.position2 = new Vector3(1.5f, 1.5f, 0);

		AudioNoAudio toggle = Button("AudioButton", -3, -3).AddComponent<AudioNoAudio>();
		toggle.maudio = music.gameObject;
		toggle.normal = new Sprite { name = "music on" };
		toggle.pressed = new Sprite { name = "music off" };
		// The button starts on the "music on" sprite, while toggle.pressed holds the other one.
		toggle.GetComponent<SpriteRenderer>().sprite = toggle.normal;
		// The chain builds a Store object and passes that object's GameObject as donateobj. The
		// stub Store only logs that nothing was paid.
		Button("DonateButton", 3, -3).AddComponent<DonateLauncherScript>().donateobj = Make("Store").AddComponent<Store>().gameObject;
	}

	// 4, 5. A bricks level: PlayerBlock builds the bricks and walls. Level 1 adds a blinking brick.
	static void Bricks(bool blinking) {
		// A size of 9 shows 18 units from top to bottom.
		MainCamera(new Vector3(0, 0, -10), Vector3.zero, true, 9).gameObject.AddComponent<CameraShake>();
		GameObject paddle = GameObject.CreatePrimitive(PrimitiveType.Cube);
		paddle.name = "Player";
		// The paddle sits at z 4, the same depth as the blinking brick and close to the ball's
		// 3.96, so all three share one plane.
		paddle.transform.position = new Vector3(0, -5, 4);
		paddle.transform.localScale = new Vector3(2, 0.5f, 0.5f);
		paddle.AddComponent<Rigidbody>().useGravity = false;
		PlayerBlock player = paddle.AddComponent<PlayerBlock>();
		player.livesGUI = Mesh("Lives").gameObject;
		player.scoreGUI = Mesh("Score").gameObject;
		player.textGUI = Mesh("Text").gameObject;

		GameObject ball = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		ball.name = "Ball";
		ball.tag = "Ball";
		ball.transform.position = new Vector3(-0.3527635f, 2.791184f, 3.964596f);
		ball.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
		// A trigger collider lets the ball report contacts without the physics pushing it.
		ball.collider.isTrigger = true;
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.AddComponent<TrailRenderer>();
		Ball script = ball.AddComponent<Ball>();
		script.particleBall = Make("Particles");
		script.particleBall.SetActive(false);

		Music("Audio").gameObject.AddComponent<dontdestroyonload>();
		Make("Delay").AddComponent<DelayScript>().deactivated = new[] { ball };
		// Only Breakout_1 adds this brick, tagged Blocks like the ones PlayerBlock builds.
		if (blinking) {
			GameObject brick = GameObject.CreatePrimitive(PrimitiveType.Cube);
			brick.name = "BlinkingBlock";
			brick.tag = "Blocks";
			brick.transform.position = new Vector3(5, 2, 4);
			brick.AddComponent<Block>();
			brick.AddComponent<AppariScompariScript>();
		}
	}

	// 6. After a won level: the message, the share button and the way back to the level select.
	static void End() {
		MainCamera(new Vector3(0, 0, -10), Vector3.zero, true, 5);
		TextMesh message = Mesh("Message", "Level complete!");
		GameObject share = Make("ShareButton", 0, -1);
		share.AddComponent<BoxCollider>();
		share.AddComponent<ShareOnFacebook>().data = message;
		// With no stars, this launcher sends play back to the level select, "Breakout", at index
		// 3.
		Launcher(Button("BackButton", 0, -3), "Breakout");
	}

	// 7. The space shooter, seen from above the plane.
	static void SpaceCombat() {
		// The camera sits 60 units above the plane, looks down, and its camHeight is given the
		// same 60.
		MainCamera(new Vector3(0, 60, 0), new Vector3(90, 0, 0), false, 5).gameObject.AddComponent<SpaceCombatCamera>().camHeight = 60;
		GameObject ship = GameObject.CreatePrimitive(PrimitiveType.Cube);
		ship.name = "Player";
		ship.tag = "Player";
		ship.transform.position = new Vector3(0, 0.5f, 0);
		ship.AddComponent<Rigidbody>().useGravity = false;
		SpaceCombatPlayer player = ship.AddComponent<SpaceCombatPlayer>();
		// Three hit points, three bombs, 2 s of invulnerability and a shot strength of 40.
		player.hp = 3;
		player.bombStart = 3;
		player.invulnTimer = 2;
		player.shotStrength = 40;
		player.shotPrefab = Resources.Load<GameObject>("Shot");
		player.pew = Make("Pew").AddComponent<AudioSource>();
		player.explosionSound = Make("ExplosionSound").AddComponent<AudioSource>();
		player.bombExplodeSound = Make("BombExplodeSound").AddComponent<AudioSource>();
		player.powerupSound = Make("PowerupSound").AddComponent<AudioSource>();
		// Score starts at "0". The other labels are built empty.
		Text("Score", "0");
		foreach (string label in new[] { "Health", "Bombs", "TimeSurvived", "MessageDisplayGUI", "HighScoreGUI", "GameOver" }) Text(label);
		foreach (string texture in new[] { "CoyoteWarsBG", "FireSplashTexture", "BombSplashTexture" }) Make(texture).AddComponent<GUITexture>();
		Make("pop").AddComponent<AudioSource>();
		GameObject game = Make("Game");
		game.AddComponent<SpaceCombatGame>();
		game.AddComponent<SpaceEventHandler>();
	}

	// 8. The credits: typed lines, a scrolling camera and objects that dance to its music.
	static void Credits() {
		Camera cam = MainCamera(new Vector3(0, 0, -10), Vector3.zero, false, 5);
		// The camera's own source holds the credits music and starts it at load.
		cam.gameObject.AddComponent<AudioSource>().clip = new AudioClip();
		cam.audio.Play();
		cam.gameObject.AddComponent<Credits>();
		Credits2 typing = Make("Typing").AddComponent<Credits2>();
		typing.text = Mesh("Text").gameObject;
		typing.creds.AddRange(new[] { "^Credits", "%Snake, Snake 3D, Bricks and Space Combat", "^Thanks for playing!" });
		typing.keyboard = typing.gameObject.AddComponent<AudioSource>();
		typing.keyboard.clip = new AudioClip();
		// The dancers stand at x = 3i - 4.5, giving -4.5, -1.5, 1.5 and 4.5, and verso alternates
		// 1, -1, 1, -1.
		for (int i = 0; i < 4; i++) Make("Dancer", 3 * i - 4.5f, -2, 5).AddComponent<DanceScript>().verso = i % 2 == 0 ? 1 : -1;
	}
}
