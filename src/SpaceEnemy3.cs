using UnityEngine;

/// <summary>
/// Enemy3 blobs chase each other and merge; hp sets their size, and from enrageValue points on they
/// turn mad and chase the player.
/// </summary>
public class SpaceEnemy3 : MonoBehaviour {
//SpaceEnemy3
// This script controls AI object movement.
// Goal is to absorb other space enemy 3s if they get too close. 
// Provides for a much more interesting collision reaction between objects while still remaining asthethetically pleasing (i think)

public Vector3 velocity;
public int hp = 1;
public float ai3ms = 5.0f;
public float size = 48.0f;
public float distance = 500.0f;
public float absorbRange = 1.1f;
public int totalPointValue = 0;
public int enrageValue = 10;
public bool mad = false;
private float defaultHeight = 0.5f;
private Vector3 playerPos;
private GameObject explosion;
private bool alreadyHit = false;
private Collider[] absorbArr;
private GameObject[] blobArr;
private Vector3 closestDirection;
private bool newSpawn = true;
private bool generatedSpawn = false;
private bool receivedPosition = false;
private bool receivedSize = false;
private bool pointSet = false;
private bool targetAcquired = false;
public float maxDistance = 500.0f;

void Start () {
	//find and cache player object
	playerPos = GameObject.FindWithTag("Player").transform.position;
	
	//find pop sound
	explosion = GameObject.Find("pop");
	
	// use collider bug fix
	alreadyHit = false;
	
	//zero at start
	closestDirection = new Vector3(0,0,0);
		
	}
void FixedUpdate(){
	//set size
	transform.localScale = new Vector3(hp, defaultHeight, hp);
	
	//absorb range is based on size
	absorbRange = hp + 1;
	
	//reset distance
	distance = maxDistance;

	//generate valid spawn position
	if(newSpawn == true && generatedSpawn == false){
		//set a spawn position
		Vector3 spawnPos = generatePos(-size,size);
		
		//validate the spawn position
		transform.position = validSpawn(spawnPos);
		
		totalPointValue = 2;
		
		//stop this from running again
		newSpawn = false;
		
		//stop on all copies
		generatedSpawn = true;
	}
	
	//update player position
	playerPos = GameObject.FindWithTag("Player").transform.position;
			
	//find Enemy3s nearby
	//grab objects in a sphere around instanced object
	absorbArr = Physics.OverlapSphere(transform.position, absorbRange);
				
	//if the absorbArr has a enemy3 in, and it is not itself absorbs the object
	foreach(Collider c in absorbArr){				
		//absorb things of the same point value into a bigger one; a blob already hit or absorbed
		//this step (its Destroy waits for the frame's end) takes no further part
		if(!alreadyHit && c.tag == "Enemy3" && c.collider.gameObject != gameObject && totalPointValue == c.collider.gameObject.GetComponent<SpaceEnemy3>().totalPointValue){
			//spawn a copy with hp summed
			GameObject newInstance = Instantiate(Resources.Load<GameObject>("EnemyParent3")) as GameObject;
					
			//send the SetHP event
			newInstance.SendMessage("setHp",hp);
				
			//send the newInstance a message with the selfLocation
			Vector3 selfLocation = transform.position;
			newInstance.SendMessage("setLocation",selfLocation);
			
			//send the scoreValue
			Debug.Log(c.collider.gameObject.GetComponent<SpaceEnemy3>().totalPointValue*2);
			// The new blob gets the sum of both parts' points, added onto its own 0.
			newInstance.SendMessage("setPointValue", totalPointValue*2);
			
			//destroy the object
			c.gameObject.GetComponent<SpaceEnemy3>().alreadyHit = true;
			Destroy (c.gameObject);
			//Destroy self or death spiral of blob objects
			alreadyHit = true;
			Destroy(gameObject);
			//this object of Enemy3 type has stopped targeting.
			targetAcquired = false;
			
		}
		//absorb things of smaller point value
		else if(!alreadyHit && c.tag == "Enemy3" && c.collider.gameObject != gameObject && totalPointValue < c.collider.gameObject.GetComponent<SpaceEnemy3>().totalPointValue){
			//send the SetHP event
			c.gameObject.SendMessage("setHp",hp);
			
			//increase the pointValue 
			c.gameObject.SendMessage("setPointValue", totalPointValue);
			
			//Destroy self or death spiral of blob objects
			alreadyHit = true;
			Destroy(gameObject);
			//this object of Enemy3 type has stopped targeting.
			targetAcquired = false;
		}
		else if(c.tag == "Enemy3" && c.collider.gameObject != gameObject && totalPointValue > c.collider.gameObject.GetComponent<SpaceEnemy3>().totalPointValue){
			//do nothing to this object of Enemy3 type
			targetAcquired = false;
		
		}		
	}//end of foreach
	
	//keep finding enemy3 to eat until 
	if(totalPointValue < enrageValue && !mad){
			//grab all objects tagged with Enemy3
			blobArr = GameObject.FindGameObjectsWithTag("Enemy3");
			
			//if the distance is not itself
			foreach(GameObject blob in blobArr){
				// Blobs at exactly the origin are skipped as targets.
				if(distance > Vector3.Distance (blob.transform.position, transform.position) && blob.gameObject != gameObject && blob.transform.position != new Vector3(0,0,0)){
					//if the distance is shorter than the current one, assign it as the closest possible thing and set distance to closest
					distance = Vector3.Distance (blob.transform.position, transform.position);
					closestDirection = blob.transform.position - transform.position;
				
					//bump up target aquired
					targetAcquired = true;
				}//end of distance else
			}//end of blobArr loop
	}//end of painting AI to find other blobs

	//set mad and target the player
	if(mad == true || totalPointValue >= enrageValue){
		//set material
		renderer.material = Resources.Load<Material>("Enemy3Mad");
		
		//set as mad
		mad = true;
		
		//send the distance vector to the target a player
		closestDirection = playerPos - gameObject.transform.position;
		
		//make sure the Mad ai start targeting automatically
		targetAcquired = true;
	}
		
	//save the velocity
	velocity = rigidbody.velocity;
	
	//move towards the closest blob or if mad, the player.
	rigidbody.velocity = closestDirection.normalized*ai3ms;

}//end of FixedUpdate

/// <summary>
/// Adds to hp rather than setting it.
/// </summary>
void setHp(int newHp){
	hp += newHp;
	
	//stop spawning at random locations for this object
	newSpawn = false;	
}

void setLocation(Vector3 newObjPos){
	transform.position = newObjPos;
}

void setPointValue(int pointValue){
		totalPointValue += pointValue;
}

/// <summary>
/// Each shot costs one hp and shrinks the blob; the last hit pays totalPointValue.
/// </summary>
void OnCollisionEnter(Collision c){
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
		scoreText.guiText.text = ( int.Parse(scoreText.guiText.text) + totalPointValue)+ "";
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
