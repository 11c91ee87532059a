// Stand-in for the Unity engine, not Unity itself: time, input, screen, application, scenes, data
// loading, cameras and the device calls that the project's scripts make. No device is driven: what
// would go to one is recorded in World.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
	}

	// The host sets the pointer and the touches; mouseButtonDown lasts one frame.
	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
		public static bool mouseButtonDown { get; set; }
		public static bool mouseButtonHeld { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];

		public static int touchCount => touches.Length;

		public static Touch GetTouch(int index) => touches[index];

		public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;

		public static bool GetMouseButton(int button) => button == 0 && mouseButtonHeld;
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft, AutoRotation }

	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.AutoRotation;
		public static bool fullScreen { get; set; }
	}

	public static class Application
	{
		public static string persistentDataPath => World.DataPath();

		public static void OpenURL(string url) => World.OpenedUrls.Add(url);

		public static void LoadLevel(int index) => World.LoadScene(index.ToString());
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class TextAsset : Object
	{
		public string text { get; }

		internal TextAsset(string text) => this.text = text;
	}

	public static class Resources
	{
		// Reads the file of that name, whatever its extension, from the Resources folder beside the build.
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset(File.ReadAllText(file));
		}
	}

	public static class JsonUtility
	{
		// Fills public and [SerializeField] fields, arrays and nested [Serializable] classes.
		public static T FromJson<T>(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json))
				return (T)Read(document.RootElement, typeof(T));
		}

		private static object Read(JsonElement element, Type type)
		{
			if (type.IsArray)
			{
				Array array = Array.CreateInstance(type.GetElementType(), element.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in element.EnumerateArray())
					array.SetValue(Read(item, type.GetElementType()), i++);
				return array;
			}
			if (type == typeof(string) || type.IsPrimitive || type.IsEnum)
				return element.Deserialize(type);
			object target = Activator.CreateInstance(type, true);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && element.TryGetProperty(f.Name, out JsonElement value))
					f.SetValue(target, Read(value, f.FieldType));
			}
			return target;
		}
	}

	// A plain orthographic camera: one world unit to a screen pixel, the screen's centre on the camera.
	public class Camera : Behaviour
	{
		public static Camera main => FindObjectOfType<Camera>();

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + position.x - Screen.width / 2f, c.y + position.y - Screen.height / 2f, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(position.x - c.x + Screen.width / 2f, position.y - c.y + Screen.height / 2f, position.z - c.z);
		}
	}

	public class Canvas : Behaviour
	{
		public int sortingOrder { get; set; }
		public Camera worldCamera { get; set; }
	}

	public static class RectTransformUtility
	{
		// With no camera the canvas overlays the screen, so a screen point is a world point.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 world = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
			localPoint = world - rect.position;
			return true;
		}
	}

	public class Animator : Behaviour
	{
		public List<string> triggers { get; } = new List<string>();

		public void SetTrigger(string name) => triggers.Add(name);
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

	public static class Handheld
	{
		// The device's player plays the movie; here the address is recorded and nothing is decoded.
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			World.Movies.Add(path);
			return true;
		}
	}

	public enum TouchScreenKeyboardType { Default, NumberPad }

	// The host sets text and done as a user types.
	public class TouchScreenKeyboard
	{
		public string text { get; set; }
		public bool done { get; set; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection)
		{
			return World.Keyboard = new TouchScreenKeyboard { text = text };
		}
	}

	// There is no Android here: each call is recorded in World.AndroidCalls as class.member(arguments).
	public class AndroidJavaObject
	{
		private readonly string description;

		public AndroidJavaObject(string className, params object[] args)
		{
			description = args.Length == 0 ? className : className + "(" + string.Join(", ", args) + ")";
		}

		public override string ToString() => description;

		public T GetStatic<T>(string fieldName) => (T)(object)Record(fieldName, null);

		public T CallStatic<T>(string methodName, params object[] args) => (T)(object)Record(methodName, args);

		public void Call(string methodName, params object[] args) => Record(methodName, args);

		private AndroidJavaObject Record(string member, object[] args)
		{
			AndroidJavaObject result = args == null ? new AndroidJavaObject(description + "." + member) : new AndroidJavaObject(description + "." + member, args);
			World.AndroidCalls.Add(result.description);
			return result;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => World.LoadScene(sceneName);
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		private readonly Dictionary<string, float> values = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			values[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
	}
}

namespace UnityEngine.Analytics
{
	// The analytics service's stand-in: each event is recorded in World.AnalyticsEvents.
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			World.AnalyticsEvents.Add((customEventName, eventData));
		}
	}
}
