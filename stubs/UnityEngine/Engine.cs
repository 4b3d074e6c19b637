// Stand-in for the Unity player loop: frames, messages found by name, Invoke and coroutines,
// scene loading and box physics, with the small API that the host and the tests drive it by.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		public static List<string> log = new List<string>();

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Timer> timers = new List<Timer>();
		internal static List<Action> nextFrame = new List<Action>();
		internal static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		internal static int building;
		static int frames;
		internal static string levelToLoad;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal class Timer
		{
			public MonoBehaviour owner;
			public string name;
			public float due;
			public float repeat;
			public Func<bool> ready;
			public Action action;
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				Object.Destroy(go);
			log.Clear();
			timers.Clear();
			nextFrame.Clear();
			scenes.Clear();
			prefabs.Clear();
			touching.Clear();
			levelToLoad = null;
			Time.time = 0;
			Time.timeScale = 1;
			Input.Release();
			PlayerPrefs.prefs.Clear();
			Application.loadedLevelName = null;
			Application.internetReachability = NetworkReachability.NotReachable;
			AppodealAds.Unity.Api.Appodeal.initialized = false;
			AdMobAndroid.loaded = false;
			GPlus.Instance = new GPlus();
			GoogleIAB.Reset();
			com.bribevia.moregames.webViewClass.webView = null;
			com.bribevia.moregames.webViewClass.promo = null;
		}

		public static void Scene(string name, Action build)
		{
			scenes[name] = build;
		}

		public static void Prefab(string path, Func<GameObject> build)
		{
			prefabs[path] = build;
		}

		public static void Load(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.kept)
					Object.Destroy(go);
			Application.loadedLevelName = name;
			if (scenes.TryGetValue(name, out Action build))
				Build(() => { build(); return null; });
		}

		// Objects made by a scene or prefab builder wake once it is done, their fields set.
		internal static GameObject Build(Func<GameObject> build)
		{
			building++;
			try
			{
				return build();
			}
			finally
			{
				building--;
				Awaken();
			}
		}

		public static void Seconds(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
				Frame();
		}

		public static void Click(Vector2 point)
		{
			Input.Press(point, null);
			Frame();
		}

		public static void Key(KeyCode key)
		{
			Input.Press(Input.mousePosition, key);
			Frame();
		}

		public static void DrawGizmos()
		{
			Application.isPlaying = false;
			foreach (MonoBehaviour b in Behaviours())
				Call(b, "OnDrawGizmos", null);
			Application.isPlaying = true;
		}

		static void Frame()
		{
			frames++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			List<Action> actions = nextFrame;
			nextFrame = new List<Action>();
			foreach (Action action in actions)
				try
				{
					action();
				}
				catch (Exception e)
				{
					LogException(e);
				}
			// Start also runs for disabled behaviours on active objects, whereas Unity calls it
			// only for an enabled script.
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && Alive(b))
				{
					b.started = true;
					Call(b, "Start", null);
				}
			if (Time.timeScale > 0)
			{
				Physics.Step();
				Broadcast("FixedUpdate");
			}
			Broadcast("Update");
			foreach (Timer t in timers.ToArray())
			{
				if (t.owner != null && !Alive(t.owner))
					timers.Remove(t);
				else if (timers.Contains(t) && Time.time >= t.due && (t.ready == null || t.ready()))
				{
					if (t.repeat > 0)
						t.due += t.repeat;
					else
						timers.Remove(t);
					t.action();
				}
			}
			Broadcast("OnGUI");
			Input.Release();
			if (levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				Load(name);
			}
		}

		internal static void After(MonoBehaviour owner, float seconds, Action action, string name = null, float repeat = 0)
		{
			timers.Add(new Timer { owner = owner, name = name, due = Time.time + seconds, repeat = repeat, action = action });
		}

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				return;
			}
			if (!more)
				return;
			Timer wait = new Timer { owner = owner, due = Time.time, action = () => Step(owner, routine) };
			if (routine.Current is WaitForSeconds w)
				wait.due += w.seconds;
			else
			{
				int frame = frames;
				wait.ready = () => frames > frame;
			}
			timers.Add(wait);
		}

		internal static void Awaken()
		{
			// Inside a builder, Awake waits until the builder returns; at run time Unity calls
			// Awake from AddComponent itself on an active object.
			if (building > 0)
				return;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake", null);
				}
		}

		static bool Alive(MonoBehaviour b)
		{
			return !b.destroyed && b.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour b)
							found.Add(b);
			return found;
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.enabled && b.started && Alive(b))
					Call(b, message, null);
		}

		internal static bool Send(GameObject go, string message, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				received |= Call(c, message, value);
			return received;
		}

		internal static bool Call(Component target, string message, object value)
		{
			if (target.destroyed)
				return false;
			MethodInfo method = Method(target.GetType(), message);
			if (method == null)
				return false;
			try
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
			}
			return true;
		}

		static void LogException(Exception e)
		{
			string[] stack = (e.StackTrace ?? "").Split('\n');
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + stack[0].Trim());
		}

		static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo found))
			{
				for (Type t = type; found == null && t != null; t = t.BaseType)
					found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						m => m.Name == name && m.GetParameters().Length <= 1);
				methods[(type, name)] = found;
			}
			return found;
		}

		internal static void PhysicsStep(List<Collider> colliders)
		{
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || (!a.rigidbody && !b.rigidbody) || !a.Overlaps(b))
						continue;
					bool entered = !touching.Contains((a, b));
					now.Add((a, b));
					if (a.isTrigger || b.isTrigger)
					{
						if (entered)
							Pair(a, b, "OnTriggerEnter");
						Pair(a, b, "OnTriggerStay");
					}
					else if (entered)
					{
						// Solid contacts get only OnCollisionEnter; Unity also sends
						// OnCollisionStay and OnCollisionExit, which never come here.
						Send(a.gameObject, "OnCollisionEnter", new Collision(b));
						Send(b.gameObject, "OnCollisionEnter", new Collision(a));
					}
				}
			foreach ((Collider a, Collider b) in touching)
				if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && colliders.Contains(a) && colliders.Contains(b))
					Pair(a, b, "OnTriggerExit");
			touching = now;
		}

		static void Pair(Collider a, Collider b, string message)
		{
			Send(a.gameObject, message, b);
			Send(b.gameObject, message, a);
		}
	}
}
