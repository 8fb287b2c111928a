using UnityEngine;

public class PlayerProfileEditor
{
	const string SOUND = "Sound";

	/// <summary>
	/// The saved sound setting, on until it is saved off.
	/// </summary>
	public static bool sound
	{
		get { return PlayerPrefs.GetInt(SOUND, 1) != 0; }
	}
}
