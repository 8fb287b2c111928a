public class Game
{
	public static bool sound = true;
	public static bool freeVersion;
	public static bool debugMode;
	/// <summary>
	/// Play time in seconds.
	/// </summary>
	public static float time;
}
