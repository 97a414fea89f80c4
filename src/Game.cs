using UnityEngine;

public class Game : MonoBehaviour {
	private GameObject food;
	public Material foodMaterial;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Only one piece of food exists at a time, normal or special.
		if (GameObject.FindWithTag("Food") == null && GameObject.FindWithTag("Special Food") == null) {
			spawnFood();
		}
	}

	//for spawning food
	void spawnFood () {
		food = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		food.transform.position = generateVector();
		food.name = "Food";
		food.tag = "Food";
		food.AddComponent<Rigidbody>();
		food.rigidbody.useGravity = false;
		food.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		food.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		food.renderer.material = foodMaterial;
		int chance = Random.Range (0, 10);
		// One chance in ten for the food to become special.
		if(chance == 5) {
			specialFood (food);
		}
	}
	//used to generate a random vector for food spawning
	Vector3 generateVector() {
		// Random.Range with ints excludes the max, so x and z fall in -9..9, matching the snake's
		// bounds.
		Vector3 testVec = new Vector3(Random.Range(-9,10), 2, Random.Range(-9,10));
		GameObject[] array = GameObject.FindGameObjectsWithTag ("Tail Piece");

		testVec = validatePosition (testVec, array);
		
		return testVec;

	}
	//used by generateVector to prevent food from spawning on top of the snakes tail
	Vector3 validatePosition(Vector3 testVector, GameObject[] tailPieces) {
		for (int x = 0; x < tailPieces.Length; x++) {
			if(testVector == tailPieces[x].transform.position) {
				print("position was invalid");
				// Resetting x to -1 restarts the scan so a redrawn spot is checked against every
				// tail piece.
				x = -1;
				testVector = new Vector3(Random.Range(-9,10), 2, Random.Range(-9,10));;
			}
		}
		return testVector;
	}

	//for making a food special
	void specialFood(GameObject food) {
		// Color takes 0..1 components, so 128 values clamp to full.
		food.renderer.material.color = new Color(128, 128, 0);
		food.name = "Special Food";
		food.tag = "Special Food";
	}

}
