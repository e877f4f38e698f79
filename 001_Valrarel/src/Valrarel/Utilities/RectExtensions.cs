/*
 * Rect helpers: building a rect from its center, its area, containment of another rect, growing it
 * toward a direction, resizing it around its center and clamping a point into it.
 */
using UnityEngine;

namespace Valrarel.Utilities
{
	public static class RectExtensions
	{
		#region Methods
		/// <summary>
		/// The rect of the given size centred on the point
		/// </summary>
		public static Rect FromCenterSize(this Vector2 center, Vector2 size)
		{
			return new Rect(center - size / 2f, size);
		}

		/// <summary>
		/// The rect's area
		/// </summary>
		public static float GetSize(this Rect rect)
		{
			return rect.width * rect.height;
		}

		/// <summary>
		/// True when the other rect lies wholly inside this one; with allow_inverse, rects of negative
		/// width or height count as the rects they span
		/// </summary>
		public static bool Contains(this Rect rect, Rect other, bool allow_inverse)
		{
			if (allow_inverse)
			{
				rect = Rect.MinMaxRect(Mathf.Min(rect.xMin, rect.xMax), Mathf.Min(rect.yMin, rect.yMax), Mathf.Max(rect.xMin, rect.xMax), Mathf.Max(rect.yMin, rect.yMax));
				other = Rect.MinMaxRect(Mathf.Min(other.xMin, other.xMax), Mathf.Min(other.yMin, other.yMax), Mathf.Max(other.xMin, other.xMax), Mathf.Max(other.yMin, other.yMax));
			}

			return other.xMin >= rect.xMin && other.xMax <= rect.xMax && other.yMin >= rect.yMin && other.yMax <= rect.yMax;
		}

		/// <summary>
		/// The rect grown by the amount on the side(s) the direction points to
		/// </summary>
		public static Rect Expand(this Rect rect, DirectionEnum direction, float amount)
		{
			Vector2 direction_vector = direction.GetVector();
			if (direction_vector.x < 0f)
			{
				rect.xMin -= amount;
			}
			else if (direction_vector.x > 0f)
			{
				rect.xMax += amount;
			}
			if (direction_vector.y < 0f)
			{
				rect.yMin -= amount;
			}
			else if (direction_vector.y > 0f)
			{
				rect.yMax += amount;
			}

			return rect;
		}

		/// <summary>
		/// The rect of the given size with the same center
		/// </summary>
		public static Rect InPlaceScale(this Rect rect, float width, float height)
		{
			return rect.center.FromCenterSize(new Vector2(width, height));
		}

		/// <summary>
		/// The point of the rect nearest to the given point
		/// </summary>
		public static Vector2 Clamp(this Rect rect, Vector2 point)
		{
			return new Vector2(Mathf.Clamp(point.x, rect.xMin, rect.xMax), Mathf.Clamp(point.y, rect.yMin, rect.yMax));
		}
		#endregion
	}
}
