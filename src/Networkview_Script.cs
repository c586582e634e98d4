using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// Carries player names and counts from the lobby into the game. Only the host tracks lives, per
/// player, in GetDevices() order; clients forward their events to the server by RPC.
/// </summary>
public class Networkview_Script : MonoBehaviour 
{
	//Network View
	public NetworkView nw_view;

	//Host or Client
	private bool isHost;

	//Host- and Client- Variables
	private string MacAddress;
	private string player_names;
	private string player_names_del;
	private int player_numbers;

	private float last_plane_speed;
	private float last_plane_y;
	
	private bool showed;

	private int player_plane_position;

	private int durchlaeufe;

	//List of IP-Addresses: used by Host
	private List<string> player_ip_address;
	//List of Player Life´s: used by Host
	private List<int> player_lifes;


	// Use this for initialization
	private void Start () 
	{
		//Check if you are a Host or a Client
		if(PlayerPrefs.GetString("Modus") == "Host")
		{
			isHost = true;
		} 
		else 
		{
			isHost = false;
		}
		
		//Reset
		player_plane_position = 0;
		durchlaeufe = 0;

		//Create a Dummy of Ip-Address for getting a List with a List-Index
		if(isHost)
		{
			player_ip_address = new List<string>();
			// Placeholder at index 0, so an IP's index in this list matches its device index in
			// GetDevices().
			player_ip_address.Add("HAH");
		}
	}

	//In Game Scenes the NetworkView may NOT be destroyed
	private void OnLevelWasLoaded(int level)
	{
		// Build indices: 1 or 2 keep this object across scene loads; 3 destroys it, and OnDestroy
		// then disconnects.
		if(level == 1 || level == 2)
		{
			DontDestroyOnLoad(transform.gameObject);
		}
		else if (level == 3)
		{
			Destroy(transform.gameObject);
		}
	}


	/// <summary>
	/// Destroying this object always ends the network session.
	/// </summary>
	private void OnDestroy()
	{
		//If destroyed -> no Connections
		Network.Disconnect();
	}



	//Connected Clients as Host to the Game
	public void Lobby_StartConnection(string localIP, int localPort, string address)
	{
		if(!isHost)
		{
			// Only clients connect. The address identifies this player in later RPCGame_LostLife
			// calls.
			Network.Connect(localIP, localPort);
			MacAddress = address;
		}
	}

	//Lobby Variables are reset and the Game is loaded, every other Message by RPC will be IGNORED in the Lobby-Scene
	//The Client will receive nw_view.RPC("RPCLobby_StartGame")
	public void Lobby_StartGame(string names, int numbers)
	{
		if(isHost)
		{
			// One entry per player, each starting at 3 lives, in the same order as GetDevices().
			player_lifes = new List<int>();
			for(int i = 0; i<numbers; i++)
			{
				player_lifes.Add(3);
			}

			player_numbers = numbers;
			player_names = names;
			player_names_del = string.Empty;

			nw_view.RPC ("RPCLobby_StartGame", RPCMode.Others, names, numbers);
			Application.LoadLevel("MultiPlayer_Game");
		}
	}
	

	//End of a flight
	public void Game_FlightEnded(float plane_y, float plane_speed) 
	{
		// Kept so the host can resend the plane if the player holding it leaves.
		last_plane_speed = plane_speed;
		last_plane_y = plane_y;

		float tmp_plane_speed = plane_speed;
		int planes = player_numbers; 

		// Counts the flights ended on this device. With fewer than 4 players, planes is doubled: 3
		// players speed up every 6th flight, 4 players every 4th. player_numbers must be at least
		// 1, or the modulo divides by zero.
		durchlaeufe++;

		//Only 1-4 Players can play at a time, else the plane could be to fast for the collistion-detection
		if(player_numbers < 4)
		{
			planes *= 2;
		}

		//After each round is the plane faster
		if(durchlaeufe % planes == 0)
		{
			tmp_plane_speed += 20f;
		}

		//Client sends data to Host via RPC, Host directly calc's the next Player
		if(!isHost)
		{
			// Clients send the raised speed to the server, and the host picks the next player.
			nw_view.RPC("RPCGame_FlightFinished", RPCMode.Server, plane_y, tmp_plane_speed);
		}
		else
		{ 
			SendPlaneToNext(plane_y, tmp_plane_speed);
		}
	}


	//Somebody lost one Life
	public void Game_LostLife(int lifes)
	{
		//Client sends data to Host via RPC, Host directly calc's the next Player
		if(!isHost)
		{
			nw_view.RPC("RPCGame_LostLife", RPCMode.Server, MacAddress, lifes);
		}
		else
		{
			// The host reports its own loss under its own MAC.
			UpdateLifes(BluetoothController.GetMyMacAddress(), lifes, false);
		}
	}




	//Host only method, checks the new lifes-data and updates all players and chekcs game_won and next_plane
	private void UpdateLifes(string Address, int lifes, bool has_left)
	{
		int index = 0;
		// An address that is not found leaves index 0, the first player's slot.
		for(int i = 0; i<BluetoothController.GetDevices().Count; i++) //Get the player index by Address
		{
			if(BluetoothController.GetDevices()[i].Address == Address)
			{
				index = i;
				i = 10;
			}
		}

		// Accepts only 0 to 2 lives left, so a fresh player's first loss reports 2. While
		// player_lifes is null, as in the lobby, the call does nothing.
		if(lifes < 0 || lifes > 2 || player_lifes == null || index >= player_lifes.Count)
		{
			return;
		}

		player_lifes[index] = lifes;
		string tmp_delete = string.Empty;
		
		for(int i = 0; i < player_lifes.Count; i++)
		{
			if(player_lifes[i] == 0)
			{
				// One row per player: a strike line for eliminated players, an empty line
				// otherwise, matching the rows of the name list.
				tmp_delete += "--------------------\n";
			}
			else
			{
				tmp_delete += "\n";
			}

		}

		//Update all Clients lifes
		nw_view.RPC ("RPCGame_UpdateLifes", RPCMode.AllBuffered, index*3+(2-lifes), tmp_delete);


		//Count all players lifes, single player left -> this player has won the game
		int lifes_count = 0;
		int index_last_player = 0;
		
		// Counts players still alive, not their lives.
		foreach(int player_lifes_count in player_lifes)
		{
			if(player_lifes_count > 0)
			{
				lifes_count++;
			}
		}

		//If only one player left -> winning!!!
		if(lifes_count < 2)
		{
			for(int i = 0; i < player_lifes.Count; i++)
			{
				if(player_lifes[i] > 0)
				{
					index_last_player = i;
				}
			}

			nw_view.RPC ("RPCGame_PlayerHasWon", RPCMode.AllBuffered, BluetoothController.GetDevices()[index_last_player].Address);
		}
		//Else send the plane to the next player if its player has left; one who lost his last life sends the end of his flight himself
		else if(has_left && index == player_plane_position && player_lifes[player_plane_position] <= 0)
		{
			SendPlaneToNext(last_plane_y, last_plane_speed);
		}

	}



	private void SendPlaneToNext(float plane_y, float plane_speed)
	{
		//Find the next player with lifes and set the plane-icon position
		string address = string.Empty;		

		bool found = false;
		// Searches from the slot after the current holder and wraps to 0. At least one player must
		// have lives, or this never ends; a sole survivor gets the plane again.
		while(!found)
		{
			player_plane_position++;
			if(player_plane_position >= player_lifes.Count)
			{
				player_plane_position = 0;
			}
			
			if(player_lifes[player_plane_position] > 0)
			{
				found = true;
			}
		}

		address = BluetoothController.GetDevices()[player_plane_position].Address;

		// Icon y is -40 minus 50 per slot: slot 2 gives -140.
		float tmp_plane_pos = -40;
		tmp_plane_pos += player_plane_position * -50f;

		
		//Send the plane to specified address and Move the Plane-Icon Position
		nw_view.RPC ("RPCGame_SendPlaneTo", RPCMode.AllBuffered, address, plane_y, plane_speed);
		nw_view.RPC ("RPCGame_PlanePosition", RPCMode.AllBuffered, tmp_plane_pos);
	}



	//GET & SET of all public variables


	public bool GetisHost()
	{
		return isHost;
	}
	
	public int GetPlayerNumber()
	{
		return player_numbers;
	}

	public string GetPlayerNames()
	{
		return player_names;
	}

	public string GetPlayerDelete()
	{
		return player_names_del; //Lifes, Strawbales with 0 lifes are deactivated
	}



//-----------------------------RPC, Remote Procudere Calls-------------------------


	//Move the Plane-Icon Position on Host and all Others
	[RPC]
	private void RPCGame_PlanePosition(float tmp_plane_pos)
	{
		// Needs a GameObject named MultiPlayer_Server in the loaded scene.
		GameObject.Find("MultiPlayer_Server").GetComponent<MultiPlayer_server>().PlaneToPos(tmp_plane_pos);
	}


	//Showing the Last Player which is not dead yet
	[RPC]
	private void RPCGame_PlayerHasWon(string address)
	{
		if(address == BluetoothController.GetMyMacAddress())
		{
			GameObject.Find("MultiPlayer_Server").GetComponent<MultiPlayer_server>().HasGameWon();
		}
	}

	//Lanches a new Plane for the Client
	[RPC]
	private void RPCGame_SendPlaneTo(string address, float plane_y, float plane_speed)
	{
		//Only send it to the right person
		if(address == BluetoothController.GetMyMacAddress())
		{
			GameObject.Find("MultiPlayer_Server").GetComponent<MultiPlayer_server>().StartNewFlight(plane_y, plane_speed);
		}
	}

	//Update every player´s lifes
	[RPC]
	private void RPCGame_UpdateLifes(int LifeIndex, string LifeDelete)
	{

		MultiPlayer_server mp_server = GameObject.Find("MultiPlayer_Server").GetComponent<MultiPlayer_server>();
		// An index out of range skips only the heart; the strike text is still set.
		if(LifeIndex >= 0 && LifeIndex < mp_server.lifes.Length)
		{
			mp_server.lifes[LifeIndex].enabled = false;
		}
		mp_server.delete_text.text = LifeDelete;
	}


	//Recieve a Flight-finished-message
	[RPC]
	private void RPCGame_FlightFinished(float plane_y, float plane_speed)
	{
		if(isHost)
		{
			SendPlaneToNext(plane_y, plane_speed);
		}
	}

	//Player lost a life and send the SERVER a Message
	[RPC]
	private void RPCGame_LostLife(string address, int lifes)
	{
		if(isHost)
		{
			UpdateLifes(address, lifes, false);
		}
	}


	//Recieve a Message with the names of every Lobby-Client 
	[RPC]
	private void RPCLobby_GetGameName(string name, string address)
	{
		if(isHost)
		{
			// Stores the client's name by its MAC, then sends the whole lobby view to every
			// client.
			BluetoothController.SetName(name, address);

			string tmp_name = string.Empty, tmp_mac = string.Empty, tmp_device = string.Empty;
			
			foreach(string tmp_player_name in BluetoothController.GetNames())
			{
				tmp_name += tmp_player_name;
				tmp_name += "\n";
			}
			
			//Set the Players MAC Address and the device they use
			foreach(LostPolygon.AndroidBluetoothMultiplayer.BluetoothDevice dev in BluetoothController.GetDevices())
			{
				tmp_mac += dev.Address;
				tmp_mac += "\n";
				tmp_device += dev.Name;
				tmp_device += "\n";
			}

			//Send all players the names which have joined the lobby
			nw_view.RPC ("RPCLobby_GetView", RPCMode.Others, tmp_name, tmp_mac, tmp_device);
		}
	}

	//Joined Clients get all other Clients names
	[RPC]
	private void RPCLobby_GetView(string names, string address, string devices)
	{
		if(!isHost)
		{
			BluetoothController.SetView(names, address, devices);
		}
	}

	//Host starts the Game, the Clients recieve player-count and player-names
	[RPC]
	private void RPCLobby_StartGame(string names, int numbers)
	{
		// Clients keep no lives list; names and count are enough for their display.
		player_names = names;
		player_numbers = numbers;

		Application.LoadLevel("MultiPlayer_Game");
	}

	//-----------------------ONLY NETWORK FUNCTIONS FOR CONNECTION!!--------------------


	//Gets Called If Client connects to Host(only Client)
	private void OnConnectedToServer()
	{
		if(!isHost)
		{
			// Sends the MAC given in Lobby_StartConnection so the host can attach the name to that
			// device.
			nw_view.RPC ("RPCLobby_GetGameName", RPCMode.Server,  PlayerPrefs.GetString("Name"), MacAddress);
		}
	}


	//Gets Called If Client is disconnected from Host: Even if Host "Game Over" he stays connected
	//impoortant for the host: Check if a player leaves the game 
	private void OnDisconnectedFromServer(NetworkDisconnection info)
	{
		if(!isHost)
		{
			// Clients go back to the multiplayer menu on any disconnection.
			AndroidToast.ShowToastNotification("Connection failed", 1);
			Application.LoadLevel("MultiPlayer_Menu");
		}
	}


	//Gets Called if the Connection failed
	private void OnFailedToConnect(NetworkConnectionError error)
	{
		if(!isHost)
		{
			AndroidToast.ShowToastNotification("Connection failed", 1);
			Application.LoadLevel("MultiPlayer_Menu");
		}
	}


	//Called on Server if Player connected. This will also Inclode the Client "itself".
	private void OnPlayerConnected(NetworkPlayer player)
	{
		if(isHost)
		{
			// Appended in connection order, which must match the device order in GetDevices() for
			// the lookup on disconnect to hold.
			player_ip_address.Add(player.ipAddress);
		}
	}

	//Called on Server if Player disconnected
	//Needed for the Game: if a Player leaves -> checking game_won because only one Player-Life could be left
	private void OnPlayerDisconnected(NetworkPlayer player)
	{
		if(isHost)
		{
			// Reports the leaver with 0 lives and has_left set. During a game the IP entry stays,
			// so indices keep matching player_lifes.
			UpdateLifes(BluetoothController.GetDevices()[player_ip_address.IndexOf(player.ipAddress)].Address, 0, true);
			//In the Lobby the player's device is removed too, so both lists keep the same index
			if(player_lifes == null)
			{
				player_ip_address.Remove(player.ipAddress);
			}
		}
	}
}
