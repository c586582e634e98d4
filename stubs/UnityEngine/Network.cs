// Stand-in for Unity's legacy networking (Network, NetworkView, RPC): there is no other device.
// An RPC that takes in this device runs at once on the view's own object; one that goes to other
// devices is printed. A connection is answered with OnConnectedToServer on the next frame.
using System;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RPCAttribute : Attribute
	{
	}

	public enum RPCMode
	{
		Server,
		Others,
		All,
		AllBuffered
	}

	public enum NetworkDisconnection
	{
		LostConnection,
		Disconnected
	}

	public enum NetworkConnectionError
	{
		NoError
	}

	public struct NetworkPlayer
	{
		public string ipAddress;

		public NetworkPlayer(string ipAddress)
		{
			this.ipAddress = ipAddress;
		}
	}

	public static class Network
	{
		public static int maxConnections;
		public static bool isServer { get; private set; }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			isServer = true;
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(string IP, int remotePort)
		{
			Engine.Later(() => Engine.Broadcast("OnConnectedToServer"));
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect()
		{
			isServer = false;
		}
	}

	public class NetworkView : Behaviour
	{
		public void RPC(string name, RPCMode mode, params object[] args)
		{
			bool here = mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && Network.isServer);
			if (!(mode == RPCMode.Server && Network.isServer))
			{
				Engine.Out.WriteLine("rpc " + mode + ": " + name + "(" + string.Join(", ", args.Select(Engine.Format)) + ")");
			}
			if (here)
			{
				gameObject.SendMessage(name, args);
			}
		}
	}
}
