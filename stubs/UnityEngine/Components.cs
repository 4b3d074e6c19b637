// Stand-in for Unity's built-in components (GUI layers, camera, box physics, rendering, sound,
// animation, particles) and the assets they hold: no drawing, no sound, only their state and
// the log of what would be seen or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = Color.white;

		public Rect GetScreenRect()
		{
			// Ignores transform.localScale, which Unity adds to the rect as a fraction of the
			// screen; only the position and pixelInset count here.
			return new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		public static Camera main
		{
			get
			{
				// Unity returns only an enabled camera; this stub skips the camera's enabled
				// check.
				foreach (GameObject go in Engine.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera camera)
						return camera;
				return null;
			}
		}

		// An orthographic camera looking along +z.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 offset = new Vector3((position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, (position.y / Screen.height - 0.5f) * 2 * orthographicSize, 0);
			return new Ray(transform.position + offset, new Vector3(0, 0, 1));
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal float Extent(int axis, int side)
		{
			return transform.position[axis] + side * System.Math.Abs(transform.localScale[axis]) / 2;
		}

		internal bool Overlaps(Collider other)
		{
			for (int axis = 0; axis < 3; axis++)
				if (Extent(axis, 1) <= other.Extent(axis, -1) || other.Extent(axis, 1) <= Extent(axis, -1))
					return false;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Velocity is only stored: nothing moves the body or applies gravity, as Unity's physics
		/// would.
		/// </summary>
		public Vector3 velocity;
	}

	public class Collision
	{
		public Collider collider;

		internal Collision(Collider other)
		{
			collider = other;
		}

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		static List<Collider> Colliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy && go.GetComponent<Collider>() is Collider c && c.enabled)
					found.Add(c);
			return found;
		}

		internal static void Step()
		{
			Engine.PhysicsStep(Colliders());
		}

		// The nearest box the ray enters (the slab test).
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider c in Colliders())
			{
				float enter = 0, exit = float.MaxValue;
				for (int axis = 0; axis < 3 && enter <= exit; axis++)
				{
					float o = ray.origin[axis], d = ray.direction[axis];
					float low = c.Extent(axis, -1), high = c.Extent(axis, 1);
					if (d == 0)
					{
						if (o < low || o > high)
							exit = -1;
						continue;
					}
					float t1 = (low - o) / d, t2 = (high - o) / d;
					enter = System.Math.Max(enter, System.Math.Min(t1, t2));
					exit = System.Math.Min(exit, System.Math.Max(t1, t2));
				}
				if (enter <= exit && enter < nearest)
				{
					nearest = enter;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	public class Texture2D : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object
	{
	}

	public class Material
	{
		public Texture2D mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// True here, whereas Unity's AudioSource.loop defaults to false.
		/// </summary>
		public bool loop = true;

		public void Play()
		{
			Debug.Log("Sound: " + (clip ? clip.name : "nothing"));
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Debug.Log("Sound: " + (clip ? clip.name : "nothing") + " at " + position);
		}
	}

	public class ParticleSystem : Component
	{
		public void Play()
		{
			Debug.Log("Particles: " + name);
		}
	}

	public class Animation : Behaviour
	{
		string clip;
		float end;

		public void Play(string animation)
		{
			if (IsPlaying(animation))
				return;
			clip = animation;
			// Every clip counts as one second long, whatever its actual length.
			end = Time.time + 1;
			Debug.Log("Animation: " + name + " " + animation);
		}

		public bool IsPlaying(string animation)
		{
			return clip == animation && Time.time < end;
		}
	}
}
