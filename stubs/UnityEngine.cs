// Stand-in for the Unity engine, the host program, which does not run here: the part of its API that the
// game's scripts call, and Host, the engine's loop for the example and the tests (run a frame, set its
// touches and released keys, clear the scene).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events { }
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.Advertisements { }

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

		// The blank placeholder prefabs have no components, so the clone is a bare object.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			// If T is a component type rather than GameObject, this cast gives null, while Unity
			// returns the matching component of the clone.
			return clone as T;
		}

		public static void Destroy(Object obj)
		{
			// Only GameObjects are removed at the end of the frame here; a component passed in is
			// never removed, unlike in Unity.
			if (obj)
				Host.doomed.Add(obj);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			Host.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			// Turning an object off sends no OnDisable here, unlike Unity.
			Host.Wake(this);
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Inactive children are included here, while Unity's GetComponentsInChildren with no
		/// argument skips components on inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>() =>
			components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			T c = Attach(new T());
			Host.Wake(this);
			return c;
		}

		T Attach<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// A name with slashes matches nothing here, while Unity's Find treats it as a path.
		/// </summary>
		public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get => on;
			set { on = value; Host.Wake(gameObject); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, wasLive, started;
		internal bool live => gameObject.activeInHierarchy && enabled && !gameObject.destroyed;

		public void StartCoroutine(IEnumerator routine) => Host.Resume(this, routine);
	}

	/// <summary>
	/// The pose is kept local to the parent, so children move with it; position and rotation are in
	/// the world. No scale.
	/// </summary>
	public class Transform : Component
	{
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get => up == null ? localPosition : up.position + up.rotation * localPosition;
			set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
		}

		public Quaternion rotation
		{
			get => up == null ? localRotation : up.rotation * localRotation;
			set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;

		public Transform parent
		{
			get => up;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = p;
				rotation = r;
				Host.Wake(gameObject);
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public class Rigidbody : Component { public bool freezeRotation; }
	public class RectTransform : Component { public Vector2 anchoredPosition; }
	public class WheelCollider : Component { }
	public class Animator : Behaviour { }
	public class AudioClip : Object { }

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public class Canvas : Behaviour { public RenderMode renderMode; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;
		/// <summary>The clip last played with PlayOneShot: what the speaker gave out last.</summary>
		public AudioClip lastOneShot;

		/// <summary>
		/// isPlaying is set and never cleared here, while in Unity it turns false when the clip
		/// ends or is stopped.
		/// </summary>
		public void Play() => isPlaying = true;
		public void PlayOneShot(AudioClip oneShot) => lastOneShot = oneShot;
	}

	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>The box in the world, as an axis-aligned bounding box.</summary>
		public Bounds bounds
		{
			get
			{
				Quaternion r = transform.rotation;
				Vector3 a = r * new Vector3(size.x / 2, 0, 0), b = r * new Vector3(0, size.y / 2, 0), c = r * new Vector3(0, 0, size.z / 2);
				return new Bounds(transform.position + r * center, new Vector3(
					Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(c.x), Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(c.y), Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(c.z)));
			}
		}
	}

	public class HideInInspector : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed values here; Unity reports the actual screen size.
		/// </summary>
		public static int width => 1920;
		public static int height => 1080;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum KeyCode { Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static int touchCount => Host.touches.Count;
		public static Touch GetTouch(int index) => Host.touches[index];
		public static bool GetKeyUp(KeyCode key) => Host.keysUp.Contains(key);
	}

	/// <summary>Kept in a small text file in the current folder, so progress outlives a run.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;

		/// <summary>
		/// Each SetInt rewrites the file here, while Unity keeps changes in memory until
		/// PlayerPrefs.Save or a normal quit writes them.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			Values.Clear();
			File.Delete(file);
		}
	}

	public static class Application
	{
		public static void OpenURL(string url) => Console.WriteLine("Opening " + url);
		public static void Quit() => Host.quit = true;
	}

	/// <summary>
	/// The engine's loop: Awake when a behaviour first stands in an active object, OnEnable each time it
	/// becomes active, Start once before its first Update, then Update, the coroutines and LateUpdate
	/// each frame, for active and enabled behaviours only. Destroy takes effect at the end of the frame.
	/// </summary>
	public static class Host
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static List<Touch> touches = new List<Touch>();
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static bool quit;
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static double time;

		public static void Clear()
		{
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			touches.Clear();
			keysUp.Clear();
			quit = false;
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			var behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in behaviours.Where(b => b.live && !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			foreach (var b in behaviours.Where(b => b.live))
				Send(b, "Update");
			// A routine that yields null during this frame's Update is due at the current time, so
			// it resumes in the same frame, while Unity resumes it in the next.
			foreach (var r in routines.ToList().Where(r => time >= r.at && r.owner.live))
			{
				routines.Remove(r);
				Resume(r.owner, r.routine);
			}
			foreach (var b in behaviours.Where(b => b.live))
				Send(b, "LateUpdate");

			foreach (var g in doomed.OfType<GameObject>().SelectMany(g => g.GetComponentsInChildren<Transform>()).ToList())
			{
				g.gameObject.destroyed = true;
				g.parent?.children.Remove(g);
				objects.Remove(g.gameObject);
			}
			doomed.Clear();
			touches = touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled).Select(t => new Touch { position = t.position, phase = TouchPhase.Stationary }).ToList();
			keysUp.Clear();
		}

		internal static void Wake(GameObject root)
		{
			foreach (var b in root.GetComponentsInChildren<MonoBehaviour>())
			{
				if (b.gameObject.activeInHierarchy && !b.awake)
				{
					b.awake = true;
					Send(b, "Awake");
				}
				bool wasLive = b.wasLive;
				b.wasLive = b.live;
				if (b.live && !wasLive)
					Send(b, "OnEnable");
			}
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (routine.MoveNext())
					routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			}
			catch (Exception e)
			{
				Log(e);
			}
		}

		static void Send(MonoBehaviour b, string message)
		{
			var key = (b.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo m))
				messages[key] = m = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try
			{
				m?.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Log(e.InnerException);
			}
		}

		/// <summary>An exception is printed and the game goes on, as the engine does.</summary>
		public static void Log(Exception e) =>
			Console.WriteLine($"{e.GetType().Name}: {e.Message} {e.StackTrace?.Split('\n')[0].Trim()}");
	}
}
