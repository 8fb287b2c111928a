using UnityEngine;
using System.Collections.Generic;

public class Fraction : MonoBehaviour
{
	/// <summary>
	/// The sides this one fights.
	/// </summary>
	public Fraction[] opponents = new Fraction[0];

	List<Target> units = new List<Target>();

	public static Fraction Find(string tag)
	{
		// Units carry their side's tag too, so the object with a Fraction is looked for among them.
		foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
		{
			Fraction fraction = go.GetComponent<Fraction>();
			if (fraction != null)
				return fraction;
		}
		return null;
	}

	public List<Target> enemies
	{
		get
		{
			List<Target> list = new List<Target>();
			foreach (Fraction opponent in opponents)
				list.AddRange(opponent.units);
			return list;
		}
	}

	public void AddUnit(Target unit)
	{
		units.Add(unit);
		unit.onDestroyed += RemoveUnit;
	}

	void RemoveUnit(Target unit)
	{
		unit.onDestroyed -= RemoveUnit;
		units.Remove(unit);
	}
}
