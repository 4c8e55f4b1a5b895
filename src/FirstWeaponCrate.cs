/*
 * Opening crate sent outward from the origin at speed. A pickup by the player starts enemy
 * spawning, picks a weapon, notifies the player and player status, then destroys the crate. Planet
 * contact stops it.
 */
using UnityEngine;

public class FirstWeaponCrate : MonoBehaviour
{
	public float speed;

	void Start()
	{
		GetComponent<Rigidbody2D> ().velocity = transform.position.normalized * speed;
	}
	


	
	void OnTriggerEnter2D (Collider2D obj)
	{
		if (obj.CompareTag("Player"))
			BoxCollected();
		else if (obj.CompareTag("Planet")) {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;	
		}
	}

	void BoxCollected()
	{
		//Start spawning enemies.
		Overseer.overseer.spawnSystem.StartSpawning ();

		Overseer.overseer.weaponManager.PickNewWeapon ();


		Overseer.overseer.player.FirstCrateCollected();

		Overseer.overseer.playerStatus.CrateCollected ();
        Destroy(gameObject);

	}
	
}
