/*
 * Attaches titles to targets: one with a NetworkView gets its title through an RPC in the
 * configured mode, so each receiving peer creates its own, and any other target gets a local title
 * from the pool.
 */
using UnityEngine;

public class TitleManager : MonoBehaviour
{
	const string TAG = "TitleManager";
	public NetworkView network;
	public RPCMode mode;
	public Title titlePrefab;

	public static TitleManager Find()
	{
		GameObject go = GameObject.FindWithTag(TAG);
		return go != null ? go.GetComponent<TitleManager>() : null;
	}

	public void AddTitleTo(Target target, string text)
	{
		NetworkView networkView = target.GetComponent<NetworkView>();
		if (networkView != null)
			network.RPC("RPCAddTitle", mode, networkView.viewID, text);
		else
		{
			Title title = titlePrefab.Instantiate(Vector3.zero, Quaternion.identity);
			title.SetTarget(target, text);
		}
	}

	[RPC]
	public void RPCAddTitle(NetworkViewID viewID, string text)
	{
		NetworkView networkView = NetworkView.Find(viewID);
		if (networkView != null)
		{
			Target target = networkView.GetComponent<Target>();
			// Skips targets that are already destroyed or no longer alive when the call arrives.
			if (target != null && target.alive)
			{
				Title title = titlePrefab.Instantiate(Vector3.zero, Quaternion.identity);
				title.SetTarget(target, text);
			}
		}
	}
}
