/*
 * Stun attack state for the pet. Enter keeps the sense component's selected target only if it is
 * an enemy that is currently seekable, and Update moves toward that enemy until it is within
 * enemy_reach_distance_. A notification whose first parameter is 10 stops movement and deals
 * instant damage through the child weapon, with halt_duration_ passed to the effect. Exit disables
 * the weapon and stamps the pet's last attack time in game time.
 */
using ZenraRen;
using UnityEngine;
using Priterix.DivineRelic;
using Valrarel.Data;
using Priterix.Weapon;
using Priterix.Enemy;
using Priterix.Utilities;
using Priterix;
using Priterix.AI;

public class CombatPetStunAttack : State
{
    [ExposeField]
    private float move_speed_, enemy_reach_distance_;

    private CombatPet pet_;

    private Transform transform_;
    private MovementComponent movement_;
    private CircleWeaponComponent weapon_;

    [ExposeField]
    private StatNodeReference halt_duration_;

    /// <summary>
    /// player_damage_stat_ and pEnteringTime are declared but not read in this class.
    /// </summary>
    private IStat player_damage_stat_;

    private EnemyBase target_;

    private bool can_move_;

    private float pEnteringTime { get; set; }

    public override void InitializeState()
    {
        transform_ = pGameObjectTransform;
        pet_ = pGameObjectTransform.GetComponent<CombatPet>();
        movement_ = pGameObjectTransform.GetComponent<MovementComponent>();
        // Requires a child named "Weapon" that carries a CircleWeaponComponent.
        weapon_ = pGameObjectTransform.FindChild("Weapon").GetComponent<CircleWeaponComponent>();
        base.InitializeState();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        // can_move_ is reset on each entry, because the strike notification clears it for the rest
        // of the state.
        can_move_ = true;
        pet_.pAnimator.Play("Attack");
        ISeekable seekable = pet_.pSenseComponent.pSelectedTarget;
        // target_ stays null when the selection is not a seekable enemy, and then Update never
        // moves the pet.
        target_ = null;

        if (seekable.GetSeekableType() == SeekableType.Enemy && seekable.GetIsSeekableNow())
        {
            target_ = (EnemyBase) seekable;
        }
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        weapon_.DisableWeapon();
        // Game time, not real time, is recorded, so a paused or scaled game clock affects later
        // cooldown checks.
        pet_.pLastAttackTime = Time.GetTimeData(TimeType.Game).pTime;
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void Update()
    {
        // Chasing stops once the target dies or the strike has happened.
        if (target_ != null && target_.pIsAlive && can_move_)
        {
            // Movement happens only while the distance is at or above the threshold: with a
            // threshold of 1.5 and a gap of 2, the pet steps in; with a gap of 1.4, it holds
            // still.
            if ((target_.transform.position - transform_.position).magnitude >= enemy_reach_distance_)
            {
                Vector3 direction = (target_.transform.position - transform_.position);
                direction = direction.normalized;
                float move_speed = move_speed_;

                movement_.AddSpeed(move_speed * direction.x, move_speed * direction.y, false);
                pet_.pFaceDirectionComponent.SetDirection(direction);
            }
        }
    }

    protected override void LateUpdate()
    {
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        // The first parameter must be a boxed int, because the cast unboxes it; any other boxed
        // type throws. Each notification with code 10 deals damage again.
        if (notification_parameters.Length > 0 && (int) notification_parameters[0] == 10)
        {
            can_move_ = false;

            weapon_.InstantDamage(
                EffectUtility.CommonEffectAdapter
                (
                    pet_,
                    null,
                    null,
                    Vector2.zero,
                    1,
                    halt_duration_
                )
            );
        }
    }
}
