// Stand-in for Unity's UI components (UnityEngine.UI) and a plain UnityEvent for the scenes'
// wiring of buttons, toggles, scrollbars and input fields.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> listeners = new List<Action>();

		public void AddListener(Action call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (Action call in listeners.ToArray())
			{
				call();
			}
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(0, 0, 0, 1);
	}

	public class Image : Behaviour
	{
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : Behaviour
	{
		public bool isOn = true;
		/// <summary>
		/// Listeners get no bool and setting isOn raises nothing, unlike Unity's Toggle, which
		/// passes listeners the new value.
		/// </summary>
		public UnityEvent onValueChanged = new UnityEvent();
	}

	public class Scrollbar : Behaviour
	{
		public float value;
		public UnityEvent onValueChanged = new UnityEvent();
	}

	public class InputField : Behaviour
	{
		public string text = "";
		public UnityEvent onEndEdit = new UnityEvent();
	}
}
