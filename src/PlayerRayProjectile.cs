using UnityEngine;

public class PlayerRayProjectile : MonoBehaviour {

	float timer;

	void OnEnable ()
	{
		// The collider is armed on each enable and switches off 0.1 s later.
		timer = Time.time + 0.1f;
		GetComponent<Collider2D>().enabled = true;
	}

	void FixedUpdate ()
	{
		if (timer < Time.time) GetComponent<Collider2D>().enabled = false;
	}
}
