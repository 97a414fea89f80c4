using UnityEngine;

public class SpaceCombatCamera : MonoBehaviour {

	Vector3 pos;
	Vector3 playerPos;
	GameObject playerObj;
	public float camHeight;
	
	// Use this for initialization
	void Start () {
		// pos stays fixed at the world origin for the camera's whole life.
		pos = new Vector3(0, camHeight, 0);
		playerObj = GameObject.Find("Player");
		playerPos = playerObj.transform.position;
		transform.position = pos;
	}
	
	// Update is called once per frame
	void Update () {
		playerPos = playerObj.transform.position;
		playerPos.y = camHeight;
		// Sets the camera 75% of the way from the origin toward the player at camHeight, so it
		// follows while lagging toward the centre.
		transform.position = Vector3.Lerp(pos, playerPos, 0.75f );
	}
}
