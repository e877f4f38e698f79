/*
 * Serializable inspector data describing a ranged shot: the projectile prefab, count, spread
 * angle, speed settings and the combat layers it should detect. Initialize must be called before
 * pSensibleLayerMask is read, because the mask is built from the layer list only there; until then
 * it is 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Priterix.Effect;

namespace Priterix
{
    [Serializable]
    public class Shoot
    {
        #region Variables

        [SerializeField] Valrarel.Handle.PrefabHandle m_shootable;
        [SerializeField] int m_count;
        [SerializeField] float m_angleRange;
        [SerializeField] float m_startSpeed;
        [SerializeField] float m_stopAcceleration;
        [SerializeField] float m_minimumSpeed;
        [SerializeField] List<CombatLayer> m_sensibleLayers;

        /// <summary>
        /// Cached bitmask built from m_sensibleLayers; it is not recomputed if the list changes
        /// later.
        /// </summary>
        private int m_sensibleLayersMask;
        #endregion Variables

        #region Properties
        public float pAngleRange
        {
            get
            {
                return m_angleRange;
            }
        }

        public float pStartSpeed
        {
            get
            {
                return m_startSpeed;
            }
        }

        public float pStopAcceleration
        {
            get
            {
                return m_stopAcceleration;
            }
        }

        public float pMinimumSpeed
        {
            get
            {
                return m_minimumSpeed;
            }
        }

        public int pSensibleLayerMask
        {
            get
            {
                return m_sensibleLayersMask;
            }
        }
        #endregion Properties

        #region Manager Functions

        public void Initialize()
        {
            UpdateSensibleLayersMask();
        }
        #endregion Manager Functions

        #region Data Functions

        /// <summary>
        /// ORs the bit of each listed layer into one mask; an empty list gives 0, and duplicate
        /// layers do not change the result.
        /// </summary>
        private void UpdateSensibleLayersMask()
        {
            m_sensibleLayersMask = 0;
            for (int i = 0; i < m_sensibleLayers.Count; i++)
            {
                m_sensibleLayersMask |= Layers.CombatLayerToInt(m_sensibleLayers[i]);
            }
        }
        #endregion Data Functions
    }
}
