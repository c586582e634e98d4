using UnityEngine;
using UnityEngine.UI;

public class MultiPlayer_server : MonoBehaviour {

	public Game_Steuerung game_stg;
	public GameObject interstitial;
	public Text username;
	public Text delete_text;
	public Text end_message;
	public RectTransform panel; //UserName and Delete_text
	
	public RectTransform plane_icon;
  	public Image[] lifes;

	private Networkview_Script nw_script;

	// Use this for initialization
	private void Start () 
	{
		//Reset all Heart-Symbols
		for(int i = 0; i < lifes.Length; i++)
		{
			lifes[i].enabled = false;
		}

		//Get Network-Server Script
		nw_script = GameObject.Find("NetworkView").GetComponent<Networkview_Script>();

		//Activat Heart-Symbols for all Players
		for(int i = 0; i < nw_script.GetPlayerNumber(); i++)
		{
			// Three hearts per player, stored one after another: player i owns lifes[i*3] to
			// lifes[i*3+2], so 4 players need 12 images.
			lifes[i*3].enabled = true;
			lifes[i*3+1].enabled = true;
			lifes[i*3+2].enabled = true;
		}

		//Set Player name and delete-text
	    username.text = nw_script.GetPlayerNames();
		delete_text.text = nw_script.GetPlayerDelete();

		//Show all Players
		panel.anchoredPosition = new Vector2(-192, -20 + nw_script.GetPlayerNumber() * -25);
		panel.sizeDelta = new Vector2(350, nw_script.GetPlayerNumber() * 50);

		//Only Host start's the first Flight, else the Server-Game will wait for an Incoming Plane
		if(nw_script.GetisHost())
		{
			// Clients start no flight here; they wait for RPCGame_SendPlaneTo.
			StartNewFlight();
		}
	}

	//Somebody lost one life
	public void LostLife(int lifes)
	{
		nw_script.Game_LostLife(lifes);
	}

	//End of a Flight
	public void FlightEnded(float plane_y, float plane_speed)
	{
		nw_script.Game_FlightEnded(plane_y, plane_speed);
	}


	//Game Over End Situation
	public void GameOver()
	{
		game_stg.game_over = true;
		end_message.text = "You lose!";

		//Only Clients show adds, because the host need more than 45 second for finishing the game
		if(PlayerPrefs.GetString("Modus") != "Host")
		{
			interstitial.SetActive(true);
		}

		// Losing still reports a flight end, so the host passes the plane to the next player.
		nw_script.Game_FlightEnded(game_stg.plane.transform.position.y, game_stg.plane_speed);
	}


	//Game Won End Situation
	public void HasGameWon()
	{
		game_stg.game_over = true;
		end_message.text = "You Won!";
		
		//Only Clients show adds, because the host need more than 45 second for finishing the game
		if(PlayerPrefs.GetString("Modus") != "Host")
		{
			interstitial.SetActive(true);
		}
	}


	//Start a new Flight, SEE: Game_Steuerung.cs
	public void StartNewFlight(float plane_y, float plane_speed)
	{
		game_stg.New_Flight(plane_y, plane_speed);
	}

	//Host start's the first flight
	public void StartNewFlight()
	{
		// The parameterless New_Flight returns an IEnumerator, whose body runs only when started
		// as a coroutine.
		StartCoroutine(game_stg.New_Flight());
	}

	//Move the plane-icon from one player to the other
	public void PlaneToPos(float plane_icon_y)
	{
		plane_icon.anchoredPosition = new Vector2(plane_icon.anchoredPosition.x, plane_icon_y);
	}
}
