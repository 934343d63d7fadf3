// Stand-in for the Unity 4 engine API that the game's scripts use: not Unity. It keeps a scene of
// objects, runs a frame when the host asks (Start, Update, coroutines, destroys, level loads) and
// holds the input the host sets. No physics and no rendering run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { Escape }
	public enum ForceMode { VelocityChange }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
		/// <summary>
		/// Prints two decimals; Unity 4's Vector3.ToString prints one.
		/// </summary>
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	// Holds the Euler angles it was made from; nothing here turns vectors.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(Vector3 angles) { return new Quaternion { eulerAngles = angles }; }
		public override string ToString() { return eulerAngles.ToString(); }
	}

	public class Object
	{
		public string name;

		// The host keeps prefabs as hidden scene objects, so a clone is made active as a prefab's would be.
		public static Object Instantiate(Object original)
		{
			GameObject clone = Engine.Clone((GameObject)original, null);
			clone.name += "(Clone)";
			clone.SetActive(true);
			return clone;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = (GameObject)Instantiate(original);
			clone.transform.position = position;
			clone.transform.localRotation = rotation;
			return clone;
		}

		/// <summary>
		/// Takes only game objects, so a component passed here fails the cast, while Unity's
		/// Destroy also removes single components.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			GameObject go = (GameObject)obj;
			if (t <= 0f)
				go.destroyed = true;
			else
				go.destroyIn = t;
		}

		public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).keep = true; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; }
		internal List<Component> components = new List<Component>();
		internal bool destroyed, keep;
		internal float? destroyIn;

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			Engine.Objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			c.Call("Awake");
			return c;
		}

		// Calls the named method, private ones too, on each behaviour of the object.
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no behaviour has is skipped silently; Unity's default SendMessage logs
			// an error when nothing receives it.
			foreach (Component c in components.ToList())
				c.Call(methodName, value);
		}

		public static GameObject Find(string name) { return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return gameObject.camera; } }

		/// <summary>
		/// A shallow copy, so a cloned behaviour keeps references to the original's objects and
		/// shares its arrays; Unity's Instantiate points references inside the copied hierarchy at
		/// the copies.
		/// </summary>
		internal Component Copy() { return (Component)MemberwiseClone(); }

		internal object Call(string methodName, object value = null)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return null;
			return m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion localRotation;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			// Adds the parent's position only; Unity also applies the parent's rotation and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			// Keeps localPosition, so the world position changes; setting parent in Unity keeps
			// the world position instead.
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void AddForce(float x, float y, float z, ForceMode mode) { velocity += new Vector3(x, y, z); }
		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	// An orthographic camera looking along +z.
	public class Camera : Component
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.camera).FirstOrDefault(c => c != null); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Ignores the camera's rotation, which Unity applies.
			float unit = orthographicSize * 2f / Screen.height;
			return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// Runs the named IEnumerator method up to its first yield; the engine goes on with it each frame.
		public void StartCoroutine(string methodName)
		{
			Engine.Routine r = new Engine.Routine { owner = this, body = (IEnumerator)Call(methodName) };
			if (r.Step())
				Engine.Routines.Add(r);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	// State the host sets; presses last one frame.
	public static class Input
	{
		public static bool mouseDown;
		public static KeyCode? keyDown;
		public static float horizontal;
		public static Vector3 acceleration;
		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
		public static float GetAxisRaw(string axis) { return axis == "Horizontal" ? horizontal : 0f; }
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Held in memory for the process only; Unity saves PlayerPrefs to disk.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { int v; return ints.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		internal static string levelToLoad;
		public static bool quitted;

		public static void LoadLevel(string name) { levelToLoad = name; }
		public static void Quit() { quitted = true; }
	}

	// The engine's loop, which the host drives: the scene, its coroutines and one frame at a time.
	public static class Engine
	{
		public static List<GameObject> Objects = new List<GameObject>();
		internal static List<Routine> Routines = new List<Routine>();
		public static event Action<string> LevelLoaded;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;

			public bool Step()
			{
				if (!body.MoveNext())
					return false;
				WaitForSeconds w = body.Current as WaitForSeconds;
				wait = w == null ? 0f : w.seconds;
				return true;
			}
		}

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject clone = new GameObject(original.name) { tag = original.tag };
			clone.SetActive(original.activeSelf);
			clone.transform.parent = parent;
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localScale = original.transform.localScale;
			clone.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components)
				clone.Attach(c.Copy());
			foreach (Transform child in original.transform.children)
				Clone(child.gameObject, clone.transform);
			return clone;
		}

		static bool Gone(GameObject o) { return o.destroyed || (o.transform.parent != null && Gone(o.transform.parent.gameObject)); }
		static bool Kept(GameObject o) { return o.keep || (o.transform.parent != null && Kept(o.transform.parent.gameObject)); }

		static List<MonoBehaviour> Behaviours() { return Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList(); }

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			List<Routine> routines = Routines.ToList();
			// Behaviours that a Start makes or wakes start in the same frame, before any Update.
			List<MonoBehaviour> waiting;
			while ((waiting = Behaviours().Where(b => !b.started && b.gameObject.activeInHierarchy).ToList()).Count > 0)
			{
				foreach (MonoBehaviour b in waiting)
				{
					if (!b.gameObject.activeInHierarchy)
						continue;
					b.started = true;
					b.Call("Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started && b.gameObject.activeInHierarchy)
					b.Call("Update");
			}
			foreach (Routine r in routines)
			{
				if (!r.owner.gameObject.activeInHierarchy)
					continue;
				r.wait -= Time.deltaTime;
				if (r.wait <= 0f && !r.Step())
					Routines.Remove(r);
			}
			foreach (GameObject o in Objects)
			{
				if (o.destroyIn != null && (o.destroyIn -= Time.deltaTime) <= 0f)
					o.destroyed = true;
			}
			Objects.RemoveAll(Gone);
			string level = Application.levelToLoad;
			if (level != null)
			{
				Objects.RemoveAll(o => !Kept(o));
				Application.levelToLoad = null;
				Application.loadedLevelName = level;
			}
			Routines.RemoveAll(r => !Objects.Contains(r.owner.gameObject));
			Input.mouseDown = false;
			Input.keyDown = null;
			if (level != null && LevelLoaded != null)
				LevelLoaded(level);
		}
	}
}
