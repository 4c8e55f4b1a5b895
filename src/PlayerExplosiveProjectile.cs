/*
 * Pooled projectile that explodes either on its first enemy contact or when a random fuse runs
 * out, whichever comes first. The fuse is drawn again on each enable. Exploding plays the detached
 * particle at the projectile's spot, stops it, detonates the warhead and deactivates the object.
 */
using UnityEngine;

public class PlayerExplosiveProjectile : MonoBehaviour {

	public ExplosiveWarhead warhead {get;set;}

	public ParticleSystem explosionParticle;

	public Vector2 explosionTime;
	float explosionTimer;
	bool contact;

	void Awake ()
	{
		// The particle is moved out to a shared container so that deactivating this object does
		// not also deactivate it.
		if (explosionParticle) explosionParticle.transform.parent = ObjectsDB.instance.weaponContainer;
		warhead = GetComponentInChildren<ExplosiveWarhead>();
	}

	void OnEnable ()
	{
		explosionTimer = Random.Range(explosionTime.x, explosionTime.y) + Time.time;
		// Pooled reuse goes through OnEnable, so the contact flag and the fuse are reset on every
		// launch.
		contact = false;
		warhead.enabled = true;
	}

	void Update ()
	{
		if (Time.time > explosionTimer && !contact)
		{
			Explosion();
		}
	}

	void Explosion ()
	{
		explosionParticle.transform.position = transform.position;
		explosionParticle.Play();
		// Setting contact first stops a trigger in the same frame from exploding the projectile
		// twice.
		contact = true;
		// Stop movement
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		warhead.Detonation();
		gameObject.SetActive(false);
	}

	void OnTriggerEnter2D (Collider2D obj)
	{
		if (!contact && obj.CompareTag("Enemy"))
		{
			Explosion();
		}
	}
}
