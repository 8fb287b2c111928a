/*
 * A pooled destructible barrel whose armor-filtered hits destroy it at zero armorRate, with an
 * optional explode animation; destruction resets its armor injury and returns it to
 * SceneResources.
 */
using UnityEngine;

public class Barrel : Target
{
	public UnitAnimationClip explodeAnimation;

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
		Destroy();

		if (explodeAnimation != null)
			explodeAnimation.Play();
	}

	public virtual Barrel Instantiate(Vector3 position, Quaternion rotation)
	{
		GameObject go = SceneResources.Pop(gameObject, position, rotation);
		return go.GetComponent<Barrel>();
	}

	public void Remove()
	{
		armor.ResetInjury();
		gameObject.SetActiveRecursively(false);
		SceneResources.Push(gameObject);
	}

	/// <summary>
	/// Overriding Destroy means any destruction, not only Explode, also deactivates and pools the
	/// object.
	/// </summary>
	public override void Destroy()
	{
		base.Destroy();
		Remove();
	}
}
