using UnityEngine;

public class CampaignData : MonoBehaviour
{
	const string TAG = "CampaignData";
	public MissionData[] missionData;

	public static CampaignData Find()
	{
		GameObject go = GameObject.FindWithTag(TAG);
		return go != null ? go.GetComponent<CampaignData>() : null;
	}
}
