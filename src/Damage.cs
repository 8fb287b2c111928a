[System.Serializable]
public class Damage
{
	public float amount;
	public int mask = 1;
}
