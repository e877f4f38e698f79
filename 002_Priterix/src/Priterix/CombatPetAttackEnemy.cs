/*
 * Drives a melee pet's attack on its selected enemy. On entry it plays the attack animation and
 * keeps the sensed target only if that target is a seekable enemy. Each frame it closes in on the
 * target until it is within reach. Each WEAPON_SWING notification arms the circle weapon with
 * damage scaled from the player's base damage. Exit records the game time and disables the weapon,
 * and CombatPetAttackTimeCondition reads that time to space attacks apart.
 */
using UnityEngine;

namespace Priterix
{
    namespace DivineRelic
    {
        public class CombatPetAttackEnemy : ZenraRen.State
        {
            /// <summary>
            /// Speed added to the movement component each frame while the target is at or beyond
            /// enemy_reach_distance_.
            /// </summary>
            [ZenraRen.ExposeField]
            float move_speed_;

            /// <summary>
            /// Inside this distance the pet stops moving and attacks in place.
            /// </summary>
            [ZenraRen.ExposeField]
            float enemy_reach_distance_;

            CombatPet pet_;
            Transform transform_;
            MovementComponent movement_;
            Weapon.CircleWeaponComponent weapon_;

            /// <summary>
            /// Multiplies the player's base damage; for example, base damage 10 with multiplier 1.5
            /// deals 15.
            /// </summary>
            [ZenraRen.ExposeField]
            float damage_multiplier_;
            /// <summary>
            /// Fetched again on every swing, and the damage delegate reads this field when it is
            /// evaluated, not when it is built.
            /// </summary>
            Valrarel.Data.IStat player_damage_stat_;

            float pEnteringTime { get; set; }
            Enemy.EnemyBase target_;

            public override void InitializeState()
            {
                // Components are cached once. The weapon must be on a child named Weapon; if none
                // exists, FindChild returns null and the GetComponent call throws.
                this.transform_ = pGameObjectTransform;
                this.pet_ = pGameObjectTransform.GetComponent<CombatPet>();
                this.movement_ = pGameObjectTransform.GetComponent<MovementComponent>();
                this.weapon_ = pGameObjectTransform.FindChild("Weapon").GetComponent<Weapon.CircleWeaponComponent>();
                
                base.InitializeState();
            }
            protected override void Enter(int event_code, object sender, params object[] event_parameters)
            {
                pet_.pAnimator.Play("Attack");

                // Cleared first so that a non-enemy or unseekable selection leaves no target from
                // an earlier attack, which makes Update push its stop event.
                target_ = null;
                var actual_target = pet_.pSenseComponent.pSelectedTarget;
                if (actual_target.GetSeekableType() == AI.SeekableType.Enemy && actual_target.GetIsSeekableNow())
                {
                    target_ = (Enemy.EnemyBase)actual_target;
                }
            }

            protected override void Exit(int event_code, object sender, params object[] event_parameters)
            {
                // CombatPetAttackTimeCondition compares against this time, so the next attack
                // waits pTimeBetweenAttacks counted from when this one ends.
                pet_.pLastAttackTime = Time.GetTimeData(TimeType.Game).pTime;
                // Turns off the weapon that the swing notification armed.
                weapon_.DisableWeapon();
            }

            protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
            {

            }

            protected override void Update()
            {
                // A missing or dead target ends the attack by pushing PLAYER_FOLLOW_STOP.
                if(target_ != null && target_.pIsAlive)
                {
                    Vector3 direction = target_.transform.position - transform_.position;
                    // Example: with reach 1.5, a gap of 2 moves the pet, while a gap of 1.2 leaves
                    // it attacking in place.
                    if (direction.magnitude >= enemy_reach_distance_)
                    {
                        direction = direction.normalized;

                        float velocity = move_speed_;
                        // Speed is added along the unit direction, using only x and y.
                        movement_.AddSpeed(velocity * direction.x, velocity * direction.y);
                        pet_.pFaceDirectionComponent.SetDirection(direction);
                    }
                }
                else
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
                // Only WEAPON_SWING arms the weapon, and an empty parameter array is ignored.
                if (notification_parameters.Length > 0 && (int)notification_parameters[0] == (int)Priterix_NotificationsEnum.WEAPON_SWING)
                {
                    player_damage_stat_ = Stat.StatStaticDataContainer.sSingleton.GetPlayerStat(pet_.pPlayer.pPlayerDescription.pPlayerCharacterEnum, Stat.StatEnum.BaseDamage);
                    // The product is computed on each evaluation, so damage follows the current
                    // stat value rather than a snapshot.
                    Valrarel.Data.DelegateStat damage_stat = new Valrarel.Data.DelegateStat(() => player_damage_stat_.GetValue() * damage_multiplier_);
                    weapon_.EnableWeapon(Utilities.EffectUtility.CommonEffectAdapter(new Priterix.Effect.DamageEffectDynamicData(pet_, damage_stat), null, null));
                }
            }
        }
    }
}
