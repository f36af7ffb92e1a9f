// Stand-in for the Unity engine: vectors, rotations and the maths helpers the scripts call.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);

		public override string ToString () => "(" + F (x) + ", " + F (y) + ")";

		internal static string F (float v) => v.ToString ("0.00", CultureInfo.InvariantCulture);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0, 0, 0);

		public static Vector3 up => new Vector3 (0, 1, 0);

		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);

		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		// Equal when closer than 1e-5, as in Unity.
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;

		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);

		public override bool Equals (object o) => o is Vector3 v && v == this;

		public override int GetHashCode () => x.GetHashCode () ^ y.GetHashCode () ^ z.GetHashCode ();

		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;

		internal static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		internal static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		/// <summary>
		/// A zero vector gives NaN here, since it divides by zero. Unity returns the zero vector
		/// when the magnitude is below 1e-5.
		/// </summary>
		internal Vector3 normalized => this * (1 / magnitude);

		public override string ToString () => "(" + Vector2.F (x) + ", " + Vector2.F (y) + ", " + Vector2.F (z) + ")";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		// Turns about z, then x, then y, as Unity does.
		public static Quaternion Euler (float x, float y, float z) => AngleAxis (y, Vector3.up) * AngleAxis (x, new Vector3 (1, 0, 0)) * AngleAxis (z, new Vector3 (0, 0, 1));

		internal static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360;
			Vector3 a = axis.normalized * (float)Math.Sin (half);
			return new Quaternion (a.x, a.y, a.z, (float)Math.Cos (half));
		}

		internal static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);

		// The turn that points z along forward with y as near world up as it can be.
		internal static Quaternion LookRotation (Vector3 forward)
		{
			// A zero forward becomes NaN through normalized, and so does the result. Unity logs
			// that the viewing vector is zero and returns identity.
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross (Vector3.up, f);
			r = r.magnitude < 1e-6f ? new Vector3 (1, 0, 0) : r.normalized;
			Vector3 u = Vector3.Cross (f, r);
			float trace = r.x + u.y + f.z;
			if (trace > 0) {
				float s = (float)Math.Sqrt (trace + 1) * 2;
				return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z) {
				float s = (float)Math.Sqrt (1 + r.x - u.y - f.z) * 2;
				return new Quaternion (s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				float s = (float)Math.Sqrt (1 + u.y - r.x - f.z) * 2;
				return new Quaternion ((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float t = (float)Math.Sqrt (1 + f.z - r.x - u.y) * 2;
			return new Quaternion ((f.x + r.z) / t, (f.y + u.z) / t, t / 4, (r.y - u.x) / t);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}

		public override string ToString () => "(" + Vector2.F (x) + ", " + Vector2.F (y) + ", " + Vector2.F (z) + ", " + Vector2.F (w) + ")";
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString () => "(x:" + Vector2.F (x) + ", y:" + Vector2.F (y) + ", width:" + Vector2.F (width) + ", height:" + Vector2.F (height) + ")";
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp (t, 0, 1);

		public static float Round (float f) => (float)Math.Round (f);

		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;

		public static float Atan2 (float y, float x) => (float)Math.Atan2 (y, x);
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random ();

		// The maximum is excluded.
		public static int Range (int min, int max) => source.Next (min, max);
	}
}
