/*
 * Linda's primary-attack shot. It builds on the shared player shoot state and supplies the weapon,
 * range, damage, push speed and move factor through overridden properties. Enter turns the player
 * toward the input aim, records the ability use and builds the combat layer mask, all before the
 * base Enter runs. The first update samples the aim, picks the spawn point, sets the render
 * pivots, locks facing, plays the shoot clip and stamps the attack start time that the parent
 * state measures the delay from. Arrows leave only when the animation sends its shoot
 * notification: one arrow, or three with the triple-shot rune.
 */
using UnityEngine;
using Valrarel;
using Priterix;
using Priterix.Player;
using Priterix.Player.Input;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Animation;
using Priterix.RenderOrder;
using Valrarel.Data;
using Valrarel.Utilities;
using Priterix.Rune;
using System.Collections.Generic;

public class Daughter01PAttackRangeWeaponShootState : PlayerAttackShootState
{
    /// <summary>
    /// Distance below which AdjustDirection aims straight at the target's collider centre instead
    /// of leading it.
    /// </summary>
    private const float predictionless_range = 5f;

    [ZenraRen.ExposeField]
    protected DirectionalAnimationComponent weapon_animator_;

    /// <summary>
    /// Radius of the aim-assist circle cast: 1 for joystick input, 0.6 otherwise.
    /// </summary>
    private float aimAssistRadius
    {
        get { return ((this.pPlayer.pPlayerInputsController.pJoystickBased) ? 1f : 0.6f); }
    }

    [ZenraRen.ExposeField]
    private FaceDirectionComponent weapon_face_direction_component_;

    [ZenraRen.ExposeField]
    private SpriteRendererDynamicOrderSetter weapon_sprite_renderer_order_setter_, arrow_sprite_renderer_order_setter_;

    [ZenraRen.ExposeField]
    private Transform weapon_aim_pivot_;

    [ZenraRen.ExposeField]
    private float weapon_up_angle_;

    [ZenraRen.ExposeField]
    private float weapon_side_up_angle_;

    [ZenraRen.ExposeField]
    private float weapon_side_angle_;

    [ZenraRen.ExposeField]
    private float weapon_side_down_angle_;

    [ZenraRen.ExposeField]
    private float weapon_down_angle_;

    [ZenraRen.ExposeField]
    private Transform arrow_transform_;

    /// <summary>
    /// Reads spawn_point_, which is only assigned in BeforeFirstUpdate. Reading this property
    /// before then would throw.
    /// </summary>
    private Vector3 arrowSpawnPosition
    {
        get
        {
            return spawn_point_.position;
        }
    }

    [ZenraRen.ExposeField]
    private float aim_raycast_distance_;

    /// <summary>
    /// Bitwise OR of every combat layer the arrow may hit. It is rebuilt on each Enter.
    /// </summary>
    private int m_sensibleLayersMask;

    private Priterix.Enemy.EnemyBase target_enemy_;
    private Collider2D enemy_collider_;

    // *** DEBUG ***
    private Transform spawn_point_;
    private Vector3[] draw_start_;
    private Vector3[] draw_end_;
    [SerializeField] private Color[] draw_colors_;

    /// <summary>
    /// The mask is reset to zero first so layers from an earlier entry don't linger, then each
    /// layer's value is ORed in. Example: if the two layers convert to 4 and 8, the mask becomes
    /// 12. An empty list leaves the mask at 0.
    /// </summary>
    private void UpdateSensibleLayersMask()
    {
        m_sensibleLayersMask = 0;
        List<CombatLayer> acceptable_layers = (pPlayer as Priterix.Player.Linda).getGoalLayersForArrow();
        for (int i = 0; i < acceptable_layers.Count; ++i)
        {
            m_sensibleLayersMask |= Priterix.Layers.CombatLayerToInt(acceptable_layers[i]);
        }
    }

    private float GetAxisAngle(DirectionEnum direction)
    {
        switch (direction.GetAnimationDirection())
        {
            case AnimationDirectionEnum.Down:
                return weapon_down_angle_;
            case AnimationDirectionEnum.Side:
                return weapon_side_angle_;
            case AnimationDirectionEnum.SideDown:
                return weapon_side_down_angle_;
            case AnimationDirectionEnum.SideUp:
                return weapon_side_up_angle_;
            case AnimationDirectionEnum.Up:
                return weapon_up_angle_;
            default:
                throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// These are the values the base shoot state reads: Linda's primary range weapon, the primary
    /// range factor and damage stat, a move-speed change factor of 0, and aim starting disabled.
    /// </summary>
    protected override RangeWeaponComponent pRangeWeapon
    {
        get { return (pPlayer as Priterix.Player.Linda).pPAttackRangeWeapon; }
    }

    protected override float pRangeFactor
    {
        get { return pPlayer.GetPrimaryAttackRangeFactor(); }
    }

    protected override float pMoveSpeedChangeFactor
    {
        get { return 0f; }
    }

    protected override bool pAimEnabledInitial
    {
        get { return false; }
    }

    protected override IStat pDamageStat
    {
        get { return pPlayer.GetPrimaryAttackDamageStat(); }
    }

    protected override float pPushSpeed
    {
        get
        {
            // The push speed rises from 9 to 12 when the push-back rune is held.
            return pPlayer.pRuneManager.HasRune(RuneTypeEnum.LindaPrimaryAttackPushBack) ? 12 : 9;
        }
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        base.Exit(event_code, sender, event_parameters);

        // After the base Exit, an end event is pushed if the primary attack input is no longer
        // held. While the input is still held, nothing is pushed here.
        if (!pPlayer.pPlayerInputsController.isPrimaryAttackInSense)
        {
            PushEvent((int)Priterix_EventsEnum.CAPABILITY_PRIMARY_ATTACK_END);
        }
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        // The debug buffers are recreated on each entry with three slots. Slot 0 is the raw aim
        // ray, slot 1 runs from the spawn point to the target, and slot 2 ends at the target.
        draw_start_ = new Vector3[3];
        draw_end_ = new Vector3[3];
        draw_colors_ = new Color[3]
        { Color.blue, Color.white, Color.green };

        // Facing, ability use and the layer mask are all set before base.Enter runs.
        pPlayer.SetFaceDirectionToInputAimDirection();

        pPlayer.AbilityUsed(PlayerAbilityEnum.Linda_Primary);

        UpdateSensibleLayersMask();

        base.Enter(event_code, sender, event_parameters);
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        // The aim is sampled once here, at the first update, rather than in Enter.
        weapon_direction_ = pPlayer.pPlayerInputsController.pWeaponAimDirection;

        // The weapon's first point serves as the arrow spawn point for the rest of the shot.
        spawn_point_ = (pPlayer as Priterix.Player.Linda).pPAttackRangeWeapon.GetPoints()[0];

        draw_start_[0] = arrowSpawnPosition;
        // Debug aim line drawn 20 units along the normalized aim from the spawn point.
        draw_end_[0] = arrowSpawnPosition + (Vector3)(pWeaponDirection.normalized * 20f);

        RaycastHit2D hit = Physics2D.Raycast(arrowSpawnPosition, pWeaponDirection, 100f);

        bool use_assisted_aim = false;

        if (use_assisted_aim)
        {
            RaycastHit2D[] enemy_hits = Physics2D.CircleCastAll(arrowSpawnPosition, aimAssistRadius, pWeaponDirection, 100f, 1 << LayerMask.NameToLayer("EnemyHitable"));

            # region ENEMY SWITCH
            if (enemy_hits != null && enemy_hits.Length > 0)
            {
                RaycastHit2D hit_ = enemy_hits[0];
                float angle = 180f;
                for (int i = 0; i < enemy_hits.Length; ++i)
                {
                    float new_angle = Vector2.Angle(enemy_hits[i].collider.transform.position - this.arrowSpawnPosition, this.pWeaponDirection);
                    if (new_angle < angle)
                    {
                        angle = new_angle;
                        hit_ = enemy_hits[i];
                    }

                }

                enemy_collider_ = hit_.collider;
                target_enemy_ = hit_.collider.GetComponentInParent<EnemyBase>();
                AdjustDirection();
                pPlayer.mPlayerGroundCursorArrow.SetDirection(pWeaponDirection);
            }
            # endregion
            else
            {
                // if not an enemy, aim at the closest other hitable object.
                target_enemy_ = null;
                RaycastHit2D[] object_hits = Physics2D.CircleCastAll(arrowSpawnPosition, aimAssistRadius, pWeaponDirection, 100f, 1 << LayerMask.NameToLayer("OtherHitable"));
                if (object_hits != null && object_hits.Length > 0)
                {
                    RaycastHit2D hit_ = object_hits[0];

                    float angle = 180f;
                    for (int i = 0; i < object_hits.Length; ++i)
                    {
                        float new_angle = Vector2.Angle(object_hits[i].collider.transform.position - this.arrowSpawnPosition, this.pWeaponDirection);
                        if (new_angle < angle)
                        {
                            angle = new_angle;
                            hit_ = object_hits[i];
                        }
                    }

                    weapon_direction_ = hit_.collider.bounds.center - spawn_point_.position;
                    pPlayer.mPlayerGroundCursorArrow.SetDirection(pWeaponDirection);

                }
            }
        }

        // When the base state's set_weapon_direction_ flag is true, the body's four-direction
        // facing is turned toward the aim before it is read below.
        if (set_weapon_direction_)
        {
            pPlayer.mFaceFourDirectionComponent.SetDirection(pWeaponDirection);

        }

        bool mirrored = pPlayer.mFaceFourDirectionComponent.pIsMirrored;
        DirectionEnum face_direction = pPlayer.mFaceFourDirectionComponent.GetCurrentDirection();
        Vector2 weapon_position = (pPlayer as Priterix.Player.Linda).pPAttackRangeWeapon.transform.localPosition;

        Vector2 temp2 = (pPlayer as Priterix.Player.Linda).pPAttackRangeWeapon.transform.position;

        Vector2 weapon_center = Vector2.zero;

        // The vertical offset of the weapon pivot depends on facing. Left, Up and Down use -0.1,
        // Right uses 0.1, and any other direction leaves 0.
        switch (face_direction)
        {
            case DirectionEnum.Left:
                weapon_center.y = -0.1f;
                break;
            case DirectionEnum.Right:
                weapon_center.y = 0.1f;
                break;
            case DirectionEnum.Up:
            case DirectionEnum.Down:
                weapon_center.y = -0.1f;
                break;
        }

        // The pivot offsets feed the dynamic sort order, and the arrow gets twice the facing
        // offset. Example: facing Right with the weapon at local y 0.3, the weapon pivot is (0,
        // -0.2) and the arrow pivot is (0, -0.1).
        weapon_sprite_renderer_order_setter_.pPivotOffset = weapon_center + Vector2.down * weapon_position.y;
        arrow_sprite_renderer_order_setter_.pPivotOffset = 2 * weapon_center + Vector2.down * weapon_position.y;

        DirectionEnum current_face_direction = weapon_face_direction_component_.GetCurrentDirection();

        float fake_aim_axis_angle = GetAxisAngle(current_face_direction);

        // Facing stays locked for the shot, and the parent state's Exit unlocks it.
        pPlayer.mFaceFourDirectionComponent.Lock();
        weapon_animator_.Play(PlayerAnimationStates.Linda.PWeaponShoot, FaceDirectionMode.EightDirection);

        // The parent state's Update measures the delay between primary attacks from this stamp.
        pPlayer.pLatestPrimaryAttackStartTime = Time.pPlayer.pTime;

        // While in focus, each shot uses up the primary-attack focus cost stat.
        if ((pPlayer as Priterix.Player.Linda).isInFocus())
        {
            pPlayer.GetComponent<FocusComponent>().UseFocus((pPlayer as Priterix.Player.Linda).getLindaSpecificStat(LindaStatsEnum.PrimaryAttFocusUse).GetValue());
        }
    }

    /// <summary>
    /// Aims at the target's collider centre, and leads the target when it moves and is at least
    /// predictionless_range away. The lead angle beta comes from the law of sines on the triangle
    /// formed by the spawn point, the target and the meeting point: sin(beta) = target speed ×
    /// sin(alpha) / projectile speed. Alpha is derived from the angle between the target-to-spawn
    /// vector and the target's velocity. Example: with target speed 5, projectile speed 10 and
    /// alpha 90°, beta = asin(0.5) = 30°, so the direct line is rotated by about 0.52 radians.
    /// </summary>
    private void AdjustDirection()
    {
        if (target_enemy_ != null)
        {
            Vector3 enemy_position = enemy_collider_.bounds.center;
            Vector2 enemy_speed = target_enemy_.pMovementComponent.GetSpeed();
            Vector3 projectile_spawn_point = spawn_point_.position;

            draw_start_[1] = projectile_spawn_point;
            draw_end_[1] = enemy_position;

            draw_end_[2] = enemy_position;

            if (Input.GetKey(KeyCode.B))
            {
                Debug.Break();
            }

            weapon_direction_ = (Vector2)(enemy_position - projectile_spawn_point);
            Vector3 relative_enemy_position = projectile_spawn_point - enemy_position;
            // A still target, or one closer than predictionless_range, gets the direct aim set
            // above. Example: a target 3 units away is aimed at directly even while it moves.
            if (enemy_speed.sqrMagnitude == 0 || relative_enemy_position.magnitude < predictionless_range)
            {
                weapon_direction_ = (Vector2)(enemy_position - projectile_spawn_point);
                return;
            }

            float projectile_speed = (float)(pPlayer as Priterix.Player.Linda).pPAttackRangeWeapon.GetProjectileSpeed();
            float alpha = -1f * MathUtility.Angle(relative_enemy_position, enemy_speed) * Mathf.Deg2Rad;
            float beta = Mathf.Asin((enemy_speed.magnitude * Mathf.Sin(alpha)) / projectile_speed);

            weapon_direction_ = MathUtility.Rotate(-1f * relative_enemy_position, beta).normalized;
        }
    }

    /// <summary>
    /// Keeps the start of the third debug line on the moving spawn point.
    /// </summary>
    protected override void Update()
    {
        draw_start_[2] = spawn_point_.position;
    }

    /// <summary>
    /// A new callback is built for each projectile. On a hit outside focus, it reports a primary
    /// hit to Linda. While steady aim is not locked, it also advances steady aim.
    /// </summary>
    protected override DamageDoneDelegate GetDamageDoneCallback()
    {
        return delegate (MonoBehaviour damaged_component, DamageEffect damage_effect, float applied_damage, bool is_dead)
        {
            if (!(pPlayer as Linda).isInFocus())
            {
                (pPlayer as Linda).OnPrimaryAttackHit();
            }

            if (!(pPlayer as Linda).SteadyAimIsLocked)
            {
                (pPlayer as Linda).ProgressSteadyAim();
            }
        };
    }

    /// <summary>
    /// Against a target with any Slow or Halt effect applied, a damage effect is scaled by the
    /// CullTheWeak stat. Example: damage 10 with a stat of 1.5 becomes 15. Other effect types pass
    /// through unchanged.
    /// </summary>
    protected void PreDamageCallback(IEffect effect, EffectReceiver enemy)
    {
        if (enemy.GetAppliedEffects(EffectEnum.Slow).Count > 0
            || enemy.GetAppliedEffects(EffectEnum.Halt).Count > 0)
        {
            if (effect.GetEffectType() == EffectEnum.Damage)
            {
                (effect as DamageEffect).SetDamageValue((effect as DamageEffect).GetDamageValue() * (pPlayer as Linda).getLindaSpecificStat(LindaStatsEnum.CullTheWeak).GetValue());
            }
        }
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        // The first notification parameter carries the notification code boxed as an int. Only the
        // shoot animation event fires projectiles, so arrows leave on that animation frame rather
        // than at state entry.
        Priterix_NotificationsEnum notification_type = (Priterix_NotificationsEnum)(int)notification_parameters[0];
        if (notification_type == Priterix_NotificationsEnum.ANIMATION_SHOOT)
        {
            IStat multiplicative_damage = null;
            PrePlayerEffectApply pre_damage_callback = PreDamageCallback;
            // The damage hook is dropped while the CullTheWeak upgrade is locked.
            if (pPlayer.ppassiveAbilities.IsLocked(PlayableCharacterUpgradeEnum.Linda_CullTheWeak))
            {
                pre_damage_callback = null;
            }

            EffectAdapterDelegate effect_delegate = pPlayer.GetEffectAdapter(pre_damage_callback, GetDamageDoneCallback(), pWeaponDirection, pDamageStat, multiplicative_damage, pPushSpeed);
            // The main arrow is penetrating only when the penetrating-shot rune is held.
            pRangeWeapon.Shoot(effect_delegate, pWeaponDirection, pRangeFactor, arrowSpawnPosition, pPlayer.pRuneManager.HasRune(RuneTypeEnum.LindaPrimatyAttackPenetratingShot));

            // With the triple-shot rune, two extra arrows fire at 20 and -20 from the aim. Each
            // gets its own effect adapter and is shot without the penetration flag.
            if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.LindaPrimaryAttackTrippleShot))
            {
                float angle = 20;

                Vector2 new_shoot_direction = MathUtility.Rotate(pWeaponDirection, angle);
                EffectAdapterDelegate new_effect_delegate = pPlayer.GetEffectAdapter(pre_damage_callback, GetDamageDoneCallback(), new_shoot_direction, pDamageStat, pPushSpeed);
                pRangeWeapon.Shoot(new_effect_delegate, new_shoot_direction, pRangeFactor, arrowSpawnPosition);

                new_shoot_direction = MathUtility.Rotate(pWeaponDirection, -angle);
                new_effect_delegate = pPlayer.GetEffectAdapter(pre_damage_callback, GetDamageDoneCallback(), new_shoot_direction, pDamageStat, pPushSpeed);
                pRangeWeapon.Shoot(new_effect_delegate, new_shoot_direction, pRangeFactor, arrowSpawnPosition);
            }
        }
    }
}
