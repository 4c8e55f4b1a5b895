/*
 * Tests what happens after a game ends, using the Phone helper (tap, wait, screen text) and the
 * same save files the game writes. They cover playing again or returning to the menu, rewarded ads
 * and their cooldown, timed gifts and the gift machine's weighted pick, the prize machine that
 * costs 250 coins, and sharing. Die is the usual way in: it leaves the end panel open for the
 * buttons to be tapped. The other helpers read or rewrite ES2 files directly, so an assertion
 * checks what a relaunch would find, not only what the running objects hold.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// The end panel and what follows a game: play again, menu, ads, gifts, the prize machine, share.
/// </summary>
public class AfterGameTests : Play
{
	/// <summary>
	/// Kills the ship the way an enemy shot does; the end panel opens once the screenshot is taken.
	/// </summary>
	static void Die()
	{
		game.playerStatus.ReceiveDamage("test");
		// The one second of play time lets the panel open; every caller taps end-panel buttons
		// right after, so they rely on this assertion having passed.
		Phone.Wait(1);
		Assert.True(game.inGameGui.endGamePanel.activeSelf);
	}

	static PlayerState SavedPlayer() { return ES2.Load<PlayerState>("pSt.hurr"); }

	/// <summary>
	/// Positive for a time still ahead, negative once it has passed. A cooldown saved 2.5 minutes
	/// ahead reads a little under 2.5 by the time it is checked, which is why callers assert ranges
	/// that end at the full delay.
	/// </summary>
	static double MinutesTo(long binary) { return (DateTime.FromBinary(binary) - DateTime.Now).TotalMinutes; }

	/// <summary>
	/// The gift due at that time, as the running controller would find it saved.
	/// </summary>
	static void SetGift(DateTime next, int number = 0)
	{
		ES2.Save(new GiftState { nextGift = next.ToBinary(), giftNumber = number }, "gSt.hurr");
		// Load makes the running controller read the new file; without it, the controller would go
		// on using whatever it loaded at launch.
		GiftController.instance.Load();
	}

	/// <summary>
	/// Unlocked skins plus weapon levels, as saved.
	/// </summary>
	static int SavedProgress()
	{
		// Either prize outcome raises this sum by exactly one: unlocking a skin adds one to the
		// count, and raising a weapon by a level adds one to the level total.
		return ES2.LoadDictionary<SkinID, SkinState>("ssDic").Values.Count(s => s.unlocked)
			+ ES2.LoadDictionary<WeaponType, WeaponState>("wnDic").Values.Sum(w => w.level);
	}

	[Fact]
	public void PlayAgainStartsAtOnceAndMenuReturnsKeepingProgress()
	{
		PlayWithWeapon(new PlayerState { money = 40, tutorialFinished = true });
		GameEvents events = GameEvents.instance;
		Overseer first = game;
		game.score.score = 120;
		// Five coins picked up this run on top of the 40 saved, so 45 must show after the replay
		// and after the menu.
		Session.instance.MoneyCollected(5);
		Die();
		Assert.Equal("Tapped Play again.", Phone.Tap("Play again"));
		Phone.Wait(0.5f);
		// A new scene, the same GameEvents, and the game running without the menu.
		Assert.NotSame(first, game);
		Assert.Same(events, GameEvents.instance);
		Assert.False(events.playAgain);
		Assert.True(game.menuGui == null);
		// One start for the first game and one for the replay, with no menu between them.
		Assert.Equal(2, GoogleAnalyticsV3.events.Count(e => e.Contains("Game Started")));
		string screen = Phone.Screen();
		Assert.Contains("Money: 45", screen);
		Assert.Contains("Top: TOP: 120", screen);
		Assert.DoesNotContain("Tilt the phone", screen);

		Die();
		Assert.Equal("Tapped Menu.", Phone.Tap("Menu"));
		Phone.Wait(0.5f);
		screen = Phone.Screen();
		Assert.Contains("Buttons: Play, Weapons, Skins, Settings", screen);
		Assert.Contains("Money: 45", screen);
		Assert.Contains("Top: TOP: 120", screen);
		PlayerState saved = SavedPlayer();
		// The highscore is the 120 set on the score before the first death.
		Assert.Equal((45, 120, true), (saved.money, saved.highscore, saved.tutorialFinished));
	}

	[Fact]
	public void WatchedAdPaysAndHidesTheButtonForTheSavedCooldown()
	{
		PlayWithWeapon(new PlayerState { money = 10, tutorialFinished = true });
		Die();
		int shown = Advertisement.showCount;
		Assert.Equal("Tapped Watch ad.", Phone.Tap("Watch ad"));
		Assert.Equal(shown + 1, Advertisement.showCount);
		// The 10 saved coins plus 50 for a fully watched ad.
		Assert.Equal(60, SavedPlayer().money);
		// The cooldown is saved as a time just under two and a half minutes ahead, and until then
		// the button is hidden and ignores taps.
		Assert.InRange(MinutesTo(ES2.Load<AdState>("adsfnf.hueue").nextGift), 2.4, 2.5);
		Assert.DoesNotContain("Watch ad", Phone.Screen());
		Assert.Equal("Watch ad does not respond.", Phone.Tap("Watch ad"));
	}

	[Fact]
	public void AdCooldownSurvivesRestartAndOnlyFullViewsPay()
	{
		Launch(new PlayerState { money = 10, tutorialFinished = true });
		Assert.True(UnityAds.instance.isAdReady);
		Advertisement.nextResult = ShowResult.Skipped;
		UnityAds.instance.ShowRewardedAd();
		// A skipped view still starts the cooldown, yet, together with the failed view below, pays
		// nothing: the money stays at 10.
		Assert.False(UnityAds.instance.isAdReady);
		Advertisement.nextResult = ShowResult.Failed;
		UnityAds.instance.ShowRewardedAd();
		Assert.Equal(10, GameData.instance.GetMoney());

		// A relaunch reads the cooldown back from the file, so the ad stays unavailable.
		Launch();
		Assert.False(UnityAds.instance.isAdReady);
		// A cooldown that ended one second ago makes the ad ready again at the next launch.
		ES2.Save(new AdState { nextGift = DateTime.Now.AddSeconds(-1).ToBinary() }, "adsfnf.hueue");
		Launch();
		Assert.True(UnityAds.instance.isAdReady);
		// No ad loaded: not ready, and a tap shows nothing and starts no cooldown.
		Advertisement.ready = false;
		Assert.False(UnityAds.instance.isAdReady);
		int shown = Advertisement.showCount;
		UnityAds.instance.ShowRewardedAd();
		Assert.Equal(shown, Advertisement.showCount);
		// The saved time is still in the past, so the failed attempt started no cooldown.
		Assert.True(MinutesTo(ES2.Load<AdState>("adsfnf.hueue").nextGift) < 0);
	}

	[Fact]
	public void DueGiftOpensOnlyOnceItHasAppearedAndPaysMoney()
	{
		PlayWithWeapon(new PlayerState { money = 10, tutorialFinished = true });
		Die();
		Assert.Equal("Tapped Collect gift.", Phone.Tap("Collect gift"));
		// The last non-empty line of the screen lists the buttons, and only Open gift is offered
		// while the gift window is up.
		Assert.Equal("Buttons: Open gift", Phone.Screen().Split('\n').Last(l => l != ""));
		// Too early: the machine is still appearing, and the button stays.
		Phone.Tap("Open gift");
		Phone.Wait(1.5f);
		Assert.Contains("Open gift", Phone.Screen());
		Assert.Equal("Tapped Open gift.", Phone.Tap("Open gift"));
		Phone.Wait(1.5f);
		string amount = game.inGameGui.collectGiftWindow.GetComponent<GiftMachine>().moneyAmountText.text;
		Assert.Contains(amount, new[] { "10", "25", "50", "100" });
		Assert.Contains("Gift amount: " + amount, Phone.Screen());
		Assert.Equal(10 + int.Parse(amount), SavedPlayer().money);
		GiftState gift = ES2.Load<GiftState>("gSt.hurr");
		Assert.Equal(1, gift.giftNumber);
		// The first gift collected sets the next one five minutes ahead and counts one gift.
		Assert.InRange(MinutesTo(gift.nextGift), 4.9, 5);
	}

	[Fact]
	public void GiftDelaysGoThroughTheEarlyListThenTheRegularDelay()
	{
		Launch();
		GiftController gifts = GiftController.instance;
		Assert.True(gifts.isGiftAvailable);
		// After each collect the next gift is that many minutes ahead: 5, 30, 60 and then 240.
		// Once the early list runs out, every further gift waits 240 minutes again.
		foreach (double delay in new double[] { 5, 30, 60, 240, 240 })
		{
			gifts.CollectGift();
			Assert.False(gifts.isGiftAvailable);
			Assert.InRange(MinutesTo(ES2.Load<GiftState>("gSt.hurr").nextGift), delay - 0.1, delay);
		}
		Assert.Equal(5, ES2.Load<GiftState>("gSt.hurr").giftNumber);
		Launch();
		Assert.False(GiftController.instance.isGiftAvailable);
		// The 240-minute wait is read back from the file after a relaunch.
		Assert.InRange(GiftController.instance.timeToNextGift.TotalMinutes, 239.9, 240);
		SetGift(DateTime.Now.AddSeconds(-1), 5);
		Assert.True(GiftController.instance.isGiftAvailable);
	}

	[Fact]
	public void EndPanelCountsDownThenOffersTheGiftOnceDue()
	{
		PlayWithWeapon();
		// 123.5 minutes is 2 h 3 m 30 s. Time passes before the panel is read, so the pattern
		// accepts any seconds value from 20 to 39.
		SetGift(DateTime.Now.AddMinutes(123.5));
		Die();
		string screen = Phone.Screen();
		Assert.Matches(@"Clock: Next gift in 2h 3m [23]\ds", screen);
		Assert.DoesNotContain("Collect gift", screen);
		SetGift(DateTime.Now.AddSeconds(-1));
		// A tenth of a second is enough for the open panel to notice that the gift is due and swap
		// the countdown for the button.
		Phone.Wait(0.1f);
		screen = Phone.Screen();
		Assert.DoesNotContain("Next gift in", screen);
		Assert.Contains("Collect gift", screen);
	}

	[Fact]
	public void GiftPickFollowsTheWeightsAndTakesADrawOnTheBoundary()
	{
		Launch();
		GiftMachine machine = game.inGameGui.collectGiftWindow.GetComponent<GiftMachine>();
		// Amount 1 weighs 3 against amount 0: about 150 coins in 200 draws.
		machine.gifts = new[] { new Vector2(0, 1), new Vector2(1, 3) };
		for (int i = 0; i < 200; i++) machine.GetGift();
		// The draws are independent with p = 0.75, so the standard deviation is sqrt(200 × 0.75 ×
		// 0.25) ≈ 6.1 coins. The range 130 to 170 allows a little over three of them on either
		// side of 150.
		Assert.InRange(GameData.instance.GetMoney(), 130, 170);
		// Weight 0: the draw, 0, equals the running total and still picks it.
		machine.gifts = new[] { new Vector2(7, 0) };
		int before = GameData.instance.GetMoney();
		machine.GetGift();
		Assert.Equal("7", machine.moneyAmountText.text);
		Assert.Equal(before + 7, SavedPlayer().money);
	}

	[Fact]
	public void PrizeMachineAbove250UnlocksASkinOrRaisesAWeapon()
	{
		PlayWithWeapon(new PlayerState { money = 600, tutorialFinished = true });
		Die();
		// With 600 coins, above the 250 the prize costs, the prize button is fully visible and
		// takes taps.
		Assert.Equal((1f, true), (game.inGameGui.prizeCanvasGroup.alpha, game.inGameGui.prizeCanvasGroup.interactable));
		int progress = SavedProgress();
		Assert.Equal("Tapped Prize.", Phone.Tap("Prize"));
		Phone.Wait(1.2f);
		Phone.Tap("Open gift");
		Phone.Wait(1.5f);
		// One prize costs 250: 600 − 250 = 350.
		Assert.Equal(350, SavedPlayer().money);
		Assert.Equal(progress + 1, SavedProgress());
		ObjectsDB db = ObjectsDB.instance;
		string reward = game.inGameGui.rewardMachine.rewardName.text;
		// A skin prize must be the one now worn, and a weapon prize must be a weapon that is now
		// selected.
		if (reward.StartsWith("New Skin: ")) Assert.Equal("New Skin: " + db.currentSkinScriptableObject.skinName, reward);
		else Assert.Contains(db.weapons, w => reward.EndsWith(": " + w.weaponName) && db.GetWeaponState(w.weaponType).selected);
		Assert.Contains("Reward: " + reward, Phone.Screen());
	}

	[Fact]
	public void PrizeShowsAbove250AndTakesWhatIsLeftElseRefunds()
	{
		// 751 covers two paid prizes and leaves 251. The third attempt finds nothing left and
		// refunds its cost, so 251 remains, one coin above the threshold.
		Launch(new PlayerState { money = 751, tutorialFinished = true });
		ObjectsDB db = ObjectsDB.instance;
		RewardMachine prize = game.inGameGui.rewardMachine;
		CanvasGroup shown = game.inGameGui.prizeCanvasGroup;
		Assert.Equal((1f, true), (shown.alpha, shown.interactable));

		// Only a weapon not owned yet: it comes at level 1, selected.
		foreach (SkinScriptableObject s in db.skins) db.GetSkinState(s.skinID).unlocked = true;
		// Every skin unlocked and every weapon at level 5, so only the weapon reset below is left
		// to give.
		foreach (WeaponScriptableObject w in db.weapons) db.GetWeaponState(w.weaponType).level = 5;
		WeaponScriptableObject weapon = db.weapons[10];
		db.GetWeaponState(weapon.weaponType).level = 0;
		prize.GetReward();
		Assert.Equal("New Weapon: " + weapon.weaponName, prize.rewardName.text);
		Assert.True(db.GetWeaponState(weapon.weaponType).selected);
		Assert.Equal(1, db.GetWeaponState(weapon.weaponType).level);

		// Only a locked skin: it is unlocked and worn.
		db.GetWeaponState(weapon.weaponType).level = 5;
		SkinScriptableObject skin = db.skins[4];
		db.GetSkinState(skin.skinID).unlocked = false;
		prize.GetReward();
		Assert.Equal("New Skin: " + skin.skinName, prize.rewardName.text);
		Assert.Equal(skin.skinID, db.currentSkinID);
		Assert.True(db.GetSkinState(skin.skinID).unlocked);

		// Nothing left: said so, and the cost comes back.
		prize.GetReward();
		Assert.Equal("NO MOAR ITEMS TO UNLOCK! SRY :c", prize.rewardName.text);
		// 751 − 3 × 250 + 250 refunded = 251.
		Assert.Equal(251, SavedPlayer().money);
		Phone.Wait(0.1f);
		Assert.Equal(1f, shown.alpha);
		// Down to 250, which is no longer above 250, so after a tick the prize button fades out
		// and stops taking taps.
		GameData.instance.ChangeMoneyBalance(-1);
		Phone.Wait(0.1f);
		Assert.Equal((0f, false), (shown.alpha, shown.interactable));
	}

	[Fact]
	public void ShareWritesThePngAndSendsTheShownMessage()
	{
		PlayWithWeapon();
		Die();
		// Cleared so that an intent started by an earlier share cannot satisfy the checks below.
		AndroidJavaObject.lastStartedIntent = null;
		Assert.Equal("Tapped Share.", Phone.Tap("Share"));
		string path = Path.Combine(folder, "scrShot.png");
		// The file on disk must start with the eight-byte PNG signature.
		Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, File.ReadAllBytes(path).Take(8).ToArray());
		AndroidJavaObject intent = AndroidJavaObject.lastStartedIntent;
		Assert.Equal("android.intent.action.SEND", intent.action);
		string message = game.inGameGui.shareWallOfText.text;
		Assert.Contains(" points", message);
		Assert.Contains("Share text: " + message, Phone.Screen());
		Assert.Equal(message, intent.extras["android.intent.extra.TEXT"]);
		// The image goes out as a file URI pointing at the path that was just written.
		Assert.Equal("file://" + path, intent.extras["android.intent.extra.STREAM"].ToString());
	}
}
