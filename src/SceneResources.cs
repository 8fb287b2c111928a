using UnityEngine;
using System.Collections.Generic;

public class SceneResources
{
	// Copies pushed back, by prefab, and the prefab each copy was made from.
	static Dictionary<GameObject, Stack<GameObject>> pools = new Dictionary<GameObject, Stack<GameObject>>();
	static Dictionary<GameObject, GameObject> prefabs = new Dictionary<GameObject, GameObject>();

	/// <summary>
	/// A pushed copy of the prefab comes back as it was pushed, else a new copy is made.
	/// </summary>
	public static GameObject Pop(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		Stack<GameObject> pool;
		GameObject go = pools.TryGetValue(prefab, out pool) && pool.Count > 0 ? pool.Pop() : (GameObject)Object.Instantiate(prefab);
		prefabs[go] = prefab;
		go.transform.position = position;
		go.transform.rotation = rotation;
		return go;
	}

	public static void Push(GameObject go)
	{
		GameObject prefab;
		if (!prefabs.TryGetValue(go, out prefab))
			prefab = go;
		if (!pools.ContainsKey(prefab))
			pools[prefab] = new Stack<GameObject>();
		pools[prefab].Push(go);
	}
}
