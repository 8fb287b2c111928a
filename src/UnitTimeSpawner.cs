using UnityEngine;

public class UnitTimeSpawner : MonoBehaviour
{
	public GameObject unitPrefab;

	public void SpawnUnit()
	{
		Object.Instantiate(unitPrefab, transform.position, transform.rotation);
	}
}
