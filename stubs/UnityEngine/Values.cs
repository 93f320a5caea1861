// A stand-in for the Unity engine (UnityEngine), not Unity itself: its plain value types.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return a * d; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float this[int i]
		{
			get { return i == 0 ? this.x : (i == 1 ? this.y : this.z); }
			set { if (i == 0) this.x = value; else if (i == 1) this.y = value; else this.z = value; }
		}

		public float magnitude { get { return (float)Math.Sqrt(this.x * this.x + this.y * this.y + this.z * this.z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		internal static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		internal N.Vector3 N { get { return new N.Vector3(this.x, this.y, this.z); } }
		internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", this.x, this.y, this.z); }
	}

	/// <summary>A rotation; Euler angles turn z degrees about Z, then x about X, then y about Y.</summary>
	public struct Quaternion
	{
		internal N.Quaternion q;

		public static Quaternion identity { get { return new Quaternion { q = N.Quaternion.Identity }; } }

		public static Quaternion Euler(float x, float y, float z)
		{
			const float rad = (float)(Math.PI / 180.0);
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad) };
		}

		internal static Quaternion Euler(Vector3 v) { return Euler(v.x, v.y, v.z); }

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion { q = N.Quaternion.Normalize(a.q * b.q) }; }

		/// <summary>Degrees in [0,360), x within [0,90] or [270,360), z = 0 at x = 90 or 270.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				N.Vector3 ax = N.Vector3.Transform(N.Vector3.UnitX, this.q);
				N.Vector3 ay = N.Vector3.Transform(N.Vector3.UnitY, this.q);
				N.Vector3 az = N.Vector3.Transform(N.Vector3.UnitZ, this.q);
				double sx = Math.Clamp(-az.Y, -1.0, 1.0);
				double x = Math.Asin(sx), y, z;
				if (Math.Abs(sx) > 0.99999)
				{
					x = Math.Sign(sx) * Math.PI / 2.0;
					z = 0.0;
					y = Math.Atan2(-ax.Z, ax.X);
				}
				else
				{
					z = Math.Atan2(ax.Y, ay.Y);
					y = Math.Atan2(az.X, az.Z);
				}
				return new Vector3(Degrees(x), Degrees(y), Degrees(z));
			}
		}

		private static float Degrees(double radians)
		{
			double d = radians * 180.0 / Math.PI % 360.0;
			return (float)(d < 0.0 ? d + 360.0 : d + 0.0);
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Round(float f) { return (float)Math.Round(f); }

		public static float Clamp(float value, float min, float max) { return value < min ? min : (value > max ? max : value); }
		public static int Clamp(int value, int min, int max) { return value < min ? min : (value > max ? max : value); }
	}

	public static class Random
	{
		private static System.Random generator = new System.Random();

		/// <summary>Tests set the seed to repeat a run.</summary>
		public static int seed { set { generator = new System.Random(value); } }

		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do { v = new Vector3(Value(), Value(), Value()); } while (v.magnitude > 1f);
				return v;
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				Vector2 v;
				do { v = new Vector2(Value(), Value()); } while (v.x * v.x + v.y * v.y > 1f);
				return v;
			}
		}

		private static float Value() { return (float)(generator.NextDouble() * 2.0 - 1.0); }
	}

	public struct Color
	{
		public float a;
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		internal bool Contains(float px, float py) { return px >= this.x && px < this.x + this.width && py >= this.y && py < this.y + this.height; }

		public override string ToString() { return string.Format("({0:0.#}, {1:0.#}, {2:0.#}x{3:0.#})", this.x, this.y, this.width, this.height); }
	}
}
