using UnityEngine;

//Deactivates objects that past a certain distance.

public class DistanceCleaner : MonoBehaviour
{

	//Object gets disabled when it crosses this point on x and y axis	(and -x and -y)
	public float distance;

	private float lifeTime;

	TrailRenderer tr;
	float trTime;

	public bool forceDisable { get; set; }

	void Awake()
	{
		tr = GetComponent<TrailRenderer> ();
		forceDisable = false;

		if (tr) {
			trTime = tr.time;
		}

	}
	
	void OnEnable()
	{
	if (tr) {
			tr.time = trTime;
		}
		lifeTime = Time.time;
	}

	void Update ()
	{

			
		// The limit is a square of half-size distance around the origin, not a circle. A forced
		// request also starts disabling.
		if (forceDisable || transform.position.x > distance || transform.position.x < -distance || transform.position.y > distance|| transform.position.y < -distance) {
			if (tr != null)
				tr.time = -1;//Reset trail
			Invoke ("Disable", 0.01f);
		}


	}

	void Disable()
	{

			// The object is disabled only after more than 0.1 s has passed since OnEnable.
			// forceDisable is cleared either way.
			if (Time.time - lifeTime > 0.1f)
				gameObject.SetActive (false);

			forceDisable = false;

	}


}
