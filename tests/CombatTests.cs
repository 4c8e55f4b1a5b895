using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : Play
{
	static List<EnemyStatus> Enemies() { return Host.FindAll<EnemyStatus>().Where(e => e.mainEnemyModule).ToList(); }

	static Flock Nearest(Vector3 p) { return game.flockingManager.flocks.OrderBy(f => (f.transform.position - p).magnitude).First(); }

	static bool Chasing(Component c) { return c.GetComponent<Boid>().type == Boid.boidType.alwaysChasing; }

	static PoolingMaster pools { get { return PoolingMaster.instance; } }

	// Put in play there, moving along y at that speed.
	static Transform Place(Transform t, float x, float y, float speed = 0)
	{
		t.position = new Vector3(x, y);
		t.gameObject.SetActive(true);
		t.GetComponent<Rigidbody2D>().velocity = new Vector2(0, speed);
		return t;
	}

	[Fact]
	public void TutorialShowsHintDropsCrateAtZoneAndTouchFinishesIt()
	{
		Launch();
		Run("tap Play", "wait 0.5");
		Assert.Contains("Tilt the phone to turn the ship", Phone.Screen());
		Transform crate = game.map.firstCrate;
		Run("tilt 0.5");
		for (int i = 0; i < 60 && !crate.gameObject.activeSelf; i++) Phone.Wait(0.05f);
		Run("tilt 0");
		// from 3 × the sight's offset, where the ship entered the zone
		Assert.InRange(crate.position.magnitude, 26, 27);
		Assert.InRange((crate.position.normalized - game.player.sight.position.normalized).magnitude, 0, 0.1f);
		for (int i = 0; i < 40 && game.weaponManager.currentWeapon == null; i++) Phone.Wait(0.2f);
		Run("touch", "wait 0.1", "release");
		Assert.False(game.tutorialController);
		Assert.DoesNotContain("Touch the screen", Phone.Screen());
		GameData.instance.Save();
		Assert.True(ES2.Load<PlayerState>("pSt.hurr").tutorialFinished);
	}

	[Fact]
	public void HeldTouchFiresPooledSpreadBurstsThatAreCleanedAndReused()
	{
		PlayWithWeapon();
		CustomizableWeapon gun = game.weaponManager.currentWeapon.GetComponent<CustomizableWeapon>();
		List<Transform> shots = pools.GetComponent<PooledPlayerProjectiles>().objectsDictionary[gun.projectileCodeName].objects;
		Run("touch");
		Assert.Equal(gun.projectilesSpawningPoint.position, shots[0].position);
		Run("wait 0.05");
		Assert.NotEqual(Vector3.zero, game.screenShake.transform.localPosition);
		Run("wait 1", "release");
		// bursts of 3, a sound a shot, out at 30 with up to 1 of spread; the pool grew for each
		Assert.InRange(shots.Count, 4, 7);
		Assert.Equal(shots.Count, gun.shootingSound.playCount);
		Vector2[] v = shots.Select(s => s.GetComponent<Rigidbody2D>().velocity).ToArray();
		Assert.All(v, x => Assert.InRange(x.y, 29, 31));
		Assert.True(v.Select(x => x.x).Distinct().Count() > 1);
		// far out, cleaned; then the inactive ones handed out again
		Run("wait 2");
		Assert.DoesNotContain(shots, s => s.gameObject.activeSelf);
		int made = shots.Count;
		Run("touch", "wait 0.3", "release");
		Assert.Equal(made, shots.Count);
		Assert.Equal(3, shots.Count(s => s.gameObject.activeSelf));
	}

	[Fact]
	public void PiercingGoOnExplosivesHurtAllInReachRaysStopHittingAndHitAgainWhenReused()
	{
		PlayWithWeapon();
		for (int i = 0; i < 60 && Enemies().Count < 6; i++) Phone.Wait(0.5f);
		game.weaponManager.currentWeaponDamage = 1000;
		// spawned enemies held still, and no more spawned to take a killed one from the pool
		EnemyStatus[] e = Enemies().Take(6).ToArray();
		game.spawnSystem.enabled = false;
		float[] x = { -45, -45, -45, -42, -35, -42 }, y = { 15, 10, -10, -10, -10, -30 };
		for (int i = 0; i < 6; i++)
		{
			e[i].GetComponent<Boid>().enabled = false;
			Place(e[i].transform, x[i], y[i]);
		}
		Transform razor = Place(pools.GetObject(PlayerProjectileID.razorBlazorProjectile), -45, 20, -20);
		Transform missile = Place(pools.GetObject(PlayerProjectileID.missileMajestyProjectile), -45, -5, -10);
		Transform idle = Place(pools.GetObject(PlayerProjectileID.missileMajestyProjectile), -45, -30);
		Collider2D ray = Place(pools.GetObject(PlayerProjectileID.royalRayProjectile), -45, 40).GetComponent<Collider2D>();
		Phone.Wait(0.05f);
		Assert.True(ray.enabled);
		Phone.Wait(0.55f);
		Assert.False(ray.enabled);
		// the razor went through two; the missile burst on contact, hurting the one 3 off, not 10 off
		Assert.Equal(new[] { false, false, false, false, true, true }, e.Select(x => x.gameObject.activeSelf));
		Assert.Equal((true, false), (razor.gameObject.activeSelf, missile.gameObject.activeSelf));
		// the idle one bursts after its time, 3 from the last
		Phone.Wait(0.8f);
		Assert.False(idle.gameObject.activeSelf || e[5].gameObject.activeSelf);
		// the ray, handed out again by the pool, hits an enemy in its beam
		ray.gameObject.SetActive(false);
		Place(e[0].transform, -45, 50);
		Assert.Same(ray.transform, Place(pools.GetObject(PlayerProjectileID.royalRayProjectile), -45, 40));
		Phone.Wait(0.05f);
		Assert.False(e[0].gameObject.activeSelf);
	}

	[Fact]
	public void WavesSpawnPooledEnemiesAtSpawnersIntoFlocksThatSteerAndTurn()
	{
		PlayWithWeapon();
		Flock[] flocks = game.flockingManager.flocks;
		PlayerFlock mine = game.player.GetComponentInChildren<PlayerFlock>();
		EnemyStatus first = null;
		for (int i = 0; i < 900 && first == null; i++, Phone.Wait(1 / 60f))
			first = Enemies().FirstOrDefault(x => !Chasing(x));
		// at a spawner, in the nearest flock
		Assert.InRange(first.transform.position.magnitude, 39.9f, 40.1f);
		Assert.Contains(first.GetComponent<Boid>(), Nearest(first.transform.position).boids);
		Transform chaser = Enemies().First(Chasing).transform;
		float away = (chaser.position - mine.transform.position).magnitude, ring = flocks[0].transform.parent.eulerAngles.z;
		Phone.Wait(13);
		// the ring of flocks turned 5°/s
		Assert.InRange((flocks[0].transform.parent.eulerAngles.z - ring + 360) % 360, 64, 66);
		List<EnemyStatus> enemies = Enemies();
		// always-chasing ones close in on the player's flock, unlisted; each other one is in one flock
		Assert.True((chaser.position - mine.transform.position).magnitude < away - 15);
		IEnumerable<Boid> listed = flocks.Concat(new Flock[] { mine }).SelectMany(f => f.boids);
		Assert.Equal(enemies.Where(x => !Chasing(x)).Select(x => x.GetComponent<Boid>()).OrderBy(b => b.GetHashCode()), listed.OrderBy(b => b.GetHashCode()));
		// kept off the planet
		Assert.All(enemies, x => Assert.True(x.transform.position.magnitude > 8));
	}

	static SpawnableEnemy2 Kind(EnemyID id, int points, int limit, float from, int cooldown)
	{
		return new SpawnableEnemy2 { codeName = id, pointValue = points, slotsValue = 1, unitsLimit = limit, pointOccurrence = new Vector2(from, 1e5f), spawnUnitCooldown = cooldown };
	}

	// The map's SpawnSystem run for 5 s in the menu: wave numbers and spawned kinds in order.
	string Spawns(int points, int pointsLimit, int countLimit, params SpawnableEnemy2[] kinds)
	{
		Launch();
		SpawnSystem s = game.spawnSystem;
		s.debug = true;
		s.enemiesList = kinds;
		s.availableEnemyPoints = new[] { points, 100, 100 };
		s.aliveEnemyPointsLimit = new[] { pointsLimit, pointsLimit, pointsLimit };
		s.aliveEnemiesCountLimit = new[] { countLimit, countLimit, countLimit };
		s.timeBetweenWaves = new[] { 0.5f, 0.5f, 0.5f };
		s.timeBetweenSpawn = new Vector2(0.1f, 0.1f);
		s.StartSpawning();
		Phone.Wait(5);
		return string.Join(" ", Host.log.Where(l => l.StartsWith("Wave") || l.StartsWith("Spawned")).Select(l => l.Split(' ')[1]));
	}

	[Fact]
	public void SpawnSystemSpendsWavePointsWithinLimitsAndCooldowns()
	{
		// wave 0's 20 points: four of the only kind they admit; then a limit of 5 of a kind, a cooldown of 1 spawn
		string run = Spawns(20, 999, 99, Kind(EnemyID.kitowiec, 5, 5, 0, 0), Kind(EnemyID.kitowiec_veteran, 10, 9, 25, 1));
		Assert.StartsWith("0 kitowiec kitowiec kitowiec kitowiec 1 ", run);
		Assert.Equal(5, run.Split(' ').Count(w => w == "kitowiec"));
		Assert.Contains("kitowiec_veteran", run);
		Assert.DoesNotContain("kitowiec_veteran kitowiec_veteran", run);
		// alive limits of 3 enemies, of 10 points: spawns go on at the limit
		Assert.Equal("0 kitowiec kitowiec kitowiec kitowiec", Spawns(100, 999, 3, Kind(EnemyID.kitowiec, 5, 99, 0, 0)));
		Assert.Equal("0 kitowiec kitowiec kitowiec", Spawns(100, 10, 99, Kind(EnemyID.kitowiec, 5, 99, 0, 0)));
	}

	[Fact]
	public void FlocksFindTheirNeighboursAndPassSurplusBoids()
	{
		Launch();
		Flock[] f = game.flockingManager.flocks;
		Assert.Equal(new[] { f[1], f[5] }, f[0].neighbourFlocks.OrderBy(n => n.name));
		System.Action<Flock, int> boids = (flock, n) => { for (int i = 0; i < n; i++) new GameObject().AddComponent<Boid>().AssignToFlock(flock); };
		System.Func<int[]> counts = () => f.Select(x => x.boids.Count).ToArray();
		// 9 against none and 4: one to the empty one, as 8 / 4 is not over the ratio of 2; then 8 / 1 is
		boids(f[0], 9);
		boids(f[5], 4);
		f[0].BalanceCheck();
		Assert.Equal(new[] { 8, 1, 0, 0, 0, 4 }, counts());
		Boid passed = f[1].boids[0];
		f[0].BalanceCheck();
		Assert.Equal(new[] { 7, 2, 0, 0, 0, 4 }, counts());
		// at the minimum of 3, none goes
		boids(f[2], 3);
		f[2].BalanceCheck();
		Assert.Equal(new[] { 7, 2, 3, 0, 0, 4 }, counts());
		// the boid passed on is its new flock's own: dead, it leaves that flock's list
		passed.Deactivate();
		Assert.DoesNotContain(f, x => x.boids.Contains(passed));
	}

	[Fact]
	public void PlayerFlockTakesNearChasersAndLetsFarOnesGo()
	{
		Launch();
		PlayerFlock mine = game.player.GetComponentInChildren<PlayerFlock>();
		Flock near = Nearest(mine.transform.position);
		// the player's flock at (0, 16), reach 12
		Boid chaser = Place(pools.GetObject(EnemyID.kitowiec_veteran), 3, 16).GetComponent<Boid>();
		Boid far = Place(pools.GetObject(EnemyID.kitowiec_veteran), 0, 30).GetComponent<Boid>();
		Boid other = Place(pools.GetObject(EnemyID.abra), -3, 16).GetComponent<Boid>();
		foreach (Boid b in new[] { chaser, far, other }) b.AssignToFlock(near);
		Phone.Wait(0.2f);
		Assert.Equal(new[] { chaser }, mine.boids);
		Assert.Equal(new[] { far, other }, near.boids);
		chaser.transform.position = new Vector3(0, -30);
		Phone.Wait(0.05f);
		Assert.Empty(mine.boids);
		Assert.Contains(game.flockingManager.flocks, f => f.boids.Contains(chaser));
	}

	[Fact]
	public void EnemyRiflesBurstAtThePlanetUntilThePlayerDies()
	{
		PlayWithWeapon();
		for (int i = 0; i < 80 && !Host.FindAll<EnemyProjectile>().Any(); i++) Phone.Wait(0.25f);
		Transform shot = Host.FindAll<EnemyProjectile>().First().transform;
		Assert.InRange((shot.GetComponent<Rigidbody2D>().velocity / 12 + (Vector2)shot.position.normalized).magnitude, 0, 0.01f);
		AssaultRifle rifle = Host.FindAll<AssaultRifle>().Single(r => r.shootingParticle.playCount > 0);
		Assert.True(Vector3.Distance(rifle.transform.position, game.player.sight.position) < 35);
		// held in range, the burst under way over: its next burst is 3 shots
		rifle.GetComponent<Boid>().enabled = false;
		rifle.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		Phone.Wait(0.5f);
		int fired = rifle.shootingParticle.playCount;
		for (int i = 0; i < 50 && rifle.shootingParticle.playCount == fired; i++) Phone.Wait(0.1f);
		Phone.Wait(0.5f);
		Assert.Equal(fired + 3, rifle.shootingParticle.playCount);
		// a shot on the ship kills it; the rifle then stops
		Host.FindAll<EnemyProjectile>().First().transform.position = game.player.body.position;
		Phone.Wait(5);
		Assert.False(game.playerStatus.alive || rifle.enabled);
		Assert.Equal(fired + 3, rifle.shootingParticle.playCount);
	}

	// The host's part, for the animation controller: a transition starts and ends.
	static void Transition(Animator animator, float then)
	{
		animator.inTransition = true;
		Host.Run(0.05f);
		animator.inTransition = false;
		Host.Run(then);
	}

	[Fact]
	public void ArmourOpensAfterItsDelayFiresOnlyWithinReachAndBossPartsComeBack()
	{
		Launch();
		Transform t = Place(pools.GetObject(EnemyID.kitowiec_armor), 30, 0);
		t.GetComponent<Boid>().enabled = false;
		EnemyStatus armour = t.GetComponent<EnemyStatus>();
		Animator animator = t.GetComponent<Animator>();
		ParticleSystem muzzle = t.GetComponent<AssaultRifle>().shootingParticle;
		// closed, then opening: hurt only after 0.3 s
		Transition(animator, 0.15f);
		Assert.True(armour.invincibilityFlag);
		Host.Run(0.2f);
		Assert.False(armour.invincibilityFlag);
		// open, 31 from the sight: a burst of 3
		Transition(animator, 0.6f);
		Assert.Equal(3, muzzle.playCount);
		// closing: invincible again after 0.3 s, then closed
		Transition(animator, 0.4f);
		Assert.True(armour.invincibilityFlag);
		Transition(animator, 0.1f);
		// 41 from the sight, it opens without firing
		t.position = new Vector3(40, 0);
		Transition(animator, 0.4f);
		Transition(animator, 0.6f);
		Assert.Equal((false, 3), (armour.invincibilityFlag, muzzle.playCount));
		// a boss body, reused after losing a cannon, brings its parts back with colliders and rifles on
		GameObject boss = pools.GetObject(EnemyID.boss_uno).gameObject;
		BossWeaponStatus[] cannons = boss.GetComponentsInChildren<BossWeaponStatus>();
		Behaviour[] parts = cannons.SelectMany(p => new Behaviour[] { p.GetComponent<Collider2D>(), p.GetComponent<AssaultRifle>() }).ToArray();
		game.weaponManager.currentWeaponDamage = 1000;
		cannons[0].ReceiveDamage();
		Assert.False(cannons[0].gameObject.activeSelf);
		boss.SetActive(false);
		Assert.DoesNotContain(parts, p => p.enabled);
		boss.SetActive(true);
		Assert.All(cannons, p => Assert.True(p.gameObject.activeSelf));
		Assert.All(parts, p => Assert.True(p.enabled));
	}
}
