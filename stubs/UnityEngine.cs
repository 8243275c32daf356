// Stand-in for the Unity engine (UnityEngine), which cannot run here: the members the scripts call, on plain
// objects, and Engine, the frame loop that the start drives in the engine's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// Takes effect at once and accepts only a GameObject here, where a component throws an
		/// invalid cast. Unity also destroys components and waits until the end of the frame to
		/// destroy.
		/// </summary>
		public static void Destroy(Object o)
		{
			GameObject g = (GameObject)o;
			g.destroyed = true;
			Engine.objects.Remove(g);
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform t in g.transform.children) Destroy(t.gameObject);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			// Casts to Component, so passing a GameObject throws here, unlike Unity, which accepts
			// either.
			Transform t = ((Component)o).transform;
			while (t.parent) t = t.parent;
			t.gameObject.kept = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>
		/// Returns nothing here, unlike Unity, which returns a Coroutine handle.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Engine.step(this, routine); }

		public void StartCoroutine(string method)
		{
			StartCoroutine((IEnumerator)GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
		}

		public void InvokeRepeating(string method, float delay, float rate) { StartCoroutine(repeat(method, delay, rate)); }

		IEnumerator repeat(string method, float delay, float rate)
		{
			yield return new WaitForSeconds(delay);
			while (true)
			{
				Engine.call(this, method, null);
				yield return new WaitForSeconds(rate);
			}
		}
	}

	public class ScriptableObject : Object { }

	public class GameObject : Object
	{
		public Transform transform;
		public string tag;
		public bool activeSelf = true;
		public List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		/// <summary>
		/// Only sets the flag here; Unity also sends OnEnable or OnDisable to the object's scripts.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public void SendMessage(string method, object value = null)
		{
			bool found = false;
			foreach (Component c in components.ToList()) found |= Engine.call(c, method, value);
			// Logs and goes on here, unlike Unity, whose default SendMessage reports a missing
			// receiver as an error.
			if (!found) Debug.Log("SendMessage " + method + " has no receiver!");
		}

		public static GameObject Find(string path)
		{
			string[] p = path.Split(new[] { '/' }, 2);
			foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy))
			{
				if (p.Length == 1 && g.name == path) return g;
				Transform t = p.Length > 1 && g.name == p[0] && !g.transform.parent ? g.transform.FindChild(p[1]) : null;
				if (t && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		internal List<Transform> children = new List<Transform>();
		Transform up;
		Vector3 angles;

		/// <summary>
		/// Setting null throws here, and the old parent keeps this child in its list. Unity
		/// detaches the transform from its former parent and moves it to the root on null.
		/// </summary>
		public Transform parent { get { return up; } set { up = value; value.children.Add(this); } }
		public Vector3 localEulerAngles { get { return angles; } set { angles = new Vector3(deg(value.x), deg(value.y), deg(value.z)); } }
		public Vector3 position { get { return up ? up.position + up.dir(localPosition) : localPosition; } }

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 r = dir(new Vector3(1, 0, 0)), u = dir(new Vector3(0, 1, 0)), f = dir(new Vector3(0, 0, 1));
				return new Vector3(deg(-Math.Asin(f.y) / Mathf.Deg2Rad), deg(Math.Atan2(f.x, f.z) / Mathf.Deg2Rad), deg(Math.Atan2(r.y, u.y) / Mathf.Deg2Rad));
			}
		}

		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string n in path.Split('/'))
				if (t) t = t.children.FirstOrDefault(c => c.gameObject.name == n);
			return t;
		}

		public Vector3 InverseTransformPoint(Vector3 point) { return undir(point - position); }
		public void Rotate(float x, float y, float z) { localEulerAngles = angles + new Vector3(x, y, z); }

		// Unity turns by z, then x, then y
		Vector3 dir(Vector3 v)
		{
			v = turn(turn(turn(v, 2, angles.z), 0, angles.x), 1, angles.y);
			return up ? up.dir(v) : v;
		}

		Vector3 undir(Vector3 v)
		{
			if (up) v = up.undir(v);
			return turn(turn(turn(v, 1, -angles.y), 0, -angles.x), 2, -angles.z);
		}

		static Vector3 turn(Vector3 v, int axis, float degrees)
		{
			float c = (float)Math.Cos(degrees * Mathf.Deg2Rad), s = (float)Math.Sin(degrees * Mathf.Deg2Rad);
			if (axis == 0) return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
			if (axis == 1) return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}

		static float deg(double a) { return (float)((a % 360 + 360) % 360); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0}, {1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }

		public static Color Lerp(Color x, Color y, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum KeyCode { Escape, P, B, F1, F2 }

	public static class Input
	{
		public static List<KeyCode> keys = new List<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(string key) { return keys.Contains((KeyCode)Enum.Parse(typeof(KeyCode), key, true)); }
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
		static int sleep;
		public static int sleepTimeout { get { return sleep; } set { sleep = value; Debug.Log("Screen.sleepTimeout " + value); } }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Time
	{
		public static float timeScale = 1, fixedDeltaTime = 1 / 30f, time, realtimeSinceStartup;
		/// <summary>
		/// A fixed 1/30 second scaled by timeScale, unlike Unity's measured frame time.
		/// </summary>
		public static float deltaTime { get { return fixedDeltaTime * timeScale; } }
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static void Quit() { Debug.Log("Application.Quit"); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void LoadLevel(string name) { Engine.loading = name; }
	}

	public static class Resources
	{
		/// <summary>
		/// Always returns a new Texture named by the path, unlike Unity, which returns null when no
		/// asset is found.
		/// </summary>
		public static Object Load(string path) { return new Texture { name = path }; }
	}

	public class Texture : Object { }
	public class AudioClip : Object { }
	public class TextMesh : Component { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip, float volume) { Debug.Log("PlayOneShot " + clip.name + " " + volume); }
	}

	public class Animator : Behaviour
	{
		public void SetBool(string name, bool value) { Debug.Log("Animator " + name + " " + value); }
	}

	public class Animation : Behaviour
	{
		public void Play() { Debug.Log("Animation " + gameObject.name + " plays"); }
		/// <summary>
		/// Does nothing here, unlike Unity, which stops the object's playing animations.
		/// </summary>
		public void Stop() { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		/// <summary>
		/// Returns the shared first material here, while Unity's renderer.material gives this
		/// renderer its own copy.
		/// </summary>
		public Material material { get { return materials[0]; } }
	}

	public class Material
	{
		public Color color;
		public Texture mainTexture;
		public Vector2 textureOffset, textureScale;
		public void SetTextureOffset(string property, Vector2 offset) { textureOffset = offset; }
		public void SetTextureScale(string property, Vector2 scale) { textureScale = scale; }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class SerializeField : Attribute { }

	// Not Unity's API: the frame loop, with the scenes that the start registers by name.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string loading;
		static List<Routine> routines = new List<Routine>();
		static int frame;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float until;
			public int frame;
		}

		public static void Frame()
		{
			List<MonoBehaviour> all = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in all.Where(b => !b.awoken).ToList())
				if (b) { b.awoken = true; call(b, "Awake", null); }
			foreach (MonoBehaviour b in all.Where(b => b.awoken && !b.started && b.enabled).ToList())
				if (b) { b.started = true; call(b, "Start", null); }
			foreach (MonoBehaviour b in all.Where(b => b.started && b.enabled).ToList())
				if (b && b.gameObject.activeInHierarchy) call(b, "Update", null);
			foreach (Routine r in routines.ToList())
			{
				if (!r.owner) routines.Remove(r);
				else if (r.frame < frame && Time.time >= r.until)
				{
					routines.Remove(r);
					step(r.owner, r.steps);
				}
			}
			Input.keys.Clear();
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += Time.fixedDeltaTime;
			frame++;
			if (loading == null) return;
			foreach (GameObject g in objects.Where(g => !g.transform.parent && !g.kept).ToList()) Object.Destroy(g);
			Application.loadedLevelName = loading;
			loading = null;
			if (scenes.ContainsKey(Application.loadedLevelName)) scenes[Application.loadedLevelName]();
		}

		internal static void step(MonoBehaviour owner, IEnumerator steps)
		{
			if (!steps.MoveNext()) return;
			WaitForSeconds wait = steps.Current as WaitForSeconds;
			routines.Add(new Routine { owner = owner, steps = steps, until = Time.time + (wait != null ? wait.seconds : 0), frame = frame });
		}

		// finds a message by name, private ones included, as Unity does
		public static bool call(object target, string method, object value)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			ParameterInfo[] p = m.GetParameters();
			m.Invoke(target, p.Length == 0 ? null : new[] { Convert.ChangeType(value, p[0].ParameterType, CultureInfo.InvariantCulture) });
			return true;
		}
	}
}
