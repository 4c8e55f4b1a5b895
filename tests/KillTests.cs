using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// Hits and kills, pickups, death, and the rules they rest on.
public class KillTests : Play
{
	const float frame = 1f / 60f;

	// Frames until the condition holds, at most the given seconds.
	static bool Until(System.Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += frame) Phone.Wait(frame);
		return done();
	}

	// A later game (Play, first crate collected) whose waves send only unarmed kitowiecs, as enemy
	// fire is tested elsewhere.
	void Unarmed(PlayerState saved = null)
	{
		Launch(saved ?? new PlayerState { tutorialFinished = true });
		game.spawnSystem.enemiesList = game.spawnSystem.enemiesList.Where(s => s.codeName == EnemyID.kitowiec).ToArray();
		Phone.Tap("Play");
		Phone.Wait(2);
	}

	// Live enemies the spawn system sent in, once started.
	static EnemyStatus[] Enemies(int n)
	{
		EnemyStatus[] found = null;
		Assert.True(Until(() => (found = Host.FindAll<EnemyStatus>().Where(s => s.mainEnemyModule).Take(n).ToArray()).Length == n, 15));
		Phone.Wait(frame);
		return found;
	}

	// Held in the line of fire while the ship fires, until it dies. At 1.5 times the sight's
	// offset, as a ray's short-lived collider reaches no further than that.
	static void Shoot(EnemyStatus e, System.Action everyFrame = null)
	{
		Host.touchCount = 1;
		Assert.True(Until(() =>
		{
			e.transform.position = game.player.sight.position * 1.5f;
			everyFrame?.Invoke();
			return !e.gameObject.activeSelf;
		}, 5));
	}

	static void Kill(EnemyStatus e)
	{
		for (int i = 0; i < 100 && e.gameObject.activeSelf; i++) e.ReceiveDamage();
	}

	// The kill's roll set to one branch: the weapon crate, one random item, or nothing.
	static EnemyStatus Rolling(EnemyStatus e, bool weapon, GameObject item = null)
	{
		e.weaponCrateChance = weapon ? 1 : 0;
		e.randomRewardChance = item ? 1 : 0;
		e.noRewardChance = weapon || item ? 0 : 1;
		if (item) e.rewards = new RandomItem { availableItems = new[] { new RandomItem.Item { item = item, chance = 1, available = true } } };
		return e;
	}

	// Killed above the ship, so what it drops falls onto it.
	static void Drop(EnemyStatus e)
	{
		e.transform.position = game.player.sight.position * 2;
		Kill(e);
	}

	static int Events(string e) { return GoogleAnalyticsV3.events.Count(x => x.Contains(e)); }

	// Two enemies shot in a row; the first hit flashes, the kills pay out and make a streak.
	[Fact]
	public void ShotEnemiesFlashDieAndScoreAStreak()
	{
		Unarmed();
		EnemyStatus[] e = Enemies(2);
		SpriteRenderer art = e[0].GetComponentInChildren<SpriteRenderer>();
		SpriteRenderer background = game.backgroundColorChanger.GetComponent<SpriteRenderer>();
		Color before = background.color;
		bool flashed = false;
		Shoot(e[0], () => flashed |= art.material == game.flashing.colorMaterial);
		Assert.True(flashed);
		Assert.NotEmpty(Host.FindAll<Debris>());
		Shoot(e[1]);
		string screen = Phone.Screen();
		Assert.Contains("Score: " + (e[0].scoreValue + e[1].scoreValue), screen);
		Assert.Contains("Text: " + e[1].scoreValue, screen);
		Assert.Contains("Text: Double kill!", screen);
		Assert.Equal(2, game.statistics.killCount);
		Assert.Equal(2, Events("Gameplay / Enemy Killed / "));
		Assert.Equal(2, game.sfxmanager.enemyExplosion.playCount);
		Assert.Equal(2, Host.FindAll<ParticleSystem>().Where(p => p.name == "Drone explosion(Clone)").Sum(p => p.playCount));
		Assert.NotEqual(before, background.color);
		// Each kill gave its spawn record back: one record per live enemy.
		System.Collections.IList spawned = (System.Collections.IList)typeof(SpawnSystem).GetField("spawnedEnemies", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(game.spawnSystem);
		Assert.Equal(Host.FindAll<EnemyStatus>().Count(s => s.mainEnemyModule), spawned.Count);
	}

	// Coins and a coin crate add to the saved 100, a weapon crate swaps the weapon and scores.
	[Fact]
	public void PickupsPayAndLandedCratesVanish()
	{
		Unarmed(new PlayerState { money = 100, tutorialFinished = true });
		EnemyStatus[] e = Enemies(3);
		GameObject[] items = e[0].rewards.availableItems.Select(i => i.item).ToArray();
		Transform weapon = game.weaponManager.currentWeapon;
		Drop(Rolling(e[0], true));
		Assert.True(Until(() => game.score.score == e[0].scoreValue + 100, 5));
		Assert.False(weapon);
		Assert.NotNull(game.weaponManager.currentWeapon);
		Assert.True(Until(() => Host.FindAll<Debris>().Count == 0, 5));
		int coins = Session.instance.currentSessionMoney;
		Assert.True(coins > 0);
		Assert.Equal(game.statistics.coinsCollected, coins);
		Drop(Rolling(e[1], false, items[0]));
		Assert.True(Until(() => Events("Box Collected / coin") == 1, 5));
		Assert.Equal(game.statistics.coinsCollected + 25, Session.instance.currentSessionMoney);
		Assert.Contains("Money: " + (100 + Session.instance.currentSessionMoney), Phone.Screen());
		// A lethal crate falls while the ship turns away: it lands, stops, and vanishes after its delay.
		Drop(Rolling(e[2], false, items[1]));
		Run("tilt 1", "wait 0.5", "tilt 0");
		Crate lethal = Host.FindAll<Crate>().Single(c => c.crateType == Crate.CrateType.lethal);
		Assert.True(Until(() => lethal.landingParticle.playCount == 1, 5));
		Vector3 landed = lethal.transform.position;
		Run("wait 2");
		Assert.Equal(landed, lethal.transform.position);
		Assert.InRange(landed.magnitude, 5, 6);
		Assert.True(Until(() => !lethal, 2));
		Assert.True(game.playerStatus.alive);
		// Gravity, cleaners and pickups leave no coin, shard or projectile behind.
		Assert.True(Until(() => Host.FindAll<Debris>().Count + Host.FindAll<EnemyDebris>().Count + Host.FindAll<DistanceCleaner>().Count == 0, 8));
	}

	// An enemy shot ends a record run; the end panel, the save and the analytics show it.
	[Fact]
	public void ShotShipShowsTheEndPanelAndBanksTheRun()
	{
		Unarmed(new PlayerState { money = 40, highscore = 5, tutorialFinished = true });
		Shoot(Rolling(Enemies(1)[0], false));
		Host.touchCount = 0;
		Assert.True(Until(() => Host.FindAll<Debris>().Count + Host.FindAll<PlayerProjectile>().Count + Host.FindAll<PlayerExplosiveProjectile>().Count == 0, 8));
		int score = game.score.score, money = 40 + Session.instance.currentSessionMoney;
		Transform shot = PoolingMaster.instance.GetObject(EnemyProjectileID.kitowiecProjectile);
		shot.GetComponent<EnemyProjectile>().enemyID = EnemyID.abra;
		shot.position = game.player.body.position * 1.5f;
		shot.gameObject.SetActive(true);
		shot.GetComponent<Rigidbody2D>().velocity = -shot.position.normalized * 12;
		Assert.True(Until(() => !game.playerStatus.alive, 1));
		Assert.Equal(1920, game.inGameGui.screenShotImage.sprite.texture.height);
		Assert.True(Logged("TakeScreenshot 5 - done"));
		Assert.True(Host.FindAll<ParticleSystem>().Single(p => p.name == "Player explosion(Clone)").isPlaying);
		Run("wait 1");
		string screen = Phone.Screen();
		Assert.Contains("(gone)", screen);
		Assert.Contains("Final score: " + score, screen);
		Assert.Contains("Images: New highscore", screen);
		Assert.Contains("Buttons: Play again, Menu, Watch ad, Later, Collect gift, Share", screen);
		Assert.Contains(game.inGameGui.goobies, g => screen.Contains("Share text: " + g.preffix + score + g.suffix));
		PlayerState saved = ES2.Load<PlayerState>("pSt.hurr");
		Assert.Equal((money, score), (saved.money, saved.highscore));
		Assert.Equal(money, GameData.instance.GetMoney());
		foreach (string e in new[] { "Player Rekt / abra", "Game Lenght", "Points Scored /  / " + score, "Kill Count /  / " + game.statistics.killCount, "Money Collected /  / " + game.statistics.coinsCollected })
			Assert.Equal(1, Events(e));
	}

	// Death's other branches: a lethal crate, no record, the gift not yet due, no ad ready.
	[Fact]
	public void LethalCrateBelowTheRecordShowsCountdownAndNoAd()
	{
		Unarmed(new PlayerState { money = 40, highscore = 1000, tutorialFinished = true });
		ES2.Save(new GiftState { nextGift = System.DateTime.Now.AddHours(2).ToBinary() }, "gSt.hurr");
		GiftController.instance.Load();
		Advertisement.ready = false;
		EnemyStatus e = Enemies(1)[0];
		Drop(Rolling(e, false, e.rewards.availableItems[1].item));
		Assert.True(Until(() => !game.playerStatus.alive, 5));
		Run("wait 1");
		string screen = Phone.Screen();
		Assert.Equal(1, Events("Player Rekt / Lethal Crate."));
		Assert.DoesNotContain("New highscore", screen);
		Assert.Contains("Clock: Next gift in 1h 59m", screen);
		Assert.Contains("Buttons: Play again, Menu, Later, Share", screen);
		Assert.Equal(1000, ES2.Load<PlayerState>("pSt.hurr").highscore);
	}

	[Fact]
	public void RandomItemWeighsAvailableItemsAndFallsBackToTheFirst()
	{
		GameObject a = new GameObject("a"), b = new GameObject("b"), c = new GameObject("c");
		System.Func<GameObject, float, bool, RandomItem.Item> item = (g, chance, on) => new RandomItem.Item { item = g, chance = chance, available = on };
		System.Func<RandomItem, GameObject[]> draw = r => Enumerable.Range(0, 400).Select(i => r.GetItem()).ToArray();
		Random.InitState(1);
		GameObject[] picks = draw(new RandomItem { availableItems = new[] { item(a, 1, true), item(b, 5, false), item(c, 1, true) } });
		Assert.DoesNotContain(b, picks);
		Assert.InRange(picks.Count(p => p == a), 160, 240);
		// An unavailable first item holds nothing on the scale either.
		picks = draw(new RandomItem { availableItems = new[] { item(a, 3, false), item(b, 1, true), item(c, 1, true) } });
		Assert.InRange(picks.Count(p => p == b), 160, 240);
		Assert.Equal(a, new RandomItem { availableItems = new[] { item(a, 1, false), item(b, 1, false) } }.GetItem());
	}

	[Fact]
	public void KillRollsWeaponCrateOnTimerOrForcedElseRandomItemElseNothing()
	{
		Unarmed();
		EnemyStatus[] e = Enemies(4);
		System.Func<int> crates = () => Host.FindAll<WeaponCrate>().Count + Host.FindAll<Crate>().Count;
		int before = crates();
		Kill(Rolling(e[0], false));
		Assert.Equal(before, crates());
		Kill(Rolling(e[1], true));
		WeaponCrate crate = Host.FindAll<WeaponCrate>().Single();
		Assert.True((crate.GetComponent<Rigidbody2D>().velocity + (Vector2)e[1].transform.position.normalized * e[1].rewardSpeed).magnitude < 0.01f);
		// Within the controller's time between rewards the weapon roll brings nothing, unless forced.
		Kill(Rolling(e[2], true));
		Assert.Single(Host.FindAll<WeaponCrate>());
		Assert.Null(game.rewardController.RewardSpawnCheck(false));
		Assert.NotNull(game.rewardController.RewardSpawnCheck(true));
		Kill(Rolling(e[3], false, e[3].rewards.availableItems[0].item));
		Assert.Equal(Crate.CrateType.coin, Host.FindAll<Crate>().Single().crateType);
	}

	[Fact]
	public void KillStreakShowsMessagesInOrderThenAtRandomAndResets()
	{
		Launch();
		game.score.displayScoreClouds = false;
		string[] m = game.score.killMessages;
		List<string> shown = new List<string>();
		System.Action kill = () =>
		{
			foreach (FloatingText f in Host.FindAll<FloatingText>()) f.gameObject.SetActive(false);
			game.score.IncreaseScore(10, game.player.sight, 2);
			shown.Add(Host.FindAll<FloatingText>().Select(f => f.floatingText.text).SingleOrDefault());
		};
		for (int i = 0; i < 16; i++) kill();
		Assert.Null(shown[0]);
		Assert.Equal(m.Take(5), shown.Skip(1).Take(5));
		// From the sixth streak kill on, at random from index 4 up, never twice in a row (the first
		// random one may still repeat the fifth message: lastKillMessage is set only by random picks).
		for (int i = 7; i < 16; i++)
		{
			Assert.Contains(shown[i], m.Skip(4));
			Assert.NotEqual(shown[i - 1], shown[i]);
		}
		Assert.Contains(shown, s => System.Array.IndexOf(m, s) > 5);
		// After multiKillTime the streak starts over.
		Run("wait 2");
		kill();
		kill();
		Assert.Equal(new[] { null, m[0] }, shown.Skip(16));
	}

	[Fact]
	public void DamageIsRefusedWhileInvincibleOnceDeadOrWithThePlayerDead()
	{
		Unarmed();
		EnemyStatus e = Enemies(1)[0];
		int hits = (int)System.Math.Ceiling(e.health / game.weaponManager.currentWeaponDamage);
		Assert.True(hits > 1);
		// Hits while invincible or with the player dead take nothing: it still needs all its hits.
		e.invincibilityFlag = true;
		for (int i = 0; i < hits; i++) e.ReceiveDamage();
		e.invincibilityFlag = false;
		game.playerStatus.alive = false;
		for (int i = 0; i < hits; i++) e.ReceiveDamage();
		game.playerStatus.alive = true;
		for (int i = 1; i < hits; i++) e.ReceiveDamage();
		Assert.True(e.gameObject.activeSelf);
		e.ReceiveDamage();
		Assert.False(e.gameObject.activeSelf);
		// A further hit on the dead enemy counts nothing again.
		e.ReceiveDamage();
		Assert.Equal((e.scoreValue, 1, 1), (game.score.score, game.statistics.killCount, Events("Enemy Killed")));
	}
}
