/*
 * Builds each level's objects when Engine loads that level by name. BuildOrder pairs level names
 * with builder methods, and Start hands BuildOrder to Engine.Start, which loads the first entry.
 * Builders create named objects with Obj and Add and then fill the scripts' public fields and the
 * UI listeners. Objects passed to Engine.Prefab leave the scene and serve only as templates. Names
 * matter because Commands finds objects by them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The levels in build order, each with the objects that its scripts need, wired as their public
/// fields ask and named so that a command can find them.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The position in this array is the index that OnLevelWasLoaded receives, and entry 0 is the
	/// level loaded at start.
	/// </summary>
	public static readonly (string, Action)[] BuildOrder =
	{
		("MainMenu", MainMenu),
		("MultiPlayer_Lobby", MultiPlayer_Lobby),
		("MultiPlayer_Game", MultiPlayer_Game),
		("MultiPlayer_Menu", MultiPlayer_Menu),
		("Options", Options),
		("SinglePlayer", SinglePlayer),
		("Tutorial", Tutorial),
	};

	/// <summary>Starts the app: MainMenu is loaded.</summary>
	public static void Start()
	{
		Engine.Start(BuildOrder);
	}

	/// <summary>
	/// z is always 0. The parent is attached after the position is set, so the world position given
	/// is the one the object keeps.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.position = new Vector3(x, y, 0);
		if (parent != null) gameObject.transform.parent = parent.transform;
		return gameObject;
	}

	/// <summary>
	/// Each call makes a new object, with one component, under the given name.
	/// </summary>
	static T Add<T>(string name, float x = 0, float y = 0) where T : Component, new()
	{
		return Obj(name, x, y).AddComponent<T>();
	}

	static Text Label(string name)
	{
		return Add<Text>(name);
	}

	static Button Button(string name, Action onClick)
	{
		Button button = Add<Button>(name);
		// The listener runs when Commands' "press" invokes onClick on an interactable button.
		button.onClick.AddListener(onClick);
		return button;
	}

	/// <summary>The camera and GoSceneBack, in every level.</summary>
	static Camera Common()
	{
		// At z -10 with the default orthographicSize 5, the view is 10 units high, or 72 px per
		// unit. It is 17.8 units wide, so x runs from about -8.89 to 8.89. The MainCamera tag is
		// what Camera.main looks for.
		Camera camera = Add<Camera>("Main Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.gameObject.tag = "MainCamera";
		Add<GoSceneBack>("GoSceneBack");
		return camera;
	}

	static void Music()
	{
		SoundSettings sound = Add<SoundSettings>("Music");
		// The AudioSource sits on the Music object itself, so "show" prints that object's mute
		// state.
		sound.audio_src = sound.gameObject.AddComponent<AudioSource>();
	}

	static GameObject Interstitial()
	{
		GameObject interstitial = Obj("Interstitial");
		interstitial.AddComponent<AdMobInterstitial>();
		// Inactive, so none of its scripts get Awake or Update until something activates it.
		interstitial.SetActive(false);
		return interstitial;
	}

	static GameObject Sprites(string name, float x, float y, int children)
	{
		GameObject gameObject = Obj(name, x, y);
		gameObject.AddComponent<SpriteRenderer>();
		// Children are named name1 to nameN at the parent's position, each with its own sprite. A
		// count of 0 gives only the parent.
		for (int i = 1; i <= children; i++)
		{
			Obj(name + i, x, y, gameObject).AddComponent<SpriteRenderer>();
		}
		return gameObject;
	}

	static void MainMenu()
	{
		Common();
		ChangeScene change = Add<ChangeScene>("ChangeScene");
		// Each lambda captures the one ChangeScene object built above.
		Button("SinglePlayer", () => change.ChangeToScene("SinglePlayer"));
		Button("MultiPlayer", () => change.ChangeToScene("MultiPlayer_Menu"));
		Button("Options", () => change.ChangeToScene("Options"));
		Add<AdMobBanner>("AdMobBanner");
		Music();
		Clouds clouds = Add<Clouds>("Clouds");
		// Two separate prefabs, each with its own Cloud script and each removed from the scene.
		clouds.cloud1 = Engine.Prefab(Obj("Cloud"));
		clouds.cloud1.AddComponent<Cloud>();
		clouds.cloud2 = Engine.Prefab(Obj("Cloud"));
		clouds.cloud2.AddComponent<Cloud>();
		Windmuehle windmill = Add<Windmuehle>("Windmuehle", 6, -2.5f);
		windmill.windmuehle = windmill.gameObject;
		GameObject title = Obj("Title", 0, 2.5f);
		title.AddComponent<Shield>();
		title.AddComponent<XScaleModifayer>().XMaxSize = 60;
	}

	static void Options()
	{
		Common();
		Settings settings = Add<Settings>("Settings");
		settings.username = Add<InputField>("Name");
		// These listeners are on the very events that "type Name", "press Sound" and "slide
		// Difficulty" invoke.
		settings.username.onEndEdit.AddListener(settings.SetName);
		settings.soundon = Add<Toggle>("Sound");
		settings.soundon.onValueChanged.AddListener(settings.SetSound);
		settings.difficulty = Add<Scrollbar>("Difficulty");
		settings.difficulty.onValueChanged.AddListener(settings.SetDifficulty);
		settings.audio_src = Add<AudioSource>("Music");
		settings.soundon_label = Label("SoundLabel");
		ChangeScene change = Add<ChangeScene>("ChangeScene");
		Button("Tutorial", () => change.ChangeToScene("Tutorial"));
	}

	/// <summary>The plane, Game_Steuerung, the straw with its colliders and bales, and the tree.</summary>
	static Game_Steuerung Game(Camera camera)
	{
		// At x -11 the plane starts left of the visible edge at about -8.89. Its "Plane" tag is
		// what the "hit" command looks for.
		GameObject plane = Obj("Plane", -11, -2.2f);
		plane.tag = "Plane";
		plane.AddComponent<BoxCollider2D>();
		Game_Steuerung game = Add<Game_Steuerung>("Game_Steuerung");
		game.plane = plane;
		// The engine moves this body by velocity times 0.02 each frame.
		game.plane_rid = plane.AddComponent<Rigidbody2D>();
		game.plane_speed = 200;
		game.waitTime = 1;
		game.sound_plane = new AudioClip { name = "plane" };
		game.sound_explosion = new AudioClip { name = "explosion" };

		Straw straw = Add<Straw>("Straw", 5.4f, -3.2f);
		straw.stg_script = game;
		// Bales form a 3 by 3 grid, 0.8 apart in x from 4.6 and 0.6 apart in y from -3.8, using
		// integer division. Bale5 gives (i-1)%3 = 1 and (i-1)/3 = 1, so it sits at (5.4, -3.2).
		straw.strawbales = Enumerable.Range(1, 9).Select(i => Obj("Bale" + i, 4.6f + (i - 1) % 3 * 0.8f, -3.8f + (i - 1) / 3 * 0.6f, straw.gameObject)).ToArray();
		// The colliders stand in a column at x 4.6, with y at -3.8, -3.2 and -2.6. They are not
		// children of Straw, so destroying Straw leaves them.
		GameObject[] colliders = Enumerable.Range(1, 3).Select(i => Obj("StrawCollider" + i, 4.6f, -3.2f + (i - 2) * 0.6f)).ToArray();
		foreach (GameObject collider in colliders)
		{
			collider.AddComponent<BoxCollider2D>();
			collider.AddComponent<Straw_Collider>().straw_script = straw;
		}
		// collider_straw1 is the lowest of the three.
		straw.collider_straw1 = colliders[0];
		straw.collider_straw2 = colliders[1];
		straw.collider_straw3 = colliders[2];
		straw.straw_explosion = Engine.Prefab(Obj("Explosion"));
		straw.straw_explosion.AddComponent<SpriteRenderer>();

		Tree tree = Add<Tree>("Tree", 2, -3);
		tree.camra = camera;
		tree.tree_branch = Obj("Branch", 2, -2.5f);
		return game;
	}

	static void SinglePlayer()
	{
		// Common runs first so that the camera exists when Game hands it to the tree.
		Game_Steuerung game = Game(Common());
		SinglePlayer_server server = Add<SinglePlayer_server>("SinglePlayer_server");
		server.username = Label("Username");
		server.delete_text = Label("DeleteText");
		server.flights_text = Label("Flights");
		server.end_message = Label("EndMessage");
		server.life1 = Add<Image>("Life1");
		server.life2 = Add<Image>("Life2");
		server.life3 = Add<Image>("Life3");
		server.interstitial = Interstitial();
		game.Sserver = server;
		Music();
	}

	static void MultiPlayer_Menu()
	{
		Common();
		ChangeToLobby lobby = Add<ChangeToLobby>("ChangeToLobby");
		lobby.create = Button("Create", lobby.ChangeToHost);
		lobby.join = Button("Join", lobby.ChangeToClient);
	}

	static void MultiPlayer_Lobby()
	{
		Common();
		Lobby lobby = Add<Lobby>("Lobby");
		lobby.username = Label("Username");
		lobby.mac = Label("Mac");
		lobby.device = Label("Device");
		// The button and obj_start_game refer to the same object.
		lobby.btn_start_game = Button("StartGame", lobby.StartGame);
		lobby.obj_start_game = lobby.btn_start_game.gameObject;
		GameObject view = Obj("NetworkView");
		// The NetworkView and its script share one object, the one that Commands' Peer finds for
		// RPCs.
		view.AddComponent<Networkview_Script>().nw_view = view.AddComponent<NetworkView>();
	}

	static void MultiPlayer_Game()
	{
		Game_Steuerung game = Game(Common());
		MultiPlayer_server server = Add<MultiPlayer_server>("MultiPlayer_Server");
		server.game_stg = game;
		server.interstitial = Interstitial();
		server.username = Label("Username");
		server.delete_text = Label("DeleteText");
		server.end_message = Label("EndMessage");
		server.panel = Add<RectTransform>("Panel");
		server.plane_icon = Add<RectTransform>("PlaneIcon");
		// This starting offset is what "show" prints before any script moves the icon.
		server.plane_icon.anchoredPosition = new Vector2(-360, -40);
		// Life1 to Life12 are built in order, so lifes[0] is Life1.
		server.lifes = Enumerable.Range(1, 12).Select(i => Add<Image>("Life" + i)).ToArray();
		game.Mserver = server;
	}

	static void Tutorial()
	{
		Common();
		Tutorial_Ablauf tutorial = Add<Tutorial_Ablauf>("Tutorial_Ablauf");
		tutorial.plane = Sprites("Plane", -11, 1, 0);
		tutorial.plane.AddComponent<Rigidbody2D>();
		tutorial.plane_script = tutorial.plane.AddComponent<Tutorial_Flugzeug>();
		// Straw gets Straw1 to Straw3 and Tree gets Tree1 and Tree2; Plane, Pointer and Branch
		// have no children.
		tutorial.straw = Sprites("Straw", 5.4f, -3.2f, 3);
		tutorial.tstraw = tutorial.straw.transform;
		tutorial.tree = Sprites("Tree", 2, -3, 2);
		tutorial.ttree = tutorial.tree.transform;
		tutorial.pointer = Sprites("Pointer", 2, -1.5f, 0);
		tutorial.tpointer = tutorial.pointer.transform;
		tutorial.ast = Sprites("Branch", 2, -2.5f, 0);
		tutorial.ast.AddComponent<Rigidbody2D>();
		tutorial.ast.AddComponent<SpringJoint2D>();
		tutorial.ausgabe = Label("Text");
	}
}
