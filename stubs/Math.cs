// Stand-in for the Unity engine (UnityEngine): vectors, rects and the math helpers that the
// game's scripts call, with Unity's meanings.
using System;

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

		public float sqrMagnitude
		{
			get { return x * x + y * y + z * z; }
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}

		/// <summary>
		/// The unsigned angle in degrees, 0 to 180.
		/// </summary>
		public static float Angle(Vector3 from, Vector3 to)
		{
			float lengths = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			if (lengths < 1e-15f)
				return 0;
			float cosine = (from.x * to.x + from.y * to.y + from.z * to.z) / lengths;
			return (float)(Math.Acos(Math.Clamp(cosine, -1f, 1f)) * 180 / Math.PI);
		}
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

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}

		public static float Sin(float f)
		{
			return (float)Math.Sin(f);
		}

		public static float Cos(float f)
		{
			return (float)Math.Cos(f);
		}
	}

	public static class Random
	{
		static System.Random Generator = new System.Random();

		/// <summary>
		/// From min up to, not including, max.
		/// </summary>
		public static int Range(int min, int max)
		{
			// Here a min above max throws ArgumentOutOfRangeException from System.Random.Next,
			// unlike Unity's Random.Range, which does not throw; equal min and max give min in
			// both.
			return Generator.Next(min, max);
		}
	}
}
