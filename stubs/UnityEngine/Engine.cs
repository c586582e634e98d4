// Stand-in for the Unity engine's player loop: it runs the scripts' messages frame by frame,
// loads the levels that the host program builds, and holds the engine's static services
// (Application, Time, Input, Screen, PlayerPrefs, Random). It renders nothing and detects no
// collisions. Engine is the host's side: the example and the tests drive the game through it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using LostPolygon.AndroidBluetoothMultiplayer;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Where the engine and the plugins print what happens.</summary>
		public static TextWriter Out = Console.Out;
		public static bool QuitRequested { get; private set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		internal static int frame;
		internal static string levelToLoad;
		static readonly List<Action> nextFrame = new List<Action>();
		static (string name, Action build)[] levels;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Every object in the scene, active or not.</summary>
		public static GameObject[] Objects => objects.ToArray();

		/// <summary>Starts the app: a fresh engine, the levels in build order, the first one loaded.</summary>
		public static void Start(params (string name, Action build)[] buildOrder)
		{
			objects.Clear(); coroutines.Clear(); destroyed.Clear(); nextFrame.Clear();
			frame = 0; levelToLoad = null; QuitRequested = false;
			PlayerPrefs.prefs.Clear();
			Network.Disconnect();
			AndroidBluetoothMultiplayer.Reset();
			levels = buildOrder;
			Load(buildOrder[0].name);
		}

		/// <summary>Takes a GameObject out of the scene, as a prefab for Instantiate.</summary>
		public static GameObject Prefab(GameObject gameObject)
		{
			objects.Remove(gameObject);
			return gameObject;
		}

		/// <summary>The key is down for one frame, which then runs.</summary>
		public static void PressKey(KeyCode key)
		{
			Input.keyDown = key;
			Step();
			Input.keyDown = null;
		}

		public static void Touch(Vector2 position)
		{
			Input.touch = new Touch { position = position };
		}

		public static void Broadcast(string message, params object[] args)
		{
			foreach (GameObject gameObject in objects.ToArray())
			{
				if (gameObject.activeInHierarchy)
				{
					gameObject.SendMessage(message, args);
				}
			}
		}

		internal static void Later(Action action)
		{
			nextFrame.Add(action);
		}

		internal static void Quit()
		{
			Broadcast("OnApplicationQuit");
			QuitRequested = true;
			Out.WriteLine("quit");
		}

		/// <summary>Runs frames of 0.02 s in Unity's order.</summary>
		public static void Step(int frames = 1)
		{
			for (int n = 0; n < frames && !QuitRequested; n++)
			{
				frame++;
				Action[] actions = nextFrame.ToArray();
				nextFrame.Clear();
				foreach (Action action in actions)
				{
					action();
				}
				foreach (MonoBehaviour behaviour in Running(false))
				{
					if (!behaviour.awoken && Runs(behaviour))
					{
						behaviour.awoken = true;
						Call(behaviour, "Awake");
					}
				}
				foreach (MonoBehaviour behaviour in Running(false))
				{
					if (!behaviour.started && Runs(behaviour))
					{
						behaviour.started = true;
						Call(behaviour, "Start");
					}
				}
				foreach (MonoBehaviour behaviour in Running(true))
				{
					if (Runs(behaviour)) Call(behaviour, "FixedUpdate");
				}
				foreach (Rigidbody2D body in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToArray())
				{
					body.transform.position += (Vector3)body.velocity * Time.fixedDeltaTime;
				}
				foreach (MonoBehaviour behaviour in Running(true))
				{
					if (Runs(behaviour)) Call(behaviour, "Update");
				}
				foreach (Coroutine coroutine in coroutines.ToArray())
				{
					coroutine.Resume();
				}
				RemoveDestroyed();
				if (levelToLoad != null && !QuitRequested)
				{
					string name = levelToLoad;
					levelToLoad = null;
					Load(name);
				}
			}
		}

		static MonoBehaviour[] Running(bool started)
		{
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.started || !started).ToArray();
		}

		static bool Runs(MonoBehaviour behaviour)
		{
			return behaviour.enabled && !behaviour.gameObject.gone && behaviour.gameObject.activeInHierarchy;
		}

		static void Load(string name)
		{
			int index = Array.FindIndex(levels, level => level.name == name);
			foreach (GameObject gameObject in objects)
			{
				if (!gameObject.Kept) destroyed.Add(gameObject);
			}
			RemoveDestroyed();
			Application.loadedLevelName = name;
			levels[index].build();
			Out.WriteLine("level: " + name);
			Broadcast("OnLevelWasLoaded", index);
			RemoveDestroyed();
		}

		static void RemoveDestroyed()
		{
			while (destroyed.Count > 0)
			{
				GameObject gameObject = destroyed[0];
				destroyed.RemoveAt(0);
				if (gameObject.gone) continue;
				gameObject.gone = true;
				objects.Remove(gameObject);
				foreach (Transform child in gameObject.transform)
				{
					destroyed.Add(child.gameObject);
				}
				foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>())
				{
					if (behaviour.awoken) Call(behaviour, "OnDestroy");
				}
			}
		}

		/// <summary>
		/// Calls a script's method by name, private ones included, as Unity sends a message. The
		/// arguments are converted to the method's parameter types; missing ones are defaults. An
		/// exception is printed on one line, as Unity logs it, and the frame goes on.
		/// </summary>
		internal static void Call(Component component, string name, params object[] args)
		{
			Type type = component.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo method))
			{
				method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[(type, name)] = method;
			}
			if (method == null) return;
			try
			{
				ParameterInfo[] parameters = method.GetParameters();
				object[] values = new object[parameters.Length];
				for (int i = 0; i < parameters.Length; i++)
				{
					Type parameterType = parameters[i].ParameterType;
					if (i >= args.Length)
						values[i] = parameterType.IsValueType ? Activator.CreateInstance(parameterType) : null;
					else if (args[i] == null || parameterType.IsInstanceOfType(args[i]))
						values[i] = args[i];
					else
						values[i] = Convert.ChangeType(args[i], parameterType, CultureInfo.InvariantCulture);
				}
				method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, values, null);
			}
			catch (Exception exception)
			{
				Out.WriteLine("exception in " + type.Name + "." + name + ": " + exception.GetType().Name + ": " + exception.Message.Replace("\n", " ").Replace("\r", ""));
			}
		}

		/// <summary>A value as the engine prints it: floats short, newlines as \n.</summary>
		public static string Format(object value)
		{
			if (value is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
			return Convert.ToString(value, CultureInfo.InvariantCulture)?.Replace("\n", "\\n");
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.levelToLoad = name;
		}

		public static void Quit()
		{
			Engine.Quit();
		}
	}

	public static class Time
	{
		public static float fixedDeltaTime => 0.02f;
		public static float time => Engine.frame * fixedDeltaTime;
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		internal static KeyCode? keyDown;
		internal static Touch touch;

		public static bool GetKeyDown(KeyCode key)
		{
			return keyDown == key;
		}

		public static Touch GetTouch(int index)
		{
			return touch;
		}
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	/// <summary>Kept in memory for one run of the app.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static string GetString(string key) => prefs.TryGetValue(key, out object value) && value is string s ? s : "";
		public static int GetInt(string key) => prefs.TryGetValue(key, out object value) && value is int i ? i : 0;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void SetInt(string key, int value) => prefs[key] = value;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>Between min and max.</summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

		/// <summary>From min to max, max excluded.</summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}
}
