using UnityEngine;

public class Player : MonoBehaviour
{
	const string TAG = "Player";
	public Airplane plane;

	public static Player Find()
	{
		GameObject go = GameObject.FindWithTag(TAG);
		return go != null ? go.GetComponent<Player>() : null;
	}
}
