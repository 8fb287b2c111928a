/*
 * A structure cannon that counts a cooldown down in FixedUpdate and then fires an aimed shell at
 * the first entry of its target list. Targets leave the list when they raise onDestroyed, and the
 * deactivate flag pauses firing until MissionStarted clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BigCannon : Structure, MissionListener
{
	public Transform point;
	public AimShell aimShell;
	public float cooldown;
	public List<Target> targets;
	public bool deactivate = false;

	float timer;

	// Use this for initialization
	void Start ()
	{
		if (addToFraction)
		{
			Fraction fraction = Fraction.Find(tag);
			if (fraction != null)
				fraction.AddUnit(this);
		}

		foreach (Target target in targets)
			target.onDestroyed += OnTargetDestroyed;

		timer = cooldown;
	}

	void FixedUpdate()
	{
		if (deactivate)
			return;

		// Fire resets timer to cooldown, so a cooldown of 3 fires roughly every 3 seconds while
		// targets remain.
		if ((timer -= Time.deltaTime) < 0)
			Fire();
	}

	void OnTargetDestroyed(Target target)
	{
		targets.Remove(target);
	}

	public void Fire()
	{
		timer = cooldown;

		if (targets.Count > 0)
		{
			Target target = targets[0];
			aimShell.Instantiate(point.position, point.rotation, target.position, 0);
			view.Fire();
		}
	}

	public void MissionStarted()
	{
		deactivate = false;
	}

	public void MissionFinished()
	{
	}
}
