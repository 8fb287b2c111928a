/*
 * Checks combat units. It covers structures joining their side's enemy lists and exploding at zero
 * armor, damage masks, airship engines, pooled barrels, networked structures on server and client,
 * debris particles, the cannon's cooldown and target order, and flags captured by nearby enemies.
 * The helpers build units with armor, a collider and a view with explode and fire clips.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class UnitTests : SceneTest
{
	/// <summary>
	/// Mask 1 is the default, so plain hits match the units built here.
	/// </summary>
	static Damage Damage(float amount, int mask = 1) => new Damage { amount = amount, mask = mask };

	static UnitAnimationClip Clip()
	{
		UnitAnimationClip clip = Make<UnitAnimationClip>();
		clip.gameObject.AddComponent<Animation>();
		return clip;
	}

	static bool Playing(UnitAnimationClip clip) => clip.GetComponent<Animation>().isPlaying;

	/// <summary>
	/// A Fraction tagged with a side; units of an opponent's tag appear in its enemies after their
	/// Start.
	/// </summary>
	static Fraction Side(string tag, params Fraction[] opponents)
	{
		Fraction fraction = Make<Fraction>(tag);
		fraction.opponents = opponents;
		return fraction;
	}

	static T Unit<T>(string tag, float armor = 1) where T : Structure, new()
	{
		T unit = Make<T>(tag);
		unit.armor.value = armor;
		unit.structureCollider = unit.gameObject.AddComponent<Collider>();
		unit.view = Make<UnitView>();
		unit.view.gameObject.AddComponent<MeshRenderer>();
		unit.view.explodeAnimation = Clip();
		unit.view.fireAnimation = Clip();
		return unit;
	}

	[Fact]
	public void StructureJoinsItsSideAndExplodesAtNoArmor()
	{
		Fraction red = Side("Red");
		Fraction blue = Side("Blue", red);
		Structure structure = Unit<Structure>("Red", 2);
		int destroyed = 0;
		structure.onDestroyed += t => destroyed++;
		structure.gameObject.SendMessage("Start");
		Assert.Contains(structure, blue.enemies);

		// The mask-2 hit of 5 changes nothing; the mask-1 hit of 1 leaves (2−1)/2 = 0.5.
		structure.Hit(Damage(5, 2), Vector3.zero);
		structure.Hit(Damage(1), Vector3.zero);
		Assert.Equal(0.5f, structure.armorRate);
		Assert.True(structure.alive);

		// Reaching zero turns off the collider, plays the explosion, hides the mesh, fires
		// onDestroyed once and removes the structure from Blue's enemies.
		structure.Hit(Damage(1), Vector3.zero);
		Assert.False(structure.structureCollider.enabled);
		Assert.True(Playing(structure.view.explodeAnimation));
		Assert.False(structure.view.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(1, destroyed);
		Assert.False(structure.alive);
		Assert.Empty(blue.enemies);
	}

	[Fact]
	public void DestroyedEngineHitsItsAirship()
	{
		Fraction red = Side("Red");
		Airship airship = Unit<Airship>("Red", 10);
		AirshipEngine engine = Make<AirshipEngine>();
		engine.airship = airship;
		engine.engineCollider = engine.gameObject.AddComponent<Collider>();
		engine.damageConfigurator = engine.gameObject.AddComponent<DamageConfigurator>();
		engine.damageConfigurator.damage = Damage(4);
		engine.gameObject.SendMessage("Start");
		// The engine is untagged, yet it shows up among Blue's enemies alongside its Red airship.
		Assert.Contains(engine, Side("Blue", red).enemies);

		// The hit destroys the engine, which applies its configured 4 to the airship's 10 armor:
		// 6/10 = 0.6.
		engine.Hit(Damage(1), Vector3.zero);

		Assert.False(engine.alive);
		Assert.Equal(0.6f, airship.armorRate, 3);
	}

	[Fact]
	public void BarrelExplodesIntoThePoolAndComesBackWhole()
	{
		Barrel prefab = Host.AddAsset("Barrel", Make<Barrel>());
		prefab.explodeAnimation = Clip();
		Barrel barrel = prefab.Instantiate(new Vector3(1, 0, 0), Quaternion.identity);

		// One point of damage explodes the barrel into the pool. The next Instantiate returns the
		// same object at full armor and at the new position.
		barrel.Hit(Damage(1), Vector3.zero);

		Assert.True(Playing(prefab.explodeAnimation));
		Assert.Empty(Object.FindObjectsOfType<Barrel>());
		Barrel again = prefab.Instantiate(new Vector3(2, 0, 0), Quaternion.identity);
		Assert.Same(barrel, again);
		Assert.Equal(1, again.armorRate);
		Assert.True(again.position == new Vector3(2, 0, 0));
	}

	static StructureMP Networked()
	{
		StructureMP structure = Unit<StructureMP>("Red");
		structure.network = structure.gameObject.AddComponent<NetworkView>();
		return structure;
	}

	[Fact]
	public void ServerRegistersNetworkedStructureAndExplodesItForAll()
	{
		// On the server, Start registers the structure and a lethal hit destroys and explodes it.
		Network.isServer = true;
		Fraction blue = Side("Blue", Side("Red"));
		StructureMP structure = Networked();
		structure.gameObject.SendMessage("Start");
		Assert.Contains(structure, blue.enemies);
		int destroyed = 0;
		structure.onDestroyed += t => destroyed++;

		structure.Hit(Damage(1), Vector3.zero);

		Assert.Equal(1, destroyed);
		Assert.False(structure.alive);
		Assert.True(Playing(structure.view.explodeAnimation));
	}

	[Fact]
	public void ClientLeavesDamageToServerAndExplodesOnlyWhatIsDestroyed()
	{
		Fraction blue = Side("Blue", Side("Red"));
		StructureMP structure = Networked();
		structure.gameObject.SendMessage("Start");
		// As a client, the structure is not registered with Blue.
		Assert.Empty(blue.enemies);

		// The hit is ignored. Neither a 0.5 state from Network.player nor a 0 from another player
		// changes armor or life; only a 0 from Network.player kills the structure.
		structure.Hit(Damage(1), Vector3.zero);
		structure.RPCSetState(Network.player, 0.5f);
		structure.RPCSetState(new NetworkPlayer(7), 0);
		Assert.Equal(1, structure.armorRate);
		Assert.True(structure.alive);

		structure.RPCSetState(Network.player, 0);
		Assert.False(structure.alive);
	}

	/// <summary>
	/// Four particles start at (1,0,0) above ground −2. Start runs last, after all fields are set.
	/// </summary>
	static StructureExplosionAnimation Debris(Interval force, Interval life, Vector3 gravity)
	{
		StructureExplosionAnimation debris = Make<StructureExplosionAnimation>();
		debris.force = force;
		debris.lifeTime = life;
		debris.gravity = gravity;
		debris.particles = Enumerable.Range(0, 4).Select(i => Make<StructureParticle>()).ToArray();
		foreach (StructureParticle p in debris.particles)
		{
			p.gameObject.AddComponent<MeshRenderer>();
			p.groundHeigth = -2;
			p.position = new Vector3(1, 0, 0);
		}
		debris.gameObject.SendMessage("Start");
		return debris;
	}

	[Fact]
	public void DebrisReleasesLostShareFallsSpinsAndHides()
	{
		StructureExplosionAnimation debris = Debris(new Interval(1, 5), new Interval(2, 3), Vector3.down * 9.8f);

		// Losing half of 4 releases two particles: after 0.1 s particle 0 has moved and particle 1
		// has turned, while particle 2 stays.
		debris.SetState(0.5f);
		Frame(0.1f, debris);
		Assert.False(debris.particles[0].position == new Vector3(1, 0, 0));
		Assert.True(debris.particles[2].position == new Vector3(1, 0, 0));
		Assert.False(debris.particles[1].normal == Vector3.up);

		// At 1.6 s particle 1 rests on the ground at −2. By 3.6 s, past the 3 s upper lifetime,
		// particle 0 is hidden with its renderer off, while unreleased particle 3 still shows.
		for (int i = 0; i < 15; i++)
			Frame(0.1f, debris);
		Assert.Equal(-2, debris.particles[1].position.y);
		Assert.True(debris.particles[0].show);
		for (int i = 0; i < 20; i++)
			Frame(0.1f, debris);
		Assert.False(debris.particles[0].show);
		Assert.False(debris.particles[0].GetComponent<MeshRenderer>().enabled);
		Assert.True(debris.particles[3].show);
	}

	[Fact]
	public void DebrisNeverReleasesAParticleTwice()
	{
		// With force 1 and no gravity, only the first release applies; particle 0 moves 1 × 0.1 =
		// 0.1 in one frame, particle 2 stays put, and after SetState(0, false) particle 3 is not
		// shown.
		StructureExplosionAnimation debris = Debris(new Interval(1, 1), new Interval(5, 5), Vector3.zero);

		debris.SetState(0.5f);
		debris.SetState(0.5f);
		debris.SetState(0.9f);
		debris.SetState(0, false);
		Frame(0.1f, debris);

		Assert.Equal(0.1f, (debris.particles[0].position - new Vector3(1, 0, 0)).magnitude, 3);
		Assert.True(debris.particles[2].position == new Vector3(1, 0, 0));
		Assert.False(debris.particles[3].show);
	}

	/// <summary>
	/// Builds a cannon with a 1 s cooldown and two targets at z 4 and 8.
	/// </summary>
	static (BigCannon, Target, Target) Cannon()
	{
		BigCannon cannon = Unit<BigCannon>("Red");
		cannon.point = cannon.transform;
		cannon.aimShell = Host.AddAsset("Shell", Make<AimShell>());
		cannon.cooldown = 1;
		Target first = Make<Target>(), second = Make<Target>();
		first.position = new Vector3(0, 0, 4);
		second.position = new Vector3(0, 0, 8);
		cannon.targets = new() { first, second };
		return (cannon, first, second);
	}

	[Fact]
	public void CannonFiresAtFirstSurvivingTargetEachCooldown()
	{
		(BigCannon cannon, Target first, Target second) = Cannon();
		cannon.gameObject.SendMessage("Start");
		// 0.6 s is short of the cooldown, so no shell yet.
		Frame(0.6f, cannon);
		Assert.Empty(Object.FindObjectsOfType<AimShell>());

		first.Destroy();
		// At 1.2 s it fires at the second target, since the first has been destroyed and dropped
		// from the list.
		Frame(0.6f, cannon);
		AimShell shell = Assert.Single(Object.FindObjectsOfType<AimShell>());
		Assert.True(Playing(cannon.view.fireAnimation));
		Assert.Equal(new[] { second }, cannon.targets);

		// Within 0.5 s the shell reaches the target and is removed.
		for (int i = 0; i < 5; i++)
			Frame(0.1f, shell);
		Assert.True(shell.position == second.position);
		Assert.Empty(Object.FindObjectsOfType<AimShell>());
	}

	[Fact]
	public void DeactivatedCannonHoldsFireUntilMissionStarts()
	{
		(BigCannon cannon, Target first, Target second) = Cannon();
		cannon.deactivate = true;
		cannon.gameObject.SendMessage("Start");
		// A deactivated cannon fires nothing in 2 s. After MissionStarted, 2 s gives exactly one
		// shell.
		Frame(2, cannon);
		Assert.Empty(Object.FindObjectsOfType<AimShell>());

		cannon.MissionStarted();
		Frame(2, cannon);
		Assert.Single(Object.FindObjectsOfType<AimShell>());
	}

	static Flag Flag(Structure enemy)
	{
		Flag flag = Make<Flag>("Blue");
		flag.radius = 3;
		flag.flagRenderer = flag.gameObject.AddComponent<MeshRenderer>();
		flag.defeatFlagMaterial = new Material();
		// The sides must exist before the enemy's Start so the enemy registers with Blue.
		Side("Blue", Side("Red"));
		enemy.gameObject.SendMessage("Start");
		flag.gameObject.SendMessage("Start");
		return flag;
	}

	[Fact]
	public void EnemyInsideRadiusTakesTheFlag()
	{
		Structure enemy = Unit<Structure>("Red");
		enemy.position = new Vector3(2, 0, 0);
		Flag flag = Flag(enemy);
		int destroyed = 0;
		flag.onDestroyed += t => destroyed++;

		// An enemy 2 away, inside radius 3, needs five 0.02 s frames (0.1 s): four leave the flag
		// standing and the fifth takes it and swaps the material.
		for (int i = 0; i < 4; i++)
			Frame(0.02f, flag);
		Assert.Equal(0, destroyed);
		Frame(0.02f, flag);

		Assert.Equal(1, destroyed);
		Assert.Same(flag.defeatFlagMaterial, flag.flagRenderer.material);
	}

	[Fact]
	public void FlagIgnoresEnemiesOutsideRadiusOrMask()
	{
		// One enemy sits 4 away, outside radius 3; the other is at the origin but its armor mask
		// is 8.
		Structure far = Unit<Structure>("Red"), unfit = Unit<Structure>("Red");
		far.position = new Vector3(4, 0, 0);
		unfit.armor.mask = 8;
		Flag flag = Flag(far);
		unfit.gameObject.SendMessage("Start");

		// 0.2 s, twice the time that took the flag above, still leaves the material unset.
		for (int i = 0; i < 10; i++)
			Frame(0.02f, flag);

		Assert.Null(flag.flagRenderer.material);
	}
}
