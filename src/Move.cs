/*
 * Drives the snake game from the head object. On Start it builds a 14x14 backdrop and a ring of
 * wall cubes. Then, on each physics step, it reads the arrow keys, moves the head one cell every
 * speed steps, and shifts each Body segment into the cell of the one ahead. The same step adds
 * obstacle walls and levels as score grows, times the active power-up and spawns new pickups.
 * Other scripts call in to report eating, power-ups and game over, and they read bodyCount,
 * prevPos and number_of_O to place objects.
 */
using UnityEngine;

public class Move : MonoBehaviour {
	/// <summary>
	/// Heading code as applied in FixedUpdate: 0 up, 1 right, 2 down, 3 left.
	/// </summary>
	private int direction;
	private int timer; 
	/// <summary>
	/// Heading used on the last actual move. Starting at 2 means the up key is refused until the
	/// first move.
	/// </summary>
	private int lastDirection = 2;
	/// <summary>
	/// Fixed steps between moves, so lower is faster. It is 8 at level 1 and drops by 2 per level.
	/// </summary>
	private int speed = 8;
	private int bodyCount;
	private Vector3 prevPos = new Vector3(0,0,0);
	private bool gameOver;
	private int powerUpCount;
	/// <summary>
	/// Fixed steps to wait, while no power-up exists, before spawning the next one.
	/// </summary>
	private int powerUpNum = 500;
	private bool isPowerUp;
	private int score;
	private int powerUpTimer;
	private int powerUpTimerCount;
	private string powerName = "";
	private int flash;
	private GameObject titleTex;
	private int number_of_O;
	private int wall_build_count = 1;
	private int level = 1;
	private GameObject powerGUI;
	private GameObject scoreGUI;
	private bool titleScreen = true;

public int getN() {
		return number_of_O;}
	
	public int getBodyCount(){
		return bodyCount + 1;}
	
void Start () {
		scoreGUI = GameObject.Find("Score");
		powerGUI = GameObject.Find("PowerUpTxt");
		Texture2D tex = new Texture2D(512, 512);
		tex = Resources.Load("Texture8", typeof(Texture2D)) as Texture2D;
		titleTex = new GameObject("Title");
		titleTex.AddComponent("GUITexture");
		titleTex.guiTexture.texture= Resources.Load("SnakeTitle", typeof(Texture2D)) as Texture2D;
		titleTex.transform.Translate(new Vector3(0.5f,0.5f,0.0f));
		
		// i is the side length 14 and i/2 is 7, so j gives coordinates -7..6. Backdrop cubes sit
		// at z=1 behind the play plane. The four wall sides are each offset by one, so together
		// they cover all 56 border cells of the -7..7 square once, named Wall0..Wall55.
		for (int i = 14, j = 0; j < i; j++) {
			//backdrop stage for outside of play area
			for (int h = 0; h < i; h++){
					GameObject n = GameObject.CreatePrimitive(PrimitiveType.Cube);
					n.name = "Stage";
					n.transform.position = new Vector3((j - i/2), (h - i/2), 1);
					n.renderer.material.mainTexture = tex;	
				}
			GameObject a = GameObject.CreatePrimitive(PrimitiveType.Cube);
			a.name = "Wall" + j;
			a.transform.position = new Vector3((j - i/2), -(i/2), 0);
			a.AddComponent("WallCollision");
			
			a = GameObject.CreatePrimitive(PrimitiveType.Cube);
			a.name = "Wall" + (j + i);
			a.transform.position = new Vector3((j - i/2) + 1, (i/2), 0);
			a.AddComponent("WallCollision");
			
			a = GameObject.CreatePrimitive(PrimitiveType.Cube);
			a.name = "Wall" + (j + i*2);
			a.transform.position = new Vector3(-(i/2), (j - i/2) + 1, 0);
			a.AddComponent("WallCollision");
			
			a = GameObject.CreatePrimitive(PrimitiveType.Cube);
			a.name = "Wall" + (j + i*3);
			a.transform.position = new Vector3((i/2), (j - i/2), 0);
			a.AddComponent("WallCollision");}
	}
	
void FixedUpdate () {
		controls();

		if (gameOver == false && titleScreen == false) {
			//Checks score for new wall creation
			if (score > 299 * wall_build_count) {
				for (int w = 0; w < 3; w ++) {
					number_of_O += 1;
					bool noCollision = false;
					GameObject o = GameObject.CreatePrimitive(PrimitiveType.Cube);
					o.name = "Wall_O" + number_of_O.ToString();
					o.AddComponent("WallCollision");
					// Redraws until the cube avoids the food, the head, the four cells next to the
					// head, every body segment and earlier obstacles.
					while (noCollision == false) {
						int x = Random.Range (-6, 7);
						int y = Random.Range (-6, 7);
						o.transform.position = new Vector3(x,y,0);
						noCollision = true;
					
						GameObject g = GameObject.Find("Food");
						
						if (g.transform.position == o.transform.position) {
							noCollision = false;
							continue;
						}
						
						GameObject n = GameObject.Find("Head");
						Vector3 nextSpot = GameObject.Find("Head").transform.position;
						
						if (n.transform.position == o.transform.position) {
							noCollision = false;
							continue;
						}
						
						nextSpot.y +=1;
						if (nextSpot == o.transform.position) {
							noCollision = false;
							continue;
						}
						
						nextSpot.y -= 2;
						if (nextSpot == o.transform.position) {
							noCollision = false;
							continue;
						}
						nextSpot.y +=1; nextSpot.x+=1;
						if (nextSpot == o.transform.position) {
							noCollision = false;
							continue;
						}
						nextSpot.x -=2;
						if (nextSpot == o.transform.position) {
							noCollision = false;
							continue;
						}
						
						for (int i = 1; i < bodyCount + 1; i++) {
							
						
							GameObject p = GameObject.Find("Body" + i);
							
							if (p.transform.position == o.transform.position) {
								noCollision = false;
								break;
							}
						}
							
						// number_of_O was already incremented for this cube, so the bound stops
						// before comparing it with itself.
						for (int i = 1; i < number_of_O; i++) {
								
							GameObject p = GameObject.Find("Wall_O" + i);

							if (p.transform.position == o.transform.position) {
								noCollision = false;
								break;}}
					
					}}
					wall_build_count += 1;
			}
			
			
			//Checks score for new level
				if (score > 1199 * level) {
					for (int i = 1; i <= number_of_O; i++) {
						GameObject x = GameObject.Find("Wall_O" + i);
						Destroy(x);
					}
					number_of_O = 0;
					speed = speed - 2;
					level += 1;
				}
		
			//PowerUp Manager
			if (powerName.Equals("") == false) {
				// When the timer runs out the power-up ends and speed returns to the current
				// level's speed.
				if (powerUpTimerCount == powerUpTimer) {
					powerUpTimerCount = 0;
					powerName = "";
					powerGUI.guiText.text = "";
					// 10 - 2*level reproduces the level speed schedule: 8 at level 1, 6 at level
					// 2. This also undoes the slow power-up.
					speed = 10 - level * 2;
					powerGUI.SetActive(true);
					flash = 0;
				}
			
				else powerUpTimerCount += 1;
				
				//FLASHING TIMER
				flash += 1;
				if (flash == 17) {
					flash = 0;
					powerGUI.SetActive(true);
				}
				if (flash > 11){
					powerGUI.SetActive(false);
				}
					

				}
			
			//Update Score GUI
			scoreGUI.guiText.text = "Score: " + score;
			
			//PowerUp Creator
			if (isPowerUp == false) {
				// Counts only while no pickup exists. CreatePowerUp resets the count and draws the
				// next wait.
				powerUpCount += 1;
				if (powerUpNum == powerUpCount) {
					CreatePowerUp();
				}
			}
			
			//Directional Movement
			timer += 1;
			// With speed 8, timer reaches 8 and the head moves on every 8th fixed step.
			if (timer > speed-1) {
				timer = 0;
			
				// prevPos takes the head's old cell, and each segment takes prevPos and hands its
				// own old cell on. Afterwards prevPos holds the last segment's old cell, which is
				// where FoodChangePos spawns the new tail.
				prevPos = transform.position;
				if (direction == 0) {
					transform.Translate(new Vector3(0,1,0));
				}
				if (direction == 1) {
					transform.Translate(new Vector3(1,0,0));
				}
				if (direction == 2) {
					transform.Translate(new Vector3(0,-1,0));
				}
				if (direction == 3) {
					transform.Translate(new Vector3(-1,0,0));
				}
				// Reversal checks use this rather than direction, so several key presses between
				// moves cannot turn the head back onto itself.
				lastDirection = direction;			
				
			//Handles Body Movement
				if (bodyCount > 0) {
					GameObject firstBody = GameObject.Find("Body1");
					Vector3 temp = firstBody.gameObject.transform.position;
					firstBody.GetComponent<Body>().move(prevPos);
					prevPos = temp;
				}
				for (int i = 2; i < bodyCount + 1; i++) {
					GameObject obj = GameObject.Find("Body" + i);
					Vector3 temp = obj.gameObject.transform.position;
					obj.GetComponent<Body>().move(prevPos);
					prevPos = temp;
				}
			}
		}
	}

	public void incrementBody() {
		bodyCount += 1;
	}
	
	public Vector3 getPrevPos() {
		return prevPos;
	}

	private void controls() {
		if (titleScreen == true) {
			// Arrow keys are ignored until Enter leaves the title, because of the else-if chain.
			if (Input.GetKey (KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter)) {
				titleScreen = false;
				Destroy(titleTex);
			}
		}
		
		else if (gameOver == true) {
			if (Input.GetKey (KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter)) {
				// Reloads scene 0, which restarts everything from its initial state.
				RESET_GAME();
			}
			
			else if (Input.GetKey (KeyCode.Backspace)) {
           		 Application.Quit();
			}
		}
		//Hitting arrow key for movement
		else if (Input.GetKey(KeyCode.UpArrow) && lastDirection != 2) {
            direction = 0;}
		else if (Input.GetKey(KeyCode.RightArrow) && lastDirection != 3) {
            direction = 1;}
		else if (Input.GetKey(KeyCode.DownArrow) && lastDirection != 0) {
            direction = 2;}
		else if (Input.GetKey(KeyCode.LeftArrow) && lastDirection != 1) {
            direction = 3;}

	}
	
	/// <summary>
	/// Setting gameOver stops FixedUpdate's game logic, while controls() still runs to catch Enter
	/// or Backspace.
	/// </summary>
	public void GameOver() {
		gameOver = true;
		powerGUI.guiText.text = "GAMEOVER\npress enter";
		powerGUI.SetActive(true);
	}
	
	public void RESET_GAME() {
		Application.LoadLevel(0);
	}

	private void CreatePowerUp() {
		isPowerUp = true;
		powerUpCount = 0;
		// Next wait is 200..1199 steps.
		powerUpNum = Random.Range (200, 1200);
		GameObject p = GameObject.CreatePrimitive(PrimitiveType.Cube);
		p.AddComponent("PowerUp");
			
		bool noCollision = false;
		// Same rejection sampling as the obstacles, against food, head, segments and obstacles.
		while (noCollision == false) {
			
			int x = Random.Range (-6, 7);
			p.transform.position = new Vector3(x,0,0);
			
			x = Random.Range (-6, 7);
			p.transform.position = new Vector3(p.transform.position.x,x,0);
			noCollision = true;
			
			GameObject o = GameObject.Find("Food");
			
			if (o.transform.position == p.transform.position) {
				noCollision = false;
				continue;
				}
			
			
			GameObject f = GameObject.Find("Head");
			
			if (f.transform.position == p.transform.position) {
				noCollision = false;
				continue;
			}
			
			
			for (int i = 1; i < bodyCount + 1; i++) {
				
			
				GameObject b = GameObject.Find("Body" + i);
				
				if (b.transform.position == p.transform.position) {
					noCollision = false;
					break;
				}
			}
			
			for (int i = 1; i <= number_of_O; i++) {
					
				GameObject b = GameObject.Find("Wall_O" + i);

				if (b.transform.position == p.transform.position) {
					noCollision = false;
					break;}
			}
				

			}

			
		}
		
		public void ApplyPowerUp(int powerUp) {
			// Every pickup is worth 25 points. Clearing isPowerUp lets the spawn counter run
			// again.
			score += 25;
			
			isPowerUp = false;
			powerUpTimerCount = 0;
			// Codes come from PowerUp as Random.Range(0,4), i.e. 0 to 3, one branch each.
			if (powerUp == 0) {
				powerName = "score";
				powerUpTimer = 350;
				powerGUI.guiText.text = "SCOREx2.5";
			}
		
			else if (powerUp == 2) {
				powerName = "slow";
				powerUpTimer = 350;
				powerGUI.guiText.text = "SLOW";
				// Moves happen every 12th step until the power-up timer expires and restores the
				// level speed.
				speed = 12;
			}
			else if (powerUp == 3) {
				powerName = "+200";
				powerUpTimer = 150;
				powerGUI.guiText.text = "SCORE +200";
				score += 200;
			}
			else if (powerUp == 1) {
				powerName = "+200";
				powerUpTimer = 150;
				powerGUI.guiText.text = "FREE FOOD";
				// Grows the snake immediately; AddSnake also awards the normal eat score.
				GameObject b = GameObject.Find("Food");
				FoodChangePos m = (FoodChangePos)b.gameObject.GetComponent(typeof(FoodChangePos));
				m.AddSnake();
			}
			
		}

		public void increaseScore(int num) {
			score += num;
		}
		
		/// <summary>
		/// Returns an empty string when no power-up is active.
		/// </summary>
		public string usingPower() {
			return powerName;
		}
		
		/// <summary>
		/// Called when a pickup expires uncollected, so FixedUpdate resumes counting toward the
		/// next spawn.
		/// </summary>
		public void PowerOff() {
			isPowerUp = false;}
	
}
