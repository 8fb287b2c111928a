using UnityEngine;

public class Landscape : MonoBehaviour
{
	const string TAG = "Landscape";

	public static Landscape Find()
	{
		GameObject go = GameObject.FindWithTag(TAG);
		return go != null ? go.GetComponent<Landscape>() : null;
	}

	/// <summary>
	/// The ground is flat, at the landscape's own height.
	/// </summary>
	public float GetHeight(Vector3 point)
	{
		return transform.position.y;
	}
}
