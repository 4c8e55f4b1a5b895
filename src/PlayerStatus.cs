/*
 * Tracks whether the player is alive and runs death in two steps. ReceiveDamage logs the hit,
 * marks the player dead and asks the in-game GUI for a screenshot. ProperDeath then stops shooting
 * and movement, ends the session, saves, spawns the explosion, hides the ship after a delay and
 * logs the run's statistics. The alive flag blocks repeat damage and crate effects once the player
 * is dead.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatus : MonoBehaviour {

	public Image[] healthBars {get;set;}
	public bool alive {get;set;}

	public float invincibilityDuration;
	public float whiteFlashDuration;
	float invincibilityTimer;

	PlayerParticles pParticles;

	Player player;

	FlashingSprites flashing;

	public int weaponCrateCollectedScore;

	public AudioSource hitSound;	
	public GameObject playerExplosion;

	// How much time the player's ship will be needed until it is set as inactive
	public float playerDisapearTime;

	void Awake ()
	{
		alive = true;
	}

	void Start ()
	{
		pParticles = Overseer.overseer.player.particles;
		player = Overseer.overseer.player;
	}

	public void ReceiveDamage (string enemyCodeName)
	{
		// Later hits after death are ignored, so the log and the screenshot happen only once.
		if (alive)
		{
			// The value is whole seconds since gameStart, truncated; 42.7 s is logged as 42.
			Overseer.overseer.googleAnalytics.LogEvent("Gameplay", "Player Rekt", enemyCodeName, (long) (Time.time - Overseer.overseer.gameStart));
			if (hitSound) hitSound.Play();
			Death();
		}
	}

	public void CrateCollected ()
	{
		if (alive)
		{
			pParticles.weaponCrateCollected.Play();
			if (Overseer.overseer.sfxmanager.weaponCrateCollected) 
				Overseer.overseer.sfxmanager.weaponCrateCollected.Play();
		}
	}

	public void StartGame ()
	{
		// ReceiveDamage and ProperDeath both measure play time from this value.
		Overseer.overseer.gameStart = Time.time;
		Overseer.overseer.googleAnalytics.LogEvent("Statistic", "Game Started", string.Empty, 0);
	}

	void Death ()
	{
		alive = false;
		Overseer.overseer.inGameGui.CaptureScreenShot();
		// Wait until the gameover screen starts and capture the screen.
	}

	// Hides the player, not destroying it until we need access abilities like restart, etc.
	public void ProperDeath ()
	{
		player.pShooting.Death();
		player.controller.Death();
		Overseer.overseer.inGameGui.PlayerDeath();
		Session.instance.GameOver();
		GameData.instance.Save();
		Instantiate(playerExplosion, player.body.position, Quaternion.identity);
		// HidePlayer is found by name through Invoke, so renaming that method silently stops the
		// ship from being hidden.
		Invoke("HidePlayer", playerDisapearTime);
		long playTime = (long) (Time.time - Overseer.overseer.gameStart);
		Overseer.overseer.googleAnalytics.LogEvent("Debug", "GameLength", "Length", playTime);
		Overseer.overseer.googleAnalytics.LogEvent("Statistic", "Game Lenght", string.Empty, playTime);
		Overseer.overseer.googleAnalytics.LogEvent("Statistic", "Points Scored", string.Empty, Overseer.overseer.score.score);	
		Overseer.overseer.googleAnalytics.LogEvent("Statistic", "Money Collected", string.Empty, Overseer.overseer.statistics.coinsCollected);		
		Overseer.overseer.googleAnalytics.LogEvent("Statistic", "Kill Count", string.Empty, Overseer.overseer.statistics.killCount);		
	}

	public void HidePlayer ()
	{
		// Only the body and the sight are hidden; the player object itself stays active.
		player.body.gameObject.SetActive(false);
		player.sight.gameObject.SetActive(false);
	}
}
