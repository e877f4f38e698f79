/*
 * Implements a stamina meter on the energy base. It starts full, regenerates each frame while idle
 * and drains at m_useSpeed while in use, with both rates scaled by player factors and player time.
 */
using UnityEngine;

namespace Priterix {

    public class StaminaComponent : PlayerEnergyComponent {
        [SerializeField] private int m_useStart;
        [SerializeField] private int m_useSpeed;
        private bool m_isInUse;
        public int UseStart { get { return m_useStart; } }

        public override void Initialize() {
            base.Initialize();
            // The value is assigned directly, so no clamp or change event happens here.
            this.m_energyPoint = this.m_player.GetEnergyPointMax();
            this.m_isInUse = false;
        }

        void Start()
        {
            
        }

        void Update()
        {
            if (m_player != null)
            {
                if (m_isInUse)
                {
                    // For example, m_useSpeed 10, factor 1.5 and a 0.02-second frame take 0.3.
                    this.ChangePlayerEnergy(-1f * m_player.GetEnergyUseSpeedFactor() * m_useSpeed * global::Time.pPlayer.pDeltaTime);                    
                }
                else {
                    this.ChangePlayerEnergy(m_player.GetEnergyRegenSpeedFactor() * m_regenSpeedStat.GetValue() * global::Time.pPlayer.pDeltaTime);
                }
            }
        }

        public void UseOnce() {
            this.ChangePlayerEnergy(-1f * m_player.GetEnergyUseSpeedFactor() * m_useStart);
        }

        public void StartUse() {
            this.ChangePlayerEnergy(-1f * m_player.GetEnergyUseSpeedFactor() * m_useStart);
            this.m_isInUse = true;
        }

        public void FinishUse() {
            m_isInUse = false;
        }

        public void UseOnce(float amount) {
            // Rounds up and skips the player factor, so 2.1 removes 3.
            ChangePlayerEnergy(-Mathf.CeilToInt(amount));
        }
    }
}
