/*
 * Holds a player's energy value, clamped between zero and a maximum read from a stat asset, as a
 * base for energy meters. Every change goes through ChangePlayerEnergy, which raises
 * OnParametersChanged. Initialize fetches the player component from the same GameObject.
 */
using System;
using UnityEngine;

namespace Priterix
{
    public abstract class PlayerEnergyComponent : MonoBehaviour
    {
        public event Action OnParametersChanged;

        protected Player.PlayerBase m_player;
        [SerializeField]
        protected Valrarel.Data.StatAssetBase m_regenSpeedStat;
        [SerializeField]
        protected Valrarel.Data.StatAssetBase maxEnergyStat;
        protected float m_energyPoint;

        public float pCurrentEnergy {
            get { return m_energyPoint; }
        }

        public virtual void Initialize()
        {
            m_player = GetComponent<Player.PlayerBase>();
        }

        public float GetEnergyPointToMaxRatio() {
            return m_energyPoint / maxEnergyStat.GetValue();
        }
        /// <summary>
        /// Adds the amount, then clamps to the range from zero to the maximum; with a maximum of
        /// 100, 90 + 25 gives 100. The event fires even when clamping leaves the value unchanged.
        /// </summary>
        public void ChangePlayerEnergy(float amount) {
            m_energyPoint += amount;
            m_energyPoint = Mathf.Min(maxEnergyStat.GetValue(), m_energyPoint);
            m_energyPoint = Mathf.Max(0, m_energyPoint);

            if(OnParametersChanged != null)
                OnParametersChanged();
        }

        /// <summary>
        /// The amount is a fraction of the maximum, so 0.25 with a maximum of 80 adds 20.
        /// </summary>
        public void ChangePlayerEnergyByFactor(float amount) {
            this.ChangePlayerEnergy(maxEnergyStat.GetValue() * amount);
        }

        public void FillPlayerEnergyToMax() {
            this.ChangePlayerEnergy(maxEnergyStat.GetValue());
        }

        public bool IsPlayerEnergyGreaterOrEqualTo(float amount) {
            return m_energyPoint >= amount;
        }
        public bool IsPlayerEnergyZeroOrLess() {
            return m_energyPoint <= 0;
        }

        /// <summary>
        /// The passed stat is not read; this only tells listeners to re-read the maximum.
        /// </summary>
        public void ChangePlayerEnergyMaximum(Valrarel.Data.IStat stat) {
            if(OnParametersChanged != null)
                OnParametersChanged();
        }

        public void CheatAddEnergy(float amount) {
            this.ChangePlayerEnergy(amount);
        }
    }
}
