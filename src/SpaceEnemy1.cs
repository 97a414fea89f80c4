using UnityEngine;

/// <summary>
/// Enemy1 chases the player at a fixed speed and dies to one shot for 3 points.
/// </summary>
public class SpaceEnemy1 : MonoBehaviour {
//SpaceEnemy1
// This script controls AI object movement.

public float ai1ms = 6.0f;
public float size = 49.0f;
public float defaultHeight = 0.50f;
private Vector3 playerPos;
private GameObject explosion;
private bool alreadyHit = false;
	
void Start () {
	//find player
	playerPos = GameObject.FindWithTag("Player").transform.position;
	
	//set soud
	explosion = GameObject.Find("pop");
	
	//set spawn position
	Vector3 spawnPos = generatePos(-size,size);
	transform.position = validSpawn(spawnPos);
	
	// use the collider bug fix
	alreadyHit = false;
}

void FixedUpdate(){
	//update player position
	playerPos = GameObject.FindWithTag("Player").transform.position;
	
	//direction to run in (object position to player position)
	Vector3 dir = (playerPos - transform.position);
	
	//apply velocity
	rigidbody.velocity = dir.normalized*ai1ms;
	
	//check bounds
	if(Mathf.Abs(transform.position.x) > 50.0f || Mathf.Abs(transform.position.z) > 50.0f){
		Destroy(gameObject);
	}
}

void OnCollisionEnter(Collision c){
	if(c.collider.tag == "Shot" && alreadyHit == false){
		alreadyHit = true;
		explosion.audio.Play();
		//update points
		GameObject scoreText = GameObject.Find("Score");
		// Adding 3.0f makes this a float sum; the integer result parses back as an int.
		scoreText.guiText.text = ( int.Parse(scoreText.guiText.text) + 3.0f) + "";
		
		//db the shot and self
		Destroy(gameObject);
		Destroy(c.gameObject);
	}
}

Vector3 generatePos(float min, float max){
	//generate random x and z int values
	float randX = Random.Range(min,max);
	float randZ = Random.Range(min,max);
	
	//return a vector3 with randX and randZ
	return new Vector3(randX,defaultHeight,randZ);
}

Vector3 validSpawn(Vector3 spawnPos){
	while(Vector3.Distance(playerPos,spawnPos) < 15.0f){
		spawnPos = generatePos(-size,size);
	}
	return spawnPos;
}
}
