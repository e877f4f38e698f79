/*
 * Serializable pair of an animation curve and a speed range, set in the inspector and exposed
 * read-only.
 */
using UnityEngine;
using Valrarel;

namespace Priterix
{
    [System.Serializable]
    public class JumpData
    {

        [SerializeField]
        AnimationCurve m_curve;
        public AnimationCurve curve { get { return m_curve; } }

        [SerializeField]
        RangeValue m_speed;
        public RangeValue speed { get { return m_speed; } }
    }

}
