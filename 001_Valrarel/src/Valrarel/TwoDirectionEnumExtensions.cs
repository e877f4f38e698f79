/*
 * Extension methods for the two-value direction enum: reversing a direction, converting it to a
 * unit vector and converting a vector back. Any value other than Right or Left makes
 * ReverseDirection and GetVector throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valrarel
{
    public static class TwoDirectionEnumExtensions
    {
        #region Methods
        public static TwoDirectionEnum ReverseDirection(this TwoDirectionEnum direction)
        {
            switch (direction)
            {
                case TwoDirectionEnum.Right:
                    return TwoDirectionEnum.Left;
                case TwoDirectionEnum.Left:
                    return TwoDirectionEnum.Right;
                default:
                    throw new NotImplementedException();
            }
        }
        /// <summary>
        /// The result list is cleared before the input is read, so passing the same list for both
        /// leaves it empty.
        /// </summary>
        public static void ReverseDirections(this List<TwoDirectionEnum> directions, ref List<TwoDirectionEnum> reverse_result)
        {
            reverse_result.Clear();

            for (int i = 0; i < directions.Count; i++)
                reverse_result.Add(directions[i].ReverseDirection());
        }
        public static Vector2 GetVector(this TwoDirectionEnum source_door_direction)
        {
            switch (source_door_direction)
            {
                case TwoDirectionEnum.Right:
                    return new Vector2(1.0f, 0.0f);
                case TwoDirectionEnum.Left:
                    return new Vector2(-1.0f, 0.0f);
                default:
                    throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Floats are compared exactly, so only (1, 0) and (-1, 0) match; (0.999, 0) or (2, 0)
        /// return false. On failure direction is still set to Left, so callers must check the
        /// return value.
        /// </summary>
        public static bool TryGetDirection(this Vector2 vector, out TwoDirectionEnum direction)
        {
            if (vector.x == 1 && vector.y == 0)
            {
                direction = TwoDirectionEnum.Right;
                return true;
            }
            else if (vector.x == -1 && vector.y == 0)
            {
                direction = TwoDirectionEnum.Left;
                return true;
            }
            else
            {
                direction = TwoDirectionEnum.Left;
                return false;
            }
        }
        #endregion
    }
}
