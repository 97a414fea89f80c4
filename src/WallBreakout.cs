using UnityEngine;

/// <summary>
/// Wall pieces are triggers, so collisions must be handled by whoever receives the trigger event.
/// </summary>
public class WallBreakout : MonoBehaviour {	
	// Use this for initialization
	void Start () {
		renderer.material.shader = Shader.Find("Sprites/Default");
		collider.isTrigger = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
