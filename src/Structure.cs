/*
 * A destructible building that joins the fraction of its tag unless addToFraction is off, takes
 * armor-filtered hits and, at zero armorRate, disables its collider, explodes and hides its view,
 * and disables itself.
 */
using UnityEngine;

public class Structure : Target
{
	public UnitView view;
	public Collider structureCollider;
	public bool addToFraction = true;
	public override bool alive
	{
		// A structure counts as alive only while its component is enabled; Explode disables it.
		get { return enabled; }
	}

	void Start()
	{
		if (addToFraction)
		{
			Fraction fraction = Fraction.Find(tag);
			if (fraction != null)
				fraction.AddUnit(this);
		}
	}

	public override void Hit(Damage damage, Vector3 point)
	{
		if (armor.Apply(damage))
		{
			base.Hit(damage, point);

			if (armorRate <= 0)
				Explode();
		}
	}

	public void Explode()
	{
		structureCollider.enabled = false;

		if (view != null)
		{
			view.Explode();
			view.show = false;
		}

		Destroy();
		enabled = false;
	}
}
