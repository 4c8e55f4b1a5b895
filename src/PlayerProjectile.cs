/*
 * Plays a hit effect at the projectile's spot on each enemy trigger. Unless the projectile is
 * piercing, it then deactivates it.
 */
using UnityEngine;

public class PlayerProjectile : MonoBehaviour {

	public bool piercing;

	public ParticleSystem hitParticle;

	void Awake ()
	{
		// The effect is moved to a shared container so that it keeps playing when the projectile
		// is deactivated.
		if (hitParticle != null) 
			hitParticle.transform.parent = ObjectsDB.instance.weaponContainer;
	}

	void OnTriggerEnter2D (Collider2D obj)
	{
		if (obj.CompareTag("Enemy"))
		{
			Impact();
		}
	}

	void Impact ()
	{
		if (hitParticle != null) 
		{
			hitParticle.transform.position = transform.position;
			hitParticle.Play();
		}
		if (!piercing) gameObject.SetActive(false);
	}
}
