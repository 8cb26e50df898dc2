// Stand-in for the part of the Unity engine (namespace UnityEngine) that the scripts use: objects, messages, prefs and device, with nothing drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	// Object
	public class Object
	{
		public string name;
		internal bool destroyed;
		internal bool keep;

		// alive
		internal virtual bool alive => !destroyed;

		// bool: false for null or destroyed
		public static implicit operator bool(Object obj) => obj != null && obj.alive;

		// Destroy: takes effect at the end of the frame
		public static void Destroy(Object obj)
		{
			Engine.doomed.Add(obj);
		}

		// DontDestroyOnLoad
		public static void DontDestroyOnLoad(Object target)
		{
			target.keep = true;
		}
	}

	// GameObject: stands alone, with no parent or children
	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		// GameObject
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.Objects.Add(this);
		}

		// camera
		public Camera camera => GetComponent<Camera>();

		// AddComponent: woken once whoever built it has set its fields
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		// GetComponent
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		// SendMessage: calls that method on each of the object's behaviours
		public void SendMessage(string methodName, object value = null)
		{
			List<MonoBehaviour> receivers = components.OfType<MonoBehaviour>().Where(b => Engine.Method(b, methodName) != null).ToList();
			if (receivers.Count == 0)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
			receivers.ForEach(b => Engine.Call(b, methodName, value));
		}

		// Find: the first live object of that name
		public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);
	}

	// Component
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal override bool alive => !destroyed && gameObject.alive;

		// GetComponent
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	// Behaviour
	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	// MonoBehaviour: gets its messages from the Engine
	public class MonoBehaviour : Behaviour
	{
		internal bool awake;
		internal bool started;
	}

	// Transform
	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;

		// RotateAround: about the axis through its own position, by angle in radians (exact about up, the axis the scripts turn about)
		public void RotateAround(Vector3 axis, float angle)
		{
			eulerAngles = eulerAngles + axis * (angle * 180.0f / (float)Math.PI);
		}
	}

	// Camera
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);

		// main: the live camera on the object named "Main Camera"
		public static Camera main => GameObject.Find("Main Camera")?.camera;
	}

	// Textures and materials
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	// Vector2
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	// Vector3
	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 up = new Vector3(0.0f, 1.0f, 0.0f);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	// Rect
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
	}

	public enum Space { World, Self }
	public enum KeyCode { None, Escape, Home }
	public enum DeviceOrientation { Unknown, Portrait, LandscapeLeft, LandscapeRight }
	public enum ScreenOrientation { Unknown, Portrait, LandscapeLeft, LandscapeRight }

	public class HideInInspector : Attribute
	{
	}

	// PlayerPrefs: in memory, read from a text file at first use, written to it by Save
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> _prefs;
		private static string path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";

		// prefs
		private static Dictionary<string, string> prefs
		{
			get
			{
				if (_prefs == null)
				{
					_prefs = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				}
				return _prefs;
			}
		}

		// Get/Set
		public static int GetInt(string key) => int.TryParse(prefs.GetValueOrDefault(key), out int value) ? value : 0;
		public static float GetFloat(string key) => float.TryParse(prefs.GetValueOrDefault(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0.0f;
		public static void SetInt(string key, int value) => prefs[key] = value.ToString(CultureInfo.InvariantCulture);
		public static void SetFloat(string key, float value) => prefs[key] = value.ToString(CultureInfo.InvariantCulture);
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteAll() => _prefs = new Dictionary<string, string>();

		// Save
		public static void Save()
		{
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	// Application
	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		// LoadLevel: at the end of the frame
		public static void LoadLevel(int index)
		{
			Engine.levelToLoad = index;
		}

		// Quit: saves the prefs, and the host ends the game
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.QuitAsked = true;
			PlayerPrefs.Save();
		}

		// OpenURL: opens nothing
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
			Engine.OpenedURL = url;
		}
	}

	// Device and player
	public static class AudioListener
	{
		public static float volume = 1.0f;
		public static bool pause;
	}

	public static class Screen
	{
		public static int sleepTimeout;
		public static ScreenOrientation orientation;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	// Input: set by the host, standing in for the phone
	public static class Input
	{
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		public static DeviceOrientation deviceOrientation;

		// GetKey
		public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
	}

	public static class Time
	{
		public static readonly float deltaTime = 1.0f / 60.0f;
	}

	public static class Mathf
	{
		// CeilToInt
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	}

	public static class Debug
	{
		// Log
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// Yield instructions
	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}
}
