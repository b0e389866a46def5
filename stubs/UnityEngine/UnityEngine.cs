// A plain stand-in for the Unity engine, not the engine: only the members that the game's scripts
// call, so that they build and run. PlayerLoop.Frame is the engine's frame. There is no physics,
// renderer, navmesh or sound device: the host sends collisions, triggers and clicks as messages.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Equality is the record's exact field comparison, unlike Unity's Vector3, whose == treats
	/// vectors within a small tolerance as equal.
	/// </summary>
	public record struct Vector3(float x, float y, float z)
	{
		public static float Distance(Vector3 a, Vector3 b)
		{
			return (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	// Holds the Euler angles that it was made from; no rotation is worked out.
	public record struct Quaternion(float x, float y, float z)
	{
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion(x, y, z); }
	}

	public enum KeyCode { Escape }
	public enum RigidbodyConstraints { None, FreezePositionZ }

	public class Object
	{
		public string name;

		public static void Destroy(Component component)
		{
			// The component is removed at once, while Unity's Destroy waits until the end of the
			// current frame.
			component?.gameObject.components.Remove(component);
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when a tag is set that is not defined
		/// in the project.
		/// </summary>
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public static GameObject Find(string name) { return all.FirstOrDefault(o => o.activeSelf && o.name == name); }
		public static GameObject FindWithTag(string tag) { return all.FirstOrDefault(o => o.activeSelf && o.tag == tag); }
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		// Calls the method of that name, private ones too, on every component that has one.
		public void SendMessage(string methodName, object value = null)
		{
			// This stub also delivers to inactive objects and stays silent when no component has
			// the method, while Unity sends nothing to inactive objects and by default logs an
			// error for a missing receiver.
			foreach (Component component in components.ToList())
			{
				component.Call(methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal void Call(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			PlayerLoop.invokes.Add((Time.timeSinceLevelLoad + time, this, methodName));
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion localRotation;
		// The unit direction that LookAt turned to.
		public Vector3 forward = new Vector3(0, 0, 1);

		// No hierarchy: the local position is the position.
		public Vector3 localPosition { get { return position; } set { position = value; } }

		public void LookAt(Transform target)
		{
			float distance = Vector3.Distance(position, target.position);
			if (distance > 0)
			{
				forward = new Vector3((target.position.x - position.x) / distance, (target.position.y - position.y) / distance, (target.position.z - position.z) / distance);
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public RigidbodyConstraints constraints;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts = new ContactPoint[0];
	}

	public struct ContactPoint
	{
		public Collider thisCollider;
		public Collider otherCollider;
	}

	public class AudioClip : Object { }
	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip lastPlayed;
		public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
	}

	// Drives its object straight toward the destination, speed units a second.
	public class NavMeshAgent : Behaviour
	{
		public float speed;
		Vector3 destination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		void Update()
		{
			Vector3 from = transform.position;
			float distance = Vector3.Distance(from, destination);
			float step = System.Math.Min(speed * Time.deltaTime, distance) / (distance > 0 ? distance : 1);
			transform.position = new Vector3(from.x + (destination.x - from.x) * step, from.y + (destination.y - from.y) * step, from.z + (destination.z - from.z) * step);
		}
	}

	public static class Mathf
	{
		public static int RoundToInt(float f) { return (int)System.Math.Round(f); }
	}

	public static class Time
	{
		public static float timeSinceLevelLoad { get; internal set; }
		internal static float deltaTime;
	}

	public static class Application
	{
		internal static int? levelToLoad;
		public static int loadedLevel { get; private set; }
		public static void LoadLevel(int index) { levelToLoad = index; }

		internal static void LoadRequestedLevel()
		{
			if (levelToLoad == null)
			{
				return;
			}
			loadedLevel = levelToLoad.Value;
			levelToLoad = null;
			GameObject.all.Clear();
			PlayerLoop.invokes.Clear();
			Time.timeSinceLevelLoad = 0;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return ints.GetValueOrDefault(key); }
		/// <summary>
		/// Values live only in memory for this process, unlike Unity, which keeps them between
		/// runs.
		/// </summary>
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Resources
	{
		// An object named after the path when a file of that name is under Resources/ beside the program.
		public static T Load<T>(string path) where T : Object, new()
		{
			string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
			bool found = Directory.Exists(Path.GetDirectoryName(file)) && Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*").Length > 0;
			return found ? new T { name = path } : null;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are plain settable fields here; Unity's Screen.width and height are read-only.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		// The key is down during the next frame.
		public static void Press(KeyCode key) { pressed.Add(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		internal static void NextFrame()
		{
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
		}
	}

	// The engine's frame: the one call that the host makes to run the game.
	public static class PlayerLoop
	{
		internal static readonly List<(float time, MonoBehaviour target, string methodName)> invokes = new List<(float, MonoBehaviour, string)>();

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.timeSinceLevelLoad += deltaTime;
			Input.NextFrame();
			foreach (Behaviour behaviour in Running().Where(b => !b.started))
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			foreach (Behaviour behaviour in Running())
			{
				behaviour.Call("Update");
			}
			foreach (var due in invokes.Where(i => i.time <= Time.timeSinceLevelLoad).OrderBy(i => i.time).ToList())
			{
				invokes.Remove(due);
				due.target.Call(due.methodName);
			}
			foreach (Behaviour behaviour in Running())
			{
				behaviour.Call("LateUpdate");
			}
			Application.LoadRequestedLevel();
		}

		// The enabled behaviours of active objects, as they stand when the phase begins.
		static List<Behaviour> Running()
		{
			return GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Behaviour>()).Where(b => b.enabled).ToList();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
