using UnityEngine;

/// <summary>
/// Enemy2 drifts slowly, takes hp shots to kill, and pulls Enemy0 pieces and shots toward itself
/// within gravityRange.
/// </summary>
public class SpaceEnemy2 : MonoBehaviour {
//SpaceEnemy2
// This script controls AI object movement and is an object that pulls in Enemy0s and shots with its gravity

public int pointValue = 10;
public int hp = 10;
public float ai2ms = 3.0f;
public float size = 45.0f;
private float defaultHeight = 0.50f;
public float gravityRange = 10.0f;
public float gravityStrength = 3000.0f;
public float bounceVelocity = 50.0f;
private Vector3 playerPos;
private GameObject explosion;
private bool alreadyHit = false;
private Collider[] gravityArr;

void Start () {
	playerPos = GameObject.FindWithTag("Player").transform.position;
	
	//find pop sound
	explosion = GameObject.Find("pop");
	
	// set position to spawn position, and arrange a position
	Vector3 spawnPos = generatePos(-size,size);
	transform.position = validSpawn(spawnPos);
	
	//informing scripting engine that the objects are not in collision
	alreadyHit = false;
	
	//spin
	rigidbody.AddTorque(new Vector3(0,20.0f,0));
	}

void FixedUpdate(){
	//update player position
	playerPos = GameObject.FindWithTag("Player").transform.position;
	
	gravityArr = Physics.OverlapSphere(transform.position, gravityRange);
			
	foreach(Collider c in gravityArr){				
		//pulled in by the gravity
		
		if(c.tag == "Enemy0"){	
			//scale velocity
			c.collider.rigidbody.velocity *= (50.0f-1.0f)*Time.deltaTime;
			
			//vector direction
			Vector3 dir = transform.position - c.transform.position;
			
			//pull in enemy
			c.rigidbody.AddForce(dir * gravityStrength * Time.deltaTime);
		}
		
		if(c.tag == "Shot"){	
			//vector direction
			Vector3 dir = transform.position - c.transform.position;
			
			//reduce velocity
			c.rigidbody.velocity *= 0.99f;
			
			//pull in shot
			c.rigidbody.AddForce(dir * gravityStrength * 5.0f * Time.deltaTime);
		}
	}
}


void OnCollisionEnter(Collision c){
	// A shot costs one hp while hp is above 1; the last hit pays pointValue and destroys it.
	if(c.collider.tag == "Shot" && hp > 1){
		hp--;
		explosion.audio.Play();
		Destroy(c.collider.gameObject);
	}
	else if(c.collider.tag == "Shot" && alreadyHit == false && hp <= 1){
		//destroy shotPrefab object
		Destroy(c.collider.gameObject);
		
		alreadyHit = true;
		explosion.audio.Play();
		//update points
		GameObject scoreText = GameObject.Find("Score");
		scoreText.guiText.text = ( int.Parse(scoreText.guiText.text) + pointValue)+ "";
		Destroy(gameObject);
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
