// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts call, plus
// Host, through which the host program (example/) builds scenes and runs frames as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object reads as false, as in Unity.
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static void Destroy(Object o)
		{
			o.destroyed = true;
			if (o is GameObject g)
			{
				Host.objects.Remove(g);
				foreach (var c in g.components)
					c.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object o)
		{
			((GameObject) o).kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { name = name, gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		// Calls the method of that name, taking none or one argument, on every component that has
		// one; a method that returns IEnumerator runs as a coroutine.
		public void SendMessage(string methodName, object value = null)
		{
			var found = false;
			foreach (var c in components.ToList())
				found |= Host.Call(c, methodName, value);
			if (!found)
				throw new MissingMethodException("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return gameObject.GetComponent(type);
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Host.Step(new Host.Coroutine { owner = this, routine = routine });
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion localRotation;
		public Transform parent;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color(.5f, .5f, .5f, .5f);

		public bool HitTest(Vector2 point)
		{
			return point.x >= pixelInset.x && point.x < pixelInset.x + pixelInset.width
				&& point.y >= pixelInset.y && point.y < pixelInset.y + pixelInset.height;
		}
	}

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
	}

	public struct Vector2
	{
		public float x, y;
		public static readonly Vector2 zero = new Vector2(0, 0);

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	// Held as its Euler angles in degrees, which is all the scripts read and write.
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		// The rotation that looks along forward: its yaw, 0 to 360 degrees as Unity reports it.
		public static Quaternion LookRotation(Vector3 forward)
		{
			var yaw = (float) (Math.Atan2(forward.x, forward.z) * 180 / Math.PI);
			return new Quaternion { eulerAngles = new Vector3(0, (yaw + 360) % 360, 0) };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// Set by the host.
	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static float dpi = 320;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 1 / 30f;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> keys;

		// Read from the file in the working folder at first use.
		static Dictionary<string, string> Keys
		{
			get
			{
				if (keys == null)
				{
					keys = new Dictionary<string, string>();
					if (File.Exists(file))
						foreach (var line in File.ReadAllLines(file))
							keys[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
				return keys;
			}
		}

		public static bool HasKey(string key)
		{
			return Keys.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return HasKey(key) ? int.Parse(Keys[key]) : defaultValue;
		}

		public static string GetString(string key)
		{
			return HasKey(key) ? Keys[key] : "";
		}

		public static void SetInt(string key, int value)
		{
			Keys[key] = value.ToString();
		}

		public static void SetString(string key, string value)
		{
			Keys[key] = value;
		}

		public static void DeleteAll()
		{
			Keys.Clear();
		}

		public static void Save()
		{
			File.WriteAllLines(file, Keys.Select(k => k.Key + "=" + k.Value));
		}
	}

	// Prints what it is asked and keeps it for the host.
	public static class Application
	{
		public static string levelToLoad;
		public static string openedURL;
		public static bool quitRequested;

		public static void LoadLevel(string name)
		{
			Console.WriteLine("Application.LoadLevel: " + name);
			levelToLoad = name;
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			quitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Application.OpenURL: " + url);
			openedURL = url;
		}
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets()
		{
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Mathf
	{
		public static float Sqrt(float f)
		{
			return (float) Math.Sqrt(f);
		}
	}

	public static class SystemInfo
	{
		public static string operatingSystem = Environment.OSVersion.ToString();
	}

	// The device's display only: UnityPlayer's activity, its window manager and display, and the
	// DisplayMetrics that getMetrics fills from Screen. Any other class or call throws, as on a
	// machine that lacks it.
	public class AndroidJavaObject
	{
		static readonly Dictionary<string, string> returns = new Dictionary<string, string>
		{
			{ "com.unity3d.player.UnityPlayer.currentActivity", "android.app.Activity" },
			{ "android.app.Activity.getWindowManager", "android.view.WindowManager" },
			{ "android.view.WindowManager.getDefaultDisplay", "android.view.Display" },
		};
		static readonly string[] classes = { "com.unity3d.player.UnityPlayer", "android.util.DisplayMetrics" };
		readonly string className;
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public AndroidJavaObject(string className) : this(className, classes.Contains(className))
		{
		}

		AndroidJavaObject(string className, bool known)
		{
			if (!known)
				throw new Exception("java.lang.ClassNotFoundException: " + className);
			this.className = className;
		}

		public T GetStatic<T>(string fieldName)
		{
			return Call<T>(fieldName);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			if (!returns.TryGetValue(className + "." + methodName, out var returned))
				throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
			return (T) (object) new AndroidJavaObject(returned, true);
		}

		public void Call(string methodName, params object[] args)
		{
			if (className + "." + methodName != "android.view.Display.getMetrics")
				throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
			var metrics = ((AndroidJavaObject) args[0]).fields;
			metrics["widthPixels"] = Screen.width;
			metrics["heightPixels"] = Screen.height;
			metrics["densityDpi"] = (int) Screen.dpi;
			metrics["density"] = metrics["scaledDensity"] = Screen.dpi / 160;
			metrics["xdpi"] = metrics["ydpi"] = Screen.dpi;
		}

		public T Get<T>(string fieldName)
		{
			return (T) fields[fieldName];
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	// The host program's side of the engine.
	public static class Host
	{
		internal class Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public float resumeAt;
		}

		// Every live object, in the order it was made.
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		// Builds the named scene when a level loads.
		public static Action<string> buildScene;

		// Destroys every object and forgets what the engine was asked.
		public static void Reset()
		{
			foreach (var g in objects.ToList())
				Object.Destroy(g);
			coroutines.Clear();
			Input.touches = new Touch[0];
			Time.time = 0;
			Application.levelToLoad = Application.openedURL = null;
			Application.quitRequested = false;
		}

		// Runs one frame as Unity does; says whether a level was loaded at its end.
		public static bool RunFrame()
		{
			var behaviours = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			var starting = behaviours.Where(b => !b.started).ToList();
			foreach (var b in starting)
			{
				b.started = true;
				Call(b, "Awake", null);
				Call(b, "Main", null);
			}
			foreach (var b in starting.Where(b => b))
				Call(b, "Start", null);
			foreach (var b in behaviours.Where(b => b && b.enabled && b.gameObject.activeInHierarchy))
				Call(b, "Update", null);
			// Frame times add up in float, so a wait that ends within a millisecond is over.
			foreach (var c in coroutines.ToList().Where(c => c.resumeAt - Time.time < 1e-3f))
				Step(c);
			Time.time += Time.deltaTime;
			var level = Application.levelToLoad;
			if (level == null)
				return false;
			Application.levelToLoad = null;
			foreach (var g in objects.Where(g => !g.kept).ToList())
				Object.Destroy(g);
			buildScene(level);
			return true;
		}

		internal static void Step(Coroutine c)
		{
			coroutines.Remove(c);
			if (!c.owner || !c.routine.MoveNext())
				return;
			var wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = Time.time + (wait == null ? Time.deltaTime : wait.seconds);
			coroutines.Add(c);
		}

		// Calls the target's method of that name taking none or one argument; says whether it had one.
		internal static bool Call(Component target, string methodName, object value)
		{
			var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
			if (method == null)
				return false;
			var result = method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			if (result is IEnumerator routine)
				((MonoBehaviour) target).StartCoroutine(routine);
			return true;
		}
	}
}
