/*
 * A pooled floating label that follows a living target at an offset each LateUpdate and returns
 * itself to the pool once the target is gone, not alive, or raises onDestroyed.
 */
using UnityEngine;

public class Title : AObject
{
	public Vector3 offset;
	public UIText label;
	public Target target;
	
	public string text
	{
		set { label.text = value; }
	}

	void LateUpdate()
	{
		if (target != null && target.alive)
			position = target.position + offset;
		else
			Remove();
	}

	public void SetTarget(Target target, string text)
	{
		this.target = target;
		this.text = text;
		// This subscription is removed when the title goes back to the pool.
		target.onDestroyed += OnTargetDestroyed;
	}

	public Title Instantiate(Vector3 position, Quaternion rotation)
	{
		GameObject go = SceneResources.Pop(gameObject, position, rotation);
		go.SetActiveRecursively(true);
		return go.GetComponent<Title>();
	}

	public virtual void Remove()
	{
		if (target != null)
			target.onDestroyed -= OnTargetDestroyed;
		gameObject.SetActiveRecursively(false);
		SceneResources.Push(gameObject);
	}

	void OnTargetDestroyed(Target target)
	{
		// Removing a handler that is no longer attached is a no-op for C# events, so the second
		// removal inside Remove does no harm.
		target.onDestroyed -= OnTargetDestroyed;
		Remove();
	}
}
