/*
 * Keeps the player's progress (money, highscore, tutorial flag) and the settings in one object
 * that survives scene loads. The first instance loads both from ES2 files in Awake. Save writes
 * them back together with ObjectsDB's weapons and skins. Changes made through the accessors stay
 * in memory until Save is called.
 */
using UnityEngine;


/// <summary>
/// Saved progress; the constructor gives the state of a first launch.
/// </summary>
public class PlayerState{
	public int money;
	public int highscore;
	public bool tutorialFinished;

	public PlayerState(){
		money = 0;
		highscore = 0;
		tutorialFinished = false;
	}
}

public class GameSettings{
	public float gameVolume;

	public GameSettings(){
		gameVolume = 1.0f;
	}
}

public class GameData : MonoBehaviour {

	public static GameData instance;

	private PlayerState playerState;
	private GameSettings gameSettings;

	/// <summary>
	/// File names under which ES2 stores the two objects.
	/// </summary>
	private string playerStateFileName = "pSt.hurr";
	private string gameSettingsFileName = "gSettings.hurr";


	void Awake () {
		// The first instance loads data and survives scene changes; any later copy destroys
		// itself, so instance keeps the data that was loaded.
		if(instance == null){
			instance = this;
			Load();
			DontDestroyOnLoad(gameObject);
		}
		else if(instance != this){
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Saves once at startup, which writes the fresh defaults to disk on a first launch. Start runs
	/// after the Awake calls of the objects loaded with the scene.
	/// </summary>
	void Start () {
		if(instance == this){
			Save();
		}
	}

	public void Save(){

		ES2.Save(playerState, playerStateFileName);
		ES2.Save(gameSettings, gameSettingsFileName);
		ObjectsDB.instance.SaveWeapons();
		ObjectsDB.instance.SaveSkins();

	}

	private void Load(){

		if(ES2.Exists(playerStateFileName)) playerState = ES2.Load<PlayerState>(playerStateFileName);
		else playerState = new PlayerState();
		
		if(ES2.Exists(gameSettingsFileName)) gameSettings = ES2.Load<GameSettings>(gameSettingsFileName);
		else gameSettings = new GameSettings();
	}

	/// <summary>
	/// The amount may be negative. The debris counter in the in-game UI shows the new total, which
	/// is not written to disk until Save.
	/// </summary>
	public void ChangeMoneyBalance(int amount){
		playerState.money += amount;
		Overseer.overseer.inGameGui.debrisCountText.text = playerState.money.ToString();
	}

	public int GetMoney(){
		return playerState.money;
	}

	public bool CheckNewScore(int score){
		// Only a strictly higher score counts: with a highscore of 10, a score of 10 returns
		// false. The new value is kept in memory only.
		if(score > playerState.highscore){
			Debug.Log("New highscore, "+score);
			playerState.highscore = score;
			return true;
		}
		return false;
	}

	public int GetHighscore(){
		return playerState.highscore;
	}

	public void FinishTutorial(){
		playerState.tutorialFinished = true;
	}

	public bool IsTutorialFinished(){
		return playerState.tutorialFinished;
	}
}
