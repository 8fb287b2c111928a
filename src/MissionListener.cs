public interface MissionListener
{
	void MissionStarted();
	void MissionFinished();
}
