/*
 * Serializable set of 2D offsets chosen by facing direction, with one side offset shared by left
 * and right.
 */
using UnityEngine;
using Valrarel;

namespace Priterix
{
    [System.Serializable]
    public class  DirectionalOffset
    {
        [SerializeField]
        private Vector2 m_side;

        [SerializeField]
        private Vector2 m_up;

        [SerializeField]
        private Vector2 m_down;


        public Vector2 GetOffset(DirectionEnum direction)
        {
            switch (direction)
            {
                case DirectionEnum.Up:
                    return m_up;
                case DirectionEnum.Down:
                    return m_down;
                case DirectionEnum.Right:
                    return m_side;
                case DirectionEnum.Left:
                    {
                        // Left mirrors the side offset horizontally, so a side of (0.5, 1) gives
                        // (-0.5, 1). Any other direction yields zero.
                        Vector2 sideCopy = m_side;
                        sideCopy.x *= -1;
                        return sideCopy;
                    }
                default:
                    return Vector2.zero;
            }
        }

    }
}
