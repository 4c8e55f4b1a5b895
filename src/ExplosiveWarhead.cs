/*
 * Blast area that follows its projectile and tracks the enemies inside its trigger. Awake detaches
 * it from the projectile, so Update copies the projectile's position and rotation each frame.
 * Detonation damages every listed enemy once, empties the list, stops following and moves the area
 * away.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExplosiveWarhead : MonoBehaviour
{
	List<Transform> enemiesInRadius;

	Transform projectile;

	void Awake()
	{
		enemiesInRadius = new List<Transform> ();
		projectile = transform.parent;
		transform.parent = ObjectsDB.instance.weaponContainer;
	}

	void OnEnable()
	{
		enemiesInRadius.Clear ();
	}

	void Update ()
	{

		transform.position = projectile.position;
		transform.eulerAngles = projectile.eulerAngles;

	}

	void OnTriggerEnter2D (Collider2D obj)
	{
		if (obj.CompareTag ("Enemy"))
			enemiesInRadius.Add (obj.transform);
	}

	void OnTriggerExit2D (Collider2D obj)
	{
		if (obj.CompareTag ("Enemy"))
			enemiesInRadius.Remove (obj.transform);
	}

	//Called from player status - when the projectile explodes / projectile is deactivated (with OR without actually hitting an enemy)
    public void Detonation()
    {
			while (enemiesInRadius.Count != 0) {
			// Destroyed enemies stay in the list as null and are skipped.
			if (enemiesInRadius[0] != null)
				enemiesInRadius [0].GetComponent<EnemyStatus> ().ReceiveDamage ();
				enemiesInRadius.RemoveAt(0);
			}
			enabled = false;
        transform.position = new Vector3(1000, 0);
    }

}
