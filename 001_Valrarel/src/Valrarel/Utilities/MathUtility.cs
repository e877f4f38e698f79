/*
 * Math helpers: rounding to a multiple of a step, angles and rotations of 2D vectors, and bounding
 * boxes grown point by point (min / max kept by reference, the first point setting both).
 */
using UnityEngine;

namespace Valrarel.Utilities
{
	public static class MathUtility
	{
		#region Multiples
		/// <summary>
		/// The multiple of 'multiple' nearest to the value
		/// </summary>
		public static float RoundMultiplyOf(float value, float multiple)
		{
			return Mathf.Round(value / multiple) * multiple;
		}

		/// <summary>
		/// The vector with each coordinate rounded to the nearest multiple of 'multiple'
		/// </summary>
		public static Vector3 RoundMultiplyOf(this Vector3 value, float multiple)
		{
			return new Vector3(RoundMultiplyOf(value.x, multiple), RoundMultiplyOf(value.y, multiple), RoundMultiplyOf(value.z, multiple));
		}

		public static Vector2 CeilMultiplyOf(Vector2 value, float multiple)
		{
			return new Vector2(Mathf.Ceil(value.x / multiple) * multiple, Mathf.Ceil(value.y / multiple) * multiple);
		}

		public static Vector2 FloorMultiplyOf(Vector2 value, float multiple)
		{
			return new Vector2(Mathf.Floor(value.x / multiple) * multiple, Mathf.Floor(value.y / multiple) * multiple);
		}
		#endregion

		#region Angles
		/// <summary>
		/// The signed angle in degrees from 'from' to 'to' (counter-clockwise positive)
		/// </summary>
		public static float Angle(Vector2 from, Vector2 to)
		{
			return Vector2.SignedAngle(from, to);
		}

		/// <summary>
		/// The vector rotated counter-clockwise by the angle in degrees
		/// </summary>
		public static Vector2 Rotate(Vector2 vector, float angle)
		{
			float radian = angle * Mathf.Deg2Rad;
			float cos = Mathf.Cos(radian);
			float sin = Mathf.Sin(radian);
			return new Vector2(vector.x * cos - vector.y * sin, vector.x * sin + vector.y * cos);
		}

		/// <summary>
		/// The unit vector of the angle in radians (counter-clockwise from +x)
		/// </summary>
		public static Vector2 RadianToVector(float radian)
		{
			return new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
		}
		#endregion

		#region Min max
		public static void CalculateMinMax(Vector2 point, ref Vector2 min, ref Vector2 max, ref bool is_first)
		{
			if (is_first)
			{
				min = point;
				max = point;
				is_first = false;
				return;
			}

			min = Vector2.Min(min, point);
			max = Vector2.Max(max, point);
		}

		public static void CalculateMinMax(Rect area, ref Vector2 min, ref Vector2 max, ref bool is_first)
		{
			CalculateMinMax(area.min, ref min, ref max, ref is_first);
			CalculateMinMax(area.max, ref min, ref max, ref is_first);
		}

		public static void CalculateMinMax(int value, ref int min, ref int max, ref bool is_first)
		{
			if (is_first)
			{
				min = value;
				max = value;
				is_first = false;
				return;
			}

			min = Mathf.Min(min, value);
			max = Mathf.Max(max, value);
		}
		#endregion
	}
}
