/*
 * A capture flag that, on ticks GetTick(DELAY) passes, checks its fraction's enemies and, when one
 * whose armor matches unitMask is within radius, swaps to the defeat material and destroys itself.
 */
using UnityEngine;

public class Flag : Target
{
	const int DELAY = 5;
	public float radius;
	public MeshRenderer flagRenderer;
	public Material defeatFlagMaterial;
	public int unitMask = 7;

	Fraction fraction;
	
	void Start()
	{
		fraction = Fraction.Find(tag);
	}

	void FixedUpdate()
	{
		if (fraction != null && GetTick(DELAY))
		{
			foreach (Target unit in fraction.enemies)
			{
				if (unit.armor.CheckMask(unitMask) && Utils.IsDistanceLow(position, unit.position, radius))
				{
					if (flagRenderer != null)
						flagRenderer.material = defeatFlagMaterial;

					Destroy();
					// Only the first qualifying enemy is needed.
					break;
				}
			}
		}
	}

	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, radius);
	}
}
