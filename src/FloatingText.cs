/*
 * Shows a message at a given position, drifts it away from the world origin, and deactivates its
 * own object when the duration ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingText : MonoBehaviour {

	public Text floatingText;
	private float timer;
	private float speed;

	void Update () {

		if (timer < Time.time) {
			gameObject.SetActive(false);
		} else {
			// Moves along the direction from the origin to the current position at speed units per
			// second. Exactly at the origin that direction is zero, so the text stays put.
			transform.position += transform.position.normalized * Time.deltaTime * speed;
		}
	}

	public void DisplayText (float duration, string message, float speed, Vector3 position){

		transform.position = position;
		gameObject.SetActive(true);
		this.speed = speed;
		// The deadline is absolute game time: a duration of 2 called at time 10 hides the text
		// after time 12.
		timer = Time.time + duration;
		floatingText.text = message;

	}

}
