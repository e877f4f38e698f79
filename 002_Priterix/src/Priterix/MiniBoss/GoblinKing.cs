/*
 * Holds the goblin king's tuning for its AI states: the melee weapons for the normal and jump
 * attacks, the jump distance limits, the random delay range before a jump and the jump data. It
 * also keeps an attack counter that is reset to 1 on every component initialization, read by the
 * attack select state and set by the jump attack state.
 */
using UnityEngine;

namespace Priterix.MiniBoss
{
    public class GoblinKing : MiniBossBase
    {
        private int next_attack_number_;
        [SerializeField] public Priterix.Weapon.CircleWeaponComponent m_normalAttackMeleeWeapon;

        [SerializeField] private float jump_distance_min_;
        [SerializeField] private float jump_distance_max_;
        [SerializeField] private Valrarel.RangeValue jump_attack_time_;
        [SerializeField] private JumpData m_jumpData;
        [SerializeField] public Priterix.Weapon.CircleWeaponComponent m_jumpAttackMeleeWeapon;

        public int GetNextAttackNumber() { return next_attack_number_; }
        public void SetNextAttackNumber(int next_attack_number) { next_attack_number_ = next_attack_number; }
        public Priterix.Weapon.CircleWeaponComponent pNormalAttackMeleeWeapon { get { return m_normalAttackMeleeWeapon; } }
        public float pJumpDistanceMin { get { return jump_distance_min_; } }
        public float pJumpDistanceMax { get { return jump_distance_max_; } }
        public Valrarel.RangeValue pJumpAttackTime { get { return jump_attack_time_; } }
        public JumpData jumpData { get { return m_jumpData; } }
        public Priterix.Weapon.CircleWeaponComponent pJumpAttackMeleeWeapon { get { return m_jumpAttackMeleeWeapon; } }

        protected override void InitializeComponentsEverytime()
        {
            base.InitializeComponentsEverytime();
            next_attack_number_ = 1;
        }
        public override void EnteredDeadState()
        {
            base.EnteredDeadState();
            // Runs after the base dead-state handling and finishes the level at once, with no
            // fade.
            Priterix.GameManager.GameFlowInterface.Scenes.Playing.LevelFinished(Priterix.ConstValues.SessionEndMessages.GetNotImplementedMessage(), false);
        }
    }
}
