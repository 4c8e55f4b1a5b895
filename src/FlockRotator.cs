/*
 * Spins the object around z by speed degrees per second.
 */
using UnityEngine;

public class FlockRotator : MonoBehaviour
{
	public float speed;

	void Update ()
	{
		transform.localEulerAngles += new Vector3 (0, 0, Time.deltaTime * speed);
	}
}
