/*
 * Spawns one unit through unitTimeSpawner whenever the warehouse reports a delivered box, ignoring
 * the event's arguments.
 */
using UnityEngine;

public class WarehouseTrigger : MonoBehaviour
{
	public Warehouse warehouse;
	public UnitTimeSpawner unitTimeSpawner;

	// Use this for initialization
	void Start ()
	{
		warehouse.onBoxDelivered += (a, b) => unitTimeSpawner.SpawnUnit();
	}
}
