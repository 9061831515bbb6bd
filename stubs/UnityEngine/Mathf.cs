// Stand-in for Unity's Mathf: the float maths the game calls.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Holds only these members; Unity's Mathf has many more, such as Sin.
	/// </summary>
	public struct Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public static float Abs(float f) => Math.Abs(f);
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
		public static float Clamp01(float value) => Clamp(value, 0f, 1f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Log(float f, float p) => (float)Math.Log(f, p);
		public static float Max(float a, float b) => Math.Max(a, b);
	}
}
