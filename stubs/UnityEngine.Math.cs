// Stand-in for Unity's math types (UnityEngine.Vector2, Vector3, Quaternion, Color, Mathf and
// Random): the members the game's scripts use, with Unity's arithmetic. Random draws real
// pseudo-random numbers from a fixed seed, so a run repeats.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; this.z = 0; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		internal static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		internal float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 delta = target - current;
			float distance = delta.magnitude;
			if (distance <= maxDistanceDelta || distance == 0)
				return target;
			return current + delta * (maxDistanceDelta / distance);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		// Unity compares vectors with a tolerance of 1e-5 on the squared distance.
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object other) { return other is Vector3 && x.Equals(((Vector3)other).x) && y.Equals(((Vector3)other).y) && z.Equals(((Vector3)other).z); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
	}

	public struct Quaternion
	{
		public float z;

		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; }

		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f, 1); } }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int value) { return Math.Abs(value); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		// Unity rounds halves to the even number, as Math.Round does by default.
		public static float Round(float f) { return (float)Math.Round(f); }
	}

	public static class Random
	{
		const int Seed = 12345;
		static System.Random generator = new System.Random(Seed);

		internal static void Reset() { generator = new System.Random(Seed); }

		// Both ends are included.
		public static float value { get { return (float)generator.Next(0, 16777217) / 16777216f; } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		// The upper end is excluded; an empty range gives min, as in Unity.
		public static int Range(int min, int max)
		{
			if (max <= min)
				return min;
			return generator.Next(min, max);
		}
	}
}
