/*
 * Fades the menu buttons out or back in at speed alpha per second, and runs only while a fade is
 * in progress. Requests are ignored while the MenuController reports the menu in motion.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	[Header("Buttons disappearing")]
	public float speed;
	public CanvasGroup buttonsCanvasGroup;
	public Button playButton;

	private bool fadeAway;
	private MenuController menuController;
	
	void Awake () {
		menuController = GetComponentInParent<MenuController>();
	}

	/// <summary>
	/// Each step moves alpha toward 0 or 1 and disables the component on arrival; at speed 2 a full
	/// fade takes half a second.
	/// </summary>
	void FixedUpdate () {
		if(fadeAway){
			buttonsCanvasGroup.alpha = Mathf.Max(0.0f, buttonsCanvasGroup.alpha-speed*Time.deltaTime);
			if (buttonsCanvasGroup.alpha == 0.0f) enabled = false;
		}else{
			buttonsCanvasGroup.alpha = Mathf.Min(1.0f, buttonsCanvasGroup.alpha+speed*Time.deltaTime);
			if (buttonsCanvasGroup.alpha == 1.0f) enabled = false;
		}
	}

	/// <summary>
	/// Input and the play button are disabled at once, before the fade finishes, and Appear
	/// restores them just as immediately.
	/// </summary>
	public void FadeAway(){

		if(menuController.menuInMotion) return;

		fadeAway = true;
		buttonsCanvasGroup.interactable = false;
		buttonsCanvasGroup.blocksRaycasts = false;
		enabled = true;
		playButton.interactable = false;
	}

	public void Appear(){

		if(menuController.menuInMotion) return;

		fadeAway = false;
		buttonsCanvasGroup.interactable = true;
		buttonsCanvasGroup.blocksRaycasts = true;
		enabled = true;
		playButton.interactable = true;
	}

}
