// Stand-in for the Unity engine: the player loop, scene loading, and the entry points through which
// a host passes on the player's input and the physics' contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Host
	{
		class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public double until;
			public int after;
			public bool stopped;
		}

		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<GameObject[]> overlaps = new List<GameObject[]> ();
		internal static string pending;
		static bool building;
		static double now;
		static int frame;

		// Where the screen lines go.
		public static TextWriter Output { get; set; } = Console.Out;

		public static bool HasQuit { get; internal set; }

		public static void Say (string line)
		{
			if (!building)
				Output.WriteLine (line);
		}

		public static void Register (string scene, Action build) => scenes[scene] = build;

		// Every object not kept is destroyed, the scene's builder makes the new ones, then they wake.
		public static void Load (string scene)
		{
			if (!scenes.TryGetValue (scene, out Action build))
				throw new ArgumentException ("no scene " + scene);
			foreach (GameObject g in objects.ToArray ())
				if (!Root (g).kept)
					Destroy (g);
			building = true;
			try {
				build ();
			} finally {
				building = false;
			}
			Say ("[scene] " + scene);
			Wake (objects.ToArray ());
			Start ();
		}

		// Start, once, for each script that is ready and not yet started.
		static void Start ()
		{
			foreach (MonoBehaviour b in Live ())
				if (!b.started && Ready (b)) {
					b.started = true;
					Send (b, "Start");
				}
		}

		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			frame++;
			Input.down = Input.coming;
			Input.coming = new HashSet<KeyCode> ();
			Start ();
			foreach (string message in new[] { "Update", "LateUpdate" })
				foreach (MonoBehaviour b in Live ())
					if (Ready (b))
						Send (b, message);
			// Coroutines resume here, after every LateUpdate. Unity resumes yield null and
			// WaitForSeconds coroutines after Update and before LateUpdate.
			foreach (Routine r in routines.ToArray ())
				if (!r.owner.gameObject.activeInHierarchy || !r.owner.Alive)
					routines.Remove (r);
				else if (!r.stopped && frame > r.after && now >= r.until)
					Step (r);
			// An overlap ends when either side is deactivated.
			foreach (GameObject[] pair in overlaps.ToArray ())
				if (pair[0].activeInHierarchy && pair[1].activeInHierarchy) {
					Message (pair[0], "OnTriggerStay", pair[1].GetComponent<Collider> ());
					Message (pair[1], "OnTriggerStay", pair[0].GetComponent<Collider> ());
				} else
					overlaps.Remove (pair);
			Input.down.Clear ();
			if (pending != null) {
				string scene = pending;
				pending = null;
				Load (scene);
			}
		}

		// Frames of 0.02 s.
		public static void Run (float seconds)
		{
			for (int n = (int)Math.Round (seconds / 0.02f); n > 0; n--)
				Frame (0.02f);
		}

		// As a button's OnClick wired to a public method of the object's scripts.
		public static void Click (string path, string method)
		{
			bool found = false;
			foreach (MonoBehaviour b in Get (path).components.OfType<MonoBehaviour> ().ToArray ()) {
				MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public, Type.EmptyTypes);
				if (m != null) {
					found = true;
					Call (m, b);
				}
			}
			if (!found)
				throw new ArgumentException ("no method " + method + " on " + path);
		}

		// Holds or lets go of "up", "down", "left" or "right"; the arrows also count as pressed next frame.
		public static void Key (string name, bool down)
		{
			if (!down)
				Input.held.Remove (name);
			else if (Input.held.Add (name) && (name == "left" || name == "right"))
				Input.coming.Add (name == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow);
		}

		public static void Tilt (float x) => Input.acceleration = new Vector3 (x, 0, 0);

		public static void Drag (string path, float x, float y)
		{
			foreach (IDragHandler h in Get (path).components.OfType<IDragHandler> ().ToArray ())
				h.OnDrag (new PointerEventData { position = new Vector2 (x, y) });
		}

		public static void Release (string path)
		{
			foreach (IPointerUpHandler h in Get (path).components.OfType<IPointerUpHandler> ().ToArray ())
				h.OnPointerUp (new PointerEventData ());
		}

		// The physics moved the object there at that velocity; its wheels roll with it.
		public static void Move (string path, Vector3 position, Vector3 velocity)
		{
			GameObject g = Get (path);
			g.transform.position = position;
			Rigidbody body = g.GetComponent<Rigidbody> ();
			if (body != null)
				body.velocity = velocity;
			foreach (WheelCollider w in g.transform.GetComponentsInChildren<WheelCollider> ())
				w.rpm = (float)(Vector3.Dot (velocity, g.transform.forward) / (2 * Math.PI * w.radius) * 60);
		}

		public static void Enter (string path, string other)
		{
			GameObject a = Get (path), b = Get (other);
			overlaps.Add (new[] { a, b });
			Message (a, "OnTriggerEnter", b.GetComponent<Collider> ());
			Message (b, "OnTriggerEnter", a.GetComponent<Collider> ());
		}

		public static void Exit (string path, string other)
		{
			GameObject a = Get (path), b = Get (other);
			overlaps.RemoveAll (p => p[0] == a && p[1] == b || p[0] == b && p[1] == a);
			Message (a, "OnTriggerExit", b.GetComponent<Collider> ());
			Message (b, "OnTriggerExit", a.GetComponent<Collider> ());
		}

		public static void Hit (string path, string other)
		{
			GameObject a = Get (path), b = Get (other);
			Message (a, "OnCollisionEnter", new Collision { gameObject = b });
			Message (b, "OnCollisionEnter", new Collision { gameObject = a });
		}

		public static void DrawGizmos ()
		{
			foreach (MonoBehaviour b in Live ())
				Send (b, "OnDrawGizmos");
		}

		// As the editor's inspector: the public fields and properties of each component.
		public static void Inspect (string path)
		{
			foreach (Component c in Get (path).components)
				for (Type t = c.GetType (); t != typeof(Component); t = t.BaseType)
					foreach (MemberInfo m in t.GetMembers (BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
						if (m is FieldInfo f)
							Output.WriteLine ("[inspect] " + c.GetType ().Name + "." + m.Name + " = " + Show (f.GetValue (c)));
						else if (m is PropertyInfo p && p.GetIndexParameters ().Length == 0)
							Output.WriteLine ("[inspect] " + c.GetType ().Name + "." + m.Name + " = " + Show (p.GetValue (c)));
		}

		public static void Prefs ()
		{
			foreach (KeyValuePair<string, int> pref in PlayerPrefs.values)
				Output.WriteLine ("[prefs] " + pref.Key + " = " + pref.Value);
		}

		static string Show (object value)
		{
			if (value is Object o)
				return o.name;
			if (value is IEnumerable list && !(value is string))
				return "[" + string.Join (", ", list.Cast<object> ().Select (Show)) + "]";
			return value is IFormattable f ? f.ToString (null, System.Globalization.CultureInfo.InvariantCulture) : value?.ToString () ?? "null";
		}

		static GameObject Get (string path) => GameObject.Find (path) ?? throw new ArgumentException ("no object " + path);

		static List<MonoBehaviour> Live () => objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();

		static bool Ready (MonoBehaviour b) => b.enabled && b.Alive && b.gameObject.activeInHierarchy;

		internal static GameObject Root (GameObject g) => g.transform.parent is null ? g : Root (g.transform.parent.gameObject);

		// The object and its active descendants, depth first in creation order.
		internal static IEnumerable<GameObject> Tree (GameObject g)
		{
			if (!g.activeInHierarchy)
				return new GameObject[0];
			return new[] { g }.Concat (g.transform.children.ToArray ().SelectMany (t => Tree (t.gameObject)));
		}

		// Awake, once, for each script of these objects that is active and not yet awake.
		internal static void Wake (IEnumerable<GameObject> gs)
		{
			// While a builder runs, this does nothing, and Load wakes the whole scene afterwards.
			// In Unity, AddComponent on an active object calls its Awake at once.
			if (building)
				return;
			foreach (MonoBehaviour b in gs.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ())
				if (!b.awoken && b.Alive && b.gameObject.activeInHierarchy) {
					b.awoken = true;
					Send (b, "Awake");
				}
		}

		internal static void Destroy (GameObject g)
		{
			foreach (Transform t in g.transform.children.ToArray ())
				Destroy (t.gameObject);
			g.destroyed = true;
			objects.Remove (g);
			g.transform.parent?.children.Remove (g.transform);
			routines.RemoveAll (r => r.owner.gameObject == g);
			overlaps.RemoveAll (p => p[0] == g || p[1] == g);
		}

		static void Message (GameObject g, string message, object argument)
		{
			if (g.activeInHierarchy)
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToArray ())
					Send (b, message, argument);
		}

		static void Send (MonoBehaviour b, string message, params object[] arguments)
		{
			MethodInfo m = b.GetType ().GetMethod (message, Any);
			if (m != null && m.GetParameters ().Length == arguments.Length)
				Call (m, b, arguments);
		}

		/// <summary>
		/// A script's exception is unwrapped and rethrown, which cuts short the rest of that frame
		/// or load and reaches the console's error line. Unity logs it and goes on with the next
		/// script.
		/// </summary>
		static object Call (MethodInfo m, object target, params object[] arguments)
		{
			try {
				return m.Invoke (target, arguments);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, string name)
		{
			Routine r = new Routine { owner = owner, name = name, body = (IEnumerator)Call (owner.GetType ().GetMethod (name, Any), owner) };
			routines.Add (r);
			Step (r);
		}

		// Stops every coroutine of that name on that script, the calling one included.
		internal static void StopCoroutine (MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines.Where (r => r.owner == owner && r.name == name).ToArray ()) {
				r.stopped = true;
				routines.Remove (r);
			}
		}

		// Runs a coroutine to its next yield: WaitForSeconds waits that much scaled time, anything else a frame.
		static void Step (Routine r)
		{
			bool more;
			try {
				more = r.body.MoveNext ();
			} catch {
				routines.Remove (r);
				throw;
			}
			if (!more || r.stopped) {
				routines.Remove (r);
				return;
			}
			r.after = frame;
			// Any yield other than WaitForSeconds waits one frame, whereas Unity waits for a
			// yielded Coroutine to finish.
			r.until = r.body.Current is WaitForSeconds w ? now + w.seconds - 1e-6 : 0;
		}
	}
}
