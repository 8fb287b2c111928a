using UnityEngine;

public class Target : AObject
{
	public Armor armor = new Armor();

	public event System.Action<Target, Damage> onHit;
	public event System.Action<Target> onDestroyed;

	public float armorRate
	{
		get { return armor.rate; }
	}

	public virtual bool alive
	{
		get { return armorRate > 0; }
	}

	public virtual void Hit(Damage damage, Vector3 point)
	{
		if (onHit != null)
			onHit(this, damage);
	}

	public virtual void Destroy()
	{
		if (onDestroyed != null)
			onDestroyed(this);
	}
}
