using UnityEngine;

public class EnemyDebris : MonoBehaviour
{
	Rigidbody2D rigidBody;

	public Vector2 initialVelocityRange;
	public float shrinkingRate;
	public float shrinkAt;
	public float minScale;

	Vector2 newVector;

	void Awake()
	{
		rigidBody = GetComponent<Rigidbody2D> ();
		transform.parent = ObjectsDB.instance.weaponContainer;
	}

	void OnEnable ()
	{	
		// Each axis speed is drawn from the same range, and a random spin is added on every
		// enable.
		rigidBody.velocity = new Vector2(Random.Range(initialVelocityRange.x, initialVelocityRange.y), Random.Range(initialVelocityRange.x, initialVelocityRange.y));
		transform.localEulerAngles += new Vector3 (0, 0, Random.Range (0, 360));
	}

	
	void Update ()
	{
		// Speed here is |vx|+|vy|. Below shrinkAt the piece shrinks by shrinkingRate per second.
		// For example, from scale 1 at rate 2 it falls below 0.2 after 0.4 s, and is then
		// destroyed.
		if (Mathf.Abs(rigidBody.velocity.x) + Mathf.Abs(rigidBody.velocity.y) < shrinkAt)
		{
			transform.localScale -= Vector3.one*shrinkingRate*Time.deltaTime;
			if (transform.localScale.x < minScale)
			{
				Destroy(gameObject);
			}
		}
	}

}
