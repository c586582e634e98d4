/*
 * Holds the Bluetooth lobby state in static fields and routes adapter, server and client events
 * from the multiplayer plugin. InitializeBluetooth must run first: it subscribes the adapter
 * handlers and switches the adapter on. A host then calls StartServer. Once listening begins, a
 * Unity network server starts and the host's own device and name go in first; connecting clients
 * are appended with default names, and StartGame hands the joined names to Networkview_Script. A
 * client calls SearchHost instead: picking a device connects it, and on success the network view
 * is told to connect to the loopback address. StopServer unsubscribes both paths, clears the lists
 * and re-initializes the plugin.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LostPolygon.AndroidBluetoothMultiplayer;

public static class BluetoothController {
	
	// Bluetooth
	private static string Bluetooth_UUID = "940504c3-76cd-49a5-b132-d683ddabff78";
	/// <summary>
	/// Used as the Bluetooth server port, the Unity network server port and the port clients
	/// connect on.
	/// </summary>
	private static int Bluetooth_Port = 28268;
	/// <summary>
	/// Caps the lobby size, counting the host, and also sets Network.maxConnections.
	/// </summary>
	private static int Bluetooth_Connections = 4;
	/// <summary>
	/// Clients pass this loopback address, not a remote host address, to the network view.
	/// </summary>
	private static string Bluetooth_LocalIP = "127.0.0.1";
	
	// State
	private static bool Bluetooth_Initialized = false;
	
	//View
	private static string view_names;
	/// <summary>
	/// The view fields hold whatever SetView last stored; nothing in this class reads them except
	/// the getters.
	/// </summary>
	private static string view_address;
	private static string view_device;
	
	// Save
	private static List<BluetoothDevice> connected_devices;
	/// <summary>
	/// Parallel to connected_devices: entry i names device i, and index 0 is the host.
	/// </summary>
	private static List<string> connected_names;
	/// <summary>
	/// Found by GameObject name in StartServer and SearchHost; it is null until one of them runs.
	/// </summary>
	private static Networkview_Script nw_script;
	
	//View
	public static string GetName(){
		return view_names;
	}
	
	public static string GetAddress(){
		return view_address;
	}
	
	public static string GetDevice(){
		return view_device;
	}
	
	
	 #region Public
	
	//Disable
	public static void DisableBluetooth (bool onStart){
		// With onStart true, the adapter is turned off only if it is on but this class has not
		// initialized it; with onStart false it is always turned off. GetActivated is evaluated
		// first and may clear the initialized flag.
		if ((GetActivated() && !GetInitialized() && onStart) || !onStart){
       		AndroidBluetoothMultiplayer.DisableBluetooth();
		}
	}
	
	//Initialize
	public static void InitializeBluetooth(){
		// Handlers are subscribed before Initialize so that adapter events raised during it are
		// caught. Each is removed first, so that it is subscribed once however often this runs.
		AndroidBluetoothMultiplayer.AdapterEnabled -= HandleAdapterEnabled;
        	AndroidBluetoothMultiplayer.AdapterEnableFailed -= HandleAdapterEnableFailed;
       		AndroidBluetoothMultiplayer.AdapterDisabled -= HandleAdapterDisabled;
		AndroidBluetoothMultiplayer.AdapterEnabled += HandleAdapterEnabled;
        	AndroidBluetoothMultiplayer.AdapterEnableFailed += HandleAdapterEnableFailed;
       		AndroidBluetoothMultiplayer.AdapterDisabled += HandleAdapterDisabled;

		AndroidBluetoothMultiplayer.Initialize(Bluetooth_UUID);
		// HandleAdapterEnabled sets the initialized flag once the adapter reports it is on.
		if (!GetActivated()){
			AndroidBluetoothMultiplayer.EnableBluetooth();
		}
	}
	
	//Server
	public static void StartServer(){
		// The lists are rebuilt on each server start, so HandleListeningStarted always finds them
		// non-null.
		connected_devices = new List<BluetoothDevice>();
		connected_names = new List<string>();
		
		// StopServer removes these subscriptions again.
		AndroidBluetoothMultiplayer.ListeningStarted += HandleListeningStarted;
       		AndroidBluetoothMultiplayer.ListeningStopped += HandleListeningStopped;
            	AndroidBluetoothMultiplayer.ClientDisconnected += HandleClientDisconnected;
            	AndroidBluetoothMultiplayer.DiscoverabilityEnabled += HandleDiscoverabilityEnabled;
            	AndroidBluetoothMultiplayer.DiscoverabilityEnableFailed += HandleDiscoverabilityEnableFailed;

            	// Discoverability is requested with an argument of 300; if the request fails,
            	// HandleDiscoverabilityEnableFailed returns to the multiplayer menu.
            	AndroidBluetoothMultiplayer.RequestEnableDiscoverability(300);
            	AndroidBluetoothMultiplayer.StartServer((ushort)Bluetooth_Port);
            	AndroidBluetoothMultiplayer.StartListening();
			// The scene must contain an object named "NetworkView"; GameObject.Find returns null
			// otherwise, and GetComponent then throws.
			nw_script = GameObject.Find("NetworkView").GetComponent<Networkview_Script>();
	}
	
	public static void StopServer(){
		AndroidBluetoothMultiplayer.ListeningStarted -= HandleListeningStarted;
        	AndroidBluetoothMultiplayer.ListeningStopped -= HandleListeningStopped;
        	AndroidBluetoothMultiplayer.DiscoverabilityEnabled -= HandleDiscoverabilityEnabled;
        	AndroidBluetoothMultiplayer.DiscoverabilityEnableFailed -= HandleDiscoverabilityEnableFailed;
        	AndroidBluetoothMultiplayer.ClientConnected -= HandleClientConnected;
        	AndroidBluetoothMultiplayer.ClientDisconnected -= HandleClientDisconnected;
		
		AndroidBluetoothMultiplayer.ConnectedToServer -= HandleConnectedToServer;
        	AndroidBluetoothMultiplayer.ConnectionToServerFailed -= HandleConnectionToServerFailed;
        	AndroidBluetoothMultiplayer.DisconnectedFromServer -= HandleDisconnectedFromServer;
        	AndroidBluetoothMultiplayer.DevicePicked -= HandleDevicePicked;
			
			// Removing handlers that were never added does nothing in C#, so the same teardown can
			// serve both host and client.
			AndroidBluetoothMultiplayer.StopListening();
        	AndroidBluetoothMultiplayer.Stop();
			
			if(connected_devices != null){
				connected_devices.Clear();
			}
			
			if(connected_names != null){
				connected_names.Clear();
			}
			
		// Re-initializing leaves the plugin ready for the next StartServer or SearchHost.
		AndroidBluetoothMultiplayer.Initialize(Bluetooth_UUID);
	}
	
	//Client
	public static void SearchHost(){
		// The connection handlers are added only once a device has been picked, in
		// HandleDevicePicked.
		AndroidBluetoothMultiplayer.DevicePicked += HandleDevicePicked;
        	AndroidBluetoothMultiplayer.ShowDeviceList(false);
			nw_script = GameObject.Find("NetworkView").GetComponent<Networkview_Script>();
	}
	
	/// <summary>
	/// An address not found leaves index 0, the host slot, whose name is never set here.
	/// Default names are "Player" plus index+1. Setting i to 10 ends the loop, since at most four
	/// devices are held.
	/// </summary>
	public static void SetName(String name, String address){
		int index = 0;
		for (int i = 0; i < connected_devices.Count;i++){
			if (connected_devices[i].Address == address){
				index = i;
				i = 10;
			}
		}
		// Example: an empty name sent by the device at index 2 becomes "Player3".
		if (name == string.Empty){
			name = "Player" + (index+1).ToString();
		}
		if (index != 0){
			connected_names[index] = name;
		}
	}
	
	public static void StartGame(){
		// Listening stops first so that no device joins once the match starts, and the device list
		// stays as it is during the match.
		AndroidBluetoothMultiplayer.StopListening();
		// With this handler removed, a drop during the match no longer removes entries or restarts
		// listening.
		AndroidBluetoothMultiplayer.ClientDisconnected -= HandleClientDisconnected;
		String names = String.Empty;
		// Each name is followed by a newline, so ["A","B"] becomes "A\nB\n". The count passed
		// includes the host.
		foreach (String str in GetNames()){
			names = names + str + "\n";
		}
		nw_script.Lobby_StartGame(names, connected_devices.Count);
	}
	
	//Set
	public static void SetView(string names, string address, string devices){
		view_names = names;
		view_address = address;
		view_device = devices;
	}
	
	//Get
	public static bool GetInitialized(){
		return Bluetooth_Initialized;
	}
	
	/// <summary>
	/// When the adapter is off, this also clears the initialized flag, so a GetInitialized call
	/// after it reflects the adapter's state.
	/// </summary>
	public static bool GetActivated(){
		if (AndroidBluetoothMultiplayer.GetIsBluetoothEnabled()){
			return true;
		}
		else{
			Bluetooth_Initialized = false;
			return false;
		}
	}
	
	/// <summary>
	/// Returns an empty string while the adapter is off.
	/// </summary>
	public static string GetMyMacAddress(){
		if (GetActivated()){
			return AndroidBluetoothMultiplayer.GetCurrentDevice().Address;
		}
		else{
			return string.Empty;
		}
	}
	
	public static string GetMyDevice(){
		if (GetActivated()){
			return AndroidBluetoothMultiplayer.GetCurrentDevice().Name;
		}
		else{
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Returns the list itself, so changes made by callers change the lobby.
	/// </summary>
	public static List<BluetoothDevice> GetDevices(){
		return connected_devices;
	}
	
	public static List<string> GetNames(){
		return connected_names;
	}
        #endregion
	
        #region Private
	
	//Client
        private static void HandleDevicePicked(BluetoothDevice obj) {
				AndroidBluetoothMultiplayer.ConnectedToServer += HandleConnectedToServer;
					AndroidBluetoothMultiplayer.ConnectionToServerFailed += HandleConnectionToServerFailed;
					AndroidBluetoothMultiplayer.DisconnectedFromServer += HandleDisconnectedFromServer;
             // Clients connect on the same port that the host's server was started with.
             AndroidBluetoothMultiplayer.Connect(obj.Address, (ushort)Bluetooth_Port);
        }

        private static void HandleDisconnectedFromServer(BluetoothDevice obj) {
				// A disconnect is handled exactly like a failed connection: a toast, then the
				// multiplayer menu.
				AndroidToast.ShowToastNotification("Connection failed", 1);
				Application.LoadLevel("MultiPlayer_Menu");	
        }

        private static void HandleConnectionToServerFailed(BluetoothDevice obj) {
				AndroidToast.ShowToastNotification("Connection failed", 1);
				Application.LoadLevel("MultiPlayer_Menu");
        }

        private static void HandleConnectedToServer(BluetoothDevice obj) {
			// If SearchHost has not stored the network view, a successful Bluetooth connection is
			// still treated as a failure.
			if (nw_script != null){
				nw_script.Lobby_StartConnection(Bluetooth_LocalIP,Bluetooth_Port, AndroidBluetoothMultiplayer.GetCurrentDevice().Address);
			}
			else{
				AndroidToast.ShowToastNotification("Connection failed", 1);
				Application.LoadLevel("MultiPlayer_Menu");
			}
        }
	
	
	
	//Server
	private static void HandleDiscoverabilityEnableFailed() {
			AndroidToast.ShowToastNotification("Server failed", 1);
			Application.LoadLevel("MultiPlayer_Menu");
        }

        /// <summary>
        /// Nothing is done when discoverability succeeds; only failure is acted on.
        /// </summary>
        private static void HandleDiscoverabilityEnabled(int obj) {
        }

        private static void HandleListeningStopped() {
		// This pairs with the add in HandleListeningStarted, so each restart of listening leaves a
		// single subscription.
		AndroidBluetoothMultiplayer.ClientConnected -= HandleClientConnected;
        }

        private static void HandleListeningStarted() {
            // This runs on every start of listening, including restarts from
            // HandleClientDisconnected, so the server is initialized again each time.
            AndroidBluetoothMultiplayer.ClientConnected += HandleClientConnected;
			
			Network.InitializeServer(Bluetooth_Connections, Bluetooth_Port, false);
			Network.maxConnections = Bluetooth_Connections;
			
			// On the first start the lists are empty, so the host lands at index 0; the Contains
			// checks stop it being added again on restarts.
			if (!connected_devices.Contains(AndroidBluetoothMultiplayer.GetCurrentDevice())){
				connected_devices.Add(AndroidBluetoothMultiplayer.GetCurrentDevice());
			}
			
			// The host's name is the saved PlayerPrefs "Name", or "Player1" when none is saved.
			if(PlayerPrefs.GetString("Name") == string.Empty && !connected_names.Contains("Player1")){
				connected_names.Add("Player1");
			}
			else if(PlayerPrefs.GetString("Name") != string.Empty && !connected_names.Contains(PlayerPrefs.GetString("Name"))){
				connected_names.Add(PlayerPrefs.GetString("Name"));
			}
        }

        private static void HandleClientDisconnected(BluetoothDevice obj) {
			if (connected_devices.Contains(obj)){
				// The name is removed at the device's index before the device itself is removed,
				// since IndexOf needs the device still in the list; this keeps both lists aligned.
				connected_names.RemoveAt(connected_devices.IndexOf(obj));
				connected_devices.Remove(obj);
				// Example: with four devices one leaves, 3 < 4, and listening restarts unless the
				// game scene is already loaded.
				if (connected_devices.Count < Bluetooth_Connections && Application.loadedLevelName != "MultiPlayer_Game"){
					AndroidBluetoothMultiplayer.StartListening();
				}
			}
        }

        private static void HandleClientConnected(BluetoothDevice obj) {
			if (!connected_devices.Contains(obj)){
				connected_devices.Add(obj);
				// Its name is the default until the device sends one, so that names and devices share indices.
				connected_names.Add("Player" + connected_devices.Count.ToString());
				// With four devices (the host plus three clients) listening stops, and
				// HandleListeningStopped then drops ClientConnected.
				if (connected_devices.Count >= Bluetooth_Connections){
					AndroidBluetoothMultiplayer.StopListening();
				}
			}
        }


	
	//Default
        private static void HandleAdapterEnableFailed() {
			// Any adapter failure clears the flag and returns to the main menu.
			Bluetooth_Initialized = false;
			AndroidToast.ShowToastNotification("Bluetooth failed", 1);
			Application.LoadLevel("MainMenu");
        }

        private static void HandleAdapterEnabled() {
			// This is the only place where the initialized flag becomes true.
			Bluetooth_Initialized = true;
			AndroidToast.ShowToastNotification("Bluetooth initialized", 1);
        }
	
        private static void HandleAdapterDisabled() {
			Bluetooth_Initialized = false;
			AndroidToast.ShowToastNotification("Bluetooth failed", 1);
			Application.LoadLevel("MainMenu");
        }
        #endregion
}
