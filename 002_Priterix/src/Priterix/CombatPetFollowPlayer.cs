/*
 * Moves a pet toward the player and, depending on seek_enemies_, either hands over to enemy
 * pursuit or keeps the player as its only target. With seeking off, Enter pins the player as the
 * target and disables retargeting, and Exit restores automatic retargeting. With seeking on, any
 * selection other than the player pushes ATTACK_START. Within reach_distance_ it pushes
 * reach_event_, which lets the state machine use this one class for both following and recall.
 */
using Valrarel;
using System;
using UnityEngine;

namespace Priterix
{
    namespace DivineRelic
    {
        public class CombatPetFollowPlayer : ZenraRen.State
        {
            /// <summary>
            /// The state machine sets this to true for Follow Player and to false for Return To
            /// Player.
            /// </summary>
            [ZenraRen.ExposeField]
            bool seek_enemies_;

            [ZenraRen.ExposeField]
            float move_speed_;

            [ZenraRen.ExposeField]
            float reach_distance_;

            /// <summary>
            /// Event code pushed on every frame the pet is within reach of its target.
            /// </summary>
            [ZenraRen.ExposeField]
            EnumInt reach_event_;

            CombatPet pet_;

            /// <summary>
            /// Random waypoint offset, drawn again in BeforeFirstUpdate.
            /// </summary>
            Vector2 target_point_direction_;
        
            public override void InitializeState()
            {
                base.InitializeState();

                pet_ = pGameObjectTransform.GetComponent<CombatPet>();
                target_point_direction_ = Vector2.zero;
            }

            protected override void Enter(int event_code, object sender, params object[] event_parameters)
            {
                if(seek_enemies_ == false)
                {
                    // Retargeting is frozen and the player is set as the target, so only the
                    // player should be selected while this state runs.
                    pet_.pSenseComponent.SetRetargettingMode(EnemySenseComponent.RetargettingMode.Never);
                    pet_.pSenseComponent.SetTarget(pet_.pPlayer);
                }
            }

            protected override void Exit(int event_code, object sender, params object[] event_parameters)
            {
                if(seek_enemies_ == false)
                {
                    // Undoes the freeze only in the case where Enter applied it.
                    pet_.pSenseComponent.SetRetargettingMode(EnemySenseComponent.RetargettingMode.Auto);
                }
            }

            protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
            {
                pet_.pAnimator.Play("Move");
                target_point_direction_ = Valrarel.Utilities.RandomUtility.GetRandomPositionInCircle(reach_distance_ * 0.8f);
            }

            protected override void Update()
            {
                // Without a target, nothing happens this frame.
                if (pet_.pSenseComponent.pHaveTarget)
                {
                    // Any selection other than the player means an enemy was found.
                    if (pet_.pSenseComponent.pSelectedTarget != pet_.pPlayer)
                    {
                        if (seek_enemies_ == true)
                        {
                            this.PushEvent((int)PetProject_EventsEnum.ATTACK_START, this, null);
                        }
                        else
                        {
                            // With retargeting frozen on the player, a different selection breaks
                            // this state's rule, so it throws instead of following an enemy.
                            throw new Exception("Pet's target in follow player state isn't player. This situation shlould never happen. Something is wrong.");
                        }

                        return;
                    }

                    var direction = pet_.pSenseComponent.GetVectorToWaypoint(pet_.transform.position, reach_distance_, target_point_direction_);
                    var target_direction = pet_.pSenseComponent.GetSelectedTargetVector();
                    
                    Vector2 normal_direction = direction.normalized;

                    // Example: with reach 1 and a target vector of (0.6, 0.7), the squared length
                    // is 0.85, which is at most 1, so the reach event fires instead of a move.
                    if (target_direction.sqrMagnitude <= (reach_distance_ * reach_distance_))
                    {
                        this.PushEvent(reach_event_.enum_int_);
                    }
                    else
                    {
                        pet_.pFaceDirectionComponent.SetDirection(normal_direction);
                        pet_.pMovementComponent.AddSpeed(move_speed_ * normal_direction);
                    }
                }
            }
        }
    }
}
