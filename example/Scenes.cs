/*
 * Builds the two scenes on demand: Register gives the host one builder per scene name, and the
 * host calls that builder when the scene loads. BuildMain first sets the shared blank sprite, the
 * two materials and the prefab holder, which the helper methods read. So no call to Prefab, Art,
 * Picture, Tapped or SkinPrefab may come before those lines. It then builds each prefab, wires the
 * references between them and hands them to the Overseer, the ObjectsDB pools and the other scene
 * objects. The helpers only create objects and set fields; all behaviour comes from the components
 * they attach.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The engine's part: the loader and the main scene, built in code from the game's own classes as
/// Unity's scene files would hold them, with blank placeholder art. Prefabs stand under an inactive
/// holder, so they never wake; their clones do. The planet sits at the origin, the ship circles it
/// at radius 7 with its sight at 9, and enemies come in from spawners at radius 40.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Loader is the scene the host loads first. Main is given to the loader's LoadorScript as the
	/// scene to load next, so both names must match the ones Register uses.
	/// </summary>
	public const string Loader = "Loader", Main = "Main";
	/// <summary>
	/// Set to the inactive holder in BuildMain, and Prefab parents under it. Before that assignment
	/// it is null, so Make would leave a new object active at the scene root.
	/// </summary>
	static Transform prefabs;
	/// <summary>
	/// Recreated on each BuildMain and read by every helper that draws something.
	/// </summary>
	static Sprite blank;
	static Material defaultMaterial, flashMaterial;

	public static void Register()
	{
		Host.RegisterScene(Loader, BuildLoader);
		Host.RegisterScene(Main, BuildMain);
	}

	static void BuildLoader()
	{
		Make("ES2Init").AddComponent<ES2Init>();
		Make("Loador").AddComponent<LoadorScript>().mainSceneName = Main;
		// The font cache is a UI object. Its loader component is added only after its two empty
		// labels exist under it.
		GameObject fonts = Make("Font cache", null, 0, 0, true);
		Label("Regular", fonts.transform);
		Label("Title", fonts.transform);
		fonts.AddComponent<FontCacheLoader>();
	}

	static void BuildMain()
	{
		// Built before any art, because Art, Picture, Tapped and SkinPrefab all assign this
		// sprite. It is a 4×4 texture with its pivot at the centre.
		blank = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
		blank.name = "blank";
		defaultMaterial = new Material("Sprites-Default");
		flashMaterial = new Material("Flash");
		GameObject holder = Make("Prefabs");
		// The holder is made inactive before anything is parented to it, and prefabs is set before
		// the first Prefab call below.
		holder.SetActive(false);
		prefabs = holder.transform;

		// The crates are built first because Enemies indexes them: items[0], items[1] and items[2]
		// get reward chances 5, 2 and 1.
		GameObject weaponCrate = WeaponCratePrefab();
		GameObject[] items = { CratePrefab("Coin crate", Crate.CrateType.coin), CratePrefab("Lethal crate", Crate.CrateType.lethal), CratePrefab("Weapon box", Crate.CrateType.weapon) };

		// The Overseer is a live scene object; everything assigned to it below is a prefab under
		// the holder.
		Overseer overseer = Make("Overseer").AddComponent<Overseer>();
		overseer.targetFrameRate = 60;
		overseer.mapPrefab = MapPrefab();
		overseer.playerPrefab = PlayerPrefab();
		overseer.ingameGuiPrefab = InGameGuiPrefab();
		overseer.scorePrefab = ScorePrefab();
		overseer.vfxManagerPrefab = Prefab("VfxManager");
		// With cleaned false, this explosion does not play on awake and gets no Cleaner.
		overseer.vfxManagerPrefab.AddComponent<VfxManager>().droneExplosionPrefab = ExplosionPrefab("Drone explosion", false);
		overseer.menuGuiPrefab = MenuPrefab();
		overseer.weaponManagerPrefab = Prefab("WeaponManager");
		overseer.weaponManagerPrefab.AddComponent<WeaponManager>().weapons = new Weapon[0];
		overseer.sfxManagerPrefab = SfxPrefab();
		overseer.rewardControllerPrefab = Prefab("RewardController");
		RewardController rewards = overseer.rewardControllerPrefab.AddComponent<RewardController>();
		rewards.timeBetweenRewards = 20;
		// The single weapon crate prefab is the only reward this controller can hand out.
		rewards.cratePrefab = new[] { weaponCrate };
		overseer.skinManagerPrefab = Prefab("SkinManager");
		overseer.skinManagerPrefab.AddComponent<SkinManager>();
		overseer.tutorialPrefab = TutorialPrefab();
		overseer.flockingManagerPrefab = FlockingPrefab();

		GameObject db = Make("ObjectsDB");
		ObjectsDB objects = db.AddComponent<ObjectsDB>();
		// One entry per enum value, in declaration order. WeaponData casts each value's number to
		// PlayerProjectileID and ProjectileType, so those enums line up with WeaponType by number.
		objects.weapons = Enum.GetValues(typeof(WeaponType)).Cast<WeaponType>().Select(WeaponData).ToArray();
		objects.skins = Enum.GetValues(typeof(SkinID)).Cast<SkinID>().Select(SkinData).ToArray();
		db.AddComponent<PoolingMaster>();
		db.AddComponent<PooledEnemies>().enemies = Enemies(items);
		db.AddComponent<PooledEnemyProjectiles>().projectiles = Enum.GetValues(typeof(EnemyProjectileID)).Cast<EnemyProjectileID>()
			.Select(id => new PoolableEnemyProjectile { codeName = id, prefab = EnemyProjectilePrefab(id.ToString()) }).ToArray();
		db.AddComponent<PooledPlayerProjectiles>().projectiles = Enum.GetValues(typeof(PlayerProjectileID)).Cast<PlayerProjectileID>()
			.Select(id => new PoolablePlayerProjectile { codeName = id, prefab = PlayerProjectilePrefab(id) }).ToArray();
		GameObject floatingText = FloatingTextPrefab();
		// Every TextID shares the same floating-text prefab.
		db.AddComponent<PooledFloatingText>().text = Enum.GetValues(typeof(TextID)).Cast<TextID>()
			.Select(id => new PoolableText { codeName = id, prefab = floatingText }).ToArray();

		Make("GameData").AddComponent<GameData>();
		GameObject events = Prefab("GameEvents");
		events.AddComponent<GameEvents>();
		// GameEvents is built as a prefab under the holder and is handed to PreservedScripts
		// rather than placed in the scene.
		Make("PreservedScripts").AddComponent<PreservedScripts>().preservedObjectsPrefabs = new[] { events };
		Make("Session").AddComponent<Session>();
		Make("UnityAds").AddComponent<UnityAds>().rewardValue = 50;
		GiftController gifts = Make("GiftController").AddComponent<GiftController>();
		gifts.earlyGiftDelay = new double[] { 5, 30, 60 };
		gifts.giftDelay = 240;
		GameObject analytics = Make("Analytics");
		overseer.googleAnalytics = analytics.AddComponent<GoogleAnalyticsV3>();
		analytics.AddComponent<Statistics>();
		Flashing flashing = Make("Flashing").AddComponent<Flashing>();
		flashing.defaultMaterial = defaultMaterial;
		flashing.colorMaterial = flashMaterial;
		flashing.flashDuration = 0.1f;
		GameObject camera = Make("Main Camera", null, 0, 0);
		camera.AddComponent<ScreenShake>();
		camera.AddComponent<RotateWithPlayer>();
	}

	#region Building blocks
	/// <summary>
	/// ui picks the constructor that gives the object a RectTransform instead of a plain Transform.
	/// The position is set after parenting, so x and y are local to the parent, and z is always 0.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool ui = false)
	{
		GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	static GameObject Prefab(string name, bool ui = false) { return Make(name, prefabs, 0, 0, ui); }

	/// <summary>
	/// Makes a child that draws the blank sprite with the default material, and returns the
	/// renderer so callers can reach its object.
	/// </summary>
	static SpriteRenderer Art(string name, Transform parent, float x = 0, float y = 0)
	{
		SpriteRenderer art = Make(name, parent, x, y).AddComponent<SpriteRenderer>();
		art.sprite = blank;
		art.material = defaultMaterial;
		return art;
	}

	/// <summary>
	/// Each effect gets a Renderer and the Effects particle layer beside its system; the duration
	/// defaults to 0.5.
	/// </summary>
	static ParticleSystem Particles(string name, Transform parent, float duration = 0.5f)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<Renderer>();
		go.AddComponent<ParticleLayer>().layerName = "Effects";
		ParticleSystem particles = go.AddComponent<ParticleSystem>();
		particles.duration = duration;
		return particles;
	}

	static AudioSource Sound(string name, Transform parent) { return Make(name, parent).AddComponent<AudioSource>(); }

	/// <summary>
	/// The tag, Rigidbody2D and CircleCollider2D are in place before T is added, and T is returned
	/// so the caller can fill its fields.
	/// </summary>
	static T Body<T>(GameObject go, string tag, float radius) where T : Component
	{
		go.tag = tag;
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<CircleCollider2D>().radius = radius;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The default text is empty, and Phone.Screen skips empty texts, so a label stays off the
	/// phone's listing until something writes to it.
	/// </summary>
	static Text Label(string name, Transform parent, string text = "")
	{
		Text label = Make(name, parent, 0, 0, true).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// A disabled image stays off the phone's listing until something enables it.
	/// </summary>
	static Image Picture(string name, Transform parent, bool enabled = true)
	{
		Image image = Make(name, parent, 0, 0, true).AddComponent<Image>();
		image.sprite = blank;
		image.enabled = enabled;
		return image;
	}

	static Button Tapped(string name, Transform parent, UnityAction onClick)
	{
		Button button = Make(name, parent, 0, 0, true).AddComponent<Button>();
		// Every button carries its own Image with the blank sprite; Phone.Screen leaves such
		// images out and lists the button instead.
		button.gameObject.AddComponent<Image>().sprite = blank;
		button.onClick.AddListener(onClick);
		return button;
	}

	static Slider Sliding(string name, Transform parent, float min, float max, float value, UnityAction<float> onChange)
	{
		Slider slider = Make(name, parent, 0, 0, true).AddComponent<Slider>();
		slider.minValue = min;
		slider.maxValue = max;
		// The value is set before the listener is added, so the starting value is never reported
		// to onChange.
		slider.value = value;
		slider.onValueChanged.AddListener(onChange);
		return slider;
	}

	static GameObject Panel(string name, Transform parent, bool active = true)
	{
		GameObject panel = Make(name, parent, 0, 0, true);
		panel.SetActive(active);
		return panel;
	}

	static string Title(string id)
	{
		// Puts a space before each capital and raises the first letter, so baronDeBasic becomes
		// "Baron De Basic". Underscores stay as they are, and an id that already starts with a
		// capital keeps a leading space. An empty id fails at text[0].
		string text = string.Concat(id.Select(c => char.IsUpper(c) ? " " + c : c.ToString()));
		return char.ToUpper(text[0]) + text.Substring(1);
	}
	#endregion

	#region World
	static GameObject MapPrefab()
	{
		GameObject map = Prefab("Map");
		Map m = map.AddComponent<Map>();
		GameObject planet = Make("Planet", map.transform);
		planet.tag = "Planet";
		// The planet gets a radius 5 collider but no Rigidbody2D.
		planet.AddComponent<CircleCollider2D>().radius = 5;
		Art("Planet art", planet.transform);
		GameObject crate = Make("First weapon crate", map.transform);
		Body<FirstWeaponCrate>(crate, "Crate", 0.6f).speed = -6;
		Art("Crate art", crate.transform);
		// The first weapon crate gets its body, collider and art and is then switched off; Map
		// reaches it through firstCrate.
		crate.SetActive(false);
		m.firstCrate = crate.transform;

		SpawnSystem spawn = Make("SpawnSystem", map.transform).AddComponent<SpawnSystem>();
		// The spawn system starts disabled.
		spawn.enabled = false;
		// Eight spawners 45° apart on a circle of radius 40; for example, Spawner 1 sits at (40,
		// 0) and Spawner 3 at (0, 40).
		spawn.spawners = Enumerable.Range(0, 8).Select(i => Make("Spawner " + (i + 1), map.transform,
			40 * (float)Math.Cos(i * Math.PI / 4), 40 * (float)Math.Sin(i * Math.PI / 4)).transform).ToArray();
		spawn.enemiesList = new[]
		{
			Spawnable(EnemyID.kitowiec, 5, 1, 8, 0, 0),
			Spawnable(EnemyID.kitowiec_veteran, 8, 1, 4, 30, 1),
			Spawnable(EnemyID.kitowiec_canoneer, 8, 1, 4, 10, 1),
			Spawnable(EnemyID.abra, 10, 1, 3, 50, 2),
			Spawnable(EnemyID.kitowiec_armor, 15, 2, 2, 70, 3),
			Spawnable(EnemyID.boss_uno, 50, 5, 1, 150, 10),
		};
		int waves = 40;
		// All four wave tables have 40 entries, one per wave index w. For w = 3 there are 80
		// points available, at most 60 points and 8 enemies alive, and 3 between waves; only wave
		// 0 uses 1.
		spawn.availableEnemyPoints = Enumerable.Range(0, waves).Select(w => 20 + 20 * w).ToArray();
		spawn.aliveEnemyPointsLimit = Enumerable.Range(0, waves).Select(w => 30 + 10 * w).ToArray();
		spawn.aliveEnemiesCountLimit = Enumerable.Range(0, waves).Select(w => 5 + w).ToArray();
		spawn.timeBetweenWaves = Enumerable.Range(0, waves).Select(w => w == 0 ? 1f : 3f).ToArray();
		spawn.timeBetweenSpawn = new Vector2(0.5f, 1.5f);
		return map;
	}

	static SpawnableEnemy2 Spawnable(EnemyID id, int points, int slots, int limit, float fromPoints, int cooldown)
	{
		// pointOccurrence runs from fromPoints up to 100000.
		return new SpawnableEnemy2 { codeName = id, pointValue = points, slotsValue = slots, unitsLimit = limit, pointOccurrence = new Vector2(fromPoints, 100000), spawnUnitCooldown = cooldown };
	}

	static GameObject PlayerPrefab()
	{
		GameObject root = Prefab("Player");
		Player player = root.AddComponent<Player>();
		PlayerShooting shooting = root.AddComponent<PlayerShooting>();
		// Shooting and the controller both start disabled.
		shooting.enabled = false;
		PlayerController controller = root.AddComponent<PlayerController>();
		controller.enabled = false;
		controller.movingSpeed = 0.5f;
		controller.cogSpeedMod = 2;
		PlayerStatus status = root.AddComponent<PlayerStatus>();
		PlayerParticles particles = root.AddComponent<PlayerParticles>();

		// The body sits 7 up inside the root, so the root's z rotation is the ship's angle around
		// the planet, which Phone.Screen prints.
		GameObject body = Make("Body", root.transform, 0, 7);
		body.tag = "Player";
		body.AddComponent<Rigidbody2D>();
		body.AddComponent<CircleCollider2D>().radius = 1;
		// The skin is built under the body here because playerCog is read from its SkinInfo a few
		// lines below.
		GameObject skin = SkinPrefab("Starting skin", body.transform);
		player.body = body.transform;
		// Sight and screen center lie further out on the same line as the body, at 9 and 10.
		player.sight = Make("Sight", root.transform, 0, 9).transform;
		player.screenCenter = Make("Screen center", root.transform, 0, 10).transform;
		controller.playerCog = skin.GetComponent<SkinInfo>().playerCog;
		// Flashing is rooted at the body, so the background and the flock are not included.
		root.AddComponent<FlashingSprites>().rootObject = body.transform;

		SpriteRenderer background = Art("Background", root.transform);
		BackgroundColorChanger colors = background.gameObject.AddComponent<BackgroundColorChanger>();
		// Three colour packs; the last holds a single colour.
		colors.colors = new[]
		{
			new BackgroundColorChanger.ColorPack { colors = new[] { new Color(0.1f, 0.1f, 0.3f), new Color(0.2f, 0.1f, 0.3f) } },
			new BackgroundColorChanger.ColorPack { colors = new[] { new Color(0.3f, 0.1f, 0.1f), new Color(0.3f, 0.2f, 0.1f) } },
			new BackgroundColorChanger.ColorPack { colors = new[] { new Color(0.1f, 0.3f, 0.1f) } },
		};
		PlayerFlock flock = Make("Player flock", root.transform, 0, 16).AddComponent<PlayerFlock>();
		// The acquire range is smaller than the abandon range, 12 against 25.
		flock.acquireBoidRange = 12;
		flock.abandonBoidRange = 25;

		// These particle systems sit under the body, so they follow the ship.
		particles.weaponCrateCollected = Particles("Crate collected", body.transform);
		particles.debrisCollected = Particles("Coin collected", body.transform);
		particles.deathParticle = Particles("Death", body.transform);
		status.invincibilityDuration = 1;
		status.whiteFlashDuration = 0.1f;
		status.weaponCrateCollectedScore = 100;
		status.hitSound = Sound("Hit sound", root.transform);
		// With cleaned true, this explosion plays on awake and a Cleaner removes it after 2.
		status.playerExplosion = ExplosionPrefab("Player explosion", true);
		status.playerDisapearTime = 0.5f;
		player.status = status;
		return root;
	}

	static GameObject SkinPrefab(string name, Transform parent)
	{
		GameObject skin = Make(name, parent);
		// The skin object draws its own sprite and holds a Cog child that SkinInfo.playerCog
		// points at; PlayerPrefab passes that cog to the controller.
		skin.AddComponent<SpriteRenderer>().sprite = blank;
		skin.GetComponent<SpriteRenderer>().material = defaultMaterial;
		skin.AddComponent<SkinInfo>().playerCog = Art("Cog", skin.transform).transform;
		return skin;
	}

	static GameObject ExplosionPrefab(string name, bool cleaned)
	{
		// Parented straight to the holder, with a duration of 1.
		ParticleSystem particles = Particles(name, prefabs, 1);
		// The one-shot explosions are instantiated and play by themselves; the pooled one is played.
		particles.playOnAwake = cleaned;
		GameObject explosion = particles.gameObject;
		explosion.AddComponent<RotateTowardsCenterOnEnable>();
		if (cleaned) explosion.AddComponent<Cleaner>().duration = 2;
		return explosion;
	}

	static GameObject TutorialPrefab()
	{
		GameObject animations = Prefab("Tutorial animations");
		// The hint animations are a separate prefab, and only TutorialController refers to it.
		TutorialAnimations parts = animations.AddComponent<TutorialAnimations>();
		parts.controlAnimation = Hint("Control hint", animations.transform, "Tilt the phone to turn the ship");
		parts.collectAnimation = Hint("Collect hint", animations.transform, "Fly under the crate to collect it");
		parts.shootAnimation = Hint("Shoot hint", animations.transform, "Touch the screen to shoot");

		GameObject zone = Prefab("Tutorial");
		zone.AddComponent<TutorialController>().tutorialAnimationsPrefab = animations;
		CircleCollider2D trigger = zone.AddComponent<CircleCollider2D>();
		trigger.radius = 1.5f;
		// The trigger sits on the ship's radius 7 circle, 60° clockwise from the top: (7·sin 60°,
		// 7·cos 60°) ≈ (6.06, 3.5), which Phone's angle reading shows as 300.
		trigger.offset = new Vector2(7 * (float)Math.Sin(Math.PI / 3), 7 * (float)Math.Cos(Math.PI / 3));
		return zone;
	}

	static GameObject Hint(string name, Transform parent, string text)
	{
		GameObject hint = Make(name, parent, 0, 0, true);
		Art("Hand", hint.transform);
		Label("Text", hint.transform, text);
		// Each hint starts inactive, holding a Hand art and its text label.
		hint.SetActive(false);
		return hint;
	}

	static GameObject FlockingPrefab()
	{
		GameObject root = Prefab("FlockingManager");
		FlockingManager manager = root.AddComponent<FlockingManager>();
		manager.maintainBalance = true;
		manager.maxRatio = 2;
		GameObject ring = Make("Flocks", root.transform);
		ring.AddComponent<FlockRotator>().speed = 5;
		// Six flocks 60° apart on a ring of radius 22, under a ring whose FlockRotator has speed
		// 5; Flock 4 starts at (−22, 0).
		for (int i = 0; i < 6; i++)
			Make("Flock " + (i + 1), ring.transform, 22 * (float)Math.Cos(i * Math.PI / 3), 22 * (float)Math.Sin(i * Math.PI / 3)).AddComponent<Flock>();
		return root;
	}

	static GameObject ScorePrefab()
	{
		Score score = Prefab("Score").AddComponent<Score>();
		score.displayScoreClouds = score.displayCrateScore = true;
		score.displayScoreDuration = 1;
		score.floatingTextSpeed = 2;
		score.multiKillTime = 1.5f;
		score.multiKillDisplayDuration = 1;
		score.killMessages = new[] { "Double kill!", "Triple kill!", "Multi kill!", "Mega kill!", "Ultra kill!", "Monster kill!", "Ludicrous kill!", "Unstoppable!" };
		return score.gameObject;
	}

	static GameObject FloatingTextPrefab()
	{
		GameObject text = Prefab("Floating text", true);
		// A UI prefab whose FloatingText drives its single label; every TextID in the pool uses
		// it.
		text.AddComponent<FloatingText>().floatingText = Label("Text", text.transform);
		return text;
	}

	static GameObject SfxPrefab()
	{
		SfxManager sfx = Prefab("SfxManager").AddComponent<SfxManager>();
		Transform t = sfx.transform;
		sfx.coinCollected = Sound("Coin collected", t);
		sfx.weaponCrateCollected = Sound("Weapon crate collected", t);
		sfx.ambientMusic = Sound("Ambient music", t);
		// Only the ambient music carries SetVolume.
		sfx.ambientMusic.gameObject.AddComponent<SetVolume>();
		sfx.enemyExplosion = Sound("Enemy explosion", t);
		sfx.moniesCrateSound = Sound("Monies crate", t);
		sfx.giftAppearing = Sound("Gift appearing", t);
		sfx.giftOpening = Sound("Gift opening", t);
		sfx.musicVolume = 0.5f;
		return sfx.gameObject;
	}
	#endregion

	#region Pickups
	static GameObject CratePrefab(string name, Crate.CrateType type)
	{
		GameObject go = Prefab(name);
		// The coin, lethal and weapon box crates share every setting except the type.
		Crate crate = Body<Crate>(go, "Crate", 0.6f);
		crate.crateType = type;
		crate.scoreValue = 50;
		crate.floatingTextSpeed = 1;
		crate.value = 25;
		crate.crateDisappearDelay = 3;
		crate.landingParticle = Particles("Landing", go.transform);
		crate.disappearParticle = Particles("Disappear", go.transform);
		// Only the art is listed as disappearing; the landing and disappear particles stay out of
		// that list.
		crate.disappearingElements = new[] { Art("Crate art", go.transform).gameObject };
		return go;
	}

	static GameObject WeaponCratePrefab()
	{
		GameObject go = Prefab("Weapon crate");
		// The weapon crate sets no crate type or value, and RotateTowardsCenter turns it toward
		// the centre.
		WeaponCrate crate = Body<WeaponCrate>(go, "Crate", 0.6f);
		crate.scoreValue = 100;
		crate.floatingTextSpeed = 1;
		go.AddComponent<RotateTowardsCenter>();
		Art("Crate art", go.transform);
		return go;
	}

	static GameObject CoinPrefab()
	{
		GameObject go = Prefab("Coin");
		// Coins are tagged Coin with radius 0.5, each carries an amount of 1, and a Cleaner
		// removes them after 8.
		Body<Debris>(go, "Coin", 0.5f).amount = 1;
		CustomGravity gravity = go.AddComponent<CustomGravity>();
		gravity.accelerationRate = 8;
		gravity.maxSpeed = 6;
		go.AddComponent<Cleaner>().duration = 8;
		Art("Coin art", go.transform);
		return go;
	}

	static GameObject ShardPrefab()
	{
		GameObject go = Prefab("Shard");
		// Shards get a Rigidbody2D but no collider or tag, unlike the pickups built through Body.
		go.AddComponent<Rigidbody2D>();
		EnemyDebris shard = go.AddComponent<EnemyDebris>();
		shard.initialVelocityRange = new Vector2(-3, 3);
		shard.shrinkAt = 3;
		shard.shrinkingRate = 2;
		shard.minScale = 0.2f;
		go.AddComponent<Cleaner>().duration = 5;
		Art("Shard art", go.transform);
		return go;
	}
	#endregion

	#region Enemies
	static PoolableEnemy[] Enemies(GameObject[] items)
	{
		// The coin and shard prefabs are built once and shared by every enemy.
		GameObject[] debris = { CoinPrefab(), ShardPrefab() };
		// One RandomItem instance is shared by all enemies, so a change to it reaches every
		// enemy's rewards.
		RandomItem rewards = new RandomItem
		{
			availableItems = new[]
			{
				new RandomItem.Item { item = items[0], chance = 5, available = true },
				new RandomItem.Item { item = items[1], chance = 2, available = true },
				new RandomItem.Item { item = items[2], chance = 1, available = true },
			}
		};
		// Only the boss gets this custom explosion; every other enemy passes null.
		GameObject explosion = ExplosionPrefab("Boss explosion", true);
		return new[]
		{
			Enemy(EnemyID.kitowiec, 20, 10, Boid.boidType.alwaysChasing, rewards, debris, null),
			Enemy(EnemyID.kitowiec_veteran, 30, 15, Boid.boidType.chasingOnSight, rewards, debris, null),
			Shooter(Enemy(EnemyID.kitowiec_canoneer, 20, 20, Boid.boidType.chasingOnSight, rewards, debris, null), EnemyProjectileID.kitowiecProjectile, new Vector2(2, 4)),
			Shooter(Enemy(EnemyID.abra, 30, 25, Boid.boidType.notChasing, rewards, debris, null), EnemyProjectileID.abraProjectile, new Vector2(2, 4)),
			Armored(Enemy(EnemyID.kitowiec_armor, 40, 40, Boid.boidType.alwaysChasing, rewards, debris, null)),
			Boss(Enemy(EnemyID.boss_uno, 200, 100, Boid.boidType.alwaysChasing, rewards, debris, explosion), debris),
		};
	}

	static PoolableEnemy Enemy(EnemyID id, float health, int score, Boid.boidType type, RandomItem rewards, GameObject[] debris, GameObject explosion)
	{
		GameObject go = Prefab(id.ToString());
		// The boss gets a BossBodyStatus on a radius 2.5 body; every other enemy gets an
		// EnemyStatus on a radius 1.2 body.
		EnemyStatus status = id == EnemyID.boss_uno ? Body<BossBodyStatus>(go, "Enemy", 2.5f) : Body<EnemyStatus>(go, "Enemy", 1.2f);
		Configure(status, id, health, score, debris);
		status.mainEnemyModule = true;
		status.rewards = rewards;
		status.rewardSpeed = 5;
		// The three chances add up to 100: 60 for none, 10 for a weapon crate and 30 for a random
		// reward. forceReward is set only for the boss.
		status.noRewardChance = 60;
		status.weaponCrateChance = 10;
		status.randomRewardChance = 30;
		status.forceReward = id == EnemyID.boss_uno;
		status.customExplosionPrefab = explosion;
		Boid boid = go.AddComponent<Boid>();
		boid.type = type;
		boid.randomForcePower = 2;
		boid.cohesionRate = 0.2f;
		boid.cohesionRange = 3;
		boid.separationRate = 1;
		boid.separationRange = 2;
		boid.minSpeed = 3;
		// Boid speed stays between 3 and 8.
		boid.maxSpeed = 8;
		boid.agility = 2;
		go.AddComponent<FlashingSprites>();
		SpriteRenderer art = Art("Sprite", go.transform);
		art.gameObject.AddComponent<Spriter2Unity.Runtime.SortingOrderUpdate>().SortingOrder = 2.5f;
		go.AddComponent<Spriter2Unity.Runtime.SpriterEntity>().SpriteMaterial = defaultMaterial;
		return new PoolableEnemy { codeName = id, prefab = go };
	}

	/// <summary>
	/// Shared by the enemies' root statuses and the boss cannons; mainEnemyModule and the reward
	/// settings are left to Enemy.
	/// </summary>
	static void Configure(EnemyStatus status, EnemyID id, float health, int score, GameObject[] debris)
	{
		status.enemyID = id;
		status.health = health;
		status.scoreValue = score;
		status.floatingTextSpeed = 2;
		status.debris = debris;
		status.debrisAmountRange = new Vector2(2, 5);
	}

	static AssaultRifle Rifle(GameObject go, EnemyProjectileID projectile, Vector2 reload)
	{
		AssaultRifle rifle = go.AddComponent<AssaultRifle>();
		// Bursts of three shots, 0.2 apart, at speed 12; weaponRifle is the shooter's own
		// transform.
		rifle.projectileSpeed = 12;
		rifle.reloadDuration = reload;
		rifle.projectilesPerBurst = 3;
		rifle.projectilesInterval = 0.2f;
		rifle.projectileCodeName = new[] { projectile };
		rifle.weaponRifle = go.transform;
		rifle.shootingParticle = Particles("Muzzle", go.transform, 0.2f);
		return rifle;
	}

	static PoolableEnemy Shooter(PoolableEnemy enemy, EnemyProjectileID projectile, Vector2 reload)
	{
		// Returns the same entry, so the call can wrap an Enemy call inside the list.
		Rifle(enemy.prefab, projectile, reload);
		return enemy;
	}

	/// <summary>
	/// Its rifle waits for the armour to open (a reload of 0 switches the rifle's own timer off).
	/// </summary>
	static PoolableEnemy Armored(PoolableEnemy enemy)
	{
		// Phone.Wait sets inTransition on every Animator it finds, for 0.2 s of each 0.75 s.
		enemy.prefab.AddComponent<Animator>();
		ArmoredEnemyAddon armour = enemy.prefab.AddComponent<ArmoredEnemyAddon>();
		armour.invActivationTime = 0.3f;
		armour.invDeactivationTime = 0.3f;
		armour.fireRate = 0.2f;
		armour.projectilesPerBurst = 3;
		Rifle(enemy.prefab, EnemyProjectileID.kitowiec2Projectile, Vector2.zero);
		enemy.prefab.AddComponent<AnimationTestScript>().Speed = 1;
		return enemy;
	}

	static PoolableEnemy Boss(PoolableEnemy enemy, GameObject[] debris)
	{
		// side runs −1 then 1, placing the left cannon at (−2, −1) and the right one at (2, −1)
		// under the boss.
		for (int side = -1; side <= 1; side += 2)
		{
			GameObject part = Make(side < 0 ? "Left cannon" : "Right cannon", enemy.prefab.transform, 2 * side, -1);
			BossWeaponStatus status = part.AddComponent<BossWeaponStatus>();
			part.tag = "Enemy";
			// Each cannon is an Enemy-tagged target with its own collider but no Rigidbody2D, with
			// 40 health and a score of 0.
			part.AddComponent<CircleCollider2D>().radius = 0.8f;
			part.AddComponent<SpriteRenderer>().sprite = blank;
			Configure(status, EnemyID.boss_uno, 40, 0, debris);
			status.rootBone = Make("Bone", part.transform).transform;
			Art("Barrel", status.rootBone);
			// Flashing is rooted at the bone, so it covers the barrel art.
			part.AddComponent<FlashingSprites>().rootObject = status.rootBone;
			Rifle(part, EnemyProjectileID.large1Projectile, new Vector2(1.5f, 3));
		}
		return enemy;
	}

	static GameObject EnemyProjectilePrefab(string name)
	{
		GameObject go = Prefab(name);
		Body<EnemyProjectile>(go, "EnemyProjectile", 0.3f).hitParticle = Particles("Hit", go.transform, 0.3f);
		// Enemy shots are removed at distance 80, twice the spawner radius.
		go.AddComponent<DistanceCleaner>().distance = 80;
		Art("Shot", go.transform);
		return go;
	}
	#endregion

	#region Weapons and skins
	/// <summary>
	/// These sets decide each player projectile's build through Contains; an id in none of them
	/// gets a plain 0.3 collider and no piercing.
	/// </summary>
	static readonly PlayerProjectileID[] explosive = { PlayerProjectileID.missileMajestyProjectile, PlayerProjectileID.yeOldeBzrookaProjectile, PlayerProjectileID.steamBombProjectile };
	static readonly PlayerProjectileID[] rays = { PlayerProjectileID.royalRayProjectile, PlayerProjectileID.deadlyDisco };
	static readonly PlayerProjectileID[] piercing = { PlayerProjectileID.razorBlazorProjectile, PlayerProjectileID.justiceProjectile };

	static GameObject PlayerProjectilePrefab(PlayerProjectileID id)
	{
		GameObject go = Prefab(id.ToString());
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<DistanceCleaner>().distance = 60;
		go.AddComponent<TrailRenderer>();
		go.AddComponent<TrailRendererHelper>();
		Art("Projectile art", go.transform);
		// Explosive shells return early: they get no tag, a 0.4 collider, and a Warhead child
		// whose radius 4 collider is the blast.
		if (explosive.Contains(id))
		{
			go.AddComponent<CircleCollider2D>().radius = 0.4f;
			PlayerExplosiveProjectile shell = go.AddComponent<PlayerExplosiveProjectile>();
			shell.explosionParticle = Particles("Explosion", go.transform, 0.6f);
			shell.explosionTime = new Vector2(0.8f, 1.2f);
			GameObject warhead = Make("Warhead", go.transform);
			warhead.AddComponent<CircleCollider2D>().radius = 4;
			warhead.AddComponent<ExplosiveWarhead>();
			return go;
		}
		go.tag = "PlayerProjectile";
		CircleCollider2D hit = go.AddComponent<CircleCollider2D>();
		hit.radius = rays.Contains(id) ? 11 : 0.3f;
		// A ray's collider is its beam: it reaches 22 outward along the shot while it lives.
		if (rays.Contains(id)) hit.offset = new Vector2(0, 11);
		PlayerProjectile projectile = go.AddComponent<PlayerProjectile>();
		// Rays always pierce, as do ids in the piercing set.
		projectile.piercing = piercing.Contains(id) || rays.Contains(id);
		projectile.hitParticle = Particles("Hit", go.transform, 0.3f);
		if (rays.Contains(id)) go.AddComponent<PlayerRayProjectile>();
		return go;
	}

	static WeaponScriptableObject WeaponData(WeaponType type)
	{
		// index links the three enums by number: WeaponType value 3 fires PlayerProjectileID 3 and
		// is described by ProjectileType 3.
		int index = (int)type;
		GameObject prefab = Prefab(type.ToString());
		CustomizableWeapon weapon = prefab.AddComponent<CustomizableWeapon>();
		weapon.projectileCodeName = (PlayerProjectileID)index;
		// Indexes 3, 7, 11 and so on fire three projectiles per shot; all others fire one.
		weapon.projectilesPerShot = index % 4 == 3 ? 3 : 1;
		weapon.shotsPerBurst = 3;
		weapon.spreadRange = new Vector2(-1, 1);
		weapon.timeBetweenBursts = new Vector2(0.4f, 0.6f);
		weapon.timeBetweenShots = new Vector2(0.08f, 0.12f);
		weapon.projectileSpeed = 30;
		weapon.damage = 10;
		weapon.projectilesSpawningPoint = Make("Muzzle", prefab.transform, 0, 0.5f).transform;
		weapon.shootingParticle = Particles("Flash", prefab.transform, 0.1f);
		weapon.shootingSound = Sound("Shot", prefab.transform);
		weapon.duration = 0.1f;
		weapon.strength = 0.2f;
		Art("Gun", prefab.transform);

		WeaponScriptableObject data = ScriptableObject.CreateInstance<WeaponScriptableObject>();
		data.name = type.ToString();
		data.weaponName = Title(type.ToString());
		// The description is the projectile type's title in lower case with an s added.
		data.description = "Fires " + Title(((ProjectileType)index).ToString()).ToLower() + "s.";
		data.weaponSprite = blank;
		data.weaponType = type;
		data.projectileType = (ProjectileType)index;
		// Five bonus damage levels, from 1 to 2 in steps of 0.25.
		data.bonusDamage = new[] { 1f, 1.25f, 1.5f, 1.75f, 2f };
		data.prefab = prefab;
		// The weapons with index 0 to 6, the first seven values, are starting weapons.
		data.startingWeapon = index <= 6;
		return data;
	}

	static SkinScriptableObject SkinData(SkinID id)
	{
		SkinScriptableObject data = ScriptableObject.CreateInstance<SkinScriptableObject>();
		data.name = Title(id.ToString());
		data.skinID = id;
		data.skinName = Title(id.ToString());
		data.description = "A ship fit for " + Title(id.ToString()) + ".";
		data.skinImage = blank;
		// Only baronDeBasic is marked as the first skin.
		data.firstSkin = id == SkinID.baronDeBasic;
		// Each skin's prefab goes straight under the holder.
		data.prefab = SkinPrefab(id.ToString(), prefabs);
		return data;
	}
	#endregion

	#region Screens
	static GameObject InGameGuiPrefab()
	{
		GameObject root = Prefab("InGameGUI", true);
		InGameGUI gui = root.AddComponent<InGameGUI>();
		Transform t = root.transform;

		GameObject hud = Panel("HUD", t);
		gui.disabledOnDeathPanel = hud;
		gui.debrisCountText = Label("Money", hud.transform, "0");
		gui.score = Label("Score", hud.transform, "0");
		gui.topScore = Label("Top", hud.transform);
		gui.weaponName = Label("Weapon", hud.transform);
		// All five stars start disabled.
		gui.weaponStars = Enumerable.Range(1, 5).Select(i => Picture("Star " + i, hud.transform, false)).ToArray();

		GameObject end = Panel("End game", t, false);
		gui.endGamePanel = end;
		// The end panel starts inactive and fully transparent, fading with speed 2. While its
		// group alpha is 0, Phone.Screen lists nothing under it.
		end.AddComponent<CanvasGroup>().alpha = 0;
		end.AddComponent<CanvasGroupFade>().speed = 2;
		gui.endGameScore = Label("Final score", end.transform);
		gui.newHighScoreImage = Picture("New highscore", end.transform, false);
		gui.screenShotImage = Picture("Screenshot", end.transform);
		gui.shareWallOfText = Label("Share text", end.transform);
		gui.goobies = new[]
		{
			new ShareSet { preffix = "I just scored ", suffix = " points in orbit! Can you beat me?" },
			new ShareSet { preffix = "My ship held the planet for ", suffix = " points." },
			new ShareSet { preffix = "New run: ", suffix = " points. Your turn!" },
		};
		// Play again and Menu buttons with these same names also sit in the gift and reward
		// windows, so Phone's tap index chooses between them whenever more than one is listed.
		Tapped("Play again", end.transform, gui.PlayAgain);
		Tapped("Menu", end.transform, gui.BackToMenu);
		gui.adsPanel = Panel("Ads", end.transform);
		gui.watchAdsCanvasGroup = gui.adsPanel.AddComponent<CanvasGroup>();
		Tapped("Watch ad", gui.adsPanel.transform, gui.WatchAds);
		gui.rateUsPanel = Panel("Rate us", end.transform);
		gui.rateUsPanel.AddComponent<CanvasGroup>();
		GUIFadeAway fade = gui.rateUsPanel.AddComponent<GUIFadeAway>();
		fade.speed = 2;
		// The fade starts disabled; the Later button calls FadeAway directly.
		fade.enabled = false;
		Label("Rate us text", gui.rateUsPanel.transform, "Enjoying the game? Rate us!");
		Tapped("Later", gui.rateUsPanel.transform, fade.FadeAway);
		gui.collectGiftPanel = Panel("Gift", end.transform, false);
		Tapped("Collect gift", gui.collectGiftPanel.transform, gui.StartGiftSequence);
		gui.giftCountdownPanel = Panel("Countdown", end.transform, false);
		gui.giftCountdownClock = Label("Clock", gui.giftCountdownPanel.transform);
		gui.unlockNewStuffPanel = Panel("Prize", end.transform);
		gui.prizeCanvasGroup = gui.unlockNewStuffPanel.AddComponent<CanvasGroup>();
		// The prize button is also kept as tempUnlockStuffButton.
		gui.tempUnlockStuffButton = Tapped("Prize", gui.unlockNewStuffPanel.transform, gui.UnlockNewStuff);
		gui.sharePanel = Panel("Share", end.transform);
		Tapped("Share", gui.sharePanel.transform, gui.Share);
		gui.giftMachinePrefab = GiftMachinePrefab();

		GameObject giftWindow = Panel("Gift window", t, false);
		gui.collectGiftWindow = giftWindow;
		GiftMachine machine = giftWindow.AddComponent<GiftMachine>();
		machine.gifts = new[] { new Vector2(10, 5), new Vector2(25, 3), new Vector2(50, 1.5f), new Vector2(100, 0.5f) };
		machine.moneyAmountText = Label("Gift amount", giftWindow.transform);
		// The gift amount label starts hidden.
		machine.moneyAmountText.gameObject.SetActive(false);
		Tapped("Play again", giftWindow.transform, gui.PlayAgain);
		Tapped("Menu", giftWindow.transform, gui.BackToMenu);

		GameObject rewardWindow = Panel("Reward window", t, false);
		gui.collectRewardWindow = rewardWindow;
		RewardMachine reward = rewardWindow.AddComponent<RewardMachine>();
		reward.cash = Label("Cash", rewardWindow.transform);
		reward.rewardName = Label("Reward", rewardWindow.transform);
		reward.rewardImage = Picture("Reward image", rewardWindow.transform);
		reward.rewardCost = 250;
		// Two rewards with equal chance 1: ID 1 is a skin and ID 2 a weapon; rewardCost is 250.
		reward.availableRewards = new[]
		{
			new RewardMachine.Reward { rewardID = 1, type = RewardMachine.Reward.rewardType.skin, rewardChance = 1 },
			new RewardMachine.Reward { rewardID = 2, type = RewardMachine.Reward.rewardType.weapon, rewardChance = 1 },
		};
		gui.rewardMachine = reward;
		Tapped("Play again", rewardWindow.transform, gui.PlayAgain);
		Tapped("Menu", rewardWindow.transform, gui.BackToMenu);
		return root;
	}

	static GameObject GiftMachinePrefab()
	{
		GameObject canvas = Prefab("Gift canvas", true);
		GiftVisualizationCanvas opener = canvas.AddComponent<GiftVisualizationCanvas>();
		opener.canvas = canvas;
		// The Open gift button lives on the canvas prefab and calls that canvas's own opener.
		Tapped("Open gift", canvas.transform, opener.StartGiftSequence);

		GameObject machine = Prefab("Gift machine");
		GiftVisualization visual = machine.AddComponent<GiftVisualization>();
		visual.giftVisualizationCanvasPrefab = canvas;
		visual.giftAppear = Art("Appearing", machine.transform).transform;
		visual.giftCollect = Art("Opening", machine.transform).transform;
		// The opening art starts hidden. The appear animation, the collect animation and the wait
		// before collecting all last 1.
		visual.giftCollect.gameObject.SetActive(false);
		visual.appearAnimationDuration = 1;
		visual.collectAnimationDuration = 1;
		visual.timeUntilCollectingGift = 1;
		return machine;
	}

	static GameObject MenuPrefab()
	{
		GameObject root = Prefab("MenuGUI", true);
		MenuGUI menu = root.AddComponent<MenuGUI>();
		MenuController controller = root.AddComponent<MenuController>();
		// MenuController and TMP_MenuNav both start disabled.
		controller.enabled = false;
		controller.movementSpeed = 2;
		controller.playerMovementSpeed = 45;
		Transform t = root.transform;

		GameObject main = Panel("Main", t);
		MainMenu mainMenu = main.AddComponent<MainMenu>();
		mainMenu.speed = 2;
		GameObject buttons = Panel("Buttons", main.transform);
		mainMenu.buttonsCanvasGroup = buttons.AddComponent<CanvasGroup>();
		mainMenu.playButton = Tapped("Play", buttons.transform, menu.StartGame);

		// Weapons and Settings pass true for right and Skins false. Each side panel starts fully
		// transparent and has a Back button that returns to Main the opposite way.
		GameObject weapons = SidePanel("Weapons", t, true, menu, controller, mainMenu, main.transform);
		GameObject skins = SidePanel("Skins", t, false, menu, controller, mainMenu, main.transform);
		GameObject settings = SidePanel("Settings", t, true, menu, controller, mainMenu, main.transform);
		// Main must stay first, because Open compares against panels[0] to decide whether to show
		// or fade the main buttons.
		controller.panels = new[] { main.transform, weapons.transform, skins.transform, settings.transform };
		// Reads the CanvasGroup each SidePanel added, so the side panels must be built before this
		// line.
		controller.preloadedPanelsCG = new[] { weapons, skins, settings }.Select(p => p.GetComponent<CanvasGroup>()).ToArray();

		GameObject weaponList = Panel("Weapon list", weapons.transform);
		MenuWeaponsLoader weaponLoader = weaponList.AddComponent<MenuWeaponsLoader>();
		weaponLoader.templatePrefab = WeaponRowPrefab();
		weaponLoader.minActiveWeaponsLimit = 5;
		// The warning starts inactive, and its OK button just hides it again.
		GameObject warning = weaponLoader.weaponWarning = Panel("Warning", weapons.transform, false);
		Label("Warning text", warning.transform, "Keep at least 5 weapons active");
		Tapped("OK", warning.transform, () => warning.SetActive(false));

		Panel("Skin list", skins.transform).AddComponent<MenuSkinsLoader>().templatePrefab = SkinRowPrefab();

		SettingsMenu s = settings.AddComponent<SettingsMenu>();
		s.clampText = Label("Clamp value", settings.transform);
		// Each listener ignores the value passed in and calls a setter on s with no argument.
		// Ranges and starting values: clamp 0.1–1 at 1, power 0.5–3 at 1, speed 0.5–2 at 1, sound
		// 0–1 at 1, music 0–1 at 0.5.
		s.clampSlider = Sliding("Clamp", settings.transform, 0.1f, 1, 1, v => s.SetClamp());
		s.powText = Label("Power value", settings.transform);
		s.powSlider = Sliding("Power", settings.transform, 0.5f, 3, 1, v => s.SetPow());
		s.speedText = Label("Speed value", settings.transform);
		s.speedSlider = Sliding("Speed", settings.transform, 0.5f, 2, 1, v => s.SetSpeed());
		s.soundVolumeText = Label("Sound value", settings.transform);
		s.soundVolumeSlider = Sliding("Sound", settings.transform, 0, 1, 1, v => s.SetSoundVolume());
		s.musicVolumeText = Label("Music value", settings.transform);
		s.musicVolumeSlider = Sliding("Music", settings.transform, 0, 1, 0.5f, v => s.SetMusicVolume());
		Tapped("Apply", settings.transform, s.Apply);

		Tapped("Weapons", buttons.transform, Open(menu, controller, mainMenu, weapons.transform, true));
		Tapped("Skins", buttons.transform, Open(menu, controller, mainMenu, skins.transform, false));
		Tapped("Settings", buttons.transform, Open(menu, controller, mainMenu, settings.transform, true));

		TMP_MenuNav nav = root.AddComponent<TMP_MenuNav>();
		nav.enabled = false;
		nav.menu = main.transform;
		nav.others = new[] { weapons.transform, skins.transform, settings.transform };
		nav.val = 1;
		return root;
	}

	/// <summary>
	/// A menu button's calls, in the order a scene would list them: the main buttons fade before
	/// the panels start to move, as MainMenu ignores a fade once they do.
	/// </summary>
	static UnityAction Open(MenuGUI menu, MenuController controller, MainMenu mainMenu, Transform panel, bool right)
	{
		// panel and right are captured per call, so every button keeps its own target and
		// direction.
		return () =>
		{
			// Going back to Main brings the main buttons back; going to any other panel fades
			// them.
			if (panel == controller.panels[0]) mainMenu.Appear();
			else mainMenu.FadeAway();
			controller.SetDirection(right);
			controller.SetDestination(panel);
			menu.OpenWindow(panel.name);
		};
	}

	static GameObject SidePanel(string name, Transform parent, bool right, MenuGUI menu, MenuController controller, MainMenu mainMenu, Transform main)
	{
		GameObject panel = Panel(name, parent);
		panel.AddComponent<CanvasGroup>().alpha = 0;
		// !right sends Back the opposite way from the direction the panel was opened in.
		Tapped("Back", panel.transform, Open(menu, controller, mainMenu, main, !right));
		return panel;
	}

	/// <summary>
	/// A list row: dimmed through its group, its height laid out from its width.
	/// </summary>
	static GameObject Row(string name, float height)
	{
		GameObject row = Prefab(name, true);
		((RectTransform)row.transform).sizeDelta = new Vector2(900, height);
		row.AddComponent<CanvasGroup>();
		row.AddComponent<LayoutElement>();
		return row;
	}

	static GameObject WeaponRowPrefab()
	{
		GameObject row = Row("Weapon row", 200);
		WeaponTemplate template = row.AddComponent<WeaponTemplate>();
		Transform t = row.transform;
		template.weaponName = Label("Name", t);
		template.description = Label("Description", t);
		template.image = Picture("Image", t);
		// All five level indicators start disabled.
		template.levelIndicators = Enumerable.Range(1, 5).Select(i => Picture("Level " + i, t, false)).ToArray();
		template.selectedImage = Picture("Selected", t, false);
		template.toggleButton = Tapped("Toggle", t, template.ToggleWeaponState);
		// The button background is the Image that Tapped added to the toggle.
		template.buttonBackground = template.toggleButton.GetComponent<Image>();
		template.weaponEnabled = blank;
		// A separate sprite named disabled, so the enabled and disabled states use different
		// sprite objects.
		template.weaponDisabled = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
		template.weaponDisabled.name = "disabled";
		template.disabledAlpha = 0.4f;
		return row;
	}

	static GameObject SkinRowPrefab()
	{
		GameObject row = Row("Skin row", 300);
		SkinTemplate template = row.AddComponent<SkinTemplate>();
		Transform t = row.transform;
		template.skinName = Label("Name", t);
		template.description = Label("Description", t);
		template.image = Picture("Image", t);
		// Skin rows have a Select button rather than a toggle; disabled rows drop to alpha 0.4
		// like weapon rows.
		template.toggleButton = Tapped("Select", t, template.SelectSkin);
		template.disabledAlpha = 0.4f;
		return row;
	}
	#endregion
}
