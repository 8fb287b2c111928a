using UnityEngine;

public class BombLauncher : MonoBehaviour
{
	/// <summary>
	/// While blocked, no bombs are dropped.
	/// </summary>
	public bool blocked { get; private set; }

	public void Block(bool block)
	{
		blocked = block;
	}
}
