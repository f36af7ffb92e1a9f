// Stand-in for the Unity engine: the built-in components the scripts use. No physics is simulated:
// bodies move only when the host says so.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		internal override string Kind => "camera";

		public Rect rect { get; set; }
	}

	public class Canvas : Behaviour
	{
		internal override string Kind => "canvas";
	}

	public class Texture : Object
	{
	}

	public class RectTransform : Component
	{
		public Rect rect => new Rect (0, 0, sizeDelta.x, sizeDelta.y);

		public Vector2 sizeDelta { get; set; }

		public Vector2 pivot { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public float pitch { get; set; } = 1;

		public bool isPlaying { get; private set; }

		// Starts the sound, or starts it again from the beginning.
		public void Play ()
		{
			Host.Say ("[audio] " + name + " play");
			isPlaying = true;
		}

		public void Stop ()
		{
			if (isPlaying)
				Host.Say ("[audio] " + name + " stop");
			isPlaying = false;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }

		public Vector3 centerOfMass { get; set; }

		public RigidbodyConstraints constraints { get; set; }

		/// <summary>
		/// Empty here: the force is ignored, whereas Unity applies it to the body in the physics
		/// step.
		/// </summary>
		public void AddForce (Vector3 force)
		{
		}
	}

	[System.Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	public class Collider : Component
	{
	}

	public class WheelCollider : Collider
	{
		public float steerAngle { get; set; }

		public float motorTorque { get; set; }

		public float brakeTorque { get; set; }

		/// <summary>
		/// Here rpm is set only by Host.Move; in Unity the physics computes it.
		/// </summary>
		public float rpm { get; internal set; }

		public float radius { get; set; }

		public float suspensionDistance { get; set; }
	}

	public struct WheelHit
	{
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		// There is no ground to hit.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			return false;
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawLine (Vector3 from, Vector3 to) => Host.Say ("[gizmo] line " + from + " " + to);

		public static void DrawWireSphere (Vector3 center, float radius) => Host.Say ("[gizmo] sphere " + center + " " + Vector2.F (radius));
	}
}
