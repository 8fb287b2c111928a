using UnityEngine;

public class StructureMP : Structure
{
	public NetworkView network;

	void Start()
	{
		// Only the server registers the unit; clients ask the server for the current armor
		// instead.
		if (Network.isServer)
		{
			Fraction fraction = Fraction.Find(tag);
			if (fraction != null)
				fraction.AddUnit(this);
		}
		else
			network.RPC("RPCGetState", RPCMode.Server, Network.player);
	}

	public override void Hit(Damage damage, Vector3 point)
	{
		if (Network.isServer)
		{
			// Damage is applied only on the server, where the base Hit explodes it, then the other
			// peers are told the resulting rate.
			base.Hit(damage, point);
			network.RPC("RPCHit", RPCMode.Others, armorRate);
		}
	}

	[RPC]
	public void RPCHit(float armorRate)
	{
		if (armorRate <= 0)
			Explode();
	}

	[RPC]
	public void RPCGetState(NetworkPlayer player)
	{
		if (Network.isServer)
			network.RPC("RPCSetState", RPCMode.Others, player, armorRate);
	}

	[RPC]
	public void RPCSetState(NetworkPlayer player, float armorRate)
	{
		// A late joiner sees the structure blown up only if it is already destroyed.
		if (Network.player == player && armorRate <= 0)
			Explode();
	}
}
