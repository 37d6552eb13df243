// Stand-in for the Unity engine (UnityEngine): written from the calls that the scripts in src/ and
// the host make, and no more. Engine.Frame runs one frame on game time, as Unity's player loop would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		/// <summary>
		/// Only a Prefab from Resources.Load can be cloned here, unlike Unity, which can
		/// instantiate any object.
		/// </summary>
		public static Object Instantiate(Object original) => ((Prefab)original).build();
		/// <summary>
		/// Only a GameObject can be destroyed in this stub, unlike Unity, which also destroys a
		/// single component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add(((GameObject)obj, Time.time + t));
		public static T FindObjectOfType<T>() where T : Object =>
			GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
	}

	// What Resources.Load gives for a prefab that the host registered: Instantiate builds a fresh copy.
	public class Prefab : Object { public Func<GameObject> build; }
	public class Sprite : Object { }
	public class AudioClip : Object { public float length; }

	public class GameObject : Object
	{
		public static List<GameObject> all = new List<GameObject>();
		public List<Component> components = new List<Component>();
		public bool activeSelf = true;
		internal bool destroyed;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<RectTransform>();
			all.Add(this);
		}
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			Engine.Call(c, "Awake");
			return c;
		}
		internal void Destroy()
		{
			destroyed = true;
			all.Remove(this);
			transform.parent?.children.Remove(transform);
			foreach (Transform child in transform) child.gameObject.Destroy();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			c.Step();
			if (!c.done) Engine.coroutines.Add(c);
			return c;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		object wait;
		float until;
		int frame;

		internal bool Ready => wait is Coroutine c ? c.done : wait is WaitForSeconds ? Time.time >= until - 0.001f : Time.frameCount > frame;
		internal void Step()
		{
			done = !routine.MoveNext();
			wait = routine.Current;
			frame = Time.frameCount;
			if (wait is WaitForSeconds w) until = Time.time + w.seconds;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Engine
	{
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<(GameObject obj, float at)> destroys = new List<(GameObject, float)>();

		internal static void Call(object o, string method) =>
			o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(o, null);

		public static void Frame()
		{
			Time.frameCount++;
			var live = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (var b in live.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
			foreach (var b in live) Call(b, "Update");
			foreach (var c in coroutines.ToList())
			{
				if (c.owner.gameObject.destroyed) c.done = true;
				else if (c.Ready) c.Step();
			}
			coroutines.RemoveAll(c => c.done);
			foreach (var d in destroys.Where(d => d.at <= Time.time + 0.001f).ToList())
			{
				destroys.Remove(d);
				d.obj.Destroy();
			}
			SceneManager.Apply();
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Transform parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// Adds only the parent's position, unlike Unity, which also applies the parent's
			// rotation and scale.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
		public void SetParent(Transform p)
		{
			var world = position;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = world;
		}
		public void SetSiblingIndex(int index)
		{
			parent.children.Remove(this);
			parent.children.Insert(Math.Min(index, parent.children.Count), this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void PlayOneShot(AudioClip clip) => Debug.Log("play " + clip?.name);
		public void Stop() => Debug.Log("stop sound");
	}

	public class Animator : Behaviour
	{
		public string state = "";
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void Play(string stateName) => state = stateName;
		public void SetBool(string name, bool value) => bools[name] = value;
		public override string ToString() => string.Join(" ", bools.Where(b => b.Value).Select(b => b.Key).Prepend(state));
	}

	public class Canvas : Behaviour { }
	public class Camera : Behaviour { }

	public static class Resources
	{
		public static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		public static List<string> art, sound;

		public static Object Load(string path)
		{
			if (prefabs.TryGetValue(path, out var build)) return new Prefab { name = path, build = build };
			if (art.Any(f => path.StartsWith(f + "/"))) return new Sprite { name = path };
			if (sound.Any(f => path.StartsWith(f + "/"))) return new AudioClip { name = path };
			return null;
		}
		public static T Load<T>(string path) where T : Object => Load(path) as T;
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 0.02 seconds, unlike Unity, where deltaTime changes from frame
		/// to frame.
		/// </summary>
		public static float deltaTime = 0.02f;
		public static int frameCount;
		public static float time => frameCount * deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for this run, unlike Unity, which saves them between runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		public static float Round(float f) => (float)Math.Round(f);
	}
}
