using UnityEngine;

public class GoSceneBack : MonoBehaviour {

	// Use this for initialization
	private void Start () 
	{
		// Entering MainMenu calls DisableBluetooth(true); quitting passes false.
		if(Application.loadedLevelName == "MainMenu")
		{
			//Disable all Bluetooth Communication when loading main_menu
			BluetoothController.DisableBluetooth(true);
		}
	}


	//Shut down Bluetooth completely when app will be closed
	private void OnApplicationQuit()
	{
		// Runs on quit from any scene holding this component, not only MainMenu.
		BluetoothController.DisableBluetooth(false);
	}
	
	// Update is called once per frame
	private void Update () 
	{
	
		//Backbutton pressed: check the current scene and load new oe
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape goes from each scene to its parent, and quits only from MainMenu; scenes not
			// listed ignore the key.
			if(Application.loadedLevelName == "MainMenu")
			{
				Application.Quit();
			}
			else if(Application.loadedLevelName == "Options")
			{
				Application.LoadLevel("MainMenu");
			}
			
			else if(Application.loadedLevelName == "SinglePlayer")
			{
				Application.LoadLevel("MainMenu");
			}

			else if(Application.loadedLevelName == "MultiPlayer_Menu")
			{
				Application.LoadLevel("MainMenu");
			}
			else if(Application.loadedLevelName == "MultiPlayer_Lobby")
			{
				Application.LoadLevel("MultiPlayer_Menu");
			}
			
			else if(Application.loadedLevelName == "MultiPlayer_Game")
			{
				Application.LoadLevel("MultiPlayer_Menu");
			}
			else if(Application.loadedLevelName == "Tutorial")
			{
				Application.LoadLevel("Options");
			}
		}
	}
}
