/*
 * Moves the ball by a fixed per-step velocity in FixedUpdate, reflecting it off hard-coded top and
 * side bounds and ending it below the bottom. Block sets CollisionCount or CollisionCountX to 1
 * after a bounce; this script counts them on and back to 0, so a block flips each axis at most
 * once in that window. The object named "Ball" calls Die on the Player's PlayerBlock; any other
 * ball destroys itself. FREEZE halts movement until RESET.
 */
using UnityEngine;
using System.Collections;

public class Ball : MonoBehaviour 
{
	private Vector3 velocity = new Vector3(0.0f, -0.15f);
	private bool wallHit = false;
	private int collisionCount = 0;
	private int collisionCountX = 0;
	private GameObject sound;
	private bool die;
	private bool freeze;
	
	public GameObject particleBall;
	 
	void Start()
	{
		renderer.material.shader = Shader.Find("Sprites/Default"); 
		sound = new GameObject();
		sound.gameObject.AddComponent<AudioSource>();
		sound.audio.clip = Resources.Load("hit") as AudioClip;
		
	}
	 
	void FixedUpdate()
	{
		if (!die  && !freeze)
		{
		// The counter goes 1, 2, 3 and then wraps to 0, so after Block sets it to 1 it is non-zero
		// for two more fixed steps, during which Block skips its vertical flip.
		if (collisionCount!=0)
		{
			particleBall.active = true;
			StartCoroutine(Wait());
			
			collisionCount++;
			if (collisionCount==3)
			{
				collisionCount = 0;
			}
		}
		//collisioncount per asse orizzontale
		if (collisionCountX!=0)
		{
			collisionCountX++;
			if (collisionCountX==3)
			{
				collisionCountX = 0;
		
			}
		}
		
		if (transform.position.y > 8)
		{
			setVelocity(new Vector3(velocity.x, -velocity.y, 0));
			wallHit = true;
		}
		else if (transform.position.y < -7)
		{
			die  =true;
			
			GameObject player = GameObject.Find ("Player");
			PlayerBlock  p = (PlayerBlock)player.gameObject.GetComponent(typeof(PlayerBlock));
			if (gameObject.name == "Ball")
			{
				p.Die();
			}
			else
			{
				Destroy(gameObject);
				
			}
		}
		if (transform.position.x > 5.35 || transform.position.x < -6.2)
		{
			setVelocity(new Vector3(-velocity.x, velocity.y, 0));
			wallHit = true;
		}
		
		if (wallHit)
		{
			particleBall.active = true;
			StartCoroutine(Wait());
			
			
			// On a wall hit the ball moves twice this step, carrying it back toward the play area
			// before the next bounds check.
			transform.Translate(velocity);
			wallHit = false;
			sound.audio.Play();
		
		}
		transform.Translate(velocity);
		}
	}

	public Vector3 getVelocity()
	{
		return velocity;
	}


	public Vector3 getPosition()
	{
		return transform.position;
	}

	public int CollisionCount
	{
		get
		{
			return collisionCount;
		}
		set{
			collisionCount = value;
		}
	}
	
	public int CollisionCountX
	{
		get
		{
			return collisionCountX;
		}
		set{
			collisionCountX = value;
		}
	}
	
	public void setVelocity(Vector3 newVelocity)
	{
		velocity = newVelocity;
	}
	public void RESET()
	{
		die  =false;
		transform.position = new Vector3 (-0.3527635f,2.791184f,3.964596f);
		velocity = new Vector3(0.0f,-0.15f);
		freeze = false;
		
	}
	
	public void FREEZE()
	{
		freeze = true;
	}
	
	public void Spark()
	{
		particleBall.active = true;
		
		StartCoroutine(Wait());
		
	}
	
	IEnumerator Wait()
	{
		
		yield return new WaitForSeconds(0.1f);
		particleBall.active = false;
	}
	
}
