using UnityEngine;

public class SoundManager : MonoBehaviour
{
	const string TAG = "SoundManager";
	public AudioSource boxSound;

	public static void PlayBoxSound(bool loop)
	{
		GameObject go = GameObject.FindWithTag(TAG);
		if (Game.sound && go != null)
		{
			AudioSource source = go.GetComponent<SoundManager>().boxSound;
			source.loop = loop;
			source.Play();
		}
	}
}
