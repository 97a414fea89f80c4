/*
 * Spawns waves of enemy prefabs from Resources and pairs of power-ups, timed by Time.time stamps
 * first set in Start. Every waveInterval seconds a type-0 wave spawns. Types 1, 2 and 3 join once
 * ai1Start, ai2Start and ai3Start seconds have passed, and each type has its own cap. Every
 * speedIncreaseTime seconds the wave interval halves.
 */
using UnityEngine;

public class SpaceCombatGame : MonoBehaviour {

	public float speedIncreaseTime = 30;
	public float defaultHeight = 0.5f;
	public float powerupInterval = 30;
	public float waveInterval = 10;
	public float ai1Start = 30;
	public float ai2Start = 60;
	public float ai3Start = 90;
	public float size = 48;
	public int asteroidMax = 24;
	public int greenThingMax = 24;
	public int blackHoleMax = 2;
	public int globMax = 12;
	public float blackHoleRate = 30;
	public int numAsteroidPerWave = 2;
	public int numGreenThingPerWave = 2;
	public int numBlackHolePerWave = 1;
	public int numBlobPerWave = 4;

	float startTime;
	float recentTime;
	float lastPowerup;
	float speedUpTime;
	float lastBlackHole;
	Vector3 playerPos;

	// Use this for initialization
	void Start () {
		startTime = Time.time;
		recentTime = Time.time;
		speedUpTime = Time.time;
		lastPowerup = Time.time;
		lastBlackHole = Time.time;
		spawn0();
		spawn0();
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshed every frame for validSpawn's distance check.
		playerPos = GameObject.Find("Player").transform.position;
		
		if (Time.time - lastPowerup  > powerupInterval) {
			spawnPowerup();
		}

		if (Time.time - recentTime > waveInterval) {
			spawn0();
			if (Time.time - startTime > ai1Start)
				spawn1();
			// Type 2 also waits blackHoleRate seconds since the last one. With defaults it needs
			// both 60 s since start and 30 s since the previous spawn.
			if (Time.time - startTime > ai2Start && Time.time - lastBlackHole > blackHoleRate) {
				spawn2();
				lastBlackHole = Time.time;
			}
			if (Time.time - startTime > ai3Start)
				spawn3();
			
			recentTime = Time.time;
		}

		if (Time.time - speedUpTime > speedIncreaseTime) {
			// With defaults the gap goes 10, 5, 2.5 seconds and onward, halving every 30 s.
			waveInterval /= 2;
			speedUpTime = Time.time;
		}
	}
	
	void FixedUpdate () {
	}
	
	void spawn0() {
		// A wave is added only if the whole wave fits under the cap. With 23 asteroids, 23 + 2
		// exceeds 24, so none spawn.
		if (GameObject.FindGameObjectsWithTag("Enemy0") != null && GameObject.FindGameObjectsWithTag("Enemy0").Length + numAsteroidPerWave <= asteroidMax) {
			for (int i = 0; i < numAsteroidPerWave; i++)
				Instantiate(Resources.Load<GameObject>("EnemyParent0"));
		}
	}
	
	void spawn1() {
		if (GameObject.FindGameObjectsWithTag("Enemy1") != null && GameObject.FindGameObjectsWithTag("Enemy1").Length + numGreenThingPerWave <= greenThingMax) {
			for (int i = 0; i < numGreenThingPerWave; i++)
				Instantiate(Resources.Load<GameObject>("EnemyParent1"));
		}
	}

	void spawn2() {
		if (GameObject.FindGameObjectsWithTag("Enemy2") != null && GameObject.FindGameObjectsWithTag("Enemy2").Length + numBlackHolePerWave <= blackHoleMax) {
			for (int i = 0; i < numBlackHolePerWave; i++)
				Instantiate(Resources.Load<GameObject>("EnemyParent2"));
		}
	}

	void spawn3() {
		if (GameObject.FindGameObjectsWithTag("Enemy3") != null && GameObject.FindGameObjectsWithTag("Enemy3").Length + numBlobPerWave <= globMax) {
			for (int i = 0; i < numBlobPerWave; i++)
				Instantiate(Resources.Load<GameObject>("EnemyParent3"));
		}
	}

	void spawnPowerup() {
		// Integer Random.Range excludes its maximum, so one pickup is prefab 2 or 3 and the other
		// is 0 or 1.
		int powerNum1 = Random.Range(2, 4);
		int powerNum2 = Random.Range(0, 2);
		lastPowerup = Time.time;
		GameObject power1, power2;
		string p1 = "PowerupParent" + powerNum1;
		string p2 = "PowerupParent" + powerNum2;
		power1 = (GameObject)Instantiate(Resources.Load<GameObject>(p1));
		power1.transform.position = generatePos(-size, size);
		power2 = Instantiate(Resources.Load<GameObject>(p2)) as GameObject;
		power2.transform.position = generatePos(-size, size);
		
	}

	/// <summary>
	/// Random point on the plane at defaultHeight, with x and z each drawn from min..max.
	/// </summary>
	Vector3 generatePos(float min, float max) {

		float x = Random.Range(min, max);
		float z = Random.Range(min, max);
		
		return new Vector3(x, defaultHeight, z);
	}

	/// <summary>
	/// Redraws the position until it lies at least 10 units from the player.
	/// </summary>
	Vector3 validSpawn(Vector3 spawnPos) {
		while (Vector3.Distance(playerPos, spawnPos) < 10) {
			spawnPos = generatePos(-size, size);
		}
		return spawnPos;
	}
}
