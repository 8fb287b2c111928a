/*
 * Checks the supply box cycle. A plane picks up a box by coming within its radius, carries it on a
 * LineRenderer rope with the bomb launcher blocked, and delivers it at a destination. The box
 * breaks when its carrier is hit ten times or destroyed, falling back to the pool, and a Warehouse
 * spawns boxes and units on delivery. The constructor builds the shared scene and registers the
 * box prefab as the "Box" asset.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class SupplyTests : SceneTest
{
	/// <summary>
	/// xUnit builds a new instance for each test, so these are rebuilt along with the scene
	/// SceneTest resets.
	/// </summary>
	readonly Airplane plane;
	readonly SupportBox prefab;
	readonly AudioSource sound;

	public SupplyTests()
	{
		plane = Make<Airplane>();
		plane.bombLauncher = plane.gameObject.AddComponent<BombLauncher>();
		Make<Player>("Player").plane = plane;
		Make<Landscape>("Landscape");
		SoundManager manager = Make<SoundManager>("SoundManager");
		sound = manager.boxSound = manager.gameObject.AddComponent<AudioSource>();
		prefab = Make<SupportBox>();
		prefab.lineRenderer = prefab.gameObject.AddComponent<LineRenderer>();
		prefab.progressBar = Make<ProgressBar>();
		prefab.progressBar.transform.parent = prefab.transform;
		prefab.radius = 2;
		prefab.falldownAnimation = Host.AddAsset("Falldown", Make<BoxFalldownAnimation>());
		prefab.falldownAnimation.gameObject.AddComponent<Animation>();
		Host.AddAsset("Box", prefab);
	}

	/// <summary>
	/// The plane is placed 1.5 above a box at (10,0,0), inside radius 2, so one frame is enough for
	/// the pickup.
	/// </summary>
	SupportBox PickedUp(Transform destination = null)
	{
		SupportBox box = prefab.Instantiate(new Vector3(10, 0, 0), Quaternion.identity);
		box.destinationPoint = destination;
		box.gameObject.SendMessage("Start");
		Fly(new Vector3(10, 1.5f, 0), 1, box);
		return box;
	}

	/// <summary>
	/// Moves the plane instantly, then runs frames of 0.02 s on the box only; the plane never moves
	/// on its own.
	/// </summary>
	void Fly(Vector3 to, int frames, SupportBox box)
	{
		plane.position = to;
		for (int i = 0; i < frames; i++)
			Frame(0.02f, box);
	}

	[Fact]
	public void PlanePicksUpCarriesAndDeliversTheBox()
	{
		Transform destination = new GameObject().transform;
		destination.position = new Vector3(40, 0, 0);
		SupportBox box = PickedUp(destination);
		int delivered = 0;
		box.onDelivered += b => delivered++;
		Assert.Same(plane, box.airplane);
		Assert.True(plane.bombLauncher.blocked);
		Assert.True(sound.isPlaying);

		// After 60 frames (1.2 s) the box hangs under the plane at x 20, y 0, and the rope starts
		// at the plane.
		Fly(new Vector3(20, 1, 0), 60, box);
		Assert.Equal(20, box.position.x, 0);
		Assert.Equal(0, box.position.y, 3);
		Assert.True(box.lineRenderer.positions[0] == plane.position);

		// Reaching x 40 fires onDelivered once, frees the plane and clears the rope. The box goes
		// back to the pool, so the next Instantiate returns the same object.
		Fly(new Vector3(40, 2.5f, 0), 100, box);
		Assert.Equal(1, delivered);
		Assert.Null(box.airplane);
		Assert.False(plane.bombLauncher.blocked);
		Assert.Empty(box.lineRenderer.positions);
		Assert.Same(box, prefab.Instantiate(Vector3.zero, Quaternion.identity));
	}

	[Fact]
	public void HitsOnTheCarrierWearTheBoxAndBreakIt()
	{
		SupportBox box = PickedUp();
		int exploded = 0;
		box.onExploded += b => exploded++;
		// Each hit takes a tenth off the progress bar: 9 hits leave 0.1 and no explosion.
		for (int i = 0; i < 9; i++)
			plane.Hit(new Damage(), Vector3.zero);
		Assert.Equal(0.1f, box.progressBar.transform.localScale.x, 3);
		Assert.Equal(0, exploded);

		// The tenth hit breaks the box, which spawns the falldown animation at the box position
		// and removes the box.
		plane.Hit(new Damage(), Vector3.zero);

		Assert.Equal(1, exploded);
		BoxFalldownAnimation falldown = Assert.Single(Object.FindObjectsOfType<BoxFalldownAnimation>());
		Assert.True(falldown.GetComponent<Animation>().isPlaying);
		Assert.True(falldown.transform.position == box.position);
		Assert.Empty(Object.FindObjectsOfType<SupportBox>());
	}

	[Fact]
	public void LosingTheCarrierBreaksTheBox()
	{
		SupportBox box = PickedUp();
		int exploded = 0;
		box.onExploded += b => exploded++;

		plane.Destroy();
		// A hit after Destroy still leaves exploded at 1, and the launcher is unblocked.
		plane.Hit(new Damage(), Vector3.zero);

		Assert.Equal(1, exploded);
		Assert.False(plane.bombLauncher.blocked);
		Assert.Single(Object.FindObjectsOfType<BoxFalldownAnimation>());
	}

	[Fact]
	public void BoxDeliveredToWarehouseSpawnsAUnit()
	{
		Warehouse warehouse = Make<Warehouse>();
		warehouse.transform.position = new Vector3(40, 0, 0);
		warehouse.boxPrefab = prefab;
		warehouse.boxPoint = new GameObject().transform;
		warehouse.boxPoint.position = new Vector3(10, 0, 0);
		WarehouseTrigger trigger = warehouse.gameObject.AddComponent<WarehouseTrigger>();
		trigger.warehouse = warehouse;
		trigger.unitTimeSpawner = Make<UnitTimeSpawner>();
		trigger.unitTimeSpawner.unitPrefab = Host.AddAsset("Unit", new GameObject { tag = "Unit" });
		// Start spawns a box at boxPoint with the warehouse as its destination.
		warehouse.gameObject.SendMessage("Start");

		SupportBox box = Assert.Single(Object.FindObjectsOfType<SupportBox>());
		Assert.Same(warehouse.transform, box.destinationPoint);
		box.gameObject.SendMessage("Start");
		Fly(new Vector3(10, 1.5f, 0), 1, box);
		Fly(new Vector3(40, 2.5f, 0), 100, box);

		// Delivery makes the trigger's UnitTimeSpawner create a "Unit" object. The single box left
		// afterwards is a different object from the delivered one.
		Assert.NotNull(GameObject.FindWithTag("Unit"));
		Assert.NotSame(box, Assert.Single(Object.FindObjectsOfType<SupportBox>()));
	}
}
