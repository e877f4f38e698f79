/*
 * Gizmo drawing helpers: lines, rectangles and closed polygons in one color.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valrarel.Utilities
{
	public static class GizmosUtility
	{
		#region Methods
		public static void DrawLine(Vector3 from, Vector3 to, Color color)
		{
			Gizmos.color = color;
			Gizmos.DrawLine(from, to);
		}

		/// <summary>
		/// Draws the rectangle's outline moved by the center position
		/// </summary>
		public static void DrawRectangle(Rect rectangle, Vector3 center, Color color)
		{
			Vector3 bottom_left = center + new Vector3(rectangle.xMin, rectangle.yMin, 0f);
			Vector3 bottom_right = center + new Vector3(rectangle.xMax, rectangle.yMin, 0f);
			Vector3 top_right = center + new Vector3(rectangle.xMax, rectangle.yMax, 0f);
			Vector3 top_left = center + new Vector3(rectangle.xMin, rectangle.yMax, 0f);

			DrawLine(bottom_left, bottom_right, color);
			DrawLine(bottom_right, top_right, color);
			DrawLine(top_right, top_left, color);
			DrawLine(top_left, bottom_left, color);
		}

		/// <summary>
		/// Draws the outline of the rectangle of the given size centred on the position
		/// </summary>
		public static void DrawRectangle(Vector3 center, float width, float height, Color color)
		{
			DrawRectangle(new Rect(-width / 2f, -height / 2f, width, height), center, color);
		}

		/// <summary>
		/// Draws the closed outline through the vertices, moved by the position
		/// </summary>
		public static void DrawPolygon(List<Vector3> vertices, Vector3 position, Color color)
		{
			for (int i = 0; i < vertices.Count; i++)
			{
				DrawLine(position + vertices[i], position + vertices[(i + 1) % vertices.Count], color);
			}
		}
		#endregion
	}
}
