using UnityEngine;

public class ChangeScene : MonoBehaviour {

	//Load a new Level or Scene
	public void ChangeToScene(string SceneToLoad)
	{
		// Loads by name, so the scene must be listed in the build settings.
		Application.LoadLevel(SceneToLoad);
	}
}
