/*
 * A destructible airship engine that takes hits through its armor and, when armorRate reaches zero
 * or below, explodes, disables itself and passes a configured damage on to its airship.
 */
using UnityEngine;

public class AirshipEngine : Target
{
	public Airship airship;
	public UnitView view;
	public DamageConfigurator damageConfigurator;
	public Collider engineCollider;

	// Use this for initialization
	void Start ()
	{
		// The fraction is looked up by the airship's tag, not this object's own tag.
		Fraction fraction = Fraction.Find(airship.tag);
		if (fraction != null)
			fraction.AddUnit(this);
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
		airship.Hit(damageConfigurator.damage, position);
		engineCollider.enabled = false;

		if (view != null)
		{
			view.Explode();
			view.show = false;
		}

		Destroy();
		enabled = false;
	}
}
