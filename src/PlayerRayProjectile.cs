using UnityEngine;

public class PlayerRayProjectile : MonoBehaviour {

	float timer;

	void Awake ()
	{
		// The collider switches off 0.1 s after Awake.
		timer = Time.time + 0.1f;
	}

	void FixedUpdate ()
	{
		if (timer < Time.time) GetComponent<Collider2D>().enabled = false;
	}
}
