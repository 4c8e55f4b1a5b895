/*
 * Enemy shot that plays its hit particle at its own position and deactivates when it touches the
 * planet or the player; a player hit deals damage named by the enemyID the shooter set.
 */
using UnityEngine;


public class EnemyProjectile : MonoBehaviour
{
	public ParticleSystem hitParticle;

	public EnemyID enemyID {get; set;}



	void Awake ()
	{
		// Detaching the particle lets it keep playing after the projectile is deactivated.
		if (hitParticle != null)
			hitParticle.transform.parent = ObjectsDB.instance.vfxContainer;
    }


	
	void OnTriggerEnter2D (Collider2D obj)
	{
		if (obj.CompareTag("Planet")) {
			Destruction ();		
		}
		else if (obj.CompareTag("Player")) {
            Overseer.overseer.playerStatus.ReceiveDamage(enemyID.ToString());
            Destruction ();		
		}
	}

	public void Destruction()
	{
		if (hitParticle != null) {		
			hitParticle.transform.position = transform.position;
			hitParticle.transform.eulerAngles = transform.eulerAngles;
			hitParticle.Play ();
		}

		gameObject.SetActive (false);

    
    }


}
