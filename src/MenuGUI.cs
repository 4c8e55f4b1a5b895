/*
 * Menu button handlers: StartGame passes the tutorial state to the Overseer and destroys this
 * menu, and OpenWindow only logs an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGUI : MonoBehaviour {


	public void StartGame ()
	{
		Overseer.overseer.StartGame(GameData.instance.IsTutorialFinished());
		Destroy(gameObject);
	}

	public void OpenWindow (string windowName)
	{
		Overseer.overseer.googleAnalytics.LogEvent("Menu", "Window Selected", windowName, 0);
	}
}
