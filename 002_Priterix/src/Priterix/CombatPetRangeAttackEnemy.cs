/*
 * Shoots a ranged pet's projectile at its enemy. On entry it plays the attack animation and keeps
 * the selected target only if it is a seekable enemy. Update pushes PLAYER_FOLLOW_STOP once that
 * target is missing or dead. Each ANIMATION_SHOOT notification aims at the target and fires.
 * Unlike the melee state it never moves the pet, and Exit records the attack time for the cooldown
 * condition.
 */
using UnityEngine;

namespace Priterix
{
    namespace DivineRelic
    {
        public class CombatPetRangeAttackEnemy : ZenraRen.State
        {
            [ZenraRen.ExposeField]
            float move_speed_;

            [ZenraRen.ExposeField]
            float enemy_reach_distance_;

            CombatPet pet_;
            Transform transform_;
            MovementComponent movement_;
            RangeWeaponComponent weapon_;
            private Vector3 pDirection;

            [ZenraRen.ExposeField]
            float damage_multiplier_;
            Valrarel.Data.IStat player_damage_stat_;

            float pEnteringTime { get; set; }
            Enemy.EnemyBase target_;

            public override void InitializeState()
            {
                this.transform_ = pGameObjectTransform;
                this.pet_ = pGameObjectTransform.GetComponent<CombatPet>();
                this.movement_ = pGameObjectTransform.GetComponent<MovementComponent>();
                // The weapon is searched for among the children rather than on a named child.
                this.weapon_ = pGameObjectTransform.GetComponentInChildren<RangeWeaponComponent>();
                
                base.InitializeState();
            }
            protected override void Enter(int event_code, object sender, params object[] event_parameters)
            {
                pet_.pAnimator.Play("Attack");

                // Cleared first so that a non-enemy selection makes Update stop this state.
                target_ = null;
                var actual_target = pet_.pSenseComponent.pSelectedTarget;
                if (actual_target.GetSeekableType() == AI.SeekableType.Enemy && actual_target.GetIsSeekableNow())
                {
                    target_ = (Enemy.EnemyBase)actual_target;
                }
            }

            protected override void Exit(int event_code, object sender, params object[] event_parameters)
            {
                pet_.pLastAttackTime = Time.GetTimeData(TimeType.Game).pTime;
            }

            protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
            {

            }

            protected override void Update()
            {
                // A missing or dead target ends the state by pushing PLAYER_FOLLOW_STOP.
                if (target_ == null || !target_.pIsAlive)
                {
                    this.PushEvent((int)PetProject_EventsEnum.PLAYER_FOLLOW_STOP);
                    return;
                }
            }

            protected override void LateUpdate()
            {

            }

            public override void CheckNotification(object sender, params object[] notification_parameters)
            {
                // The first parameter is read as a notification code; other codes, or a missing
                // target, do nothing.
                var code = (Priterix_NotificationsEnum)((int)notification_parameters[0]);
                if (code == Priterix_NotificationsEnum.ANIMATION_SHOOT && target_ != null)
                {

                    // Aims at the target position shifted by the offset of its hit collider; for
                    // example, a target at (3,0) with offset (0,1) and the pet at (0,0) gives
                    // about (0.95, 0.32). The target needs an EffectReceiver child that carries a
                    // Collider2D.
                    pDirection = (target_.transform.position + (Vector3)target_.GetComponentInChildren<Effect.EffectReceiver>().GetComponent<Collider2D>().offset - transform_.position).normalized;
                    // Facing and weapon direction share one vector, so the sprite faces the way it
                    // shoots.
                    pet_.pFaceDirectionComponent.SetDirection(pDirection);

                    player_damage_stat_ = Stat.StatStaticDataContainer.sSingleton.GetPlayerStat(pet_.pPlayer.pPlayerDescription.pPlayerCharacterEnum, Stat.StatEnum.BaseDamage);
                    // Evaluated lazily, so the damage reflects the stat value when the effect is
                    // applied.
                    Valrarel.Data.DelegateStat damage_stat = new Valrarel.Data.DelegateStat(() => player_damage_stat_.GetValue() * damage_multiplier_);

                    weapon_.SetDirection(pDirection);
                    weapon_.Shoot(Utilities.EffectUtility.CommonEffectAdapter(pet_, null, damage_stat, pDirection), pDirection, 1f);
                }
            }
        }
    }
}
