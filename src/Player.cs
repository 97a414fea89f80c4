using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Grid snake: moves one unit per interval, grows on food and dies on its tail or the edge.
/// </summary>
public class Player : MonoBehaviour {
	public GameObject player;
	public GameObject gui;

	public int score;
	public int tailSize;
	public Material tailMaterial;
	public int deathCondition;
	public GameObject directional;
	public AudioClip explosionSound;

	private AudioSource explosionSource;
	private Vector3 direction = new Vector3(0, 0, 1);
	private float lastInterval;
	public float nextInterval = 1;
	private List<Vector3> positionList = new List<Vector3>();
	private List<GameObject> tailList = new List<GameObject> ();
	public int multiplier = 1;
	public bool playing = true;
	public GameObject explosion;

	public float explosionRadius = 25;
	public float explosionPower = 10;
	// Use this for initialization
	void Start () {
		lastInterval = Time.realtimeSinceStartup;
	}
	
	void Update () {
		float timeElapsed = Time.realtimeSinceStartup;

		//if player is currently alive
		if(playing == true) { 
			gui.guiText.text = "Score: " + score + (multiplier > 1 ? "\nMultiplier(" + multiplier + ")" : "");		
			// A turn is only allowed onto the perpendicular axis, so the snake cannot reverse into
			// itself.
			if(Input.GetKeyDown("w") || Input.GetKey("w")) {
				//prevents player from moving in opposite direction
				if (direction.x != 0) {
				direction = new Vector3(0, 0, 1);
				directional.transform.eulerAngles = new Vector3(0, 0, 0);
				}
			}
			if(Input.GetKeyDown("a") || Input.GetKey("a")) {
				//prevents player from moving in opposite direction
				if (direction.z != 0) {
				direction = new Vector3(-1, 0, 0);
				directional.transform.eulerAngles = new Vector3(0, -90, 0);
				}
			}
			if(Input.GetKeyDown("s") || Input.GetKey("s")) {
				//prevents player from moving in opposite direction
				if (direction.x != 0) {
				direction = new Vector3(0, 0, -1);
				directional.transform.eulerAngles = new Vector3(0, -180, 0);
				}
			}
			if(Input.GetKeyDown("d") || Input.GetKey("d")) {
				//prevents player from moving in opposite direction
				if (direction.z != 0) {
				direction = new Vector3(1, 0, 0);
				directional.transform.eulerAngles = new Vector3(0, 90, 0);
				}
			}
			//Moves based on a certain time interval
			if (timeElapsed > lastInterval + nextInterval) {
				movePlayer(direction);
				timeElapsed = Time.realtimeSinceStartup;
				lastInterval += nextInterval;
			}
		}

		//if player is dead
		if (playing == false) {
		//options
			if(Input.GetKeyDown("q")) {
				Application.LoadLevel(0);
			}
			if(Input.GetKeyDown("r")) {
				Application.LoadLevel(1);
			}
		}
	}
	//collision detection
	void OnCollisionEnter(Collision collision)
	{
		//for food
		if (collision.gameObject.tag == "Food") {
			eatEffect(collision);
			Destroy(collision.gameObject);
			score += 1 * multiplier;
			generateTail();
		}
		//for special food
		if (collision.gameObject.tag == "Special Food") {
			Destroy(collision.gameObject);
			// Special food raises the multiplier before scoring and speeds movement by 25% each
			// time.
			multiplier ++;
			gui.guiText.text += "\nMultiplier(" + multiplier + ")";
			score += 1 * multiplier;
			nextInterval *= .75f;
			generateTail();
		}
		if (collision.gameObject.tag == "Tail Piece") {
			deathCondition = 1;
			loseCondition();
		}

	}
	//moves the player in increments of one unit in a given direction
	void movePlayer(Vector3 direction) {
		// Any step past ±9 on x or z ends the game; the head and the tail do not move.
		if ((player.transform.position.z + direction.z > 9) || (player.transform.position.z + direction.z < -9) || (player.transform.position.x + direction.x > 9) || (player.transform.position.x + direction.x < -9)) {
			direction = new Vector3(0,0,0);
			deathCondition = 2;
			loseCondition();
			return;

		} else {
			player.transform.position = player.transform.position + direction;			
		}
		// Head history is prepended every step, so entry x+1 is where tail piece x must sit.
		positionList.Insert(0, player.transform.position);
		moveTail ();

	}
	//game over state
	void loseCondition() {
		foreach (GameObject go in tailList) {
			var explosionPosition = go.transform.position;
			explosionPosition.y -= 1;
			go.rigidbody.constraints = RigidbodyConstraints.None;
			go.rigidbody.AddExplosionForce(explosionPower, explosionPosition, explosionRadius, 3.0F);
		}
		playing = false;
		if (deathCondition == 1) {
			gui.guiText.text = "GAME OVER\nScore: " + score + "\nYou ate your own tail!\nPress R to begin";
		} else if (deathCondition == 2) {
			gui.guiText.text = "GAME OVER\nScore: " + score + "\nYou ran out of bounds!\nPress R to begin";
		} else {
			gui.guiText.text = "GAME OVER\nScore: " + score + "\nPress R to begin";

		}
	}
	//tail generators, makes a "tail" to follow
	void generateTail() {
		GameObject tail = GameObject.CreatePrimitive (PrimitiveType.Sphere);
		// New pieces wait below the board until moveTail places them on the next step.
		tail.transform.position = new Vector3 (0, -15, 0);
		tail.name = "Tail";
		tail.tag = "Tail Piece";
		tail.AddComponent<Rigidbody>();
		tail.rigidbody.useGravity = false;
		tail.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		tail.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		tail.renderer.material = tailMaterial;
		tailList.Add (tail);

	}

	void moveTail() {
		for(int x = 0; x < tailList.Count; x++) {
			// positionList keeps growing, so it always holds at least tailCount + 1 entries.
			tailList[x].transform.position = positionList[x+1];
		}
	}

	//shows an "explosion" effect
	void eatEffect(Collision collision) {
		GameObject food = collision.gameObject;
		Vector3 spawnPos = food.transform.position;
		GameObject explode = (GameObject)Instantiate(explosion);
		explode.active = true;
		explode.transform.position = spawnPos;
		AudioSource.PlayClipAtPoint(explosionSound, food.transform.position);
	}

}
