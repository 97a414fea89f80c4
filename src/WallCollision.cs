/*
 * Gives a wall or obstacle cube its shader, texture and trigger collider. Whatever enters it has
 * its Move told the game is over, the music is stopped, and a death sound plays from a newly made
 * audio object.
 */
using UnityEngine;

public class WallCollision : MonoBehaviour {

	// Use this for initialization
	void Start () {
		renderer.material.shader = Shader.Find("Sprites/Default");
		collider.isTrigger = true;
		Texture2D tex = new Texture2D(512, 512);
		tex = Resources.Load("Texture8", typeof(Texture2D)) as Texture2D;
		renderer.material.mainTexture = tex;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
private void OnTriggerEnter(Collider col){
	Move m = (Move)col.gameObject.GetComponent(typeof(Move));
	m.GameOver();
	
	GameObject bgm = GameObject.Find("Music");
	bgm.audio.Stop();
	GameObject sound = new GameObject();
	sound.gameObject.AddComponent<AudioSource>();
	sound.audio.clip = Resources.Load("die") as AudioClip;
	
	sound.audio.Play();
}
}
