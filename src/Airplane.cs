public class Airplane : Target
{
	public BombLauncher bombLauncher;
}
