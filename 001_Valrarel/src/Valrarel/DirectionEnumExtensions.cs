/*
 * Converts between DirectionEnum values and unit grid vectors, and applies reversals and quarter
 * turns to directions. ReverseDirection and the two rotations cover only Up, Down, Left and Right
 * and throw NotImplementedException for any other value. GetVector and TryGetDirection also cover
 * the four diagonals. Get90DegreeRotationCount is built on the rotations, and ReverseDirections
 * applies ReverseDirection across a list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valrarel
{
    public static class DirectionEnumExtensions
    {
        public static DirectionEnum ReverseDirection(this DirectionEnum direction)
        {
            switch (direction)
            {
                case DirectionEnum.Down:
                    return DirectionEnum.Up;
                case DirectionEnum.Up:
                    return DirectionEnum.Down;
                case DirectionEnum.Right:
                    return DirectionEnum.Left;
                case DirectionEnum.Left:
                    return DirectionEnum.Right;
                default:
                    throw new System.NotImplementedException();
            }
        }
        /// <summary>
        /// Clears reverse_result before reading, so passing the same list for both arguments
        /// empties it and yields nothing. Otherwise the order is kept and each entry is reversed;
        /// for example, [Up, Left] gives [Down, Right].
        /// </summary>
        public static void ReverseDirections(this List<DirectionEnum> directions, ref List<DirectionEnum> reverse_result)
        {
            reverse_result.Clear();
            int directions_count = directions.Count;
            for(int i = 0; i < directions_count; i++)
            {
                reverse_result.Add(ReverseDirection(directions[i]));
            }
        }

        /// <summary>
        /// Turns clockwise with y pointing up: Up to Right, Right to Down, Down to Left, Left to
        /// Up. Rotate90CCW undoes each of these turns.
        /// </summary>
        public static DirectionEnum Rotate90CW(this DirectionEnum direction)
        {
            switch (direction)
            {
                case DirectionEnum.Down:
                    return DirectionEnum.Left;
                case DirectionEnum.Up:
                    return DirectionEnum.Right;
                case DirectionEnum.Right:
                    return DirectionEnum.Down;
                case DirectionEnum.Left:
                    return DirectionEnum.Up;
                default:
                    throw new System.NotImplementedException();
            }
        }
        public static DirectionEnum Rotate90CCW(this DirectionEnum direction)
        {
            switch (direction)
            {
                case DirectionEnum.Down:
                    return DirectionEnum.Right;
                case DirectionEnum.Up:
                    return DirectionEnum.Left;
                case DirectionEnum.Right:
                    return DirectionEnum.Up;
                case DirectionEnum.Left:
                    return DirectionEnum.Down;
                default:
                    throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Uses y pointing up, so Up is (0, 1) and DownRight is (1, -1); diagonal vectors have
        /// length √2, not 1.
        /// </summary>
        public static Vector2 GetVector(this DirectionEnum source_door_direction)
        {
            switch (source_door_direction)
            {
                case DirectionEnum.Right:
                    return new Vector2(1, 0);
                case DirectionEnum.Left:
                    return new Vector2(-1, 0);
                case DirectionEnum.Down:
                    return new Vector2(0, -1);
                case DirectionEnum.Up:
                    return new Vector2(0, 1);
                case DirectionEnum.UpLeft:
                    return new Vector2(-1, 1);
                case DirectionEnum.UpRight:
                    return new Vector2(1, 1);
                case DirectionEnum.DownLeft:
                    return new Vector2(-1, -1);
                case DirectionEnum.DownRight:
                    return new Vector2(1, -1);
                default:
                    throw new System.NotImplementedException();
            }
        }
        /// <summary>
        /// Compares components exactly, so only vectors whose x and y are each -1, 0 or 1 are
        /// matched, such as (1, -1) to DownRight. Vectors like (0, 0) or (0.5, 0) return false, and
        /// the direction returned with false is Left and carries no meaning.
        /// </summary>
        public static bool TryGetDirection(this Vector2 vector, out DirectionEnum direction)
        {
            if (vector.x == 1 && vector.y == 0)
            {
                direction = DirectionEnum.Right;
                return true;
            }
            if (vector.x == -1 && vector.y == 0)
            {
                direction = DirectionEnum.Left;
                return true;
            }
            if (vector.x == 0 && vector.y == -1)
            {
                direction = DirectionEnum.Down;
                return true;
            }
            if (vector.x == 0 && vector.y == 1)
            {
                direction = DirectionEnum.Up;
                return true;
            }
            if (vector.x == -1 && vector.y == 1)
            {
                direction = DirectionEnum.UpLeft;
                return true;
            }
            if (vector.x == 1 && vector.y == 1)
            {
                direction = DirectionEnum.UpRight;
                return true;
            }
            if (vector.x == -1 && vector.y == -1)
            {
                direction = DirectionEnum.DownLeft;
                return true;
            }
            if (vector.x == 1 && vector.y == -1)
            {
                direction = DirectionEnum.DownRight;
                return true;
            }
            direction = DirectionEnum.Left;
            return false;
        }
        /// <summary>
        /// Counts quarter turns from start_direction to secondary_direction, with counterclockwise
        /// positive: 0 if they are equal, 1 if a counterclockwise turn reaches it, -1 if a
        /// clockwise turn does, otherwise 2. For example, Up to Left gives 1, Up to Right gives -1
        /// and Up to Down gives 2. A diagonal start that differs from the secondary throws in
        /// Rotate90CCW, while a cardinal start with a diagonal secondary returns 2.
        /// </summary>
        public static int Get90DegreeRotationCount(this DirectionEnum start_direction, DirectionEnum secondary_direction)
        {
            if (secondary_direction == start_direction)
            {
                return 0;
            }
            else if (secondary_direction == start_direction.Rotate90CCW())
            {
                return 1;
            }
            else if (secondary_direction == start_direction.Rotate90CW())
            {
                return -1;
            }
            else
            {
                return 2;
            }
        }
    }
}
