/*
 * Runs a breakout level from the paddle's side. Start loads sounds and textures, then builds the
 * brick rows, backdrop grid and border walls. FixedUpdate handles the win once and then polls
 * Controls, which continues after a win, revives after a death and moves the paddle. Other scripts
 * call the public win, Die and addScore methods, which share the winn, wonLevel, pressedWonLevel,
 * die and lives flags with Controls.
 */
using UnityEngine;
using System.Collections;

public class PlayerBlock : MonoBehaviour {
	
	public int score = 0;
	private int lives = 3;
	public int score_limit = 1650;

	public GameObject livesGUI;
	public GameObject scoreGUI;
	public GameObject textGUI;

	public bool wonLevel = false;
	public bool pressedWonLevel = false;
	private GameObject sound; //impact
	private GameObject sound2; //win/victory
	private GameObject sound3; //die sfx

	/// <summary>
	/// Added to the paddle's 0.2 step in each direction; the speed power-up makes the step 0.5 for
	/// ten seconds.
	/// </summary>
	public float increment_speed = 0.0f;

	public Texture2D walltexture;
	/// <summary>
	/// When set, walltexture replaces the backdrop and border textures (tex and tex2) after they
	/// are loaded.
	/// </summary>
	public bool ovverride_wall_texture = false;
	private bool die = false;

	/// <summary>
	/// When set, Start builds five rows of ten bricks tagged "Blocks".
	/// </summary>
	public bool procedural = true;

	private Texture2D tex6;
	private Texture2D tex5;
	private Texture2D tex4;
	private Texture2D tex3;
	private Texture2D tex2;
	private Texture2D tex;

	public string this_level_ending_name = "end";

	/// <summary>
	/// Set by win(); FixedUpdate acts on it only when the score is also nonzero.
	/// </summary>
	public bool winn = false;
	// Use this for initialization
	void Start () {
		score = 0;
		lives = 3;
		livesGUI.GetComponent<TextMesh>().text = "Lives: " + lives;
		scoreGUI.GetComponent<TextMesh>().text = "Score: " + score;

		/************************************CREATE WALL OF BRICKS********/
		int v = 14;
		/*SOUND EFFECTS*/
		
		sound = new GameObject();
		// Each sound gets its own empty GameObject with an AudioSource, so the three clips can
		// play independently.
		sound.gameObject.AddComponent<AudioSource>();
		sound.audio.clip = Resources.Load("hit") as AudioClip;
		
		sound2 = new GameObject();
		sound2.gameObject.AddComponent<AudioSource>();
		sound2.audio.clip = Resources.Load("Win") as AudioClip;
		
		sound3 = new GameObject();
		sound3.gameObject.AddComponent<AudioSource>();
		sound3.audio.clip = Resources.Load("Lose") as AudioClip;
		
		/*TEXTURES*/
		tex = new Texture2D(512,512);
		tex = Resources.Load("Texture8", typeof(Texture2D)) as Texture2D;
		
		tex2 = new Texture2D(512,512);
		tex2 = Resources.Load("Texture5", typeof(Texture2D)) as Texture2D;
		
		if (ovverride_wall_texture) {
			tex = walltexture;
			tex2 = walltexture;
		}


		tex3 = new Texture2D(512,512);
		tex3 = Resources.Load("Texture2", typeof(Texture2D)) as Texture2D;
		
		tex4 = new Texture2D(512,512);
		tex4 = Resources.Load("TextureRed", typeof(Texture2D)) as Texture2D;
		
		tex5 = new Texture2D(512,512);
		tex5 = Resources.Load("TextureYellow", typeof(Texture2D)) as Texture2D;
		
		tex6 = new Texture2D(512,512);
		tex6 = Resources.Load("TextureBlue", typeof(Texture2D)) as Texture2D;

		// Columns 0 to 9 give x = -5 to 4 at z = 4. Rows from top to bottom are red at y 6.0,
		// yellow at 5.5, green at 5.0 and 4.5, and blue at 4.0.
		if (procedural == true) {
		for (int column = 0; column<10; column ++){
			GameObject blocky = GameObject.CreatePrimitive(
				PrimitiveType.Cube);
			blocky.name = "RedBlock" + column;
			blocky.transform.position = new Vector3(
				x: -5 + column,y:6.0f,z:4.0f);
			blocky.AddComponent("Block");
			blocky.renderer.material.mainTexture = tex4;
			blocky.gameObject.tag = "Blocks";

			blocky = GameObject.CreatePrimitive(
				PrimitiveType.Cube);
			blocky.name = "YellowBlock" + column;
			blocky.transform.position = new Vector3(
				x: -5 + column,y:5.5f,z:4.0f);
			blocky.AddComponent("Block");
			blocky.renderer.material.mainTexture = tex5;
			blocky.gameObject.tag = "Blocks";

			blocky = GameObject.CreatePrimitive(
				PrimitiveType.Cube);
			blocky.name = "BlueBlock" + column;
			blocky.transform.position = new Vector3(
				x: -5 + column,y:4.0f,z:4.0f);
			blocky.AddComponent("Block");
			blocky.renderer.material.mainTexture = tex6;
			blocky.gameObject.tag = "Blocks";

			blocky = GameObject.CreatePrimitive(
				PrimitiveType.Cube);
			blocky.name = "GreenBlock" + column;
			blocky.transform.position = new Vector3(
				x: -5 + column,y:4.5f,z:4.0f);
			blocky.AddComponent("Block");
			blocky.renderer.material.mainTexture = tex3;
			blocky.gameObject.tag = "Blocks";
		
			blocky = GameObject.CreatePrimitive(
				PrimitiveType.Cube);
			blocky.name = "GreenBlock" + column;
			blocky.transform.position = new Vector3(
				x: -5 + column,y:5.0f,z:4.0f);
			blocky.AddComponent("Block");
			blocky.renderer.material.mainTexture = tex3;
			blocky.gameObject.tag = "Blocks";
		}
		}
		// With v = 14 and integer v/2 = 7, the backdrop is 14 by 18 cubes at z = 5, covering x -7
		// to 6 and y -8 to 9. The top border sits at y = 9, and the side walls at x = -7 and x = 6
		// cover y -5 to 8.
		for (int x=0; x<v; x++){

			
		for (int z=0; z < (v+4); z++){
			GameObject blok = GameObject.CreatePrimitive(
				PrimitiveType.Cube);
			blok.name = "Stage";
			blok.transform.position = new Vector3(
				x: (x - v/2),y: (z - v/2 - 1),z:5.0f);
			blok.renderer.material.mainTexture = tex;}
			
			GameObject block = GameObject.CreatePrimitive(
				PrimitiveType.Cube);
			block.name = "Top" + (x + v);
			block.transform.position = new Vector3(
				x: x - v / 2, y: v / 2 - 1+3, z:4.0f);
			block.AddComponent("WallBreakout");
			block.renderer.material.mainTexture = tex;
			
			block = GameObject.CreatePrimitive(
				PrimitiveType.Cube);
			block.name = "Wall" + (x + v*2);
			block.transform.position = new Vector3(
				x: -v / 2, y: x - v / 2+1+1, z:4.0f);
			block.AddComponent("WallBreakout");
			block.renderer.material.mainTexture = tex2;
			
			block = GameObject.CreatePrimitive(
				PrimitiveType.Cube);
			block.name = "Wall" + (x + v*3);
			block.transform.position = new Vector3(
				x: v / 2 - 1, y: x - v / 2+2, z:4.0f);
			block.AddComponent("WallBreakout");
			block.renderer.material.mainTexture = tex2;
		}
		
		// x = 1 and 2 put extra side pieces at y = -6 and -5, extending both walls downward.
		for (int x = 1; x<3;x++){
		
			GameObject block = GameObject.CreatePrimitive(
				PrimitiveType.Cube);
			block.name = "Wall" + (v+v*3+1);
			block.transform.position = new Vector3(
				x: -v / 2, y: -v / 2 + x, z:4.0f);
			block.AddComponent("WallBreakout");
			block.renderer.material.mainTexture = tex2;
			
			block = GameObject.CreatePrimitive(
				PrimitiveType.Cube);
			block.name = "Wall" + (v+v*3+2);
			block.transform.position = new Vector3(
				x: v / 2 - 1, y: -v / 2 + x, z:4.0f);
			block.AddComponent("WallBreakout");
			block.renderer.material.mainTexture = tex2;
		}
		
		/**************************************/
		
		renderer.material.shader = Shader.Find("Sprites/Default");
	}
	
	/// <summary>
	/// wonLevel makes the win branch run once. It freezes the object named "Ball", stops the music
	/// on "Audio" and plays the win clip. Input is polled here in the fixed step rather than in
	/// Update.
	/// </summary>
	void FixedUpdate () {
		if (winn == true && score != 0 && !wonLevel) {
			wonLevel = true;
						
			livesGUI.GetComponent<TextMesh> ().text = "Lives: " + lives;
			scoreGUI.GetComponent<TextMesh> ().text = "Score: " + score;
			textGUI.GetComponent<TextMesh> ().text = " Won Level!\n Touch the screen";
			GameObject thing = GameObject.Find ("Ball");
			
			Ball ball_comp = (Ball)thing.gameObject.GetComponent (typeof(Ball));
			ball_comp.FREEZE ();

			GameObject thing2 = GameObject.Find ("Audio");
			thing2.audio.Stop ();
			sound2.audio.Play ();
		}
		Controls();
	}
	
	/// <summary>
	/// Music resumes only when the "audio" preference is 0; an unset key also reads as 0.
	/// </summary>
	void REVIVE(){
		GameObject thing = GameObject.Find ("Ball");
		
		Ball ball_comp = (Ball)thing.gameObject.GetComponent (typeof(Ball));
		ball_comp.RESET ();
		
		die = false;

		GameObject thing2 = GameObject.Find ("Audio");
			if (PlayerPrefs.GetInt ("audio") == 0) {
						thing2.audio.Play ();
				}
	}

	/// <summary>
	/// The level number is read from the scene name starting at index 9. If the number is 4 and
	/// "leveldone" is 3, "leveldone" becomes 5. Stored progress only rises, and a name without
	/// digits there makes int.Parse throw.
	/// </summary>
	public void win() {
		winn = true;
		Debug.Log (Application.loadedLevelName);
		Debug.Log (Application.loadedLevelName.Substring (9));
		int leveldone = PlayerPrefs.GetInt ("leveldone");
		int level = int.Parse (Application.loadedLevelName.Substring(9));
		if(level>=leveldone){
		PlayerPrefs.SetInt("leveldone",level+1);
		}
	}

	void RESETLEVEL() {
		Debug.Log (Application.loadedLevelName);
		Application.LoadLevel (Application.loadedLevelName);
	}

	void Controls () {
		// Continues after a win on Enter or a touch in the upper half of the screen.
		// pressedWonLevel stops a held key from loading the scene again on later steps.
		if(wonLevel && !pressedWonLevel){
			if (Input.GetKey (KeyCode.Return)
			    || Input.GetKey (KeyCode.KeypadEnter)
			    || (Input.touchCount > 0
			    && Input.GetTouch(0).position.y > Screen.height/2)
			    )
			{
				pressedWonLevel = true;
				if (winn == false) {
						RESETLEVEL ();
				} else {
					Application.LoadLevel (this_level_ending_name);
				}
				livesGUI.GetComponent<TextMesh> ().text = "Lives: " + lives;
				scoreGUI.GetComponent<TextMesh> ().text = "Score: " + score;
				textGUI.GetComponent<TextMesh> ().text = string.Empty;
			}
		}
		// With lives at 3, the player gets three revives. lives is decremented after REVIVE, and
		// once it reaches 0 the same input reloads the scene.
		if(die) {
			if (Input.GetKey (KeyCode.Return)
			    || Input.GetKey (KeyCode.KeypadEnter)
			    || (Input.touchCount > 0
			    && Input.GetTouch(0).position.y > Screen.height/2)
			    )
			{
				if (lives != 0){
					REVIVE();
					lives--;
					livesGUI.GetComponent<TextMesh> ().text = "Lives: " + lives;
					scoreGUI.GetComponent<TextMesh> ().text = "Score: " + score;
					textGUI.GetComponent<TextMesh> ().text = string.Empty;}
				else Application.LoadLevel (Application.loadedLevelName);

			} else if (Input.GetKey(KeyCode.Backspace)){
				Application.Quit();
			}
		}
		// Because && binds tighter than ||, the right arrow works on its own, while a touch must
		// be in the lower half and on the right side. The bound is checked before the step, so the
		// paddle can end up to one step past 4.4.
		if (Input.GetKey (KeyCode.RightArrow) 
		    || (Input.touchCount > 0
		    && Input.GetTouch(0).position.y < Screen.height/2) && Input.GetTouch(0).position.x>Screen.width/2
		    )
		{
			if(transform.position.x < 4.4f) {
			transform.Translate(new Vector3(0.2f+increment_speed,0,0));
			}
		}
		else if (Input.GetKey (KeyCode.LeftArrow)
		         || (Input.touchCount > 0
		         && Input.GetTouch(0).position.y < Screen.height/2) && Input.GetTouch(0).position.x<=Screen.width/2
		         )
			{
			if(transform.position.x > -5.4f) {
			transform.Translate(new Vector3(-0.2f-increment_speed,0,0));}
		}

	}
	

	/// <summary>
	/// The ball leaves horizontally at (ball x + 0.025 - paddle x) / 2. With the paddle at 0 and
	/// the ball at 0.2, that gives 0.1125, and its vertical velocity is reversed.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag.Equals("Ball")) {
			Ball ball_comp = (Ball)col.gameObject.GetComponent (typeof(Ball));
			Vector3 first_velocity = ball_comp.getVelocity ();

			Vector3 ball_position = ball_comp.getPosition ();
						float horizontalSpeed = (-transform.position.x - (-ball_position.x - 0.025f)) / 2;

						// Out-of-range speeds are moved back in 0.02 steps rather than clamped. A
						// speed of 0.5125 drops by 0.36 to 0.1525.
						while (horizontalSpeed < -0.16f) {
								horizontalSpeed += 0.02f;
						}

						while (horizontalSpeed > 0.16f) {
								horizontalSpeed -= 0.02f;
						}

						ball_comp.setVelocity (new Vector3 (horizontalSpeed, -first_velocity.y, 0));

			sound.audio.Play();
		}

		if(col.gameObject.tag.Equals("powerup")) {
			Destroy(col.gameObject);
			// r1 is floored to pick a power-up. 0 widens the paddle for ten seconds, 1 speeds it
			// up for ten seconds, and 2 clones the ball at its current position with a red trail.
			float r1 =Random.value*3;
			Debug.Log((int)Mathf.Floor(r1));
			if((int)Mathf.Floor(r1)==0){
			gameObject.transform.localScale = new Vector3(3.5f,0.5f,0.5f);
			StartCoroutine(Wait1()); //wait then set scale back
			}
			if((int)Mathf.Floor(r1)==1){
				increment_speed = 0.3f;
				StartCoroutine(Wait2()); //wait then set speed back
			}
			if((int)Mathf.Floor(r1)==2){
				GameObject thing = GameObject.Find ("Ball");
				GameObject ball = (GameObject) Instantiate (thing, thing.transform.position, thing.transform.rotation);
				ball.GetComponent<TrailRenderer>().material.mainTexture = tex4;
			}
		}
	}
	//lose case
	public void Die() {
		die = true;
		
		livesGUI.GetComponent<TextMesh> ().text = "Lives: " + lives;
		scoreGUI.GetComponent<TextMesh> ().text = "Score: " + score;
		textGUI.GetComponent<TextMesh> ().text = "You Lose,\n touch the screen";
		// Triggers when lives is already 0, which means Controls will reload the scene instead of
		// reviving.
		if (lives - 1 == -1) {
			livesGUI.GetComponent<TextMesh> ().text = "Lives: " + lives;
			scoreGUI.GetComponent<TextMesh> ().text = "Score: " + score;
			textGUI.GetComponent<TextMesh> ().text = "Game Over \n Press the screen";
		}
		GameObject thing = GameObject.Find ("Audio");
		// Only the music is paused; REVIVE starts it again.
		thing.audio.Pause ();
		sound3.audio.Play ();
	}
	
	public void addScore(int addNum){
		score += addNum;
		livesGUI.GetComponent<TextMesh> ().text = "Lives: " + lives;
		scoreGUI.GetComponent<TextMesh> ().text = "Score: " + score;

		// Clearing both flags lets FixedUpdate and Controls handle a later win again.
		wonLevel = false;
		pressedWonLevel = false;
	}

	/// <summary>
	/// Each pickup starts its own timer. A second widening within ten seconds does not extend the
	/// first, which still restores the 2.0 width when it ends.
	/// </summary>
	IEnumerator Wait1(){
		yield return new WaitForSeconds (10);
		gameObject.transform.localScale = new Vector3(2.0f,0.5f,0.5f); //return to orginal scale after x seconds
	}

	IEnumerator Wait2(){
		yield return new WaitForSeconds (10);
		increment_speed = 0.0f; //return to orginal speed after x seconds
	}
}
