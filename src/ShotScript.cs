/*
 * Projectile that destroys itself once shotLife seconds have passed since Start, or when it hits
 * anything tagged Wall unless bouncyShot is set.
 */
using UnityEngine;

public class ShotScript : MonoBehaviour {

	public float shotLife = 1.0f;
	float timeStart;
	public bool bouncyShot;

	// Use this for initialization
	void Start () {
		timeStart = Time.time;
	}
	
	void FixedUpdate () {
		if (Time.time - timeStart > shotLife) {
			Destroy(gameObject);
			return;
		}
	}
	
	void OnCollisionEnter(Collision c) {
		if (c.collider.tag == ("Wall") && bouncyShot == false)
			Destroy(gameObject);
	}
}
