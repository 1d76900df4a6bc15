// Stand-in for the Unity engine, which can't be had here: vectors, rotations, colours and the
// little maths the scripts use, worked out with System.Numerics.
using System;
using SN = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3 (SN.Vector3 v) : this (v.X, v.Y, v.Z) { }
		internal SN.Vector3 Num => new SN.Vector3 (x, y, z);
		public float this [int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.Num + b.Num);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.Num - b.Num);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3 (a.Num * f);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public override string ToString () => FormattableString.Invariant ($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public struct Quaternion
	{
		internal SN.Quaternion q;
		internal Quaternion (SN.Quaternion q) { this.q = q; }
		public static Quaternion identity => new Quaternion (SN.Quaternion.Identity);
		// Unity's order: z first, then x, then y, which is System.Numerics' roll, pitch, yaw.
		public static Quaternion Euler (float x, float y, float z) => new Quaternion (SN.Quaternion.CreateFromYawPitchRoll (y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		public static Quaternion Inverse (Quaternion r) => new Quaternion (SN.Quaternion.Inverse (r.q));
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (a.q * b.q);
		public static Vector3 operator * (Quaternion r, Vector3 v) => new Vector3 (SN.Vector3.Transform (v.Num, r.q));

		public Vector3 eulerAngles {
			get {
				Vector3 f = this * new Vector3 (0, 0, 1), r = this * new Vector3 (1, 0, 0), u = this * new Vector3 (0, 1, 0);
				float x = MathF.Atan2 (-f.y, MathF.Sqrt (f.x * f.x + f.z * f.z)), y, z = 0;
				if (Math.Abs (f.y) < 0.9999f) {
					y = MathF.Atan2 (f.x, f.z);
					z = MathF.Atan2 (r.y, u.y);
				} else {
					y = MathF.Atan2 (-r.z, r.x);
				}
				return new Vector3 (Degrees (x), Degrees (y), Degrees (z));
			}
		}

		/// <summary>
		/// Folds the angle into 0 to 360 and rounds it to three decimals, so -90 gives 270; Unity's
		/// angles are not rounded.
		/// </summary>
		static float Degrees (float radians) => (float) Math.Round ((radians * Mathf.Rad2Deg + 360) % 360, 3) % 360;
	}

	public struct Matrix4x4
	{
		internal SN.Matrix4x4 m;
		public Vector3 MultiplyVector (Vector3 v) => new Vector3 (SN.Vector3.TransformNormal (v.Num, m));
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
		public static float Clamp01 (float value) => Math.Clamp (value, 0, 1);
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random ();
		public static int Range (int min, int max) => source.Next (min, max);
	}
}
