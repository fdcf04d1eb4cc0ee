// Stand-in for the Unity player: Engine is the host's side (clear the world before a scene is built,
// set the pointer, run a frame, quit); Input, Time, Application, Screen, Debug, Random and PlayerPrefs
// are the engine's static services as the scripts call them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		private static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
		private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public static void Clear()
		{
			objects.Clear();
			components.Clear();
			pendingDestroy.Clear();
			awoken.Clear();
			started.Clear();
			Input.held = Input.down = Input.up = false;
			Time.timeScale = 1;
		}

		// Sets the pointer, in screen pixels from the bottom left, for the next frame.
		public static void Pointer(float x, float y, bool pressed)
		{
			Input.down = pressed && !Input.held;
			Input.up = !pressed && Input.held;
			Input.held = pressed;
			Input.mousePosition = new Vector3(x, y, 0);
		}

		/// <summary>
		/// Sends only Awake, Start and Update: unlike Unity, no LateUpdate, OnEnable, OnDisable or
		/// OnDestroy is sent, and a Start written as an IEnumerator coroutine is only called, so
		/// its body never runs.
		/// </summary>
		public static void Frame()
		{
			foreach (MonoBehaviour behaviour in Running())
			{
				Awake(behaviour);
				if (started.Add(behaviour))
				{
					Send(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in Running().Where(started.Contains))
			{
				Send(behaviour, "Update");
			}
			foreach (Object obj in pendingDestroy.ToArray())
			{
				Kill(obj);
			}
			pendingDestroy.Clear();
			Input.down = Input.up = false;
		}

		public static void Quit()
		{
			foreach (MonoBehaviour behaviour in Running())
			{
				Send(behaviour, "OnApplicationQuit");
			}
		}

		// The behaviours as they are now, each checked again when the loop reaches it.
		private static IEnumerable<MonoBehaviour> Running()
		{
			return components.OfType<MonoBehaviour>().ToArray().Where(b => !b.destroyed && b.gameObject.activeInHierarchy);
		}

		internal static void Awake(MonoBehaviour behaviour)
		{
			if (behaviour.gameObject.activeInHierarchy && awoken.Add(behaviour))
			{
				Send(behaviour, "Awake");
			}
		}

		internal static void Send(MonoBehaviour behaviour, string name)
		{
			Type type = behaviour.GetType();
			if (!messages.TryGetValue((type, name), out MethodInfo method))
			{
				method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				messages[(type, name)] = method;
			}
			method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		private static void Kill(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			obj.destroyed = true;
			if (obj is GameObject gameObject)
			{
				objects.Remove(gameObject);
				foreach (Component component in gameObject.components)
				{
					component.destroyed = true;
					components.Remove(component);
				}
				foreach (Transform child in gameObject.transform.children.ToArray())
				{
					Kill(child.gameObject);
				}
				gameObject.transform.parent = null;
			}
			else if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
				components.Remove(component);
			}
		}
	}

	public static class Input
	{
		internal static bool held, down, up;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && up;
		}

		/// <summary>
		/// Only the left button exists here; other buttons always read false, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button)
		{
			return button == 0 && held;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;

		/// <summary>
		/// A fixed step, 1/60 s times timeScale unless targetFrameRate is set, unlike Unity, which
		/// measures the real frame time.
		/// </summary>
		public static float deltaTime => timeScale / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		// This stands in for the phone's player, not the editor.
		public static bool isEditor => false;

		// The phone's store or browser: the URL is printed.
		public static void OpenURL(string url)
		{
			Debug.Log("Open URL: " + url);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 640 by 960, unlike Unity, which reports the device's screen.
		/// </summary>
		public const int width = 640;
		public const int height = 960;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	// Kept in playerprefs.txt in the working folder, written on each change.
	public static class PlayerPrefs
	{
		private const string file = "playerprefs.txt";
		private static Dictionary<string, int> prefs;

		private static Dictionary<string, int> Prefs => prefs ??= File.Exists(file)
			? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
			: new Dictionary<string, int>();

		public static bool HasKey(string key)
		{
			return Prefs.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return Prefs.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Prefs[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		private static void Save()
		{
			File.WriteAllLines(file, Prefs.Select(pair => pair.Key + "=" + pair.Value));
		}
	}
}
