/*
 * Triggers a stun cast from a stun-type pet. On entry it plays the attack animation and keeps the
 * selected target only if it is a seekable enemy. Update pushes RECALL_TO_PLAYER once the target
 * is missing or dead. A WEAPON_SWING or ANIMATION_SHOOT notification activates the stun cast for
 * the halt duration. Exit records the attack time for the cooldown condition.
 */
using UnityEngine;

namespace Priterix
{
    namespace DivineRelic
    {
        public class CombatPetStunAttack : ZenraRen.State
        {
            [ZenraRen.ExposeField]
            float move_speed_;

            [ZenraRen.ExposeField]
            float enemy_reach_distance_;

            CombatPet pet_;
            Transform transform_;
            MovementComponent movement_;
            Weapon.StunCastComponent weapon_;

            Enemy.EnemyBase target_;

            /// <summary>
            /// Set by the state machine and resolved into stat_ on the first notification.
            /// </summary>
            [ZenraRen.ExposeField]
            Valrarel.Data.StatNodeReference halt_duration_;
            /// <summary>
            /// Null until the first cast, so the reference is resolved once per state instance and
            /// then reused.
            /// </summary>
            Valrarel.Data.IStat stat_ = null;


            public override void InitializeState()
            {
                this.transform_ = pGameObjectTransform;
                this.pet_ = pGameObjectTransform.GetComponent<CombatPet>();
                this.movement_ = pGameObjectTransform.GetComponent<MovementComponent>();
                this.weapon_ = pGameObjectTransform.GetComponentInChildren<Weapon.StunCastComponent>();

                base.InitializeState();
            }
            protected override void Enter(int event_code, object sender, params object[] event_parameters)
            {
                pet_.pAnimator.Play("Attack");

                // Cleared first so that a non-enemy selection makes Update leave this state.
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
                if (target_ == null || !target_.pIsAlive)
                {
                    // Unlike the melee and range attacks, a lost target here pushes
                    // RECALL_TO_PLAYER instead of PLAYER_FOLLOW_STOP.
                    this.PushEvent((int)PetProject_EventsEnum.RECALL_TO_PLAYER);
                    return;
                }
            }

            protected override void LateUpdate()
            {

            }

            public override void CheckNotification(object sender, params object[] notification_parameters)
            {
                if (notification_parameters.Length > 0)
                {
                    var notification = (Priterix_NotificationsEnum)((int)notification_parameters[0]);
                    // Both codes are accepted, so either animation event starts the cast.
                    if(notification == Priterix_NotificationsEnum.WEAPON_SWING || notification == Priterix_NotificationsEnum.ANIMATION_SHOOT)
                    {
                        if(stat_ == null)
                        {
                            stat_ = halt_duration_.GetReferenceObject();
                        }
                        // The halt duration is read at cast time. The filter lets through only
                        // Enemy.MeleeEnemy instances, which includes derived types, because 'is'
                        // matches them.
                        weapon_.Activate(stat_.GetValue(), null, (enemy) => 
                        {
                            if(enemy is Enemy.MeleeEnemy)
                            {
                                return true;
                            }

                            return false;
                        });
                    }
                }
            }
        }
    }
}
