/*
 * Acts as the scene-wide hub. Awake sets the static overseer field. Start creates the main game
 * objects from prefabs and stores their components, then collects further references, runs the
 * play-again check and lets the session link up. Other scripts reach everything through
 * Overseer.overseer, so they depend on Awake having run, and on Start for the created objects.
 * StartGame shows the in-game GUI, runs either the tutorial or the map, starts the player and
 * zeroes the run statistics. ResetGame reloads the current scene.
 */
using UnityEngine;

public class Overseer : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so if several Overseers exist, the last one to wake holds it.
	/// </summary>
	public static Overseer overseer;

	public Statistics statistics {get;set;}

	public GameObject mapPrefab;
	public GameObject playerPrefab;
	public GameObject ingameGuiPrefab;
	public GameObject scorePrefab;
	public GameObject vfxManagerPrefab;
	public GameObject floatingTextPoolPrefab;
	public GameObject menuGuiPrefab;
	public GameObject weaponManagerPrefab;
	public GameObject sfxManagerPrefab;
	public GameObject rewardControllerPrefab;
	public GameObject skinManagerPrefab;
	public GameObject tutorialPrefab;
	public GameObject flockingManagerPrefab;

	public GoogleAnalyticsV3 googleAnalytics;

	public Map map {get;set;}
	public SpawnSystem spawnSystem {get;set;}
	public Player player {get;set;}
	public InGameGUI inGameGui {get;set;}
	public PlayerStatus playerStatus {get;set;}
	public ScreenShake screenShake {get;set;}
	public Flashing flashing {get;set;}
	public Score score {get;set;}
	public VfxManager vfxManager {get;set;}
	public WeaponManager weaponManager {get;set;}
	public SfxManager sfxmanager {get;set;}
	public RewardController rewardController {get;set;}
	public SkinManager skinManager {get;set;}
	public MenuGUI menuGui {get;set;}
	public GiftMachine giftMachine {get;set;}
	public TutorialController tutorialController {get;set;}
	public BackgroundColorChanger backgroundColorChanger {get;set;}
	public FlockingManager flockingManager {get;set;}

	[Header("GameConfig")]
	public int targetFrameRate;

	// Start Time
	public float gameStart {get;set;}

	void Awake ()
	{
		Application.targetFrameRate = targetFrameRate;
		// This is set before any Start runs, so other scripts can read it from their own Start.
		overseer = this;
	}

	void Start ()
	{
		// The order matters: GetReferences reads the player and SetReferences runs last, so the
		// objects must exist before either.
		InstantiateMainGameObjects();
		GetReferences();
		GameEvents.instance.PlayAgainCheck();
		SetReferences();
	}

	public void StartGame (bool tutorialFinished)
	{
		inGameGui.gameObject.SetActive(true);
		if (!tutorialFinished) 
		{
			// When the tutorial is not finished, map.StartGame is not called here.
			tutorialController = Instantiate(tutorialPrefab).GetComponent<TutorialController>();
			tutorialController.StartTutorial();
		}
		else map.StartGame();
		player.StartGame();
		playerStatus.StartGame();

		// statistics is assigned in Start's GetReferences, so StartGame must not run before Start.
		statistics.coinsCollected = 0;
		statistics.killCount = 0;
	}

	public void ResetGame ()
	{
		Application.LoadLevel(Application.loadedLevelName);
	}

	void InstantiateMainGameObjects ()
	{
		flockingManager = Instantiate(flockingManagerPrefab).GetComponent<FlockingManager>();
		// The map is created before spawnSystem because spawnSystem is looked up among the map's
		// children; the player is likewise created before playerStatus.
		map = (Instantiate(mapPrefab, Vector3.zero, Quaternion.identity) as GameObject).GetComponent<Map>();
		spawnSystem = map.GetComponentInChildren<SpawnSystem>();
		player = (Instantiate(playerPrefab, Vector3.zero, Quaternion.identity) as GameObject).GetComponent<Player>();
		playerStatus = player.GetComponent<PlayerStatus>();
		inGameGui = Instantiate(ingameGuiPrefab).GetComponent<InGameGUI>();
		score = Instantiate(scorePrefab).GetComponent<Score>();
		vfxManager = Instantiate(vfxManagerPrefab).GetComponent<VfxManager>();
		weaponManager = Instantiate(weaponManagerPrefab).GetComponent<WeaponManager>();
		sfxmanager = Instantiate(sfxManagerPrefab).GetComponent<SfxManager>();
		rewardController = Instantiate(rewardControllerPrefab).GetComponent<RewardController>();
		skinManager = Instantiate(skinManagerPrefab).GetComponent<SkinManager>();
		// Awake runs inside Instantiate, so objects created later in this list can read the
		// properties set above from their own Awake.
		menuGui = Instantiate(menuGuiPrefab).GetComponent<MenuGUI>();
	}

	void GetReferences ()
	{
		statistics = googleAnalytics.GetComponent<Statistics>();
		backgroundColorChanger = player.GetComponentInChildren<BackgroundColorChanger>();
	}

	void SetReferences ()
	{
		Session.instance.SetReferences();
	}
}
