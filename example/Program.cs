// The start: this program plays the engine's part. It builds the Boot scene and then one level as a
// scene would, flies the player's plane and sends the frame messages; the game's scripts do the rest.
using UnityEngine;
using Object = UnityEngine.Object;

Application.platform = RuntimePlatform.Android;
PlayerPrefs.SetInt("Plane1Notifier", 2);
Boot boot = new GameObject("Boot").AddComponent<Boot>();
boot.sceneName = "Level1";
boot.freeVersion = true;
boot.patches = new[] { new Patch { name = "ResetPlane1", keys = new[] { "Plane1Notifier" } } };
boot.gameObject.SendMessage("Start");
Console.WriteLine($"Boot loaded {Application.loadedLevelName}: sound {Game.sound}, free version {Game.freeVersion}, debug {Game.debugMode}");
Console.WriteLine($"Billing bridge answers to {Object.FindObjectsOfType<CmBillingLogic>()[0].callbackObject}");
Console.WriteLine($"Patch ResetPlane1 deleted Plane1Notifier: {!PlayerPrefs.HasKey("Plane1Notifier")}");

// Level1: the player's plane, flat ground, a warehouse that hands out supply boxes and spawns a tank.
Airplane plane = new GameObject("Plane").AddComponent<Airplane>();
plane.bombLauncher = plane.gameObject.AddComponent<BombLauncher>();
plane.position = new Vector3(0, 6, 0);
new GameObject("Player") { tag = "Player" }.AddComponent<Player>().plane = plane;
new GameObject("Landscape") { tag = "Landscape" }.AddComponent<Landscape>();

SupportBox boxPrefab = new GameObject("SupportBox").AddComponent<SupportBox>();
boxPrefab.lineRenderer = boxPrefab.gameObject.AddComponent<LineRenderer>();
boxPrefab.progressBar = new GameObject("ProgressBar").AddComponent<ProgressBar>();
boxPrefab.progressBar.transform.parent = boxPrefab.transform;
boxPrefab.radius = 2;
boxPrefab.hookHeight = 0.3f;
Host.AddAsset("SupportBox", boxPrefab);
GameObject tankPrefab = Host.AddAsset("Tank", new GameObject("Tank") { tag = "Unit" });

Warehouse warehouse = new GameObject("Warehouse").AddComponent<Warehouse>();
warehouse.transform.position = new Vector3(40, 0, 0);
warehouse.boxPrefab = boxPrefab;
warehouse.boxPoint = new GameObject("BoxPoint").transform;
warehouse.boxPoint.position = new Vector3(10, 0, 0);
WarehouseTrigger trigger = warehouse.gameObject.AddComponent<WarehouseTrigger>();
trigger.warehouse = warehouse;
trigger.unitTimeSpawner = new GameObject("Spawner").AddComponent<UnitTimeSpawner>();
trigger.unitTimeSpawner.unitPrefab = tankPrefab;
trigger.unitTimeSpawner.transform.position = new Vector3(44, 0, 0);
warehouse.onBoxDelivered += (w, box) => Console.WriteLine($"{Time.time:F2}s: box delivered to {w.name} at {box.position}");

// The player flies low over the box, then on to the warehouse.
Vector3[] route = { new Vector3(10, 1.5f, 0), new Vector3(40, 2.5f, 0) };
HashSet<GameObject> started = new HashSet<GameObject>();
bool toWarehouse = false;
GameObject unit = null;
for (int frame = 1; unit == null && frame <= 1000; frame++)
{
	Time.deltaTime = 0.02f;
	Time.time += Time.deltaTime;
	GameObject[] scene = Object.FindObjectsOfType<GameObject>();
	foreach (GameObject go in scene)
		if (started.Add(go))
			go.SendMessage("Start");
	foreach (string message in new[] { "FixedUpdate", "Update", "LateUpdate" })
		foreach (GameObject go in scene)
			go.SendMessage(message);

	SupportBox hooked = Object.FindObjectsOfType<SupportBox>().FirstOrDefault(b => b.airplane == plane);
	if (!toWarehouse && hooked != null)
		Console.WriteLine($"{Time.time:F2}s: {plane.name} picked up the box at {hooked.position}; bombs blocked: {plane.bombLauncher.blocked}");
	if (hooked != null && frame % 50 == 0)
		Console.WriteLine($"{Time.time:F2}s: plane at {plane.position}, box hanging at {hooked.position}, rope from {hooked.lineRenderer.positions[0]} to {hooked.lineRenderer.positions[1]}");
	toWarehouse |= hooked != null;
	unit = GameObject.FindWithTag("Unit");

	plane.position = Vector3.MoveTowards(plane.position, route[toWarehouse ? 1 : 0], 8 * Time.deltaTime);
}
Console.WriteLine(unit != null ? $"{Time.time:F2}s: the spawner put a {unit.name} into the scene at {unit.transform.position}" : "No unit was spawned");
