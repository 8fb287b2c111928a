using UnityEngine;

public class Utils
{
	public static bool IsDistanceLow(Vector3 a, Vector3 b, float distance)
	{
		return (a - b).magnitude < distance;
	}
}
