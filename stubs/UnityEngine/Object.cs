// Stand-in for the Unity engine: objects, components and transforms of the running scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool Alive => !destroyed;

		public static implicit operator bool (Object o) => !(o is null) && o.Alive;

		/// <summary>
		/// Compares references only, so a destroyed object still differs from null here, unlike
		/// Unity, whose == reports a destroyed object as equal to null; use the bool conversion
		/// above to test whether an object is still alive.
		/// </summary>
		public static bool operator == (Object a, Object b) => ReferenceEquals (a, b);

		public static bool operator != (Object a, Object b) => !ReferenceEquals (a, b);

		public override bool Equals (object o) => ReferenceEquals (this, o);

		public override int GetHashCode () => base.GetHashCode ();

		/// <summary>
		/// Copies only the name, with "(Clone)" appended, and the tag, then places the copy; unlike
		/// Unity, no components or children of the original are cloned.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject (source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Accepts only a GameObject: a component passed here fails the cast, unlike Unity, which
		/// destroys just that component.
		/// </summary>
		public static void Destroy (Object o) => Host.Destroy ((GameObject)o);

		public static void DontDestroyOnLoad (Object o) => Host.Root (o as GameObject ?? ((Component)o).gameObject).kept = true;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;

		public string tag { get; set; } = "Untagged";

		public Transform transform { get; }

		public GameObject gameObject => this;

		public bool activeSelf => active;

		internal bool activeInHierarchy => active && Alive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string name) : this (name, true)
		{
		}

		internal GameObject (string name, bool inScene)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			if (inScene)
				Host.objects.Add (this);
		}

		public static GameObject Find (string name)
		{
			string[] parts = name.Split ('/');
			GameObject found = Host.objects.FirstOrDefault (g => g.name == parts[0] && g.activeInHierarchy && (parts.Length == 1 || g.transform.parent is null));
			for (int i = 1; !(found is null) && i < parts.Length; i++)
				found = found.transform.children.Select (t => t.gameObject).FirstOrDefault (g => g.name == parts[i] && g.activeSelf);
			return found;
		}

		public static GameObject FindGameObjectWithTag (string tag) => Host.objects.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			active = value;
			Host.Say ("[object] " + name + (value ? " on" : " off"));
			if (value)
				Host.Wake (Host.Tree (this));
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T GetComponentInChildren<T> () => transform.GetComponentInChildren<T> ();

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this };
			// Like Unity's serializer, public arrays and lists start empty rather than null.
			foreach (FieldInfo f in typeof(T).GetFields (BindingFlags.Public | BindingFlags.Instance))
				if (f.GetValue (c) == null && f.FieldType.IsArray)
					f.SetValue (c, Array.CreateInstance (f.FieldType.GetElementType (), 0));
				else if (f.GetValue (c) == null && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition () == typeof(List<>))
					f.SetValue (c, Activator.CreateInstance (f.FieldType));
			components.Add (c);
			Host.Wake (new[] { this });
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		internal override bool Alive => gameObject.Alive;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		public T GetComponentInChildren<T> () => GetComponentsInChildren<T> ().FirstOrDefault ();

		public T[] GetComponentsInChildren<T> () => Host.Tree (gameObject).SelectMany (g => g.components.OfType<T> ()).ToArray ();
	}

	public class Behaviour : Component
	{
		bool on = true;

		// The word that the screen line of a visible component starts with; null for the rest.
		internal virtual string Kind => null;

		public bool enabled
		{
			get => on;
			set
			{
				if (on != value && Kind != null)
					Host.Say ("[" + Kind + "] " + name + (value ? " on" : " off"));
				on = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine (string methodName) => Host.StartCoroutine (this, methodName);

		public void StopCoroutine (string methodName) => Host.StopCoroutine (this, methodName);

		public static void print (object message) => Host.Say ("[print] " + message);
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentT;

		public Vector3 localPosition { get; set; }

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 position
		{
			get => parentT is null ? localPosition : parentT.position + parentT.rotation * localPosition;
			set => localPosition = parentT is null ? value : Quaternion.Inverse (parentT.rotation) * (value - parentT.position);
		}

		public Quaternion rotation
		{
			get => parentT is null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT is null ? value : Quaternion.Inverse (parentT.rotation) * value;
		}

		public Transform parent
		{
			get => parentT;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentT?.children.Remove (this);
				parentT = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 up => rotation * Vector3.up;

		public Vector3 right => rotation * new Vector3 (1, 0, 0);

		public Vector3 forward => rotation * new Vector3 (0, 0, 1);

		public void LookAt (Transform target)
		{
			Vector3 direction = target.position - position;
			if (direction.magnitude > 0)
				rotation = Quaternion.LookRotation (direction);
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis (angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public Vector3 InverseTransformPoint (float x, float y, float z) => Quaternion.Inverse (rotation) * (new Vector3 (x, y, z) - position);
	}
}
