// Stand-in for Unity's legacy networking with one peer, this machine: an RPC reaches the method on
// the view's own object when its mode includes this peer (All always, Server on the server, Others
// never).
namespace UnityEngine
{
	public enum RPCMode { Server, Others, All }

	public class RPCAttribute : Attribute
	{
	}

	public static class Network
	{
		public static bool isServer;
		public static NetworkPlayer player;
	}

	public struct NetworkPlayer
	{
		int index;

		public NetworkPlayer(int index) { this.index = index; }

		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) => a.index == b.index;
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) => a.index != b.index;
	}

	public struct NetworkViewID
	{
		internal int id;
	}

	public class NetworkView : Behaviour
	{
		static int lastID;

		public NetworkViewID viewID { get; } = new NetworkViewID { id = ++lastID };

		public static NetworkView Find(NetworkViewID viewID) =>
			Object.FindObjectsOfType<NetworkView>().FirstOrDefault(v => v.viewID.id == viewID.id);

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (mode == RPCMode.All || mode == RPCMode.Server && Network.isServer)
				gameObject.Call(name, args, false);
		}
	}
}
