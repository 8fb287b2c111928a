using UnityEngine;

[System.Serializable]
public class Armor
{
	public float value = 1;
	/// <summary>
	/// Only damage whose mask shares a bit with this one counts.
	/// </summary>
	public int mask = 1;

	float injury;

	public float rate
	{
		get { return value > 0 ? Mathf.Clamp01(1 - injury / value) : 0; }
	}

	public bool CheckMask(int mask)
	{
		return (this.mask & mask) != 0;
	}

	public bool Apply(Damage damage)
	{
		if (!CheckMask(damage.mask))
			return false;

		injury += damage.amount;
		return true;
	}

	public void ResetInjury()
	{
		injury = 0;
	}
}
