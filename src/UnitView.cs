public class UnitView : AObject
{
	public UnitAnimationClip explodeAnimation;
	public UnitAnimationClip fireAnimation;

	public void Explode()
	{
		if (explodeAnimation != null)
			explodeAnimation.Play();
	}

	public void Fire()
	{
		if (fireAnimation != null)
			fireAnimation.Play();
	}
}
