/*
 * Fires pooled projectiles in bursts while the player's shooting flag is set. Update starts a
 * burst when the timer has passed and no shots are pending, then fires each pending shot as the
 * timer runs out again. ReleaseProjectile resets that timer: to the burst gap after the burst's
 * last shot, and to the shot gap otherwise.
 */
using UnityEngine;

public class CustomizableWeapon : MonoBehaviour {

	// Enums
	public PlayerProjectileID projectileCodeName;

	public int projectilesPerShot;
	public int shotsPerBurst;
	int projectilesLeft;
	public Vector2 spreadRange;
	public Vector2 timeBetweenBursts;
	public Vector2 timeBetweenShots;
	float shootingTimer;
	public float projectileSpeed;
	public float damage;

	PlayerShooting playerShooting;
	public Transform projectilesSpawningPoint;
	public ParticleSystem shootingParticle;
	public AudioSource shootingSound;

	[Header("Weapon ScreenShake")]
 	public float duration;
    public float strength;

	void Start ()
	{
		playerShooting = Overseer.overseer.player.pShooting;
	}

	void Update ()
	{
		if (playerShooting.shooting && shootingTimer < Time.time && projectilesLeft == 0)
		{
			// One shot of the burst fires now and the rest wait for later frames; with
			// shotsPerBurst of 1 this gives 0, so every shot waits a full burst gap.
			projectilesLeft = shotsPerBurst-1;
			ReleaseProjectile();
		}
		else if (shootingTimer < Time.time && projectilesLeft > 0)
		{
			projectilesLeft--;
			ReleaseProjectile();
		}
	}



	void ReleaseProjectile ()
	{
    	Overseer.overseer.screenShake.Shake(duration, strength);
		if (shootingParticle) shootingParticle.Play();
		if (shootingSound) shootingSound.Play();

		for (int i = 0; i < projectilesPerShot; i++) 
		{
			Transform proj = PoolingMaster.instance.GetObject(projectileCodeName);
			proj.position = projectilesSpawningPoint.position;
			proj.gameObject.SetActive(true);
			// The velocity is the unit aim vector times projectileSpeed, plus a random offset on
			// each axis drawn from spreadRange.
			proj.GetComponent<Rigidbody2D>().velocity = playerShooting.GetShootingVector()*projectileSpeed + 
				new Vector2(Random.Range(spreadRange.x, spreadRange.y), Random.Range(spreadRange.x, spreadRange.y));
			// The angle is taken from this weapon's position, not the projectile's: the direction
			// towards the world origin plus 90 degrees.
			proj.eulerAngles = new Vector3(0f, 0f, Mathf.Atan2(-transform.position.y, -transform.position.x)*Mathf.Rad2Deg + 90f);

			// The caller decrements projectilesLeft before this call, so 0 here means the burst's
			// last shot has just gone out.
			if (projectilesLeft == 0) shootingTimer = Time.time + Random.Range(timeBetweenBursts.x, timeBetweenBursts.y);
			else shootingTimer = Time.time + Random.Range(timeBetweenShots.x, timeBetweenShots.y);
		}	
	}
}
