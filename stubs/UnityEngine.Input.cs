// Stand-in for the Unity engine (UnityEngine): time, input set by the host, the camera, ray casts
// over box colliders, 2D bodies and contacts, and immediate-mode GUI buttons.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		// One fixed step a frame, scaled by timeScale.
		const double step = 1.0 / 60;
		internal static double now;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; }

		static Time()
		{
			timeScale = 1;
		}

		internal static void Advance()
		{
			frameCount++;
			deltaTime = (float)(step * timeScale);
			now += step * timeScale;
		}

		internal static void Reset()
		{
			now = 0;
			deltaTime = 0;
			timeScale = 1;
		}
	}

	/// <summary>
	/// Waits on scaled time, so it holds while timeScale is 0.
	/// </summary>
	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public enum KeyCode
	{
		Escape
	}

	/// <summary>
	/// Screen pixels, origin bottom-left, as set by the host; down and up last one frame.
	/// </summary>
	public static class Input
	{
		static bool held, down, up;
		static readonly List<KeyCode> keysUp = new List<KeyCode>();

		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		public static void Press(float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
			held = down = true;
		}

		public static void Release()
		{
			held = false;
			up = true;
		}

		public static void KeyUp(KeyCode key)
		{
			keysUp.Add(key);
		}

		internal static void EndFrame()
		{
			down = up = false;
			keysUp.Clear();
		}
	}

	/// <summary>
	/// Orthographic over a 640x960 pixel screen, one world unit a pixel, centred on the camera.
	/// </summary>
	public class Camera : Behaviour
	{
		internal const float width = 640, height = 960;

		public static Camera main
		{
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					if (go.GetComponent<Camera>() != null) {
						return go.GetComponent<Camera>();
					}
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(position.x - width / 2 + c.x, position.y - height / 2 + c.y, c.z + position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>
		/// The camera's rays run along z: the nearest enabled box of an active object on a layer of the
		/// mask whose x,y span holds the ray, within the distance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (GameObject go in Engine.objects) {
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !box.enabled || !go.activeInHierarchy || (layerMask & 1 << go.layer) == 0) {
					continue;
				}
				Vector3 s = go.transform.lossyScale;
				Vector3 c = go.transform.position + box.center;
				Vector3 half = new Vector3(Mathf.Abs(box.size.x * s.x), Mathf.Abs(box.size.y * s.y), Mathf.Abs(box.size.z * s.z)) / 2;
				float d = c.z - half.z - ray.origin.z;
				if (Mathf.Abs(ray.origin.x - c.x) <= half.x && Mathf.Abs(ray.origin.y - c.y) <= half.y && d >= 0 && d <= distance && (!found || d < hitInfo.distance)) {
					found = true;
					hitInfo.collider = box;
					hitInfo.distance = d;
				}
			}
			return found;
		}
	}

	public class Collider : Behaviour
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Collider2D : Behaviour
	{
	}

	public class CircleCollider2D : Collider2D
	{
	}

	/// <summary>
	/// Keeps the body's values; nothing moves it.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public bool isKinematic;
		public bool fixedAngle;

		// A kinematic body ignores forces.
		public void AddForce(Vector2 force)
		{
			if (!isKinematic) {
				velocity = velocity + force / mass * (1f / 60);
			}
		}
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
		public ContactPoint2D[] contacts { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}
	}

	public struct ContactPoint2D
	{
		public Vector2 point { get; internal set; }
	}

	public static class GUI
	{
		/// <summary>
		/// True in the frame in which a press went down inside the rect; GUI y runs downward.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(m.x, Camera.height - m.y));
		}
	}
}
