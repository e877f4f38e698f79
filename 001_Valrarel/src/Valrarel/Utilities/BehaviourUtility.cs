/*
 * Computes a 2D point by moving a fraction x along the line between two ground points and lifting
 * it by height times y. Example: with points (0, 0) and (10, 0), a height of 4, x = 0.5 and y =
 * 0.25, the ground point is (5, 0), the lift is 1 and the result is (5, 1).
 */
using UnityEngine;
using UnityEngine.UI;
using Valrarel.Utilities;

namespace Valrarel.Utilities
{
    public static class BehaviourUtility
    {
        #region Methods
        public static Vector2 InterpolatePosition(Vector2 point_1, Vector2 point_2, float height, float x, float y)
        {
            Vector2 current_on_ground_position;
            float current_height;
            return InterpolatePosition(point_1, point_2, height, x, y, out current_on_ground_position, out current_height);
        }
        public static Vector2 InterpolatePosition(Vector2 point_1, Vector2 point_2, float height, float x, float y,
            out Vector2 current_on_ground_position, out float current_height)
        {
            current_on_ground_position = GetInterpolatedOnGroundPosition(point_1, point_2, x);
            current_height = GetInterpolatedHeight(height, y);

            return current_on_ground_position + current_height * Vector2.up;
        }
        /// <summary>
        /// Vector2.Lerp clamps x to [0, 1], so the ground point never leaves the segment.
        /// </summary>
        public static Vector2 GetInterpolatedOnGroundPosition(Vector2 point_1, Vector2 point_2, float x)
        {
            return Vector2.Lerp(point_1, point_2, x);
        }

        /// <summary>
        /// y is not clamped: y above 1 lifts higher than height, and a negative y goes below the
        /// ground point.
        /// </summary>
        public static float GetInterpolatedHeight(float height, float y)
        {
            return height * y;
        }
        #endregion

    }

}
