using UnityEngine;
using UnityEngine.UI;
using LostPolygon.AndroidBluetoothMultiplayer;
using System.Collections.Generic;


public class Lobby : MonoBehaviour {

	public Text username;
	public Text mac;
	public Text device;

	public Button btn_start_game;
	public GameObject obj_start_game;

	private bool isHost;
	private float last_update_time;

	// Use this for initialization
	private void Start () {
		//Check if you are a Host or a Client
		if(PlayerPrefs.GetString("Modus") == "Host")
		{
			isHost = true;
		}
		else
		{
			isHost = false;
		}
		
		// Any "Modus" other than "Host", including a missing key, makes this a client.
		if(isHost)
		{
			//Host can start the Server and create the Game
			obj_start_game.SetActive(true);
			BluetoothController.StartServer();
		}
		else
		{
			//Client can search for a Host and join it
			//Reset Text
			username.text = string.Empty;
			mac.text = string.Empty;
			device.text = string.Empty;
			obj_start_game.SetActive(false);
			BluetoothController.SearchHost();
		}
	}


	//Check every second for changes
	private void FixedUpdate () {
		// Refreshes at most about once per second; last_update_time starts at 0, so the first
		// refresh waits until Time.time passes 1.
		if(last_update_time+1 < Time.time)
		{
			last_update_time = Time.time;


			//Host updates all Players in the Lobby
			if(isHost)
			{
				List<BluetoothDevice> Devices = BluetoothController.GetDevices();
				List<string> Names = BluetoothController.GetNames();

				//Reset Text
				username.text = string.Empty;
				mac.text = string.Empty;
				device.text = string.Empty;

				//Set the player names
				foreach(string name in Names)
				{
					username.text += name;
					username.text += "\n";
				}

				//Set the Players MAC Address and the device they use
				foreach(BluetoothDevice dev in Devices)
				{
					// Names and devices fill separate text columns; rows line up only while both
					// lists keep the same order.
					mac.text += dev.Address;
					mac.text += "\n";
					device.text += dev.Name;
					device.text += "\n";
				}

				//Check if the host is available to start the game, if there is at least one more player
				if(btn_start_game.interactable && Devices.Count <= 1)
				{
					// Start stays enabled only while more than one device is listed.
					btn_start_game.interactable = false;
				}
				else if(!btn_start_game.interactable && Devices.Count > 1)
				{
					btn_start_game.interactable = true;
				}
			}
			//Client updates his own status: shows the name and mac of the client
			else
			{
				username.text = BluetoothController.GetName();
				mac.text = BluetoothController.GetAddress();
				device.text = BluetoothController.GetDevice();

			}
		}
	}


	//Host starts the Game
	public void StartGame()
	{
		// Checked again on press because the one-second refresh can lag; on failure the button is
		// only disabled and no scene loads.
		if(BluetoothController.GetDevices().Count > 1 && BluetoothController.GetActivated())
		{
			//Send the signal to all other Clients and switch to the game
			BluetoothController.StartGame();
			Application.LoadLevel("MultiPlayer_Game");
		}
		else
		{
			btn_start_game.interactable = false;
		}
	}

}
