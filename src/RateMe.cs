/*
 * A rate prompt whose animation blinks once total game time exceeds gameTime unless a rating is
 * already stored under KEY; Rate stores it, stops blinking and opens googlePlayFreeLink or
 * googlePlayLink.
 */
using UnityEngine;

public class RateMe : MonoBehaviour
{
	const string KEY = "RateMe";

	public UIAnimationClip blinkAnimation;

	public string iTunesLink = string.Empty;
	public string iTunesFreeLink = string.Empty;
	public string googlePlayLink = string.Empty;
	public string googlePlayFreeLink = string.Empty;
	public float gameTime = 600;

	void Start()
	{
		if (!PlayerPrefs.HasKey(KEY) && Game.time > gameTime)
			blinkAnimation.Play();
	}

	public void Rate()
	{
		PlayerPrefs.SetInt(KEY, 1);
		blinkAnimation.Stop();
		Application.OpenURL(Game.freeVersion ? googlePlayFreeLink : googlePlayLink);
	}
}
