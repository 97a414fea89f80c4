using UnityEngine;

/// <summary>
/// Enemy0 splits when shot: scale above 2.1 gives two children of 1.5, and smaller pieces are only
/// removed.
/// </summary>
public class SpaceEnemy0 : MonoBehaviour {
// SpaceEnemy0
// This script divides the object up if hit by a bullet shot from the player and sets the mass of the pieces based on their scale
// The purpose is to simulate the destruction of an object within space

private GameObject explosion;
private string path;
public float babyExplosionForce = 1000.0f;
private float defaultHeight = 0.50f;
private bool alreadyHit = false;
public float ai0ExplosionForce = 5000.0f;
public Vector3 playerPos;
public float size = 49.0f;
public float smashSpeed = 40.0f;


void Start (){
	//setExplosion sound
	explosion = GameObject.Find("pop");
	
	//set path for obtaining baby prefab
	path = "EnemyParent0";
	
	//informing scripting engine that the objects are not in collision
	alreadyHit = false;
	
	//set the player.
	playerPos = GameObject.FindWithTag("Player").transform.position;
	
	//If there is extra room to grow and subdivide
	if(transform.localScale.x > 2.5f){
		int rand = 1;

		//generate a spawn position
		rand = Random.Range(1,5);
		float randPos = Random.Range(-size,size);
		Vector3 spawnPos = new Vector3(0,defaultHeight,0);
		spawnPos = generatePos(-size,size);
		
		//validate spawn location
		transform.position = validSpawn(spawnPos);
			
		//generate object as if hit by another object
		Vector3 position = transform.position;
		//choose a side
		rand = Random.Range(1,5);
		float xAxis = 0;
		float zAxis = 0;
		// Random.Range with int bounds excludes the top, so rand is 1..4 and the default case is
		// never taken.
		switch(rand)
		{
			case 1: xAxis = Random.Range(-5.0f,5.0f);
					zAxis = -5.0f;
					break;
			case 2: xAxis = Random.Range(-5.0f,5.0f);
					zAxis = 5.0f;
					break;
			case 3: zAxis = Random.Range(-5.0f,5.0f);
					xAxis = -5.0f;
					break;
			case 4: zAxis = Random.Range(-5.0f,5.0f);
					xAxis = 5.0f;
					break;
			default: Debug.Log("Invalid random side generated");
					break;
		}
		// The blast centre sits on the chosen side, pushing the piece toward the arena's opposite
		// side.
		position.x -= xAxis;
		position.z -= zAxis;
		rigidbody.AddExplosionForce(ai0ExplosionForce,position,10.0f);
		tag = "Enemy0";
	}
}

void FixedUpdate(){
	//check bounds and then destroy gameObject
	if(Mathf.Abs(transform.position.x) > 50.0f || Mathf.Abs(transform.position.z) > 50.0f){
		Destroy(gameObject);
	}
}

void OnCollisionEnter(Collision c){
	//split if hit by shot
	if(c.collider.tag == "Shot"){
		
		//spawn babies
		spawnBabies(c);
	}
	
	if(c.collider.tag == "Enemy1"){
		//if moving fast enough, destroy
		if(c.gameObject.rigidbody.velocity.magnitude > smashSpeed){
			Destroy(c.gameObject);
			explosion.audio.Play();
		}
	}
	
	if(c.collider.tag == "Enemy0"){
		
		//if moving fast enough, spawn babies and destroy both objects
		if(c.gameObject.rigidbody.velocity.magnitude > smashSpeed)
		{
		// Only the other piece's speed counts, so of two colliding pieces, only the one hit by a
		// fast piece splits.
		spawnBabies(c);
		}
	
	}
	
}

void spawnBabies(Collision o){
	// alreadyHit stops a second collision in the same step from spawning a second set of children.
	if(alreadyHit == false)
	{
		//set boolean, point distribution, position and scale
		alreadyHit = true;
		Vector3 pos = o.transform.position;
		float sc = transform.localScale.x;
		// This destroys whatever hit this piece, the shot or the other Enemy0.
		Destroy(o.gameObject);
		Destroy(gameObject);
	
	
		//begin making baby squids as needed
		System.Collections.Generic.List<GameObject> babies = new System.Collections.Generic.List<GameObject>();
		int scoreCounter = 1;
		// Scale above 2.1 gives 3 points and two 1.5 children; 1.1 to 2.1 gives 2 points with no
		// children; the rest give 1.
		if(sc > 2.1f){
			babies.Add(makeBaby());
			babies.Add(makeBaby());
			sc = 1.5f;
			scoreCounter = 3;
		}
		else if(sc > 1.1f){
			sc = 0.75f;
			scoreCounter = 2;
		}
		
		//define counter
		int loopCount = 0;
		
		//foreach
		foreach(GameObject baby in babies){
			baby.transform.localScale = new Vector3(sc,1,sc);
			baby.tag = "Enemy0";
			// Mass grows with area: scale 1.5 gives mass 2.25, so the force below gives each child
			// similar speed.
			baby.rigidbody.mass = sc*sc*1.0f;
			float randPosX = 0;
			float randPosZ = 0;
			// Even and odd children land on opposite diagonals, 1 to 2 units from the hit point.
			if(loopCount % 2 == 0){
				randPosX = Random.Range(-2.0f,-1.0f);
				randPosZ = Random.Range(-2.0f,-1.0f);
			}else{
				randPosX = Random.Range(1.0f,2.0f);
				randPosZ = Random.Range(1.0f,2.0f);
			}
		
			randPosX += pos.x;
			randPosZ += pos.z;
		
			
			baby.transform.position = new Vector3(randPosX,defaultHeight,randPosZ);
		
			baby.rigidbody.AddExplosionForce(babyExplosionForce*baby.rigidbody.mass,pos,5.0f);
			
			loopCount ++;
		}
		
		
		//increment counter
		GameObject scoreText = GameObject.Find("Score");
		
		scoreText.guiText.text = ( int.Parse(scoreText.guiText.text) + scoreCounter)+ "";
	
		//sound
		explosion.audio.Play();
	}
}

GameObject makeBaby(){
	return Instantiate(Resources.Load<GameObject>(path)) as GameObject;
}

Vector3 generatePos(float min, float max){
	//generate random x and z int values
	float randX = Random.Range(min,max);
	float randZ = Random.Range(min,max);
	
	//return a vector3 with randX and randZ
	return new Vector3(randX,defaultHeight,randZ);
}

Vector3 validSpawn(Vector3 spawnPos){
	// Retries until the spot is at least 15 units from the player; it depends on the arena holding
	// such a spot.
	while(Vector3.Distance(playerPos,spawnPos) < 15.0f){
		spawnPos = generatePos(-size,size);
	}
	return spawnPos;
}

}
