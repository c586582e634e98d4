// Stand-in for the Unity engine's built-in components: 2D physics bodies and colliders (moved
// by the engine by their velocity, no collision detection), sprites, the orthographic camera,
// audio (a played clip is printed) and RectTransform.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
	}

	public class SpringJoint2D : Behaviour
	{
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	/// <summary>Orthographic: orthographicSize is half the screen's height in world units.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>The active camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject gameObject in Engine.objects)
				{
					Camera camera = gameObject.GetComponent<Camera>();
					if (camera != null && gameObject.tag == "MainCamera" && gameObject.activeInHierarchy) return camera;
				}
				return null;
			}
		}

		public int pixelHeight => Screen.height;

		float UnitsPerPixel => 2 * orthographicSize / Screen.height;

		/// <summary>Pixels to world units around the camera; z is the distance from the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 camera = transform.position;
			return new Vector3(camera.x + (position.x - Screen.width / 2f) * UnitsPerPixel,
				camera.y + (position.y - Screen.height / 2f) * UnitsPerPixel, camera.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 camera = transform.position;
			return new Vector3((position.x - camera.x) / UnitsPerPixel + Screen.width / 2f,
				(position.y - camera.y) / UnitsPerPixel + Screen.height / 2f, position.z - camera.z);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool mute;

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Engine.Out.WriteLine("sound: " + clip.name);
		}
	}

	public class RectTransform : Component
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}
}
