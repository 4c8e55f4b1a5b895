/*
 * Pulls the object toward the origin, adding accelerationRate to its speed each second up to
 * maxSpeed; within 5 units it stops and is deactivated after 3 seconds.
 */
using UnityEngine;

public class CustomGravity : MonoBehaviour
{
	public float accelerationRate, maxSpeed;

	Rigidbody2D rigidbody2D;

	void Awake()
	{
		rigidbody2D = GetComponent<Rigidbody2D> ();
	}
	void Update ()
	{		
			if ((Vector3.Magnitude (transform.position) )> 5f) {

			Vector2 newVelocity = rigidbody2D.velocity;

			newVelocity -= (Vector2)(transform.position.normalized * Time.deltaTime * accelerationRate);
			newVelocity = Vector2.ClampMagnitude (newVelocity, maxSpeed);
			
			rigidbody2D.velocity = newVelocity;
		}

		else
		{	
			rigidbody2D.velocity = Vector2.zero;
			Invoke ("Disable", 3f);
		}
    }

	void Disable()
	{
		gameObject.SetActive (false);
	}
}
