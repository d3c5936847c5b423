// Stand-in for the Unity engine (UnityEngine): its value types, maths, random numbers, time and input,
// with only what the game's scripts call.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y) : this (x, y, 0)
		{
		}

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public override string ToString () => FormattableString.Invariant ($"({x:0.###}, {y:0.###}, {z:0.###})");
	}

	public struct Quaternion
	{
		/// <summary>
		/// This stub has no components, so identity is just a default value; Unity's identity has w
		/// = 1.
		/// </summary>
		public static Quaternion identity => new Quaternion ();
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b) : this (r, g, b, 1)
		{
		}

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString () => FormattableString.Invariant ($"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})");
	}

	public struct Bounds
	{
		public Vector3 min;
		public Vector3 max;
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Vector3 GetPoint (float distance) => origin + direction * distance;
	}

	public static class Mathf
	{
		public static float Min (float a, float b) => Math.Min (a, b);

		public static float Max (float a, float b) => Math.Max (a, b);

		public static float Pow (float f, float p) => (float)Math.Pow (f, p);

		public static float Abs (float f) => Math.Abs (f);
	}

	public static class Random
	{
		static System.Random _random = new System.Random ();

		public static void InitState (int seed)
		{
			_random = new System.Random (seed);
		}

		/// <summary>
		/// NextDouble stays below 1, so the maximum is never returned here, while Unity's float
		/// Range can return it.
		/// </summary>
		public static float Range (float min, float max) => min + (float)_random.NextDouble () * (max - min);

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range (int min, int max) => _random.Next (min, max);
	}

	/// <summary>
	/// Plain writable fields here; in Unity the engine sets deltaTime and unscaledDeltaTime each
	/// frame and they are read-only.
	/// </summary>
	public static class Time
	{
		/// <summary>
		/// The frame time scaled by timeScale; 0 while the game is paused.
		/// </summary>
		public static float deltaTime;
		public static float unscaledDeltaTime;
		public static float timeScale = 1;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool _down;
		internal static bool _up;

		/// <summary>
		/// The button argument is ignored: one flag answers for every button, where Unity tracks
		/// each button apart.
		/// </summary>
		public static bool GetMouseButtonDown (int button) => _down;

		public static bool GetMouseButtonUp (int button) => _up;
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
