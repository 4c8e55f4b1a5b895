/*
 * Spawns enemies in waves from pooled objects. Each wave adds a point budget and unlocks the enemy
 * types whose point range contains it. After each random delay, one eligible type is picked and
 * spawned at a random spawner. When the budget is spent, the next wave begins after its own delay.
 * A type is eligible when its cooldown, counted in spawns of any type, has passed and fewer than
 * its unit limit are alive. UnitDestroyed has to be called for each removed enemy to keep the
 * alive counts right.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnSystem : MonoBehaviour {

	/// <summary>
	/// Record of one live enemy and its cost against the alive-points and slot limits.
	/// </summary>
	public class SpawnedEnemy{

		public SpawnedEnemy(Transform enemy, int pointValue, int slotValue, EnemyID enemyCodeName){
			this.enemy = enemy;
			this.pointValue = pointValue;
			this.slotValue = slotValue;
			this.enemyCodeName = enemyCodeName;
		}

		public Transform enemy {get;set;}
		public int pointValue {get;set;}
		public int slotValue {get;set;}
		public EnemyID enemyCodeName {get;set;}
	}

	public bool debug;
	public Transform[] spawners;
	public SpawnableEnemy2[] enemiesList;

	/// <summary>
	/// Per-wave settings, all indexed by waveNumber, so each array needs an entry for every wave
	/// reached.
	/// </summary>
	public int[] availableEnemyPoints;
	public int[] aliveEnemyPointsLimit;
	public int[] aliveEnemiesCountLimit;
	public float[] timeBetweenWaves;

	List<SpawnableEnemy2> availableEnemies;
	List<SpawnedEnemy> spawnedEnemies;
	Dictionary<EnemyID,int> lastTimeGenerated;
	Dictionary<EnemyID,int> currentlyAliveCount;

	/// <summary>
	/// Starts at -1 so that the first GenerateWave uses index 0.
	/// </summary>
	int waveNumber = -1;

	public Vector2 timeBetweenSpawn;
	float spawnTimer;
	/// <summary>
	/// Total spawns so far; it serves as the clock for the per-type cooldowns.
	/// </summary>
	int enemyNumber;

	int pointsLeftInCurrentWave;

	void Awake () {
		spawnedEnemies = new List<SpawnedEnemy>();
		availableEnemies = new List<SpawnableEnemy2>();
		lastTimeGenerated = new Dictionary<EnemyID, int>();
		currentlyAliveCount = new Dictionary<EnemyID, int>();
	}

	void Update () {
		if(spawnTimer < Time.time){

			if(pointsLeftInCurrentWave <= 0){
				GenerateWave();
			}else{
				// The next attempt is scheduled before the limit check, so a blocked attempt still
				// waits another random interval.
				spawnTimer = Time.time+Random.Range(timeBetweenSpawn.x,timeBetweenSpawn.y);

				int pointsTaken = 0;
				int countTaken = 0;
				for (int i = 0; i < spawnedEnemies.Count; i++) {
					pointsTaken += spawnedEnemies[i].pointValue;
					countTaken += spawnedEnemies[i].slotValue;
				}

				// A spawn is skipped only when the alive totals already exceed the limits; at
				// exactly the limit one more enemy can spawn and push past it.
				if(pointsTaken > aliveEnemyPointsLimit[waveNumber] || countTaken > aliveEnemiesCountLimit[waveNumber])
					return;

				List<SpawnableEnemy2> tempList = new List<SpawnableEnemy2>();


				for (int i = 0; i < availableEnemies.Count; i++) {
					// Cooldown example: with a cooldown of 3, a new type starts at -3, so it is
					// ready at enemyNumber 0. If it is spawned first it records 1, and it is ready
					// again at enemyNumber 4.
					if(lastTimeGenerated[availableEnemies[i].codeName]+availableEnemies[i].spawnUnitCooldown<=enemyNumber && currentlyAliveCount[availableEnemies[i].codeName] < availableEnemies[i].unitsLimit)
						tempList.Add(availableEnemies[i]);
				}

				// If every type is on cooldown or at its limit, nothing spawns and the budget is
				// untouched.
				if(tempList.Count > 0){
					enemyNumber++;
					SpawnableEnemy2 newEnemy = tempList[Random.Range(0,tempList.Count)];
					Transform enemy = PoolingMaster.instance.GetObject(newEnemy.codeName);
					enemy.position = spawners[Random.Range(0,spawners.Length)].transform.position;
					enemy.GetComponent<Boid>().AssignToClosestFlock();
					enemy.gameObject.SetActive(true);
					spawnedEnemies.Add(new SpawnedEnemy(enemy,newEnemy.pointValue,newEnemy.slotsValue,newEnemy.codeName));
					lastTimeGenerated[newEnemy.codeName] = enemyNumber;
					currentlyAliveCount[newEnemy.codeName]++;
					// The budget can go negative, and the overshoot carries into the next wave: 2
					// points left and a 5-point spawn leave -3, and a 40-point wave then gives 37.
					pointsLeftInCurrentWave -= newEnemy.pointValue;
					if(debug) Debug.Log("Spawned: "+newEnemy.codeName.ToString()+" ("+Time.time+")");
				}
			}
		}
	}

	void GenerateWave(){
		waveNumber++;
		if(debug) Debug.Log("Wave: "+waveNumber);
		for (int i = 0; i < enemiesList.Length; i++) {
			// Both bounds are exclusive: with a range of (20, 100), a 20-point wave does not add
			// the type but a 50-point wave does. Types added by earlier waves stay in
			// availableEnemies.
			if((availableEnemyPoints[waveNumber] > enemiesList[i].pointOccurrence.x && availableEnemyPoints[waveNumber] < enemiesList[i].pointOccurrence.y)){
				availableEnemies.Add(enemiesList[i]);
				// Counters are made once per type and kept across waves; a new type is off
				// cooldown at once.
				if(!lastTimeGenerated.ContainsKey(enemiesList[i].codeName)){
					lastTimeGenerated.Add(enemiesList[i].codeName,-enemiesList[i].spawnUnitCooldown);
					currentlyAliveCount.Add(enemiesList[i].codeName,0);
				}
			}
		}
		// The first spawn of the wave waits this long.
		spawnTimer = Time.time+timeBetweenWaves[waveNumber];
		pointsLeftInCurrentWave += availableEnemyPoints[waveNumber];
	}

	/// <summary>
	/// Update runs only while the component is enabled, so spawning begins here, with the first
	/// wave already prepared.
	/// </summary>
	public void StartSpawning(){
		GenerateWave();
		enabled = true;
	}

	public void UnitDestroyed(EnemyID enemyID){
		// Removes the first record with that type, not a particular object; a record of that type
		// has to exist.
		int i = 0; for (; spawnedEnemies[i].enemyCodeName != enemyID; i++) {};
		spawnedEnemies.RemoveAt(i);
		currentlyAliveCount[enemyID]--;
	}
}
