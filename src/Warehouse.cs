using UnityEngine;

public class Warehouse : MonoBehaviour
{
	public SupportBox boxPrefab;
	public Transform boxPoint;

	public event System.Action<Warehouse, SupportBox> onBoxDelivered;

	void Start()
	{
		HandOut();
	}

	/// <summary>
	/// A box bound for this warehouse waits at boxPoint; the next one follows when it is delivered or
	/// lost.
	/// </summary>
	void HandOut()
	{
		SupportBox box = boxPrefab.Instantiate(boxPoint.position, boxPoint.rotation);
		box.destinationPoint = transform;
		box.onDelivered += OnBoxDelivered;
		box.onExploded += OnBoxGone;
	}

	void OnBoxDelivered(SupportBox box)
	{
		if (onBoxDelivered != null)
			onBoxDelivered(this, box);
		OnBoxGone(box);
	}

	void OnBoxGone(SupportBox box)
	{
		box.onDelivered -= OnBoxDelivered;
		box.onExploded -= OnBoxGone;
		HandOut();
	}
}
