/*
 * Bluetooth multiplayer role stored in a byte: none, server or client.
 */
using LostPolygon.AndroidBluetoothMultiplayer;

namespace LostPolygon.AndroidBluetoothMultiplayer {
	public enum BluetoothMultiplayerMode : byte {
		None,
		Server,
		Client
	}
}
