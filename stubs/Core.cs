// Stand-in for Sony's PlayStation Mobile SDK (Sce.PlayStation.Core), written from the game's calls, not Sony's code.
using System;

namespace Sce.PlayStation.Core
{
	public struct Vector2
	{
		public float X;
		public float Y;

		public static readonly Vector2 One = new Vector2(1f, 1f);

		public Vector2(float x, float y)
		{
			X = x;
			Y = y;
		}

		public float Length() { return (float)System.Math.Sqrt(X * X + Y * Y); }
		public Vector2 Add(Vector2 v) { return new Vector2(X + v.X, Y + v.Y); }
		public Vector2 Subtract(Vector2 v) { return new Vector2(X - v.X, Y - v.Y); }
		public Vector2 Multiply(Vector2 v) { return new Vector2(X * v.X, Y * v.Y); }
		public Vector2 Multiply(float f) { return new Vector2(X * f, Y * f); }
		public Vector2 Divide(float f) { return new Vector2(X / f, Y / f); }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return a.Add(b); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return a.Subtract(b); }
		public static Vector2 operator *(Vector2 a, Vector2 b) { return a.Multiply(b); }
		public static Vector2 operator *(Vector2 a, float f) { return a.Multiply(f); }
		public static Vector2 operator /(Vector2 a, float f) { return a.Divide(f); }

		public override string ToString() { return "(" + X + "," + Y + ")"; }
	}

	public struct Vector4
	{
		/// <summary>
		/// These fields are internal in this stub, while the SDK's Vector4 exposes X, Y, Z and W as
		/// public fields.
		/// </summary>
		internal float X, Y, Z, W;

		public Vector4(float x, float y, float z, float w)
		{
			X = x;
			Y = y;
			Z = z;
			W = w;
		}

		public float R { get { return X; } }
		public float G { get { return Y; } }
		public float B { get { return Z; } }
		public float A { get { return W; } }
	}

	public static class FMath
	{
		public const float PI = (float)System.Math.PI;

		public static float Abs(float x) { return System.Math.Abs(x); }
		public static float Ceiling(float x) { return (float)System.Math.Ceiling(x); }
		public static float Degrees(float radians) { return radians * 180f / PI; }
		public static float Atan2(float y, float x) { return (float)System.Math.Atan2(y, x); }
	}
}

// Namespaces the game imports that hold nothing it uses.
namespace Sce.PlayStation.Core.Input { internal static class Placeholder { } }
namespace Sce.PlayStation.Core.Environment { internal static class Placeholder { } }
namespace Sce.PlayStation.HighLevel.Model { internal static class Placeholder { } }
