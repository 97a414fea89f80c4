/*
 * Food cube that, when the head enters it, jumps to a random free grid cell and grows the snake by
 * one segment. The new segment spawns at Move's prevPos, and the eat adds score. AddSnake does the
 * same growth without moving the food and is called by the free-food power-up. bodyNum is the next
 * segment index and is resynced from Move on each eat.
 */
using UnityEngine;

public class FoodChangePos : MonoBehaviour {
	private int bodyNum = 1;
	GameObject sound;

	void Start() {
		//add collision sound
		sound = new GameObject();
		sound.gameObject.AddComponent<AudioSource>();
		sound.audio.clip = Resources.Load("eat") as AudioClip;
		}
	
	void FixedUpdate() {
		}

	public void RESET(){
		bodyNum = 1;
	}

	void OnTriggerEnter(Collider col) {

			
		if (col.gameObject.name.Equals("Head")) {

			bool noCollision = false;
			while (noCollision == false) {

				// Integer Random.Range excludes its upper bound, so x and y fall in -6..6, the
				// cells inside the wall ring at ±7. The loop redraws until the cell clears the
				// power-up, head, segments and obstacle walls.
				int x = Random.Range (-6, 7);
				int y = Random.Range (-6, 7);
				transform.position = new Vector3(x,0,0);
				y = Random.Range (-6, 7);
				transform.position = new Vector3(transform.position.x,y,0);
				noCollision = true;
			
				GameObject p = GameObject.Find("PowerUp");
				
				if (p != null && p.transform.position == transform.position) {
					noCollision = false;
					continue;
				}
				
				
				GameObject h = GameObject.Find("Head");
				
				if (h.transform.position == transform.position) {
					noCollision = false;
					continue;
				}
			
				// break only leaves this for loop; noCollision being false is what makes the while
				// loop redraw.
				for (int i = 1; i < bodyNum; i++) {
					
				
					GameObject g = GameObject.Find("Body" + i);
					
					if (g.transform.position == transform.position) {
						noCollision = false;
						break;
					}
				}
				
				Move a = (Move)col.gameObject.GetComponent(typeof(Move));
				for (int i = 1; i <= a.getN(); i++) {
					
					GameObject o = GameObject.Find("Wall_O" + i);

					if (o.transform.position == transform.position) {
						noCollision = false;
						break;}
				}
				
			}
	
		Move m = (Move)col.gameObject.GetComponent(typeof(Move));
		// getBodyCount returns one past the segment count, so with 3 segments the new cube is
		// named Body4.
		bodyNum = m.getBodyCount();
	
		GameObject b = GameObject.CreatePrimitive(PrimitiveType.Cube);
		b.name = "Body" + bodyNum;
		b.AddComponent("Body");
		b.transform.position = m.getPrevPos();
		m.incrementBody();
	
		// An active "score" power-up raises the reward from 100 to 250.
		if (m.usingPower().Equals("score")) {
		m.increaseScore(250);
		} else m.increaseScore(100);
	
		bodyNum += 1;
		
		
		//PLAY COLLISION SOUND
		sound.audio.Play();
	
		}
	}
	
	public void AddSnake(){
		GameObject head = GameObject.Find("Head");
		Move m = (Move)head.gameObject.GetComponent(typeof(Move));
		GameObject b = GameObject.CreatePrimitive(PrimitiveType.Cube);
		b.name = "Body" + bodyNum;
		b.AddComponent("Body");
		b.transform.position = m.getPrevPos();
		m.incrementBody();
		
				
		
		if (m.usingPower().Equals("score")) {
		m.increaseScore(250);
		} else m.increaseScore(100);
	
	bodyNum += 1;
		
	}
}
