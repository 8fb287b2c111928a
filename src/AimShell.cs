using UnityEngine;

public class AimShell : AObject
{
	public float speed = 20;

	Vector3 target;

	public AimShell Instantiate(Vector3 position, Quaternion rotation, Vector3 target, int owner)
	{
		GameObject go = SceneResources.Pop(gameObject, position, rotation);
		go.SetActiveRecursively(true);
		AimShell shell = go.GetComponent<AimShell>();
		shell.target = target;
		return shell;
	}

	void FixedUpdate()
	{
		// The shell flies straight at the target point and goes back to the pool there.
		position = Vector3.MoveTowards(position, target, speed * Time.deltaTime);
		if (position == target)
		{
			gameObject.SetActiveRecursively(false);
			SceneResources.Push(gameObject);
		}
	}
}
