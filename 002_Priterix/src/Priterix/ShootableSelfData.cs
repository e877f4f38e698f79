/*
 * Serializable inspector data holding a projectile's facing mode and a duration, exposed read-only
 * through properties; the class only stores these values.
 */
using System;
using UnityEngine;
using Priterix.Stat;

namespace Priterix
{
    [Serializable]
    public class ShootableSelfData
    {

        #region Variables

        [SerializeField] RangeFaceTypeEnum face_type_;
        [SerializeField] float duration_;

        #endregion Variables

        #region Properties

        public RangeFaceTypeEnum pFaceType
        {
            get
            {
                return face_type_;
            }
        }

        public float pDuration
        {
            get
            {
                return duration_;
            }
        }
        #endregion Properties
    }
}
