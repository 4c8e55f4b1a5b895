using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : Play
{
	[Fact]
	public void LaunchWritesDefaultsThenShowsSavedValues()
	{
		Launch();
		Assert.Equal(Scenes.Main, Application.loadedLevelName);
		PlayerState first = ES2.Load<PlayerState>("pSt.hurr");
		Assert.Equal((0, 0, false), (first.money, first.highscore, first.tutorialFinished));
		Assert.Contains("Top: TOP: 0", Phone.Screen());
		Assert.Equal(6, ES2.LoadDictionary<WeaponType, WeaponState>("wnDic").Values.Count(w => w.selected && w.level == 1));
		Assert.True(ES2.LoadDictionary<SkinID, SkinState>("ssDic")[SkinID.baronDeBasic].selected);

		Launch(new PlayerState { money = 120, highscore = 900, tutorialFinished = true });
		string screen = Phone.Screen();
		Assert.Contains("Top: TOP: 900", screen);
		Assert.Contains("Money: 120", screen);
	}

	// A turn as an angle from -180 to 180.
	static float Signed(float degrees) { return (degrees % 360 + 540) % 360 - 180; }

	[Fact]
	public void MenuSlidesPanelsTurnsShipAndIgnoresTapsMidMove()
	{
		Launch();
		MenuController menu = game.menuGui.GetComponent<MenuController>();
		GameObject main = menu.panels[0].gameObject, weapons = menu.panels[1].gameObject;
		CanvasGroup buttons = main.GetComponent<MainMenu>().buttonsCanvasGroup;
		Run("tap Weapons", "wait 0.1", "tap Back", "wait 1");
		// Back came mid-move and changed nothing: Weapons in place, main out and hidden, its buttons faded
		Assert.Equal((true, 0f, false, 0f, false), (weapons.activeSelf, weapons.transform.position.x, main.activeSelf, buttons.alpha, buttons.interactable));
		// the ship turned 45°/s for the half second the panels moved
		Assert.Equal(-22.5f, Signed(game.player.transform.eulerAngles.z), 1);
		Assert.Contains("Menu / Window Selected / Weapons / 0", GoogleAnalyticsV3.events);
		Run("tap Back", "wait 1");
		Assert.Equal((false, true, 1f, true), (weapons.activeSelf, main.activeSelf, buttons.alpha, buttons.interactable));
		Assert.Equal(0f, Signed(game.player.transform.eulerAngles.z), 1);
	}

	[Fact]
	public void LaterGameDropsCrateCloseAndTiltTurnsShipAndCogBySettings()
	{
		Launch(new PlayerState { tutorialFinished = true });
		Phone.Tap("Play");
		// 1.4 × the sight's offset of 9, less one frame's fall
		Assert.InRange(game.map.firstCrate.position.y, 12.4f, 12.6f);
		Run("wait 2");
		PlayerController controller = game.player.controller;
		float ship = game.player.transform.eulerAngles.z, cog = controller.playerCog.localEulerAngles.z;
		// 30 of 100, × speed 0.5, doubled: 30°/s clockwise; the cog turns twice as far
		Run("tilt 0.3", "wait 1");
		float turned = Signed(game.player.transform.eulerAngles.z - ship);
		Assert.InRange(turned, -31.5f, -29.5f);
		Assert.Equal(2 * turned, Signed(controller.playerCog.localEulerAngles.z - cog), 1);
		// speed 2, clamp 0.2, power 2: 20² / 100 × 2 × 0.5, doubled: 8°/s, the other way
		controller.Config(2, 0.2f, 2);
		ship = game.player.transform.eulerAngles.z;
		Run("tilt -0.3", "wait 1");
		Assert.InRange(Signed(game.player.transform.eulerAngles.z - ship), 7.5f, 8.5f);
	}

	[Fact]
	public void FirstCrateStartsWavesEquipsSelectedWeaponWithLevelBonusAndArmsShip()
	{
		Launch(new PlayerState { tutorialFinished = true });
		foreach (WeaponScriptableObject w in ObjectsDB.instance.weapons)
		{
			WeaponState state = ObjectsDB.instance.GetWeaponState(w.weaponType);
			state.selected = w.weaponType == WeaponType.theBowler;
			state.level = 3;
		}
		Run("tap Play", "touch");
		Assert.False(game.spawnSystem.enabled || game.player.pShooting.shooting);
		Run("wait 2");
		// the only selected weapon, its name and three stars shown, held at the sight
		Assert.Contains("Weapon: The Bowler", Phone.Screen());
		Assert.Equal(3, game.inGameGui.weaponStars.Count(s => s.enabled));
		Assert.Same(game.player.sight, game.weaponManager.currentWeapon.parent);
		// base damage 10 × the level-3 bonus of 1.5, still so once the weapon has started
		Assert.Equal(15f, game.weaponManager.currentWeaponDamage);
		// the touch held since Play now shoots
		Assert.True(game.spawnSystem.enabled && game.player.pShooting.shooting);
		Assert.Equal(1, game.player.particles.weaponCrateCollected.playCount);
		Run("wait 2");
		Assert.NotEmpty(Host.FindAll<EnemyStatus>());
	}
}
