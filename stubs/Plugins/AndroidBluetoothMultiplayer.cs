// Stand-in for the Android Bluetooth Multiplayer plugin (LostPolygon.AndroidBluetoothMultiplayer):
// no radio. The adapter is a state, off at start, and each call raises the event that the real
// adapter would. The other phones are played by the host program through the last four methods.
using System;
using UnityEngine;

namespace LostPolygon.AndroidBluetoothMultiplayer
{
	/// <summary>A phone; two are equal when their addresses are.</summary>
	public class BluetoothDevice
	{
		public string Address { get; }
		public string Name { get; }

		public BluetoothDevice(string address, string name)
		{
			Address = address;
			Name = name;
		}

		public override bool Equals(object obj) => obj is BluetoothDevice device && device.Address == Address;
		public override int GetHashCode() => Address.GetHashCode();
	}

	public static class AndroidBluetoothMultiplayer
	{
		public static event Action AdapterEnabled, AdapterEnableFailed, AdapterDisabled;
		public static event Action ListeningStarted, ListeningStopped, DiscoverabilityEnableFailed;
		public static event Action<int> DiscoverabilityEnabled;
		public static event Action<BluetoothDevice> ConnectedToServer, ConnectionToServerFailed, DisconnectedFromServer, DevicePicked;
		public static event Action<BluetoothDevice> ClientConnected, ClientDisconnected;

		/// <summary>Whether this phone has a Bluetooth adapter at all.</summary>
		public static bool AdapterPresent = true;
		static readonly BluetoothDevice thisPhone = new BluetoothDevice("00:1A:7D:DA:71:13", "ThisPhone");
		static bool enabled, listening, deviceListShown;
		static BluetoothDevice host;

		internal static void Reset()
		{
			AdapterEnabled = AdapterEnableFailed = AdapterDisabled = null;
			ListeningStarted = ListeningStopped = DiscoverabilityEnableFailed = null;
			DiscoverabilityEnabled = null;
			ConnectedToServer = ConnectionToServerFailed = DisconnectedFromServer = DevicePicked = null;
			ClientConnected = ClientDisconnected = null;
			AdapterPresent = true;
			enabled = listening = deviceListShown = false;
			host = null;
		}

		public static void Initialize(string uuid)
		{
		}

		public static bool GetIsBluetoothEnabled() => enabled;

		public static BluetoothDevice GetCurrentDevice() => thisPhone;

		/// <summary>The adapter answers on the next frame, as the phone asks the user first.</summary>
		public static void EnableBluetooth()
		{
			Engine.Later(() =>
			{
				enabled = AdapterPresent;
				if (enabled) AdapterEnabled?.Invoke();
				else AdapterEnableFailed?.Invoke();
			});
		}

		public static void DisableBluetooth()
		{
			if (!enabled) return;
			enabled = listening = false;
			AdapterDisabled?.Invoke();
		}

		public static void RequestEnableDiscoverability(int seconds)
		{
			if (enabled) DiscoverabilityEnabled?.Invoke(seconds);
			else DiscoverabilityEnableFailed?.Invoke();
		}

		public static void StartServer(ushort port)
		{
		}

		public static void StartListening()
		{
			if (!enabled || listening) return;
			listening = true;
			ListeningStarted?.Invoke();
		}

		public static void StopListening()
		{
			if (!listening) return;
			listening = false;
			ListeningStopped?.Invoke();
		}

		public static void Stop()
		{
			listening = deviceListShown = false;
			host = null;
		}

		public static void ShowDeviceList(bool showAllDeviceTypes)
		{
			deviceListShown = true;
		}

		public static void Connect(string address, ushort port)
		{
			BluetoothDevice device = host ?? new BluetoothDevice(address, "");
			if (enabled) ConnectedToServer?.Invoke(device);
			else ConnectionToServerFailed?.Invoke(device);
		}

		/// <summary>Another phone connects to this one; only while it listens. Answers whether it was let in.</summary>
		public static bool ClientJoins(BluetoothDevice device)
		{
			bool letIn = listening;
			if (letIn) ClientConnected?.Invoke(device);
			return letIn;
		}

		public static void ClientLeaves(BluetoothDevice device)
		{
			ClientDisconnected?.Invoke(device);
		}

		/// <summary>The player picks a host in the device list; only while it is shown.</summary>
		public static bool PickHost(BluetoothDevice device)
		{
			if (!deviceListShown) return false;
			deviceListShown = false;
			host = device;
			DevicePicked?.Invoke(device);
			return true;
		}

		public static void HostDrops()
		{
			if (host == null) return;
			BluetoothDevice dropped = host;
			host = null;
			DisconnectedFromServer?.Invoke(dropped);
		}
	}
}
