using UnityEngine;
using UnityEngine.UI;

public class ChangeToLobby : MonoBehaviour 
{
	public Button create, join;

	// Use this for initialization
	private void Start () 
	{
		//Disable all Buttons because Server has to be stopped and Bluetooth ready to start

		create.interactable = false;
		join.interactable = false;

		// Both buttons stay off until FixedUpdate sees Bluetooth initialized; coming back from the
		// lobby stops the running server first.
		if(BluetoothController.GetInitialized())
		{
			//Disconnect Server if you go back from Lobby to Multiplayer
			BluetoothController.StopServer();
		}
		else
		{
			//Initialize Bluetooth!
			BluetoothController.InitializeBluetooth();
		}
	}

	//Create a Lobby
	public void ChangeToHost()
	{
		// Lobby reads "Modus" in Start, so it must be written before the scene loads.
		PlayerPrefs.SetString("Modus", "Host");
		Application.LoadLevel("MultiPlayer_Lobby");
	}

	//Search Lobby
	public void ChangeToClient()
	{
		PlayerPrefs.SetString("Modus", "Client");
		Application.LoadLevel("MultiPlayer_Lobby");
	}



	
	// Update is called once per frame
	private void FixedUpdate () 
	{
		//Check if Bluetooth is turned on
		if(BluetoothController.GetInitialized() && !create.interactable && !join.interactable)
		{
			// Runs once: after enabling, the check on both buttons being off fails.
			create.interactable = true; 
			join.interactable = true;
		}
	}
}
