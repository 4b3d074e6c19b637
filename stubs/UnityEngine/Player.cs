// Stand-in for Unity's static services (Application, Screen, Time, Input, Debug, Gizmos, GUI,
// PlayerPrefs, Resources), coroutine waits, WWW and the inspector attributes that src/ uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum KeyCode { Escape }

	public class HideInInspector : Attribute
	{
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static string dataPath;
		public static bool isPlaying = true;
		public static NetworkReachability internetReachability;

		public static void LoadLevel(string name)
		{
			Engine.levelToLoad = name;
		}

		/// <summary>
		/// Only logs the address; Unity opens it in the system browser or a matching app.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 800, unlike Unity's real screen size.
		/// </summary>
		public static int width = 1280;
		public static int height = 800;
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		static bool pressed;
		static KeyCode? key;

		public static Vector3 mousePosition;

		/// <summary>
		/// A pointer press counts as one touch; Unity counts mouse clicks as none.
		/// </summary>
		public static int touchCount { get { return pressed ? 1 : 0; } }

		internal static void Press(Vector2 point, KeyCode? keyDown)
		{
			mousePosition = point;
			pressed = keyDown == null;
			key = keyDown;
		}

		internal static void Release()
		{
			pressed = false;
			key = null;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return pressed && button == 0;
		}

		public static bool GetKeyDown(KeyCode code)
		{
			return key == code;
		}

		/// <summary>
		/// Ignores the index, whereas Unity throws for an index not below touchCount.
		/// </summary>
		public static Touch GetTouch(int index)
		{
			return new Touch { position = mousePosition };
		}
	}

	public static class GUI
	{
		// GUI rects count y from the top of the screen.
		public static bool Button(Rect position, string text)
		{
			return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.log.Add("" + message);
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Log("Error: " + message);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
			Log("Line " + start + " to " + end + " " + color);
		}
	}

	public static class Gizmos
	{
		public static Color color = Color.white;

		public static void DrawWireSphere(Vector3 center, float radius)
		{
			Debug.Log("Sphere " + center + " radius " + radius + " " + color);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only, so lost between runs, unlike Unity's.
		/// </summary>
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key)
		{
			return prefs.TryGetValue(key, out object value) && value is int i ? i : 0;
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}

		public static string GetString(string key, string defaultValue)
		{
			return prefs.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			string folder = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			if (Directory.Exists(folder))
				foreach (string file in Directory.GetFiles(folder, name + ".*"))
					switch (Path.GetExtension(file))
					{
						case ".xml":
						case ".txt":
							return new TextAsset { name = name, text = File.ReadAllText(file) };
						case ".wav":
						case ".ogg":
							return new AudioClip { name = name };
					}
			return Engine.prefabs.TryGetValue(path, out Func<GameObject> build) ? new GameObject(name, build) : null;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Coroutine
	{
	}

	// A real HTTP GET, done by the time the constructor returns.
	public class WWW
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		string url;
		byte[] bytes;

		public string error;

		public WWW(string url)
		{
			this.url = url;
			try
			{
				HttpResponseMessage response = client.GetAsync(url).Result;
				if (response.IsSuccessStatusCode)
					bytes = response.Content.ReadAsByteArrayAsync().Result;
				else
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		public string text
		{
			get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); }
		}

		/// <summary>
		/// An empty texture named by the address, whatever came back; Unity decodes the downloaded
		/// image.
		/// </summary>
		public Texture2D texture
		{
			get { return new Texture2D { name = url }; }
		}
	}
}
