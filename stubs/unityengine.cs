// A stand-in for the Unity engine, not Unity itself: only the members that the game's scripts and its
// start call, doing their work in plain C#, and in `loop` the engine's player loop that runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		// Clones the original's whole GameObject, re-points references into it at the clone's parts and
		// puts the clone's root in the scene at the given place.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			var root = copy(((Component)original).gameObject, map);
			root.transform.localPosition = position;
			root.transform.localRotation = rotation;
			foreach (var k in map.Values.OfType<Component>())
				for (var t = k.GetType(); t != null; t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var v = f.GetValue(k);
						if (v != null && map.ContainsKey(v))
							f.SetValue(k, map[v]);
					}
			return (Object)map[original];
		}

		static GameObject copy(GameObject g, Dictionary<object, object> map)
		{
			var c = new GameObject(g.name) { active = g.active };
			map[g] = c;
			map[g.transform] = c.transform;
			c.transform.localPosition = g.transform.localPosition;
			c.transform.localRotation = g.transform.localRotation;
			foreach (var k in g.components.Skip(1))
			{
				var n = (Component)k.MemberwiseClone();
				n.gameObject = c;
				c.components.Add(n);
				map[k] = n;
			}
			foreach (var child in g.transform.children)
				copy(child.gameObject, map).transform.parent = c.transform;
			return c;
		}

		// The GameObject and its children leave the scene at the end of the frame.
		public static void Destroy(Object o)
		{
			// The argument must be a GameObject. In Unity, Destroy on a component removes just
			// that component; here a component fails the cast and throws.
			loop.doomed.Add((GameObject)o);
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return loop.scene.Where(g => g.live).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		public bool active = true;
		internal bool dead;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			loop.scene.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		internal bool live { get { return !dead && active && (transform.parent == null || transform.parent.gameObject.live); } }

		public T AddComponent<T>() where T : Component, new()
		{
			var k = new T { gameObject = this };
			components.Add(k);
			return k;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(string type)
		{
			return components.Find(k => k.GetType().Name == type);
		}

		public static GameObject Find(string name)
		{
			return loop.scene.Find(g => g.name == name && g.live);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public Animation animation { get { return gameObject.GetComponent<Animation>(); } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine_Auto(IEnumerator routine)
		{
			loop.resume(this, routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.Euler(0, 0, 0);
		internal List<Transform> children = new List<Transform>();
		Transform up;

		// Keeps the local position and rotation.
		public Transform parent
		{
			get { return up; }
			// Unity's parent setter keeps the world position instead, so here a child's world
			// position changes with its new parent.
			set
			{
				if (up != null) up.children.Remove(this);
				up = value;
				if (up != null) up.children.Add(this);
			}
		}

		public Quaternion rotation { get { return up == null ? localRotation : up.rotation * localRotation; } }

		public Vector3 position
		{
			get { return up == null ? localPosition : up.position + up.rotation * localPosition; }
			set { localPosition = up == null ? value : up.rotation.inverse * (value - up.position); }
		}

		public Transform FindChild(string name)
		{
			return children.Find(c => c.name == name);
		}

		public void Translate(Vector3 v)
		{
			position += rotation * v;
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

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return a + b * -1; }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		// Degrees about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return turn(0, 1, 0, y) * turn(1, 0, 0, x) * turn(0, 0, 1, z);
		}

		static Quaternion turn(float x, float y, float z, float degrees)
		{
			var s = MathF.Sin(degrees * MathF.PI / 360);
			return new Quaternion(x * s, y * s, z * s, MathF.Cos(degrees * MathF.PI / 360));
		}

		internal Quaternion inverse { get { return new Quaternion(-x, -y, -z, w); } }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var r = q * new Quaternion(v.x, v.y, v.z, 0) * q.inverse;
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time;
		/// <summary>
		/// A fixed 1/30 s times the scale, unlike Unity, where deltaTime is the measured length of
		/// the last frame.
		/// </summary>
		public static float deltaTime { get { return loop.frame * timeScale; } }
	}

	public static class Random
	{
		static System.Random r = new System.Random();

		public static int Range(int min, int max)
		{
			return r.Next(min, max);
		}
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum TouchPhase { Began }

	// 800 x 480; a touch's y counts from the bottom.
	public static class Screen
	{
		public static int height = 480;
	}

	public static class Application
	{
		public static void OpenURL(string url)
		{
			Console.WriteLine("opens " + url);
		}
	}

	// Kept in memory while the program runs.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int value)
		{
			return ints.TryGetValue(key, out var v) ? v : value;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	// Game time, so a pause stops it.
	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public void Play()
		{
			Console.WriteLine(name + " sounds");
		}

		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine(name + " sounds " + clip.name);
		}
	}

	// A clip plays for one second of game time; a new one takes the place of the last.
	public class Animation : Component
	{
		string clip;
		float began;

		public void Play(string clip)
		{
			this.clip = clip;
			began = Time.time;
			Console.WriteLine(name + " plays " + clip);
		}

		public void CrossFade(string clip)
		{
			// Switches at once with no blend, unlike Unity's CrossFade, which fades between the
			// clips over time.
			Play(clip);
		}

		public void Stop()
		{
			clip = null;
		}

		public bool IsPlaying(string clip)
		{
			return this.clip == clip && Time.time - began < 1;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	// The player loop: frames of 1/30 s of Start, Update, coroutines, trigger contacts, then removals.
	public static class loop
	{
		public const float frame = 1f / 30;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		static List<(MonoBehaviour owner, IEnumerator routine, float until, int since)> waiting = new List<(MonoBehaviour, IEnumerator, float, int)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static int frames;

		public static void clear()
		{
			scene.Clear();
			doomed.Clear();
			waiting.Clear();
			touching.Clear();
		}

		public static void run(float seconds)
		{
			for (var n = (int)Math.Round(seconds / frame); n > 0; n--)
				step();
		}

		static void step()
		{
			frames++;
			Time.time += Time.deltaTime;
			var scripts = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (var b in scripts.Where(b => !b.started))
			{
				b.started = true;
				send(b, "Start");
			}
			foreach (var b in scripts)
				send(b, "Update");
			foreach (var c in waiting.ToList())
				if (c.since < frames && c.until <= Time.time)
				{
					waiting.Remove(c);
					if (!c.owner.gameObject.dead)
						resume(c.owner, c.routine);
				}
			var colliders = Object.FindObjectsOfType<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			foreach (var a in colliders)
				foreach (var b in colliders)
				{
					var d = a.transform.position - b.transform.position;
					// A contact here means centres under 1 unit apart, whatever the colliders'
					// shapes, and needs no Rigidbody, unlike Unity, which tests the shapes and
					// sends OnTriggerEnter only when one of the pair has a Rigidbody.
					if (a != b && (a.isTrigger || b.isTrigger) && d.x * d.x + d.y * d.y + d.z * d.z < 1 && now.Add((a, b)) && !touching.Contains((a, b)))
						foreach (var k in a.gameObject.components.OfType<MonoBehaviour>().ToList())
							send(k, "OnTriggerEnter", b);
				}
			touching = now;
			foreach (var g in doomed)
			{
				drop(g);
				g.transform.parent = null;
			}
			doomed.Clear();
			Input.touches = new Touch[0];
		}

		static void drop(GameObject g)
		{
			g.dead = true;
			scene.Remove(g);
			g.transform.children.ForEach(c => drop(c.gameObject));
		}

		// The scripts' own methods are found by name; one that returns IEnumerator runs as a coroutine.
		static void send(MonoBehaviour b, string message, params object[] args)
		{
			var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.Invoke(b, args) is IEnumerator routine)
				resume(b, routine);
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its game time.
		internal static void resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				waiting.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frames));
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
