/*
 * Goblin queen boss data. It resets an attack counter to 1 on each component initialization,
 * exposes ranges for charge duration and minimum distance, and reports its damage owner as Boss.
 * On death, unless flagged as a mini boss, it starts a fade out before the base dead handling and
 * finishes the level when the fade completes. As a mini boss it runs only the base handling.
 */
using Valrarel;
using UnityEngine;
using Priterix.Effect;
using Priterix.GameManager;
using Priterix.Stat;
using Priterix.Utilities;

namespace Priterix.MiniBoss
{
    public class GoblinQueen : MiniBossBase
    {
        #region Event Codes
        /// <summary>
        /// The queen's own HFSM events (GoblinQueenHFSM and its states); HALT keeps the project's halt code.
        /// </summary>
        public enum EventCode
        {
            HALT = 132,
            SHOULD_CHARGE = 160,
            SHOULD_NOT_CHARGE = 161,
            SHOULD_NOT_CHARGE_IN_MINIMUM = 162,
            CHARGE = 163,
            TO_MINIMAL = 164,
            GO_TO_CHOOSE_BEHAVIOR = 165,
        }
        #endregion

        [SerializeField] private bool is_this_mini_boss_;

        private int next_attack_number_;

        [SerializeField] private RangeValue m_charge_attack_duration_;
        [SerializeField] private RangeValue m_minimum_distance_;

        public int GetNextAttackNumber() { return next_attack_number_; }
        public void SetNextAttackNumber(int next_attack_number) { next_attack_number_ = next_attack_number; }
        public RangeValue pChargeAttackDuration { get { return m_charge_attack_duration_; } }
        public RangeValue pMinimumDistance { get { return m_minimum_distance_; } }

        public bool melee_atacked_ { get; set; }

        protected override void InitializeComponentsEverytime()
        {
            base.InitializeComponentsEverytime();
            next_attack_number_ = 1;
        }

        public override DamageOwnerCategoryEnum GetOwnerType()
        {
            return DamageOwnerCategoryEnum.Boss;
        }

        public override void EnteredDeadState()
        {
            if (!is_this_mini_boss_)
            {
                // The fade is started before base.EnteredDeadState runs, and the level finish
                // waits for its callback.
                CinematicUtility.FadeOut(OnFadeOutFinished);
            }
            base.EnteredDeadState();
        }


        private void OnFadeOutFinished()
        {
            // The flag is read again when the fade ends, not taken from the moment of death.
            if (!is_this_mini_boss_)
            {
                GameFlowInterface.Scenes.Playing.LevelFinished(Priterix.ConstValues.SessionEndMessages.GetNotImplementedMessage(), false);

            }
        }
    }
}
