/*
 * Body segment of the snake: a trigger cube that Move repositions on each step through move().
 * When the head enters it, the game ends, the background music stops and the segment's death sound
 * plays.
 */
using UnityEngine;

public class Body : MonoBehaviour {
  private GameObject sound;

void Start() {
	BoxCollider c = (BoxCollider)GetComponent(typeof(BoxCollider));
	c.size = new Vector3(0.75f, 0.75f, 0.75f);;
	collider.isTrigger = true;
	Texture2D tex = new Texture2D(512, 512);
	tex = Resources.Load("Texture3", typeof(Texture2D)) as Texture2D;
	renderer.material.mainTexture = tex;
	renderer.material.shader = Shader.Find("Sprites/Default");
	
	//add collision sound
	sound = new GameObject();
	sound.gameObject.AddComponent<AudioSource>();
	sound.audio.clip = Resources.Load("die") as AudioClip;
	}
void FixedUpdate() {
	}

/// <summary>
/// Receives the cell that the segment ahead has just left.
/// </summary>
public void move(Vector3 prevPos) {
	transform.position = prevPos;
	}

private void OnTriggerEnter(Collider col){

	Move m = (Move)col.gameObject.GetComponent(typeof(Move));
	m.GameOver();
	
	GameObject bgm = GameObject.Find("Music");
	bgm.audio.Stop();
	sound.audio.Play();
	
	

}
}
