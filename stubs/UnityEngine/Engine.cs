// Plain stand-in for the Unity engine (not Unity): scene objects, components, script messages, coroutines,
// time, input and scene loading, only as far as the game's scripts, the example host and the tests call them.
// No rendering, no sound device, no physics solver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object equals null.
		public static bool operator == (Object a, Object b)
		{
			return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static void Destroy (Object obj, float t = 0f)
		{
			// Without a delay the object is destroyed at once here, where Unity waits until the
			// end of the current frame.
			if (t > 0f)
				Host.later.Add ((obj, Time.time + t));
			else
				Host.Change (() => Host.Mark (obj));
		}

		// Copies the object's name and tag, not its components or children.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject (source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return Host.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().FirstOrDefault ();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.objects.Add (this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			Host.Change (() => activeSelf = value);
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour script && script.isActiveAndEnabled)
				script.Wake ();
			return component;
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Host.objects.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);
		}

		/// <summary>
		/// A message that no script takes is skipped silently here, while Unity by default logs an
		/// error.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (var script in GetComponents<MonoBehaviour> ())
				if (script.isActiveAndEnabled)
					script.Send (methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Camera camera => GetComponent<Camera> ();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D> ();

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		internal bool on = true;

		public bool enabled {
			get => on;
			set => Host.Change (() => on = value);
		}

		public bool isActiveAndEnabled => on && !destroyed && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		bool awake;
		internal bool started;

		internal void Wake ()
		{
			if (!awake) {
				awake = true;
				Send ("Awake");
			}
			Send ("OnEnable");
		}

		// Calls the script's method of that name, private ones too, if it has one.
		internal void Send (string methodName, object value = null)
		{
			var method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new[] { value }, null);
		}

		// Runs the routine at once up to its first yield; later frames resume it.
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				Host.routines.Add ((this, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain world position: moving a parent here leaves its children where they are, unlike
		/// Unity, where children move with their parent.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		public Quaternion rotation;
		internal readonly List<Transform> children = new List<Transform> ();
		Transform up;

		public Vector3 eulerAngles {
			get => rotation.eulerAngles;
			set => rotation.eulerAngles = value;
		}

		public Transform parent {
			get => up;
			set {
				up?.children.Remove (this);
				up = value;
				up?.children.Add (this);
			}
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; private set; }

		public static void LoadLevel (string name)
		{
			LoadLevel (Host.scenes.FindIndex (s => s.name == name));
		}

		// Destroys every object of the current scene and builds the new one.
		public static void LoadLevel (int index)
		{
			Host.Change (() => Host.objects.ToList ().ForEach (Host.Mark));
			Host.routines.Clear ();
			Host.later.Clear ();
			loadedLevel = index;
			Host.scenes [index].build ();
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 800 by 480 here, where Unity reports the real screen or window size.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	public enum TouchPhase
	{
		Began,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static bool mouseDown;
		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount => touches.Length;

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && mouseDown;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	/// <summary>
	/// For the host alone: the scenes it registers, the frames it runs and the input it sets.
	/// </summary>
	public static class Host
	{
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)> ();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)> ();
		internal static readonly List<(Object obj, float at)> later = new List<(Object, float)> ();

		public static void AddScene (string name, Action build)
		{
			scenes.Add ((name, build));
		}

		// The input of the next frame only.
		public static void SetInput (bool mouseDown, Vector3 mousePosition, params Touch[] touches)
		{
			Input.mouseDown = mouseDown;
			Input.mousePosition = mousePosition;
			Input.touches = touches;
		}

		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var script in Scripts ().Where (s => !s.started)) {
				script.started = true;
				script.Send ("Start");
			}
			// FixedUpdate runs once a frame here while time runs, where Unity runs it on its own
			// fixed step, zero or more times a frame.
			if (Time.timeScale > 0f)
				Send ("FixedUpdate");
			Send ("Update");
			foreach (var r in routines.ToList ().Where (r => r.owner.destroyed || Time.time >= r.at)) {
				routines.Remove (r);
				if (!r.owner.destroyed)
					r.owner.StartCoroutine (r.routine);
			}
			Send ("LateUpdate");
			foreach (var d in later.ToList ().Where (d => Time.time >= d.at)) {
				later.Remove (d);
				Object.Destroy (d.obj);
			}
			SetInput (false, Input.mousePosition);
		}

		static List<MonoBehaviour> AllScripts ()
		{
			return objects.SelectMany (g => g.GetComponents<MonoBehaviour> ()).ToList ();
		}

		static IEnumerable<MonoBehaviour> Scripts ()
		{
			return AllScripts ().Where (s => s.isActiveAndEnabled);
		}

		static void Send (string methodName)
		{
			foreach (var script in Scripts ())
				script.Send (methodName);
		}

		// Runs a change and then calls OnEnable or OnDisable on each script whose state it turned.
		internal static void Change (Action change)
		{
			var scripts = AllScripts ();
			var was = scripts.Select (s => s.isActiveAndEnabled).ToList ();
			change ();
			for (int i = 0; i < scripts.Count; i++) {
				if (was [i] && !scripts [i].isActiveAndEnabled)
					scripts [i].Send ("OnDisable");
				else if (!was [i] && scripts [i].isActiveAndEnabled)
					scripts [i].Wake ();
			}
		}

		internal static void Mark (Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject go) {
				objects.Remove (go);
				go.transform.children.ToList ().ForEach (c => Mark (c.gameObject));
			} else if (obj is Component component)
				component.gameObject.components.Remove (component);
		}
	}
}
