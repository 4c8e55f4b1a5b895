/*
 * Deactivates its GameObject once duration seconds have passed since it was last enabled.
 */
using UnityEngine;

public class Cleaner : MonoBehaviour {

	public float 	duration;
	private float 	timer;

	private void OnEnable(){
		timer = Time.time + duration;
	}

	void Update () {
		if(timer < Time.time)
			gameObject.SetActive(false);
	}
}
