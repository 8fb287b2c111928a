using UnityEngine;

public class AObject : MonoBehaviour
{
	bool visible = true;
	int tick;

	public Transform goTransform
	{
		get { return transform; }
	}

	public Vector3 position
	{
		get { return transform.position; }
		set { transform.position = value; }
	}

	public Quaternion rotation
	{
		get { return transform.rotation; }
		set { transform.rotation = value; }
	}

	public Vector3 normal
	{
		get { return transform.up; }
		set { transform.up = value; }
	}

	public bool show
	{
		get { return visible; }
		set
		{
			// Every renderer of the object and its children is turned on or off.
			visible = value;
			foreach (Renderer r in GetComponentsInChildren<Renderer>())
				r.enabled = value;
		}
	}

	/// <summary>
	/// Called once each fixed frame, it lets one frame in delay through.
	/// </summary>
	public bool GetTick(int delay)
	{
		return ++tick % delay == 0;
	}
}
