/*
 * Shows the tutorial's hint animations one stage at a time, each Show method hiding the previous
 * stage's object. Every frame it copies the player's rotation onto this object.
 */
using UnityEngine;

public class TutorialAnimations : MonoBehaviour {

	public GameObject controlAnimation;
	public GameObject collectAnimation;
	public GameObject shootAnimation;

	void Update(){
		transform.eulerAngles = Overseer.overseer.player.transform.eulerAngles;
	}

	public void ShowControlPart(){
		controlAnimation.SetActive(true);
	}

	public void ShowCollectPart(){
		controlAnimation.SetActive(false);
		collectAnimation.SetActive(true);
	}

	public void ShowShootPart(){
		collectAnimation.SetActive(false);
		shootAnimation.SetActive(true);
	}

	/// <summary>
	/// Destroying this object removes all three child stage objects with it.
	/// </summary>
	public void FinishTutorial(){
		Destroy(gameObject);
	}
}
