/*
 * Carries a play-again flag across a game reset; PlayAgainCheck consumes the flag and starts a new
 * game from the menu.
 */
using UnityEngine;

public class GameEvents : MonoBehaviour {

	public static GameEvents instance;

	public bool playAgain;

	void Awake () {
		instance = this;
	}

	public void PlayAgainCheck(){
		if(playAgain){
			// The flag is cleared before starting, so a second check does not start another game.
			playAgain = false;
			Overseer.overseer.menuGui.StartGame();
		}
	}

}
