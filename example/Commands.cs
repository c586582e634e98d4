/*
 * Runs one text command against the live scene, such as pressing a button, typing, sliding,
 * dragging, a hit, a peer's Bluetooth action or printing the scene. The line is split on spaces
 * and dispatched on its first word. UI commands find an active object by name and set its
 * control's value before invoking that control's event. Only "step" and "back" advance frames;
 * every other command acts within the current frame. A bad name or number is printed to
 * Engine.Out, and the command then does nothing more.
 */
using System;
using System.Globalization;
using System.Linq;
using LostPolygon.AndroidBluetoothMultiplayer;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the player, or the other phone, does: one command a line (see the README). An unknown
/// command or name is reported and the run goes on.
/// </summary>
public static class Commands
{
	public static void Run(string line)
	{
		// RemoveEmptyEntries collapses runs of spaces, and a blank line gives no words, so Arg(0)
		// is "" and the empty case ignores it.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A missing word reads as "", so commands with too few arguments fall through to Find or
		// Number, which report them.
		string Arg(int i) => i < words.Length ? words[i] : "";
		float Number(int i)
		{
			// Invariant culture means "0.5" parses the same under any system locale. On failure,
			// NaN is returned, and every caller checks for it before acting.
			if (float.TryParse(Arg(i), NumberStyles.Float, CultureInfo.InvariantCulture, out float number)) return number;
			Engine.Out.WriteLine("not a number: " + Arg(i));
			return float.NaN;
		}
		switch (Arg(0))
		{
			case "":
				break;
			case "step":
				// A bare "step" runs one frame. "step 2.7" is cast to 2, and a count of zero or
				// less runs none.
				float frames = words.Length > 1 ? Number(1) : 1;
				if (!float.IsNaN(frames)) Engine.Step((int)frames);
				break;
			case "show":
				Show();
				break;
			case "press":
				GameObject target = Find(Arg(1));
				// Toggle is tried before Button, and isOn is flipped before the event fires. An
				// object with neither control is silently ignored.
				if (target?.GetComponent<Toggle>() is Toggle toggle)
				{
					toggle.isOn = !toggle.isOn;
					toggle.onValueChanged.Invoke();
				}
				else if (target?.GetComponent<Button>() is Button button)
				{
					if (button.interactable) button.onClick.Invoke();
					else Engine.Out.WriteLine(button.gameObject.name + " is not interactable");
				}
				break;
			case "type":
				if (Find(Arg(1))?.GetComponent<InputField>() is InputField field)
				{
					// The words from the third one on are rejoined with single spaces, so "type
					// Name  a   b" sets "a b", and no words set "".
					field.text = string.Join(" ", words.Skip(2));
					field.onEndEdit.Invoke();
				}
				break;
			case "slide":
				// The number is parsed before the name is looked up. "slide Difficulty 1.5" is
				// clamped to 1.
				float value = Number(2);
				if (!float.IsNaN(value) && Find(Arg(1))?.GetComponent<Scrollbar>() is Scrollbar scrollbar)
				{
					scrollbar.value = Math.Clamp(value, 0, 1);
					scrollbar.onValueChanged.Invoke();
				}
				break;
			case "back":
				Engine.PressKey(KeyCode.Escape);
				break;
			case "drag":
				float y = Number(2);
				if (float.IsNaN(y)) break;
				// x is always the screen's centre, 640 px; only the pixel y comes from the
				// command.
				Engine.Touch(new Vector2(Screen.width / 2f, y));
				Find(Arg(1))?.SendMessage("OnMouseDrag");
				break;
			case "hit":
				// The engine detects no collisions, so this command hands the first active plane's
				// collider to the target's OnTriggerEnter2D.
				GameObject plane = Engine.Objects.FirstOrDefault(o => o.tag == "Plane" && o.activeInHierarchy);
				if (plane == null) Engine.Out.WriteLine("no plane in the air");
				else Find(Arg(1))?.SendMessage("OnTriggerEnter2D", plane.GetComponent<Collider2D>());
				break;
			case "peer":
				Peer(words.Skip(1).ToArray());
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				// words[0] exists here, because the empty line was handled by the first case.
				Engine.Out.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	static GameObject Find(string name)
	{
		GameObject gameObject = GameObject.Find(name);
		if (gameObject == null) Engine.Out.WriteLine("no active object named " + name);
		return gameObject;
	}

	/// <summary>The other phones: host side join and leave, client side pick and drop, and RPCs.</summary>
	static void Peer(string[] words)
	{
		string Arg(int i) => i < words.Length ? words[i] : "";
		// The first object with a NetworkView, active or not, receives the lobby and rpc messages.
		GameObject view = Engine.Objects.FirstOrDefault(o => o.GetComponent<NetworkView>() != null);
		switch (Arg(0))
		{
			case "join":
				// "peer join address name game" is accepted only while this phone is listening. On
				// success, OnPlayerConnected goes to all active objects, with the Bluetooth
				// address standing as the ipAddress.
				BluetoothDevice device = new BluetoothDevice(Arg(1), Arg(2));
				if (!AndroidBluetoothMultiplayer.ClientJoins(device))
				{
					Engine.Out.WriteLine("this phone is not listening");
					break;
				}
				Engine.Broadcast("OnPlayerConnected", new NetworkPlayer(device.Address));
				view?.SendMessage("RPCLobby_GetGameName", Arg(3), device.Address);
				break;
			case "leave":
				Engine.Broadcast("OnPlayerDisconnected", new NetworkPlayer(Arg(1)));
				// An empty name is enough, since devices compare by address.
				AndroidBluetoothMultiplayer.ClientLeaves(new BluetoothDevice(Arg(1), ""));
				break;
			case "pick":
				// This succeeds only after ShowDeviceList and before a host was picked.
				if (!AndroidBluetoothMultiplayer.PickHost(new BluetoothDevice(Arg(1), Arg(2))))
					Engine.Out.WriteLine("no device list is shown");
				break;
			case "drop":
				AndroidBluetoothMultiplayer.HostDrops();
				break;
			case "rpc":
				if (view == null) Engine.Out.WriteLine("no NetworkView");
				else view.SendMessage(Arg(1), words.Skip(2).Select(w => w == "\"\"" ? "" : w.Replace("\\n", "\n")).ToArray<object>());
				break;
			default:
				Engine.Out.WriteLine("unknown peer command: " + Arg(0));
				break;
		}
	}

	/// <summary>The level, then each active object: name, position, z rotation and its UI value.</summary>
	static void Show()
	{
		Engine.Out.WriteLine("level " + Application.loadedLevelName);
		foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			// The first component in this order wins. An object with both a Button and an Image
			// shows only "interactable".
			string value =
				o.GetComponent<Text>() is Text text ? "\"" + Engine.Format(text.text) + "\"" :
				o.GetComponent<Button>() is Button button ? "interactable " + button.interactable :
				o.GetComponent<Image>() is Image image ? "enabled " + image.enabled :
				o.GetComponent<Toggle>() is Toggle toggle ? "isOn " + toggle.isOn :
				o.GetComponent<Scrollbar>() is Scrollbar scrollbar ? "value " + Engine.Format(scrollbar.value) :
				o.GetComponent<InputField>() is InputField field ? "\"" + field.text + "\"" :
				o.GetComponent<RectTransform>() is RectTransform rect ? "anchoredPosition " + rect.anchoredPosition :
				o.GetComponent<AudioSource>() is AudioSource audio ? "mute " + audio.mute : "";
			Vector3 position = o.transform.position;
			// Engine.Format prints -11 as "-11" and 2.2f as "2.2". TrimEnd drops the trailing
			// space when there is no value.
			Engine.Out.WriteLine(("  " + o.name + " (" + Engine.Format(position.x) + ", " + Engine.Format(position.y) + ") "
				+ Engine.Format(o.transform.eulerAngles.z) + "° " + value).TrimEnd());
		}
	}
}
