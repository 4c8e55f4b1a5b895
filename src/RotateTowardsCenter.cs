/*
 * At Awake, sets the z rotation to the direction towards the world origin plus 90 degrees, so the
 * object's local down axis points at the origin.
 */
using UnityEngine;

public class RotateTowardsCenter : MonoBehaviour {

	void Awake ()
	{
		transform.eulerAngles = new Vector3(0f, 0f, Mathf.Atan2(-transform.position.y, -transform.position.x)*Mathf.Rad2Deg + 90f);
	}
}
