using UnityEngine;

/// <summary>
/// A fix of saved data: it deletes the listed keys once, and remembers that it ran.
/// </summary>
[System.Serializable]
public class Patch
{
	public string name;
	public string[] keys;

	public void Apply()
	{
		string applied = "Patch" + name;
		if (PlayerPrefs.HasKey(applied))
			return;

		foreach (string key in keys)
			PlayerPrefs.DeleteKey(key);
		PlayerPrefs.SetInt(applied, 1);
	}
}
