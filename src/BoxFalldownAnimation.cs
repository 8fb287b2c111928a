using UnityEngine;

public class BoxFalldownAnimation : MonoBehaviour
{
	public BoxFalldownAnimation Instantiate(Vector3 position, Quaternion rotation)
	{
		GameObject go = SceneResources.Pop(gameObject, position, rotation);
		go.SetActiveRecursively(true);
		go.GetComponent<Animation>().Play();
		return go.GetComponent<BoxFalldownAnimation>();
	}
}
