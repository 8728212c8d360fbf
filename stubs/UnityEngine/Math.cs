// A stand-in of the Unity engine: vectors, rotations, rects, colours and random numbers.
using System;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public float magnitude { get { return (float) Math.Sqrt(sqrMagnitude); } }
		public float sqrMagnitude { get { return x * x + y * y; } }

		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }

		public float magnitude { get { return (float) Math.Sqrt(sqrMagnitude); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static Vector3 Cross(Vector3 a, Vector3 b) { return of(N.Vector3.Cross(a.num, b.num)); }

		// the direction turns from a to b while the length goes from a's to b's
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			float ma = a.magnitude, mb = b.magnitude;
			double angle = Math.Acos(Math.Clamp(N.Vector3.Dot(a.normalized.num, b.normalized.num), -1f, 1f));
			if (ma == 0f || mb == 0f || Math.Sin(angle) < 1e-6) {
				return a + (b - a) * t;
			}
			double wa = Math.Sin((1 - t) * angle) / Math.Sin(angle), wb = Math.Sin(t * angle) / Math.Sin(angle);
			return (a.normalized * (float) wa + b.normalized * (float) wb) * (ma + (mb - ma) * t);
		}

		internal N.Vector3 num { get { return new N.Vector3(x, y, z); } }
		internal static Vector3 of(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		// Unity's order: z, then x, then y
		public static Quaternion Euler(Vector3 euler) {
			return of(N.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad));
		}

		public Vector3 eulerAngles {
			get {
				Vector3 forward = this * new Vector3(0f, 0f, 1f), right = this * new Vector3(1f, 0f, 0f), up = this * Vector3.up;
				double x = Math.Asin(Math.Clamp(-forward.y, -1f, 1f)), y = Math.Atan2(forward.x, forward.z), z = Math.Atan2(right.y, up.y);
				return new Vector3(degrees(x), degrees(y), degrees(z));
			}
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			return of(N.Quaternion.Slerp(a.num, b.num, Math.Clamp(t, 0f, 1f)));
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) { return Vector3.of(N.Vector3.Transform(v.num, q.num)); }

		// forward along z, up as near to the given up as can be; null when they are parallel
		internal static Quaternion? LookRotation(Vector3 forward, Vector3 up) {
			Vector3 f = forward.normalized, r = Vector3.Cross(up, f).normalized;
			if (r.sqrMagnitude == 0f) {
				return null;
			}
			Vector3 u = Vector3.Cross(f, r);
			return of(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.x, r.y, r.z, 0f, u.x, u.y, u.z, 0f, f.x, f.y, f.z, 0f, 0f, 0f, 0f, 1f)));
		}

		static float degrees(double radians) {
			double d = radians * 180.0 / Math.PI;
			return (float) ((d % 360.0 + 360.0) % 360.0);
		}

		internal N.Quaternion num { get { return new N.Quaternion(x, y, z, w); } }
		static Quaternion of(N.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }
	}

	public struct Matrix4x4 {
		internal N.Matrix4x4 m;

		public static Matrix4x4 identity { get { return new Matrix4x4 { m = N.Matrix4x4.Identity }; } }

		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) {
			return new Matrix4x4 { m = N.Matrix4x4.CreateScale(scale.num) * N.Matrix4x4.CreateFromQuaternion(rotation.num) * N.Matrix4x4.CreateTranslation(position.num) };
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Rect(Rect source) : this(source.x, source.y, source.width, source.height) {}

		public bool Contains(Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
	}

	public static class Mathf {
		public const float Deg2Rad = (float) (Math.PI / 180.0);
		public const float Rad2Deg = (float) (180.0 / Math.PI);

		public static float Atan2(float y, float x) { return (float) Math.Atan2(y, x); }
		public static float Sin(float f) { return (float) Math.Sin(f); }
		public static float Cos(float f) { return (float) Math.Cos(f); }
		public static float Sqrt(float f) { return (float) Math.Sqrt(f); }

		// the short way round, in degrees
		public static float LerpAngle(float a, float b, float t) {
			float delta = ((b - a) % 360f + 360f) % 360f;
			if (delta > 180f) {
				delta -= 360f;
			}
			return a + delta * Math.Clamp(t, 0f, 1f);
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();

		public static void InitState(int seed) { generator = new System.Random(seed); }

		public static float value { get { return (float) generator.NextDouble(); } }

		/// <summary>
		/// The result stays below max, as NextDouble never reaches 1, unlike Unity's float Range,
		/// which can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// max excluded
		public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do {
					v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				} while (v.sqrMagnitude > 1f);
				return v;
			}
		}
	}

	/// <summary>
	/// Only the four arrow keys exist, numbered from zero, unlike Unity's KeyCode, where they carry
	/// other values.
	/// </summary>
	public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow }
}
