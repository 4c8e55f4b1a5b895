/*
 * Loads the scene named by mainSceneName shortly after start, through Invoke rather than directly
 * inside Start.
 */
using UnityEngine;

public class LoadorScript : MonoBehaviour {

	public string mainSceneName;

	// Use this for initialization
	void Start () {
		Invoke("Load",0.01f);
	}
	
	void Load () {
		Application.LoadLevel(mainSceneName);
	}
}
