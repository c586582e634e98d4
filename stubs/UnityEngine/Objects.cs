// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and coroutines, as the scripts use them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>Puts a copy of the prefab and of its components into the scene.</summary>
		public static GameObject Instantiate(GameObject original)
		{
			GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = original.transform.position;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			foreach (Component component in original.components.Where(c => !(c is Transform)))
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy;
		}

		/// <summary>The object leaves at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject) Engine.destroyed.Add(gameObject);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (target is GameObject gameObject) gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, gone;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool Kept => kept || (transform.parent != null && transform.parent.gameObject.Kept);

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>Finds an active object by name.</summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>Calls the method of that name on each script of this object.</summary>
		public void SendMessage(string methodName, params object[] args)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				Engine.Call(behaviour, methodName, args);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return new Coroutine(this, routine);
		}
	}

	/// <summary>Position, scale and rotation (Euler angles, degrees) in world space; children in a foreach.</summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public void Rotate(Vector3 eulers)
		{
			eulerAngles += eulers;
			eulerAngles.z = (eulerAngles.z % 360 + 360) % 360;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Runs to its first yield when started, then resumes each frame after the wait it yielded
	/// (null: the next frame); it stops with its object.
	/// </summary>
	public sealed class Coroutine
	{
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		Coroutine inner;
		float until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			Engine.coroutines.Add(this);
			Next();
		}

		void Next()
		{
			if (!routine.MoveNext())
			{
				Stop();
				return;
			}
			inner = routine.Current as Coroutine;
			until = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}

		void Stop()
		{
			done = true;
			Engine.coroutines.Remove(this);
		}

		internal void Resume()
		{
			if (done) return;
			if (owner.gameObject.gone || !owner.gameObject.activeInHierarchy)
			{
				Stop();
				return;
			}
			if ((inner != null && !inner.done) || Time.time < until - 0.0001f) return;
			Next();
		}
	}
}
