/*
 * Rotating pickup placed by Move.CreatePowerUp. If the pickup is not collected within its random
 * lifetime, it calls PowerOff so Move schedules a new one. If the head touches it, Move applies a
 * random code 0..3 and the pickup is destroyed.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {
	private int timer;
	private int killTimer;
	private GameObject sound;
	
	// Use this for initialization
	void Start () {
		BoxCollider c = (BoxCollider)GetComponent(typeof(BoxCollider));
		c.size = new Vector3(0.5f, 0.5f, 0.5f);
		collider.isTrigger = true;
		name = "PowerUp";
		transform.localScale = new Vector3(0.6f,0.6f,0.6f);
		transform.Translate(new Vector3(0.1f,0.1f,0));
		Texture2D tex = new Texture2D(512, 512);
		tex = Resources.Load("Texture5", typeof(Texture2D)) as Texture2D;
		renderer.material.mainTexture = tex;
		renderer.material.shader = Shader.Find("Sprites/Default");
		// Lifetime of 200..399 fixed steps, checked by exact equality with timer.
		killTimer = Random.Range (200, 400);
		
		// The sound sits on its own GameObject, so it is not destroyed along with the pickup.
		sound = new GameObject();
		sound.gameObject.AddComponent<AudioSource>();
		sound.audio.clip = Resources.Load("power-up") as AudioClip;
	}
	
	void FixedUpdate () {
		transform.Rotate(new Vector3(5,5,0));
		timer += 1;
		if (timer == killTimer) {
			GameObject h = GameObject.Find("Head");
			Move m = (Move)h.gameObject.GetComponent(typeof(Move));
			m.PowerOff();
			Destroy(this.gameObject);
		}
	}
	
private void OnTriggerEnter(Collider col){
	Move m = (Move)col.gameObject.GetComponent(typeof(Move));
	m.ApplyPowerUp(Random.Range(0,4));
	Destroy(this.gameObject);
	sound.audio.Play();
}
}
