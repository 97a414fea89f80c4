/*
 * Handles a brick struck by the ball: the trigger reflects the ball, shakes the camera, plays a
 * hit sound, lowers health and adds score to the player. Health comes from the first letter of the
 * name (B and G 1, Y 2, R 3); any other letter leaves it 0, so one hit breaks the block. When
 * health falls below 1 the block may drop a power-up, checks for a win and is destroyed; otherwise
 * its texture changes.
 */
using UnityEngine;

public class Block : MonoBehaviour 
{
		private int health;
		public bool half_height = true;
		private Texture2D tex5;
		private Texture2D tex6;
		private GameObject sound;
		public GameObject mypowerup;
		// Use this for initialization

		void Start () 
		{
				tex5 = new Texture2D(512,512);
				tex6 = new Texture2D(512,512);
				if (name.Substring(0,1).Equals("B"))
				{
						health = 1;
				}
				else if (name.Substring(0,1).Equals("Y"))
				{
						health = 2;
				}
				else if (name.Substring(0,1).Equals("R"))
				{
						health = 3;
				}
				else if (name.Substring(0,1).Equals("G"))
				{
						health = 1;
				}
				if (half_height)
				{
						transform.localScale = new Vector3(1, 0.5f, 1);
				}
				else
				{
						transform.localScale = new Vector3(1, 0.9f, 1);
				}
				renderer.material.shader = Shader.Find("Sprites/Default"); 
				tex5 = Resources.Load("TextureYellow",typeof(Texture2D)) as Texture2D;
				tex6 = Resources.Load("Texture2",typeof(Texture2D)) as Texture2D;
				sound = new GameObject();
				sound.gameObject.AddComponent<AudioSource>();
				sound.audio.clip = Resources.Load("hit") as AudioClip;
				mypowerup = Resources.Load("powerup",typeof(GameObject)) as GameObject;
		}
	
		// Update is called once per frame
		void Update () 
		{
	
		}

		void OnTriggerEnter(Collider col) 
		{
				if (col.gameObject.tag.Equals("Ball"))
				{
						// A ball centre above the block's y plus 0.175 or below its y minus 0.25
						// counts as a top or bottom hit; the vertical velocity flips only while
						// CollisionCount is 0, and setting it to 1 blocks another flip for Ball's
						// next two fixed steps.
						if (gameObject.transform.position.y < col.gameObject.transform.position.y - 0.175f || gameObject.transform.position.y - 0.25f > col.gameObject.transform.position.y)
						{
								Ball ball = (Ball)col.gameObject.GetComponent(typeof(Ball));
								if (ball.CollisionCount == 0)
								{
										Vector3 velocity = ball.getVelocity();
										ball.setVelocity(new Vector3(velocity.x, -velocity.y, 0));
										// Moves the ball one step along its new velocity at once.
										col.gameObject.transform.Translate(ball.getVelocity());
										ball.CollisionCount = 1;
								}
						}
						//collsion down
						if (gameObject.transform.position.y > col.gameObject.transform.position.y)
						{
								if (gameObject.transform.position.y - 0.5f < col.gameObject.transform.position.y)
								{
										// Ball more than half a unit left or right of the block centre: flip
										// horizontal velocity as well.
										if (gameObject.transform.position.x < col.gameObject.transform.position.x - 0.5f || gameObject.transform.position.x - 0.5f > col.gameObject.transform.position.x)
										{
												Ball ball = (Ball)col.gameObject.GetComponent(typeof(Ball));
												if (ball.CollisionCountX == 0)
												{
														Vector3 velocity = ball.getVelocity();
														ball.setVelocity(new Vector3(-velocity.x, velocity.y, 0));
														col.gameObject.transform.Translate(ball.getVelocity());
														ball.CollisionCountX = 1;
												}
										}
								}
						}
						Camera.main.gameObject.SendMessage("Shake");
						sound.audio.Play();
						health--;
						GameObject player = GameObject.Find ("Player");
						PlayerBlock  p = (PlayerBlock)player.gameObject.GetComponent(typeof(PlayerBlock));
						if (health < 1)
						{
								// Random.value lies in 0 to 1, so n lies in 0 to 10 and its floor
								// reaches 8 or more about one time in five; for example 8.4 floors
								// to 8 and spawns a power-up.
								float n = Random.value*10;
								if (Mathf.Floor(n)>=8)
								{
										Instantiate(mypowerup,gameObject.transform.position, transform.rotation);
								}
								print (GameObject.FindGameObjectsWithTag("Blocks").Length);
								// Destroy takes effect after the frame, so the block drops its tag
								// first; a count of 0 then means no block is left, however many
								// break in this frame.
								gameObject.tag = "Untagged";
								if (GameObject.FindGameObjectsWithTag("Blocks").Length < 1)
								{
										print("WIN");
										p.win();
								}
								p.addScore(25);
								Destroy(gameObject);
				
						}
						else if (health == 1)
						{
								// An R block goes 3, 2, 1, 0: at 2 it shows TextureYellow and
								// scores 10, at 1 it shows Texture2 and scores 15, and breaking
								// scores 25.
								renderer.material.mainTexture = tex6;
								p.addScore(15);
						}
						else if (health == 2)
						{
								renderer.material.mainTexture = tex5;
								p.addScore(10);
						}
				
				}
		}

}
