[System.Serializable]
public class MissionData
{
	public enum Status { Closed, Open }

	public Status status;
}
