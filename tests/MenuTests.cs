/*
 * Tests the main menu's weapons, skins and settings panels, whether their choices survive a
 * relaunch, and the effects and in-scene rules these rest on. Menu actions go through Run scripts
 * and Phone taps. Saved writes ES2 files before Launch, so a test can begin from the state an
 * earlier run left. Until and the frame constant step time one frame at a time, for checks that
 * must catch a value partway through a fade or a flash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The weapons and skins menus, settings, saving in the scenes, effects, and the rules they rest on.
public class MenuTests : Play
{
	/// <summary>
	/// One frame at 60 frames per second, the step that Until and the per-frame loops advance by.
	/// </summary>
	const float frame = 1f / 60f;

	static bool Until(Func<bool> done, float seconds)
	{
		// Stops as soon as done holds, or once the time limit is reached. The final call is
		// returned, so a condition that turns true on the last step still counts. With a limit of
		// 0, the condition is checked once and no time passes.
		for (float t = 0; t < seconds && !done(); t += frame) Phone.Wait(frame);
		return done();
	}

	/// <summary>
	/// The two seconds let the panel's transition finish before its contents are read or tapped.
	/// </summary>
	static void Open(string panel) { Run("tap " + panel, "wait 2"); }

	static WeaponTemplate[] Rows() { return Host.FindAll<WeaponTemplate>().ToArray(); }

	/// <summary>
	/// Reads whatever skin is under the ship's body right now; after a swap, this is the new clone.
	/// </summary>
	static SkinInfo Skin() { return game.player.body.GetComponentInChildren<SkinInfo>(); }

	// Written before the launch, as an earlier run left it.
	void Saved<K, V>(Dictionary<K, V> states, string name)
	{
		// No Launch has run yet, so the save folder and ES2 must be set up here before anything
		// can be written.
		Directory.CreateDirectory(folder);
		Host.saveFolder = folder;
		ES2Init.Init();
		ES2.Save(states, name);
	}

	// Count Copper won earlier, Baron de Basic worn.
	void WonCountCopper()
	{
		Saved(new Dictionary<SkinID, SkinState>
		{
			[SkinID.baronDeBasic] = new SkinState { unlocked = true, selected = true },
			[SkinID.countCopper] = new SkinState { unlocked = true },
		}, "ssDic");
	}

	/// <summary>
	/// How far from lies past to, kept in [0, 360). For example, Turn(5, 350) = (5 − 350 + 360) %
	/// 360 = 15.
	/// </summary>
	static float Turn(float from, float to) { return (from - to + 360) % 360; }

	[Fact]
	public void WeaponsMenuShowsEachWeaponAndTogglesDownToTheMinimum()
	{
		Launch();
		Open("Weapons");
		string screen = Phone.Screen();
		Assert.Contains("Name: Dueling Pistol\n  Description: Fires dueling pistol projectiles.", screen);
		Assert.Contains("Name (dimmed): Squires Shotgun", screen);
		WeaponTemplate[] rows = Rows();
		Assert.Equal(21, rows.Length);
		Assert.Same(ObjectsDB.instance.weapons[0].weaponSprite, rows[0].image.sprite);
		// Six weapons start owned at level one, and each of those rows lights exactly its first
		// level indicator.
		Assert.Equal(6, rows.Count(r => r.levelIndicators[0].enabled && !r.levelIndicators[1].enabled));
		// Off at 6 active; the next one is refused at 5, with the warning.
		Run("tap Toggle 1", "tap Toggle 2");
		Assert.False(rows[0].selectedImage.enabled);
		Assert.Equal("disabled", rows[0].buttonBackground.overrideSprite.name);
		Assert.True(rows[1].selectedImage.enabled);
		Assert.Contains("Warning text: Keep at least 5 weapons active", Phone.Screen());
		Run("tap OK");
		Assert.DoesNotContain("Warning", Phone.Screen());
		Run("tap Toggle 2");
		Assert.Contains("Warning text", Phone.Screen());
		// Taps on the seventh toggle have no effect.
		Assert.Equal("Toggle does not respond.", Phone.Tap("Toggle", 7));
	}

	[Fact]
	public void SkinsMenuLocksSkinsAndSwapsTheShipsSkinInPlace()
	{
		WonCountCopper();
		Launch();
		Open("Skins");
		Assert.Contains("Name (dimmed): King Arthur", Phone.Screen());
		// Select 3 belongs to the locked King Arthur, so nothing happens.
		Assert.Equal("Select does not respond.", Phone.Tap("Select", 3));
		SkinInfo old = Skin();
		Phone.Tap("Select", 2);
		SkinInfo worn = Skin();
		// The old skin has been destroyed, and Unity's bool conversion gives false for a destroyed
		// object.
		Assert.False(old);
		Assert.Equal("countCopper(Clone)", worn.name);
		Assert.True((worn.transform.position - game.player.body.position).magnitude < 1e-4f);
		Assert.Equal(game.player.transform.eulerAngles.z, worn.transform.eulerAngles.z, 3);
		// The controller is pointed at the new skin's cog, not left holding the destroyed one.
		Assert.Same(worn.playerCog, game.player.controller.playerCog);
	}

	[Fact]
	public void SettingsShowValuesSetVolumesAndTuneTheTilt()
	{
		Launch(new PlayerState { tutorialFinished = true });
		Open("Settings");
		Run("slide Clamp 0.5", "slide Power 2", "slide Speed 1.5", "slide Sound 0.3", "slide Music 0.2");
		string screen = Phone.Screen();
		foreach (string v in new[] { "Clamp value: 0.5", "Power value: 2", "Speed value: 1.5", "Sound value: 0.3", "Music value: 0.2" })
			Assert.Contains(v, screen);
		// The Sound slider sets the global listener volume, and Music sets the ambient music
		// source.
		Assert.Equal((0.3f, 0.2f), (AudioListener.volume, game.sfxmanager.ambientMusic.volume));
		// Apply saves the values, and tilting by 0.3 after Play exercises the tuned turn speed.
		Run("tap Apply", "tap Back", "wait 2", "tap Play", "tilt 0.3");
		float from = game.player.transform.eulerAngles.z;
		Phone.Wait(1);
		// 30 % tilt: 30^2 / 100 * 1.5 (speed) * 0.5 (ship) * 2 = 13.5 deg/s, not the default 30.
		Assert.InRange(Turn(from, game.player.transform.eulerAngles.z), 13, 14);
		// A relaunch applies the saved volumes again.
		Launch();
		Assert.Equal((0.3f, 0.2f), (AudioListener.volume, game.sfxmanager.ambientMusic.volume));
	}

	[Fact]
	public void SettingsWithoutASavedFileShowTheSceneValuesAndSaveTheDefaults()
	{
		Launch();
		Open("Settings");
		string screen = Phone.Screen();
		Assert.Contains("Sound value: 1", screen);
		Assert.Contains("Music value: 0.5", screen);
		// Nothing applied but SetVolume's music level, from the SfxManager.
		Assert.Equal((1f, 0.5f), (AudioListener.volume, game.sfxmanager.ambientMusic.volume));
		// Apply after changing only Clamp saves the default volumes, which come back
		Run("slide Clamp 0.5", "tap Apply");
		Launch();
		Open("Settings");
		screen = Phone.Screen();
		Assert.Contains("Sound value: 1", screen);
		Assert.Contains("Music value: 0.5", screen);
		Assert.Equal((1f, 0.5f), (AudioListener.volume, game.sfxmanager.ambientMusic.volume));
	}

	[Fact]
	public void MenuChoicesSurviveARelaunch()
	{
		WonCountCopper();
		Launch();
		// Turns the first weapon off and wears Count Copper, then relaunches to see both back.
		Run("tap Weapons", "wait 2", "tap Toggle 1", "tap Back", "wait 2", "tap Skins", "wait 2", "tap Select 2");
		Launch();
		Assert.Equal("countCopper(Clone)", Skin().name);
		Open("Weapons");
		Assert.Equal(new[] { false, true }, Rows().Take(2).Select(r => r.selectedImage.enabled));
	}

	[Fact]
	public void WeaponToggleRefusesBelowTheMinimumButAlwaysTurnsOn()
	{
		// Six owned weapons at level one with only the first four selected, so the save already
		// sits below the minimum of five.
		Saved(Enumerable.Range(1, 6).ToDictionary(i => (WeaponType)i, i => new WeaponState { level = 1, selected = i <= 4 }), "wnDic");
		Launch();
		Open("Weapons");
		Run("tap Toggle 1", "tap Toggle 5");
		// Turning weapon 1 off is refused at four active, but turning weapon 5 on is accepted,
		// which gives five; weapon 6 stays off.
		Assert.Equal(new[] { true, true, true, true, true, false }, Rows().Take(6).Select(r => r.selected));
		// The saved file agrees, with exactly five weapons selected.
		Assert.Equal(5, ES2.LoadDictionary<WeaponType, WeaponState>("wnDic").Values.Count(w => w.selected));
	}

	[Fact]
	public void ObjectsDBMergesSavesWithTheCatalogueAndKeepsOneSkinSelected()
	{
		Saved(new Dictionary<WeaponType, WeaponState>
		{
			[WeaponType.duelingPistol] = new WeaponState { level = 3 },
			[WeaponType.tcm] = new WeaponState { level = 2, selected = true },
		}, "wnDic");
		Launch();
		Dictionary<WeaponType, WeaponState> w = ES2.LoadDictionary<WeaponType, WeaponState>("wnDic");
		// The two saved weapons are merged with the full list of 21, and each weapon missing from
		// the save gets its default.
		Assert.Equal(21, w.Count);
		Func<WeaponType, (int, bool)> state = t => (w[t].level, w[t].selected);
		Assert.Equal((3, false), state(WeaponType.duelingPistol));
		Assert.Equal((2, true), state(WeaponType.tcm));
		// Missing from the save, heirloomHellgun takes a starting default of level one and
		// selected, while squiresShotgun starts unowned at level zero.
		Assert.Equal((1, true), state(WeaponType.heirloomHellgun));
		Assert.Equal((0, false), state(WeaponType.squiresShotgun));
		ObjectsDB.instance.ChangeCurrentSkin(SkinID.kingArthur);
		ObjectsDB.instance.ChangeCurrentSkin(SkinID.ladyRex);
		Dictionary<SkinID, SkinState> s = ES2.LoadDictionary<SkinID, SkinState>("ssDic");
		// Choosing a second skin clears the first, so only one skin is ever saved as selected.
		Assert.Equal(new[] { SkinID.ladyRex }, s.Where(x => x.Value.selected).Select(x => x.Key));
	}

	[Fact]
	public void FlashingSpritesFlashKeepFlashingAndRefresh()
	{
		// At start the skin manager swapped the starting skin: the cached renderers are gone, and
		// touching them would throw unless the list is refreshed.
		Launch();
		FlashingSprites flash = game.player.GetComponent<FlashingSprites>();
		SpriteRenderer art = Skin().GetComponent<SpriteRenderer>();
		flash.CustomFlash(0.1f, true);
		Assert.Same(game.flashing.colorMaterial, art.material);
		int flips = 0;
		for (int i = 0; i < 60; i++)
		{
			Material m = art.material;
			Phone.Wait(frame);
			if (art.material != m) flips++;
		}
		// At a 0.1 s interval, one second allows up to ten swaps (one every six frames). Down to
		// seven is accepted for frames that do not line up exactly.
		Assert.InRange(flips, 7, 10);
		flash.StopFlashing();
		Phone.Wait(0.2f);
		Assert.False(flash.enabled);
		// Stopping disables the component once it has put the default material back.
		Assert.Same(game.flashing.defaultMaterial, art.material);
		flash.Flash();
		Assert.Same(game.flashing.colorMaterial, art.material);
		Phone.Wait(0.2f);
		// A single Flash shows the colour briefly and then returns to the default material without
		// being stopped.
		Assert.Same(game.flashing.defaultMaterial, art.material);
		// A renderer other than the first (the cog) is destroyed while flashing.
		flash.CustomFlash(0.1f, true);
		GameObject.Destroy(Skin().GetComponent<SkinInfo>().playerCog.gameObject);
		Phone.Wait(0.3f);
		flash.StopFlashing();
		Phone.Wait(0.2f);
		Assert.False(flash.enabled);
		Assert.Same(game.flashing.defaultMaterial, art.material);
	}

	[Fact]
	public void FiringShakesTheCameraAndRetiresAndReusesProjectiles()
	{
		PlayWithWeapon();
		Transform camera = game.screenShake.transform;
		// A finger held on the screen keeps the weapon firing, and each shot shakes the camera.
		Host.touchCount = 1;
		float most = 0;
		for (int i = 0; i < 30; i++)
		{
			Phone.Wait(frame);
			most = Mathf.Max(most, camera.localPosition.magnitude);
		}
		Assert.InRange(most, 0.01f, 0.3f);
		Run("wait 2", "release", "wait 3");
		// Three seconds after release the shake has settled back exactly to the origin.
		Assert.Equal(Vector3.zero, camera.localPosition);
		// Shots flown past 60 are retired; a reused one starts with no trail for a frame.
		Assert.Empty(Host.FindAll<TrailRendererHelper>());
		Transform shot = PoolingMaster.instance.GetObject(game.weaponManager.currentWeapon.GetComponent<CustomizableWeapon>().projectileCodeName);
		shot.position = game.player.sight.position;
		shot.gameObject.SetActive(true);
		TrailRenderer trail = shot.GetComponent<TrailRenderer>();
		// A projectile taken from the pool has its trail time at 0 for its first frame, so it does
		// not draw a streak from where it was last used; after one frame it is back to 5.
		Assert.Equal(0, trail.time);
		Phone.Wait(frame);
		Assert.Equal(5, trail.time);
		Assert.Equal("Effects", game.player.particles.weaponCrateCollected.GetComponent<Renderer>().sortingLayerName);
	}

	[Fact]
	public void DeathFadesTheEndPanelInAndRetiresTheExplosion()
	{
		PlayWithWeapon();
		// The ship is tilted first so that it stands at a non-zero angle, which gives the
		// explosion's angle check below something to match.
		Run("tilt 0.5", "wait 1", "tilt 0");
		game.playerStatus.ReceiveDamage("kitowiec");
		CanvasGroup end = game.inGameGui.endGamePanel.GetComponent<CanvasGroup>();
		Assert.True(Until(() => end.gameObject.activeSelf, 1));
		Phone.Wait(0.2f);
		// At 0.2 s the panel is partway through its fade, and by 0.7 s it is fully shown.
		Assert.InRange(end.alpha, 0.1f, 0.9f);
		Phone.Wait(0.5f);
		Assert.Equal(1, end.alpha);
		// The rate prompt, put off, fades away (GUIFadeAway) and takes no more taps.
		CanvasGroup rate = game.inGameGui.rateUsPanel.GetComponent<CanvasGroup>();
		Run("tap Later", "wait 0.2");
		Assert.InRange(rate.alpha, 0.1f, 0.9f);
		Assert.False(rate.interactable);
		// Turned to face the planet where the ship stood, and gone after its 2 s.
		GameObject boom = Host.FindAll<Cleaner>().Single(c => c.name == "Player explosion(Clone)").gameObject;
		Assert.Equal(game.player.transform.eulerAngles.z, boom.transform.eulerAngles.z, 2);
		Phone.Wait(2);
		Assert.False(boom.activeSelf);
	}

	[Fact]
	public void RotatorsFollowTheShipAndFaceThePlanet()
	{
		Launch();
		Run("tap Play", "tilt 0.5", "wait 1");
		float ship = game.player.transform.eulerAngles.z;
		// A non-zero angle is needed; matching angles of zero would prove nothing about following
		// the ship.
		Assert.NotEqual(0, ship);
		Assert.Equal(ship, game.screenShake.transform.eulerAngles.z);
		Assert.Equal(ship, Host.FindAll<TutorialAnimations>().Single().transform.eulerAngles.z);
		Transform flocks = game.flockingManager.transform.GetChild(0);
		float from = flocks.eulerAngles.z;
		Phone.Wait(1);
		// About 5 degrees of turn per second of play.
		Assert.InRange(Turn(flocks.eulerAngles.z, from), 4.5f, 5.5f);
		GameObject crate = UnityEngine.Object.Instantiate(game.rewardController.cratePrefab[0], new Vector3(10, 0), Quaternion.identity);
		// A crate placed at (10, 0), on the planet's +x side, gets a z angle of 270 so that it
		// faces the planet.
		Assert.Equal(270, crate.transform.eulerAngles.z, 3);
	}

	[Fact]
	public void EnemiesSetTheirArtAndCoinsFallOntoThePlanet()
	{
		PlayWithWeapon();
		EnemyStatus enemy = null;
		// Waits up to five seconds for a main enemy module to spawn.
		Assert.True(Until(() => (enemy = Host.FindAll<EnemyStatus>().FirstOrDefault(e => e.mainEnemyModule)) != null, 5));
		SpriteRenderer art = enemy.GetComponentInChildren<SpriteRenderer>();
		Assert.Equal(2, art.sortingOrder);
		// The enemy art has sorting order 2 and carries no SortingOrderUpdate component.
		Assert.Null(art.GetComponent<Spriter2Unity.Runtime.SortingOrderUpdate>());
		art.material = game.flashing.colorMaterial;
		enemy.GetComponent<Spriter2Unity.Runtime.SpriterEntity>().ApplyMaterial();
		// ApplyMaterial puts the default material back over the flash material set just before.
		Assert.Same(game.flashing.defaultMaterial, art.material);
		// Killed on the planet's far side: its coins fall, stop on the surface and go.
		enemy.transform.position = new Vector3(0, -15);
		// Hit up to 100 times, stopping once the enemy is deactivated.
		for (int i = 0; i < 100 && enemy.gameObject.activeSelf; i++) enemy.ReceiveDamage();
		CustomGravity coin = Host.FindAll<CustomGravity>().First();
		// The coin has reached radius 5 or less; the check that follows confirms it comes to rest
		// there.
		Assert.True(Until(() => coin.transform.position.magnitude <= 5, 5));
		Phone.Wait(frame);
		Assert.Equal(Vector2.zero, coin.GetComponent<Rigidbody2D>().velocity);
		Assert.True(Until(() => !coin.gameObject.activeSelf, 3.2f));

		// The armoured one, sent in as the spawn system does: its animator gets speed and triggers.
		Transform armour = PoolingMaster.instance.GetObject(EnemyID.kitowiec_armor);
		armour.position = new Vector3(0, -40);
		armour.GetComponent<Boid>().AssignToClosestFlock();
		armour.gameObject.SetActive(true);
		// The frame lets the armoured enemy start up before its trigger is fired.
		Phone.Wait(frame);
		armour.GetComponent<AnimationTestScript>().SetTrigger(AnimationTestScript.TriggerType.Hit);
		Animator animator = armour.GetComponent<Animator>();
		Assert.Equal((1f, "Hit"), (animator.floats["Speed"], animator.lastTrigger));
	}

	[Fact]
	public void LoaderCachesFontsAndMenuNavLaysOutPanels()
	{
		Launch();
		TMP_MenuNav nav = game.menuGui.GetComponent<TMP_MenuNav>();
		Assert.False(nav.enabled);
		nav.val = 0.5f;
		nav.enabled = true;
		Phone.Wait(frame);
		Assert.Equal(Vector3.zero, nav.menu.position);
		// With val at 0.5, the menu panel sits at the origin and every other panel at (540, 0).
		Assert.All(nav.others, p => Assert.Equal(new Vector3(540, 0), p.position));
		// A relaunch: the loader scene, before its first frame ends.
		Phone.Start(folder);
		Text[] fonts = Host.FindAll<FontCacheLoader>().Single().fontsToLoad;
		// Both cached texts use font size 199.
		Assert.Equal(new[] { 199, 199 }, fonts.Select(t => t.fontSize));
		Phone.Wait(frame);
		// After one frame the loader has finished and is gone.
		Assert.Empty(Host.FindAll<FontCacheLoader>());
	}
}
