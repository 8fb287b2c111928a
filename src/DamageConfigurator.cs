using UnityEngine;

public class DamageConfigurator : MonoBehaviour
{
	public Damage damage;
}
