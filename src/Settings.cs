using UnityEngine;
using UnityEngine.UI;

//Managing Settings: Difficulty, Username and Sound
public class Settings : MonoBehaviour {

	public InputField username;
	public Toggle soundon;
	public Scrollbar difficulty;	
	public AudioSource audio_src;
	public Text soundon_label;


	// Use this for initialization
	private void Start () 
	{
		username.text = PlayerPrefs.GetString("Name");
		// A missing "Sound" key means on. The value is stored with bool.ToString(), and bool.Parse
		// throws on anything else.
		soundon.isOn = !PlayerPrefs.HasKey("Sound") || bool.Parse(PlayerPrefs.GetString("Sound"));
		
		//Difficulty-Key doesn´t exist: set left
		if(PlayerPrefs.HasKey("Difficulty") && PlayerPrefs.GetInt("Difficulty") == 1)
		{
			// Stored levels 1, 2, 3 map to slider 0, 0.5, 1; a missing key or any other value maps
			// to 0.
			difficulty.value = 0f;
		}
		else if(PlayerPrefs.HasKey("Difficulty") && PlayerPrefs.GetInt("Difficulty") == 2)
		{
			difficulty.value = 0.5f;
		}
		else if(PlayerPrefs.HasKey("Difficulty") && PlayerPrefs.GetInt("Difficulty") == 3)
		{
			difficulty.value = 1f;
		}
		else
		{
			difficulty.value = 0f;
		}

		//If no sound-key: soundon
		if(PlayerPrefs.HasKey("Sound"))
		{
			audio_src.mute = !bool.Parse(PlayerPrefs.GetString("Sound"));
		}
		else
		{
			audio_src.mute = false;
		}



		if(PlayerPrefs.HasKey("Sound") && bool.Parse(PlayerPrefs.GetString("Sound")))
		{
			soundon_label.text = "Sound On";
		}
		else
		{
			soundon_label.text = "Sound Off";
		}
	}


	//Set Name in PlayerPrefs
	public void SetName()
	{
		PlayerPrefs.SetString("Name", username.text);
	}


	//Turn Sound on/off and show it  on label
	public void SetSound()
	{
		// Stored as a string, which Start reads back with bool.Parse.
		PlayerPrefs.SetString("Sound", soundon.isOn.ToString());
		audio_src.mute = !bool.Parse(PlayerPrefs.GetString("Sound"));

		if(bool.Parse(PlayerPrefs.GetString("Sound")))
		{
			soundon_label.text = "Sound On";
		}
		else
		{
			soundon_label.text = "Sound Off";
		}
	}


	//Set the Asteroid and flight speed depending on the difficulty
	public void SetDifficulty()
	{
		int difficulty_number = 1;
		// Rounds the slider to three levels: below 0.25 gives 1, 0.25 to 0.75 gives 2, above gives
		// 3. For example, 0.6 stores 2.
		if(difficulty.value < 0.25f) //Left
		{
			difficulty_number = 1;
		}
		else if(difficulty.value >= 0.25f && difficulty.value <= 0.75f) //Half
		{
			difficulty_number = 2;
		}
		else if(difficulty.value > 0.75f) //Right
		{
			difficulty_number = 3;
		}
		PlayerPrefs.SetInt("Difficulty", difficulty_number);
	}
}
