using UnityEngine;

public class UnitAnimationClip : MonoBehaviour
{
	/// <summary>
	/// Plays the animation of this object.
	/// </summary>
	public void Play()
	{
		GetComponent<Animation>().Play();
	}
}
