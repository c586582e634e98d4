/*
 * Updates the single-player score panel: player name, three heart images, flight count, and the
 * end message with its interstitial object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SinglePlayer_server : MonoBehaviour {

	public Text username, delete_text, flights_text, end_message;
	public Image life1, life2, life3;
	public GameObject interstitial;
	
	// Use this for initialization
	private void Start () 
	{
		if(PlayerPrefs.GetString("Name") != string.Empty)
		{
		    username.text = PlayerPrefs.GetString("Name");
		}
		else
		{
			// A missing or empty Name key falls back to a default label.
			username.text = "Player1";
		}

		delete_text.text = string.Empty;

		life1.enabled = true;
		life2.enabled = true;
		life3.enabled = true;
	}


	/// <summary>
	/// lifes is the count remaining: 2 hides life1, 1 hides life1 and life2, 0 hides all three and
	/// strikes the name through; other values change nothing.
	/// </summary>
	public void LostLife(int lifes)
	{
		switch(lifes)
		{
		case 0:
			delete_text.text = "--------------------";
			life3.enabled = false;
			life2.enabled = false;
			life1.enabled = false;
			break;
		case 1:
			life2.enabled = false;
			life1.enabled = false;
			break;
		case 2:
			life1.enabled = false;
			break;

		}
	}

	public void FlightEnded(int flights)
	{
		flights_text.text = "Flights " + flights;
	}

	public void GameOver()
	{
		//Center of all Awesomeness -> AD´s!!!
		end_message.text = "Game over!";
		interstitial.SetActive(true);
	}
}
