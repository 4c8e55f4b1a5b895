/*
 * Places the first crate along the player's sight direction when a game starts: farther out until
 * the tutorial is finished, closer afterwards.
 */
using UnityEngine;

public class Map : MonoBehaviour {

	public Transform firstCrate;

	public void StartGame () {
		if(!GameData.instance.IsTutorialFinished()){
			// Scales the sight position away from the world origin: a sight at (0, 2) puts the
			// crate at (0, 6) here and at (0, 2.8) below.
			firstCrate.position = Overseer.overseer.player.sight.transform.position*3.0f;
		}else{
			firstCrate.position = Overseer.overseer.player.sight.transform.position*1.4f;
		}

		firstCrate.gameObject.SetActive(true);
	}
}
