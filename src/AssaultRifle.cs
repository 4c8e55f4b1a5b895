using System;
using UnityEngine;

public class AssaultRifle : MonoBehaviour
{
	public float projectileSpeed;		
	/// <summary>
	/// x and y are the minimum and maximum of the random pause between bursts. An x of 0 turns
	/// shooting off in Start.
	/// </summary>
	public Vector2 reloadDuration;//Time between shoots - single
	
	float reloadTimer;
	public int projectilesPerBurst;//Type of fire - one shot/automatic/switch


	int projectilesLeft;
	public float projectilesInterval;

	public ParticleSystem shootingParticle;
	public Transform weaponRifle;

	//-------------------
	public EnemyProjectileID[] projectileCodeName; //Projectile prefab name - if none: one generic projectile or none (melee)
	EnemyID enemyID;

	void Start()
	{
		enemyID = GetComponent<EnemyStatus> ().enemyID;

		if (reloadDuration.x == 0)
			enabled = false;


	}

	void OnEnable()
	{
	// After every enable, the first burst waits a random reload pause.
	reloadTimer = Time.time + UnityEngine.Random.Range (reloadDuration.x, reloadDuration.y);
	projectilesLeft = projectilesPerBurst;
	}

	void Update ()
	{

		if (reloadTimer < Time.time) {
		
			//Shoot only when unit is in view and inside shooting range.
			if (Vector3.Distance (transform.position, Overseer.overseer.player.sight.position) > 35f) {
				reloadTimer = Time.time + UnityEngine.Random.Range (reloadDuration.x, reloadDuration.y);
				projectilesLeft = projectilesPerBurst;		
			} else {
				Shoot();
				projectilesLeft--;

				// Shots within a burst are projectilesInterval apart. For example, with 3 per
				// burst and interval 0.2, shots come at 0, 0.2 and 0.4 s, then a random reload
				// pause follows.
				if (projectilesLeft >  0)
				{
					reloadTimer = Time.time + projectilesInterval;

				}

				else
				{
					reloadTimer = Time.time +  UnityEngine.Random.Range (reloadDuration.x, reloadDuration.y);
					projectilesLeft = projectilesPerBurst;
				}


			}

		}
		
	}
	

	//Spawn projectile.
	public void Shoot()
	{
		//No point in shooting when player is dead.
		if (!Overseer.overseer.playerStatus.alive) {
			// Shooting stays off until the component is enabled again.
			enabled = false;
			return;
		}

		// A projectile type is picked at random from the list, so the list must not be empty.
		Transform pr = PoolingMaster.instance.GetObject (projectileCodeName [UnityEngine.Random.Range(0, projectileCodeName.Length)]);

		pr.GetComponent<EnemyProjectile>().enemyID = enemyID;
		pr.position = weaponRifle.position;
		pr.gameObject.SetActive (true);


		// The projectile flies toward the origin. Its rotation is the same inward angle plus 90
		// degrees, as EnemyStatus uses.
		pr.GetComponent<Rigidbody2D>().velocity = -transform.position.normalized * projectileSpeed;
		pr.transform.eulerAngles = new Vector3 (0, 0, (Mathf.Atan2 (-transform.position.y, -transform.position.x) * Mathf.Rad2Deg) + 90);


		if (shootingParticle)
			shootingParticle.Play ();

				
	}


	
	
}
