/*
 * Mutes audio_src at start if the saved Sound setting is false.
 */
using UnityEngine;

//Only initialize
public class SoundSettings : MonoBehaviour {

	public AudioSource audio_src;

	private void Start () 
	{
		if(PlayerPrefs.HasKey("Sound"))
		{
			audio_src.mute = !bool.Parse(PlayerPrefs.GetString("Sound"));
		}
	}
}
