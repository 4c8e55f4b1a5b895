/*
 * Slides menu panels sideways. SetDirection sets the sign, and SetDestination places the new panel
 * one screen width to that side and turns this component on. FixedUpdate then moves both panels
 * and turns the player until the progress passes ±1, hides the old panel and turns itself off.
 * While menuInMotion is set, both setters ignore calls.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {

	public Transform[] panels;
	public CanvasGroup[] preloadedPanelsCG;
	float rotation;
	Transform previousPanel;
	Transform selectedPanel;
	float panelEulerZ;
	public float movementSpeed;
	public float playerMovementSpeed;
	PlayerController playerController;
	float position;
	public bool menuInMotion;

	void Awake ()
	{
	 	transform.position = Vector3.zero;
	 	playerController = Overseer.overseer.player.controller;
	 	previousPanel = panels[0];
	 	selectedPanel = panels[0];
	 	// Every panel except the first is hidden 0.03 s later, and the preloaded canvas groups are
	 	// made fully opaque at that time.
	 	Invoke("HidePanels", 0.03f);
	 }

	 /// <summary>
	 /// Must be called before SetDestination. Right gives -1, so the new panel starts one screen to
	 /// the right.
	 /// </summary>
	 public void SetDirection (bool rotateRight)
	 {
	 	if (menuInMotion) return;
	 	else 
	 	{
	 		if (rotateRight) rotation = -1f;
	 		else rotation = +1f;
	 	}
	 }

	 public void SetDestination (Transform selPanel)
	 {
	 	if (menuInMotion) return;
	 	position = 0f;
	 	previousPanel = selectedPanel;
	 	selectedPanel = selPanel;
	 	// rotation must be set first; at its initial 0 the new panel would start at x = 0, on top
	 	// of the current one.
	 	selPanel.transform.position = new Vector3(-Screen.width * rotation, 0f);
	 	selPanel.gameObject.SetActive(true);
	 	enabled = true;
	 	menuInMotion = true;
	 }

	 void FixedUpdate ()
	 {
	 	// Progress moves towards the sign of rotation. For example, with movementSpeed 2 and a
	 	// 0.02 s step it moves 0.04 per step, so it passes 1 after about 25 steps.
	 	position += Time.deltaTime * movementSpeed * rotation;
	 	if (Mathf.Abs(position) > 1f)
	 	{
	 		// Clamping to exactly ±1 puts the last frame on the final spots: the selected panel at
	 		// (position - rotation)*width = 0 and the previous panel one full screen away.
	 		if (rotation == -1f) position = -1f;
	 		else position = 1f;

	 		enabled = false;
	 		previousPanel.gameObject.SetActive(false);
	 		menuInMotion = false;
	 	}

	 	// Panels position
	 	selectedPanel.transform.position = new Vector3((position - rotation)*Screen.width, 0f);
	 	previousPanel.transform.position = new Vector3(position*Screen.width, 0f);

	 	// The player turns on every step of the slide, including the final clamped one.
	 	playerController.Move(rotation*playerMovementSpeed*Time.deltaTime);
	 }

	 void HidePanels ()
	 {
	 	for (int i = 1; i < panels.Length; i++) 
	 	{
	 		panels[i].gameObject.SetActive(false);
	 	}
	 	for (int i = 0; i < preloadedPanelsCG.Length; i++) 
	 	{
	 		preloadedPanelsCG[i].alpha = 1f;
	 	}
	 }
}
