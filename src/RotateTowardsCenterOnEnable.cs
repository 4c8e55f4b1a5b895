/*
 * On each enable, sets the z angle so the local up axis points away from the world origin. For
 * example, an object at (0, 5) gets angle 0.
 */
using UnityEngine;

public class RotateTowardsCenterOnEnable : MonoBehaviour
{
	public void OnEnable()
	{
		transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(-transform.position.y, -transform.position.x) * Mathf.Rad2Deg + 90);
	}
}
