using UnityEngine;

/// <summary>
/// Player controller: moves on the XZ plane within +/- size, faces the mouse point, fires shots and
/// bombs, tracks lives with invulnerability after a hit, and saves the high score once play ends.
/// </summary>
public class SpaceCombatPlayer : MonoBehaviour {

//	This is a script for the following:
// a) Changing look direction without micromanagement
// b) camera and mouse integration.

public float movementSpeedMultiplier = 20.0f; //amount of input multiplied when updating the player position
	
// Private vars
private float x;
private float z;
private Vector3 targetPosition;

//main camera
GameObject camera;

//score control
private int score = 0;
private float startTime;

//player's shot
public float shotStrength = 6000.0f;

//player's fire rate
private float recentShot;
private float recentBomb;

public float fireRate = 0.20f;
private bool fire = false;

//audio
public AudioSource pew;
public AudioSource explosionSound;
public AudioSource bombExplodeSound;
public AudioSource powerupSound;


public float camHeight = 20.0f;

//invulnerability on getting hit
public bool invincible = false;
public int hp;
private float lastDmg;
private bool playing;
public float invulnTimer;

//flicker recognition
public Material playerMaterial;

//bombs
public int bombStart;
private int bombs;
private bool bombExplode = false;

//GUI
private GameObject bombsGui;
private GameObject hpGUI;
private GameObject timeSurvivedGui;
private float timeSurvived;
private GameObject gameBG;
private GameObject damageParticle;
private GameObject fireSplashGUI;
private GameObject bombSplashGUI;

public float size = 50.0f;

//shotPrefab
public GameObject shotPrefab;

//Powerup display
private float messageDisplayedTimer;
private GameObject messageDisplayGUI;

private GameObject highScoreGUI;
private string gameMessage;

private float flickerTimer;
public float bombCooldown = 3.0f;
private int numShots;

private bool paused;


	void Start (){
		//Set score to zero
		score = 0;
		
		//set time survived
		startTime = Time.time;
		
		//set fire time
		recentShot = Time.time;
		
		//set bomb time
		recentBomb = Time.time;
		
		//Set bool game start
		fire = false;
		
		//setinvincible
		invincible = false;
		
		//set lastDmg
		lastDmg = Time.time;
		
		//set playing bool on
		playing = true;
		
		//set the HP GUI
		hpGUI = GameObject.Find("Health");
		// Start rewrites this text only once; Update redraws it every frame with its own format.
		hpGUI.guiText.text = "Lives - " + hp;
		
		//set the bomb count
		bombs = bombStart;
		
		//set bombExplode
		bombExplode = false;
		
		//set bomb text
		bombsGui = GameObject.Find("Bombs");
		
		//set time survived text
		timeSurvivedGui = GameObject.Find("TimeSurvived");
		
		//set time survived
		timeSurvived = 0.0f;
		
		//set BG instance
		gameBG = GameObject.Find("CoyoteWarsBG");
		
		//fire gui splash
		fireSplashGUI = GameObject.Find("FireSplashTexture");
		
		//bomb gui splash
		bombSplashGUI = GameObject.Find("BombSplashTexture");
		
		//set messageDisplayedTimer
		messageDisplayedTimer = Time.time;
		
		//set Message gui display
		messageDisplayGUI = GameObject.Find("MessageDisplayGUI");
		
		//set highScoreGUI
		highScoreGUI = GameObject.Find("HighScoreGUI");
		
		//camera
		camera = GameObject.Find("Main Camera");
		
		//set gameMessage
		gameMessage = "New Game Started";
		
		//set flickerTimer
		flickerTimer = Time.time;
		
		//set numShots
		numShots = 1;
		
		//Show high score
		highScoreGUI.guiText.text = "High Score: " + PlayerPrefs.GetInt("HighScore");
	}

	void Update () {
		//player always faces target position
		transform.LookAt(targetPosition);
		hpGUI.guiText.text = "Lives : " + hp;
		bombsGui.guiText.text = "Bombs : " + bombs;
		timeSurvivedGui.guiText.text = "Time Survived : " + timeSurvived;
		
		
		//Message displays or not depending on time
		if(Time.time - messageDisplayedTimer < 2.0f)
			messageDisplayGUI.guiText.text = gameMessage;
		else
			messageDisplayGUI.guiText.text = string.Empty;
		
		//handle game over and high score recording
		if(true == playing){
			//record time playing
			timeSurvived += Time.deltaTime;
			
			//set white GUI splash to off
			if(Time.time - startTime > 5.0f){
				// These run every frame after five seconds; Destroy on an already destroyed object
				// has no further effect here.
				Destroy(fireSplashGUI);
				Destroy(bombSplashGUI);
			}
			
			//invincibility frames on hit
			if(true == invincible){
				flicker();
				// Invulnerability lasts invulnTimer seconds from lastDmg, which the hit handler
				// sets when a life is lost.
				if((Time.time - lastDmg) > invulnTimer){
					invincible = false;
				}
			}
			else{
				// Flicker may have left the renderer off, so it is forced back on once
				// invulnerability ends.
				renderer.enabled = true;
			}
			
			//listen for firing button
			if((Input.GetButtonDown("Fire1")) || (Input.GetButton("Fire1")) || (Input.GetButtonUp("Fire1"))){
				// Fire1 held, pressed or released all count, so holding the button auto-fires at
				// one shot per fireRate seconds.
				if((Time.time - recentShot) > fireRate){
					// Input is read in Update but the shot spawns in FixedUpdate; the flag carries
					// the request across.
					fire = true;
					recentShot = Time.time;
				}
			}
			
			//listen for bombing button
			if(Input.GetButtonDown("Fire2") && ((Time.time - recentBomb) > bombCooldown) && bombs > 0){
				bombExplode = true;
				recentBomb = Time.time;
			}
			
			// Time.timeScale 0 halts FixedUpdate and deltaTime motion, but Update keeps running so
			// escape can resume.
			if(Input.GetKeyDown("escape") && paused == false)
			{
				Time.timeScale = 0;
				paused = true;
			}
			else if(Input.GetKeyDown("escape") && paused == true)
			{
				Time.timeScale = 1;
				paused = false;
			}
			
			//Key position calibration
			x = Input.GetAxis("Horizontal");
			z = Input.GetAxis("Vertical");
			// The mouse point is projected at the far clip plane and then flattened to the ship's
			// height, so the ship only turns about Y.
			targetPosition = camera.camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, camera.camera.farClipPlane));
			
			targetPosition.y = transform.position.y;
			// Each axis is checked against the next step's position, so movement stops at the edge
			// rather than crossing |size| (50 by default).
			if(Mathf.Abs(transform.position.x + x*Time.deltaTime*(movementSpeedMultiplier)) > size){
				x=0.0f;
			}
			if(Mathf.Abs(transform.position.z + z*Time.deltaTime*(movementSpeedMultiplier)) > size){
				z=0.0f;
			}
			Vector3 travelDir = new Vector3(x,0.0f,z);
			transform.position += travelDir*Time.deltaTime*movementSpeedMultiplier;
		}
		else{
			// Runs every frame after game over; it reads the score from the Score label, so that
			// label must hold a plain integer.
			if(PlayerPrefs.HasKey("HighScore")){
				score = int.Parse(GameObject.Find("Score").guiText.text);
				if(score > PlayerPrefs.GetInt("HighScore")){
					PlayerPrefs.SetInt("HighScore",score);
				}
			}
			else{
				// With no saved key, the field score is stored, and Start set it to 0.
				PlayerPrefs.SetInt("HighScore",score);
			}
			
			// GetKey alone already covers the press frame; either key reloads a scene.
			if(Input.GetKey("q") || Input.GetKeyDown("q") ){
					Application.LoadLevel("menu");
			}
			
			if(Input.GetKey("r") || Input.GetKeyDown("r")){
					Application.LoadLevel(Application.loadedLevel);
			}
		}
		
	}//end of update
	
	void OnDrawGizmosSelected(){
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(targetPosition, 1.1f);
	}
	
	void FixedUpdate(){
		//shoot
		if(fire == true){
			// Only one volley per FixedUpdate; a request made twice before it runs still fires
			// once.
			shootProjectile();
			fire = false;
		}
		
		//explode bomb
		if(bombExplode == true){
			//do bomb
			bombs--;
			bombExplode = false;
			clearBoard();
		}
	}
	
	void LateUpdate (){
	}

	/// <summary>
	/// Spawns numShots shots side by side, spaced one unit apart across the ship's right axis and
	/// centred on it.
	/// </summary>
	void shootProjectile(){
		pew.audio.Play();
		
		//create a list of game objects
		System.Collections.Generic.List<GameObject> shots = new System.Collections.Generic.List<GameObject>();
		
		//create bullets
		for(int i = numShots ; i > 0 ; i--){
			shots.Add(Instantiate(shotPrefab) as GameObject);
		}
		
		int shotLimitLeft = numShots;
		// Example: 3 shots give offsets 1, 0, -1; 4 shots give 1.5, 0.5, -0.5, -1.5.
		float offset = (shotLimitLeft - 1) * 0.5f;
		foreach(GameObject shotCreated in shots){
			shotCreated.tag = "Shot";
			shotCreated.transform.rotation = transform.rotation;
			// Each shot starts two units ahead of the ship and takes the ship's rotation, so it
			// flies along the aim direction.
			shotCreated.transform.position = transform.position + shotCreated.transform.TransformDirection(Vector3.forward) * 2.0f;
			shotCreated.transform.position += transform.TransformDirection(Vector3.right)* offset;
			shotCreated.rigidbody.velocity = shotCreated.transform.TransformDirection(Vector3.forward) * shotStrength;
			shotLimitLeft --;
			offset--;
		}
	}

	void OnCollisionEnter(Collision collision){
		// Enemy3 hurts the player only while mad; calm ones pass harmlessly.
		if(collision.gameObject.tag == "Enemy0" || collision.gameObject.tag == "Enemy1" || collision.gameObject.tag == "Enemy2" || (collision.gameObject.tag == "Enemy3" && collision.gameObject.GetComponent<SpaceEnemy3>().mad)){
			if(invincible == false && playing == true){
				
				// With hp above 1 a life is lost and the ship respawns at the origin with
				// invulnerability; the last life ends play instead.
				if(hp > 1){
					explosionSound.Play();
					hp--;
					invincible = true;
					
					//notify
					updateMessage("Ship Lost");
					
					//move back to origin
					transform.position = new Vector3(0,0.5f,0);
					lastDmg = Time.time;
				}
				else{
					//stop playing and show game over
					playing = false;
					// hp drops to 0 here so the Lives display shows zero.
					hp--;
					
					//show GameOver
					GameObject GOObj = GameObject.Find("GameOver");
					
					//notify
					updateMessage("Game Over");
					
					//set GUI
					GOObj.guiText.text = "Game Over\nYour score was: " + int.Parse(GameObject.Find("Score").guiText.text) + "\nQ to Go To Menu, R to Play Again";
					
				}
			}
		}
		else if(collision.gameObject.tag == "Powerup0"){
			//increment bomb count
			if(playing == true){
				bombs++;
			
				//notify
				updateMessage("Bomb Gained");
		
				Destroy(collision.gameObject);
				//sound
				powerupSound.audio.Play();
			}
		}
		else if(collision.gameObject.tag == "Powerup1"){
			//increment ship count
			if(playing == true){
				//notify
				updateMessage("Ship Gained");
				hp++;
		
				Destroy(collision.gameObject);
				//sound
				powerupSound.audio.Play();
			}
		}
		else if(collision.gameObject.tag == "Powerup2"){
			//increase fire rate
			if(playing == true){
				updateMessage("Shot Rate Increased");
				// Each pickup cuts the delay by a quarter: 0.20s becomes 0.15s, then about
				// 0.1125s.
				fireRate *= 0.75f;
		
				Destroy(collision.gameObject);
				//sound
				powerupSound.audio.Play();	
			}
		}
		else if(collision.gameObject.tag == "Powerup3"){
			//increase shot count
			if(playing == true){
				updateMessage("Shot Count Increased");
				numShots++;
		
				Destroy(collision.gameObject);
				//sound
				powerupSound.audio.Play();	
			}
		}
	}//end of collision
	
	
	
	/// <summary>
	/// A bomb removes every Enemy0, Enemy1 and calm Enemy3 for one point each; Enemy2 is untouched,
	/// and mad Enemy3s with hp above 2 have hp halved but still stand.
	/// </summary>
	void clearBoard(){
			//create counter
			int pointCounter = 0;
			
			//sound
			bombExplodeSound.Play();
			
			//find every object that is labeled Enemy0
			GameObject[] killableArr = GameObject.FindGameObjectsWithTag("Enemy0");
			
			//begin destroying instances of Enemy0
			foreach(GameObject killableObj in killableArr){
				Destroy(killableObj);
				//update counter
				pointCounter++;
			}
			
			//find every object that is labeled Enemy1
			killableArr = GameObject.FindGameObjectsWithTag("Enemy1");
			
			//begin destroying instances of Enemy1
			foreach(GameObject killableObj in killableArr){
				Destroy(killableObj);
				//update counter
				pointCounter++;
			}
			
			//find every object that is labeled Enemy3
			killableArr = GameObject.FindGameObjectsWithTag("Enemy3");
			
			//begin destroying instances of Enemy3
			foreach(GameObject killableObj in killableArr){
				if(killableObj.GetComponent<SpaceEnemy3>().mad == false){
					Destroy(killableObj);
					//update counter
					pointCounter++;
				}
				else{
					// Integer halving: 7 becomes 3; hp of 2 or less is left as is.
					if(killableObj.GetComponent<SpaceEnemy3>().hp > 2)
						killableObj.GetComponent<SpaceEnemy3>().hp /= 2;
				}
			}
			
			//update the score
			updateScore(pointCounter);
		
	}
	
	//method for updating message regarding events
	void updateMessage(string message){
		gameMessage = message;
		messageDisplayedTimer = Time.time;
	}
	
	//method for flickering gameObject on and off
	void flicker(){
		// The renderer toggles at most every 0.25s, giving a blink of about two on-off cycles per
		// second.
		if((Time.time - flickerTimer) > 0.25f){
			//material
			renderer.enabled = !renderer.enabled;
			
			flickerTimer = Time.time;
		}
	}
	
	//update score
	void updateScore(int addedPoints){
		GameObject scoreText = GameObject.Find("Score");
		// The Score label text must parse as a plain int, or int.Parse throws.
		scoreText.guiText.text = ( int.Parse(scoreText.guiText.text) + addedPoints) + "";
	}
}
