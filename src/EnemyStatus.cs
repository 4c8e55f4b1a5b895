/*
 * Health, death and rewards for an enemy part. Player projectiles lower its health by the current
 * weapon damage and flash its sprites. At zero health it explodes, drops debris and is
 * deactivated, and OnEnable restores full health for reuse. Only a part marked mainEnemyModule
 * also scores, rolls a reward, updates statistics, analytics and background color, tells the spawn
 * system and leaves its flock.
 */
using System;
using System.Linq;
using UnityEngine;

public class EnemyStatus : MonoBehaviour
{
	public EnemyID enemyID;

	public float health;
	protected float currentHealth;
	protected FlashingSprites flashingSprites;
	public int scoreValue;
	public float floatingTextSpeed;

	public AudioSource auso;
	
	Boid boid;
	public bool mainEnemyModule;
	public GameObject customExplosionPrefab;
	public bool invincibilityFlag { get; set; }

	[Header ("Rewards")]
	public RandomItem rewards;
	public float rewardSpeed;

	public float noRewardChance;
	public float weaponCrateChance;
	public float randomRewardChance;
	public bool forceReward;

	[Header ("Debris")]
	public GameObject[] debris;
	public Vector2 debrisAmountRange;

	protected void Awake()
	{
		currentHealth = health;
		invincibilityFlag = false;

		boid = GetComponent<Boid> ();

	}

	protected void Start()
	{
		flashingSprites = GetComponent<FlashingSprites> ();
		auso = gameObject.AddComponent<AudioSource> ();
		auso = Overseer.overseer.sfxmanager.enemyExplosion;

	}

	protected void OnEnable()
	{
		currentHealth = health;

	}

	protected void Update()
	{

		// The angle toward the origin plus 90 degrees leaves the local down axis pointing at the
		// origin and up pointing away from it.
		transform.eulerAngles = new Vector3 (0, 0, (Mathf.Atan2 (-transform.position.y, -transform.position.x) * Mathf.Rad2Deg) + 90);
	}

	//damage comes from projectile.
	protected void OnTriggerEnter2D(Collider2D obj)
	{
		if (obj.CompareTag("PlayerProjectile"))
			{
				ReceiveDamage();	
					
			}
	}

	public void ReceiveDamage ()
	{
					
		// The health check keeps several hits in one frame from running Destruction twice.
		if (!invincibilityFlag && currentHealth > 0 && Overseer.overseer.player.status.alive)
		{
			
			currentHealth -=  Overseer.overseer.weaponManager.currentWeaponDamage;
			
				if (currentHealth <= 0) {

					Destruction ();
				} 
				else {
				flashingSprites.Flash ();
			}
		}
	}

	protected void Destruction()
	{
		if (mainEnemyModule) {

						
			Overseer.overseer.score.IncreaseScore (scoreValue, transform, floatingTextSpeed);

			GameObject reward = null;

			// One roll picks the case: with weapon 1, random 2 and none 7 the range is 0 to 10, so
			// 0.5 gives a weapon crate, 2.5 a random item and 5 nothing.
			float randomChance = UnityEngine.Random.Range(0, noRewardChance+randomRewardChance+weaponCrateChance);
			if (randomChance-weaponCrateChance <= 0) {
				// The reward controller may return no prefab, and then nothing spawns.
				reward = Overseer.overseer.rewardController.RewardSpawnCheck (forceReward);
				if (reward) 
					reward = Instantiate (reward, transform.position, Quaternion.identity) as GameObject;
			} else if (randomChance-weaponCrateChance-randomRewardChance <= 0) {
				reward = Instantiate (rewards.GetItem (), transform.position, Quaternion.identity) as GameObject;
			}


			if (reward != null) {
				reward.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-transform.position.x, -transform.position.y).normalized * rewardSpeed;
				reward.transform.eulerAngles = new Vector3 (0, 0, (Mathf.Atan2 (-reward.transform.position.y, -reward.transform.position.x) * Mathf.Rad2Deg) + 90);
			}


			Overseer.overseer.googleAnalytics.LogEvent ("Gameplay", "Enemy Killed", enemyID.ToString(), (long)(Time.time - Overseer.overseer.gameStart));
			Overseer.overseer.statistics.killCount++;

			Overseer.overseer.backgroundColorChanger.ChangeBackgroundColor();

			Overseer.overseer.spawnSystem.UnitDestroyed(enemyID);

			if (boid)
				boid.Deactivate();
		}

		if (customExplosionPrefab)
			Instantiate (customExplosionPrefab, transform.position, Quaternion.identity);
		else
			Overseer.overseer.vfxManager.droneExplosion.Play (transform.position);


		
		if (Overseer.overseer.sfxmanager.enemyExplosion) {
			Overseer.overseer.sfxmanager.enemyExplosion.Play ();
		}


         if (debris.Length > 0) {
		
		// The float roll is truncated: range (2,5) gives 2, 3 or 4, and 5 only on the exact top
		// value. Prefabs then cycle, so 3 prefabs and 5 pieces use 0, 1, 2, 0, 1.
		int count = (int)UnityEngine.Random.Range(debrisAmountRange.x, debrisAmountRange.y);
			for (int d = 0; d < count; d++) {
				Instantiate(debris[d % debris.Length], transform.position, Quaternion.identity);
			}
		}

		
		gameObject.SetActive (false);
	}



}
