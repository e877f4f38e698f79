/*
 * Moves a pet toward its sensed enemy and, once within reach, pushes the event that enters the
 * attack sub-state. Enter switches the sense component to automatic targeting. Each frame the
 * state either steers along the vector from GetVectorToWaypoint or pushes an event. If the
 * selected target is the player, it pushes ATTACK_STOP so the pet leaves the enemy branch.
 */
using Valrarel;
using UnityEngine;

namespace Priterix
{
    namespace DivineRelic
    {
        public class CombatPetFollowEnemy : ZenraRen.State
        {
            [ZenraRen.ExposeField]
            float move_speed_;

            [ZenraRen.ExposeField]
            float enemy_reach_distance_;

            CombatPet pet_;

            /// <summary>
            /// Random offset passed to GetVectorToWaypoint on every frame; it is drawn again only
            /// in BeforeFirstUpdate.
            /// </summary>
            Vector2 m_targetPointDirection;

            public override void InitializeState()
            {
                base.InitializeState();

                pet_ = pGameObjectTransform.GetComponent<CombatPet>();
                m_targetPointDirection = Vector2.zero;
            }

            protected override void Enter(int event_code, object sender, params object[] event_parameters)
            {
                // The filter keeps targets that are seekable now and closer to the pet than
                // combatSenseRange, and the comparison ranks candidates by nearness to the
                // player's transform.
                pet_.pSenseComponent.SetTargettingMethod(EnemySenseComponent.RetargettingMode.Auto, (target) => target.GetIsSeekableNow() && Vector3.Distance(target.GetMoveTransform().position, pet_.transform.position) < pet_.combatSenseRange, AI.SeekManagerComponent.sSingleton.MostNearTargetComparison(pet_.pPlayer.pTransform), pet_.pPlayer, false);
            }

            protected override void Exit(int event_code, object sender, params object[] event_parameters)
            {
                
            }

            protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
            {
                pet_.pAnimator.Play("Move");
                // A radius of 0.8 times the reach keeps the offset inside reach; for example,
                // reach 2 allows offsets up to 1.6.
                m_targetPointDirection = Valrarel.Utilities.RandomUtility.GetRandomPositionInCircle(enemy_reach_distance_ * 0.8f);
            }

            protected override void Update()
            {
                // While nothing is targeted, the pet neither moves nor pushes events.
                if (pet_.pSenseComponent.pHaveTarget)
                {
                    // A selection equal to the player means no enemy is being tracked, so In Sense
                    // is left.
                    if (pet_.pSenseComponent.pSelectedTarget == pet_.pPlayer)
                    {
                        this.PushEvent((int)PetProject_EventsEnum.ATTACK_STOP, this, null);
                        return;
                    }
                    
                    var direction = pet_.pSenseComponent.GetVectorToWaypoint(pet_.transform.position, enemy_reach_distance_, m_targetPointDirection);
                    var target_direction = pet_.pSenseComponent.GetSelectedTargetVector();

                    Vector2 normal_direction = direction.normalized;

                    // Reach is measured to the target itself, not to the waypoint. Squared lengths
                    // are compared, so no square root is needed.
                    if (target_direction.sqrMagnitude <= (enemy_reach_distance_ * enemy_reach_distance_))
                    {
                        this.PushEvent((int)PetProject_EventsEnum.ATTACK_PLAYER_TARGET);
                    }
                    else
                    {
                        pet_.pFaceDirectionComponent.SetDirection(normal_direction);
                        // Movement follows the waypoint direction, not the raw target direction.
                        pet_.pMovementComponent.AddSpeed(move_speed_ * normal_direction);
                    }
                    
                }
            }

            protected override void LateUpdate()
            {

            }

            public override void CheckNotification(object sender, params object[] notification_parameters)
            {
                
            }
        }
    }
}
