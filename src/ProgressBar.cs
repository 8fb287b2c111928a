using UnityEngine;

public class ProgressBar : MonoBehaviour
{
	/// <summary>
	/// The bar is scaled along x to the share, from 0 to 1.
	/// </summary>
	public void SetProgress(float progress)
	{
		transform.localScale = new Vector3(Mathf.Clamp01(progress), 1, 1);
	}
}
