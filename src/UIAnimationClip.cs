using UnityEngine;

public class UIAnimationClip : UnitAnimationClip
{
	public void Stop()
	{
		GetComponent<Animation>().Stop();
	}
}
