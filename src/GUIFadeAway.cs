/*
 * Fades a CanvasGroup's alpha to zero while the component is enabled, and switches itself off once
 * alpha reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIFadeAway : MonoBehaviour {
	
	public float speed;

	private CanvasGroup cg;

	void Awake () {
		cg = GetComponent<CanvasGroup>();
	}

	void FixedUpdate () {
		// Alpha drops by speed per second, so a speed of 2 fades from 1 to 0 in half a second.
		// Clamping at 0 lets the exact comparison below end the fade.
		cg.alpha = Mathf.Max(0.0f, cg.alpha-speed*Time.deltaTime);
		if (cg.alpha == 0.0f) enabled = false;
	}

	public void FadeAway(){
		// Input is blocked at once, before the fade begins, so the fading panel can no longer be
		// clicked.
		cg.interactable = false;
		cg.blocksRaycasts = false;
		enabled = true;
	}
}
