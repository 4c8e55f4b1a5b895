/*
 * Moves a CanvasGroup's alpha toward 0 or 1 at speed per second and disables itself on reaching
 * the target. FadeAway and Appear switch input off or on at once, then restart the fade.
 */
using UnityEngine;

public class CanvasGroupFade : MonoBehaviour {

	public float 		speed;
	private CanvasGroup cg;
	private bool		fadeAway;

	private void Awake(){
		cg = GetComponent<CanvasGroup>();
	}
	private void FixedUpdate(){
		if(fadeAway){
			cg.alpha = Mathf.Max(0, cg.alpha - speed * Time.deltaTime);
			if(cg.alpha == 0)
				enabled = false;
		}
		else{
			cg.alpha = Mathf.Min(1, cg.alpha + speed * Time.deltaTime);
			if(cg.alpha == 1)
				enabled = false;
		}
	}

	public void FadeAway(){
		fadeAway = true;
		cg.interactable = false;
		cg.blocksRaycasts = false;
		enabled = true;
	}

	public void Appear(){
		fadeAway = false;
		cg.interactable = true;
		cg.blocksRaycasts = true;
		enabled = true;
	}
}
