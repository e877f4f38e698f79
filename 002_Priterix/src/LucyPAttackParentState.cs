/*
 * Handles Lucy's primary attack. Enter switches input to aim-based, faces the aim direction and
 * rebuilds the layer mask, and BeforeFirstUpdate starts the attack animation. When the
 * ANIMATION_SHOOT notification arrives, Shoot reads the aim. If the first thing in the aim line is
 * not on a hitable layer, it redirects the shot at the enemy closest in angle to the aim. It then
 * locks facing, records the attack time and releases one or three projectiles, which unlocks
 * facing again. The muzzle effect is rotated to the final direction, and hits call back into Lucy
 * only while she is out of focus.
 */
using Valrarel;
using ZenraRen;
using Valrarel.Data;
using Valrarel.Handle;
using Valrarel.Utilities;
using System.Collections.Generic;
using UnityEngine;
using Priterix;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Player;
using Priterix.Player.Input;
using Priterix.UI;

public class LucyPAttackParentState : PlayerAttackShootState
{
  /// <summary>
  /// Radius of the circle cast that searches for enemies when the direct line is blocked.
  /// </summary>
  const float aimAssistRadius = 0.8f;
  const float predictionless_range = 6.0f;



  [ExposeField]
  Animator effectAnimator;


  int m_sensibleLayersMask;

  Transform spawn_point_;

  Vector3 arrowSpawnPosition;
  EnemyBase target_enemy_;
  Collider2D enemy_collider_;

  protected override Priterix.RangeWeaponComponent pRangeWeapon
  {
    get
    {
      return (pPlayer as Priterix.Player.Lucy).pPAttackRangeWeapon;
    }
  }

  protected override float pRangeFactor
  {
    get
    {
      return pPlayer.GetPrimaryAttackRangeFactor();
    }
  }
  protected override float pMoveSpeedChangeFactor
  {
    get
    {
      return 0;
    }
  }

  protected override Valrarel.Data.IStat pDamageStat
  {
    get
    {
      return pPlayer.GetPrimaryAttackDamageStat();
    }
  }

  protected override float pPushSpeed
  {
    get
    {
      return pPlayer.GetPrimaryAttackPushSpeed();
    }
  }
  protected override bool pAimEnabledInitial
  {
    get
    {
      return false;
    }
  }
  

  void UpdateSensibleLayersMask()
  {
    // The mask is rebuilt from zero on every Enter by OR-ing the bits of each goal layer; an empty
    // list leaves it at 0.
    m_sensibleLayersMask = 0;
    List<Priterix.CombatLayer> sensible_layers_ = (pPlayer as Priterix.Player.Lucy).getGoalLayersForArrow();
    for (int i = 0; i < sensible_layers_.Count; ++i)
      m_sensibleLayersMask = m_sensibleLayersMask | Priterix.Layers.CombatLayerToInt(sensible_layers_[i]);
  }

  public override void InitializeState()
  {
    base.InitializeState();
  }

  protected override void Enter(int event_code, object sender, params object[] event_parameters)
  {
    pPlayer.pPlayerInputsController.SetInputState(InputStatesEnum.AimBased);
    pPlayer.SetFaceDirectionToInputAimDirection();
    pPlayer.AbilityUsed(PlayerAbilityEnum.Lucy_Primary);

    UpdateSensibleLayersMask();
  }

  protected override void Exit(int event_code, object sender, params object[] event_parameters)
  {
    pPlayer.mFaceFourDirectionComponent.Unlock();
  }

  protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
  {
    pPlayer.pAnimation.Play("PrimaryAttack");
  }
  
  protected override void Update()
  {

  }

  private void Shoot()
  {

    weapon_direction_ = pPlayer.pPlayerInputsController.pWeaponAimDirection;
    face_direction_ = pPlayer.pPlayerInputsController.pFaceAimDirection;

    spawn_point_ = (pPlayer as Priterix.Player.Lucy).pPAttackRangeWeapon.GetPoints()[0];
    arrowSpawnPosition = spawn_point_.position;

    // An unmasked 100-unit ray. If it hits nothing, enemy_behind_wall stays false and no aim
    // assist happens.
    RaycastHit2D hit = Physics2D.Raycast(arrowSpawnPosition, pWeaponDirection, 100.0f);
    bool enemy_behind_wall = false;
    if (hit.collider != null)
    {
      // The flag means the first collider hit lies on neither the "EnemyHitable" nor the
      // "OtherHitable" layer.
      enemy_behind_wall = hit.collider.gameObject.layer != LayerMask.NameToLayer("EnemyHitable") &&
                           hit.collider.gameObject.layer != LayerMask.NameToLayer("OtherHitable");
    }

    if (enemy_behind_wall)
    {
      RaycastHit2D[] hits = Physics2D.CircleCastAll(arrowSpawnPosition, aimAssistRadius, pWeaponDirection, 100.0f, 1 << LayerMask.NameToLayer("EnemyHitable"));
      if (hits != null && hits.Length > 0)
      {
        RaycastHit2D closest_hit = hits[0];
        // Vector2.Angle returns 0 to 180, so any hit below 180 degrees replaces the default of
        // hits[0].
        float smallest_angle = 180.0f;

        for (int i = 0; i < hits.Length; ++i)
        {
          // The angle is measured to the collider's transform position, while AdjustDirection
          // later aims at the collider's bounds center.
          float angle = Vector2.Angle(hits[i].collider.transform.position - arrowSpawnPosition, pWeaponDirection);
          if (angle < smallest_angle)
          {
            smallest_angle = angle;
            closest_hit = hits[i];
          }
        }
        enemy_collider_ = closest_hit.collider;
        target_enemy_ = closest_hit.collider.GetComponentInParent<EnemyBase>();

        // This sets weapon_direction_ to the unnormalized vector from the spawn point to the
        // target's bounds center.
        AdjustDirection();

        pPlayer.mPlayerGroundCursorArrow.SetDirection(pWeaponDirection);
      }
      else
      {
        // With no enemy found, the aim direction stays as the player set it.
        target_enemy_ = null;
      }
    }

    pPlayer.mFaceFourDirectionComponent.SetDirection(pFaceDirection);
    bool is_mirrored = pPlayer.mFaceFourDirectionComponent.pIsMirrored;
    DirectionEnum direct = pPlayer.mFaceFourDirectionComponent.GetCurrentDirection();
    
    Vector2 spawn = (pPlayer as Priterix.Player.Lucy).pPAttackRangeWeapon.transform.localPosition;
    Vector2 target = (pPlayer as Priterix.Player.Lucy).pPAttackRangeWeapon.transform.position;

    Vector2 local_adjustment = Vector2.zero;
    switch (direct)
    {
      case DirectionEnum.None:
        break;
      case DirectionEnum.Up:
        local_adjustment.y = -0.1f;
        break;
      case DirectionEnum.UpLeft:
        break;
      case DirectionEnum.UpRight:
        break;
      case DirectionEnum.Left:        
        break;
      case DirectionEnum.Right:        
        break;
      case DirectionEnum.Down:
        local_adjustment.y = 0.1f;
        break;
      case DirectionEnum.DownLeft:
        local_adjustment.y = -0.1f;
        break;
      case DirectionEnum.DownRight:
        local_adjustment.y = -0.1f;
        break;
      default:
        break;
    }

    // Facing stays locked while the projectiles are created; ReleaseProjectile unlocks it at its
    // end, and Exit unlocks it again.
    pPlayer.mFaceFourDirectionComponent.Lock();
    pPlayer.pLatestPrimaryAttackStartTime = Time.pPlayer.pTime;

    ReleaseProjectile();

  }

  void AdjustDirection()
  {
    if (target_enemy_ != null)
    {
      Vector3 targetPos = enemy_collider_.bounds.center;
      Vector2 targetVelocity = target_enemy_.pMovementComponent.GetSpeed();
      Vector3 selfPos = spawn_point_.position;

      if (Input.GetKey(KeyCode.B))
        Debug.Break();

      weapon_direction_ = (targetPos - selfPos);

      Vector3 opposite = selfPos - targetPos;
    }
  }

  private void ReleaseProjectile()
  {
    IStat focusAddedDamageComponent = null; 
    
    if(pPlayer.pRuneManager.HasRune(Priterix.Rune.RuneTypeEnum.LindaPrimaryAttackPoison)) 
    {
      // The poison bonus is a constant taken at shot time. For example, a "DamageMultiplier" of
      // 0.5 and a damage value of 10 give a fixed 5.
      focusAddedDamageComponent = new ConstStat(pPlayer.pRuneDataContainer.GetRuneData(Priterix.Rune.RuneTypeEnum.LindaPrimaryAttackPoison).GetParameter("DamageMultiplier") * pDamageStat.GetValue());     
    }

    EffectAdapterDelegate effectAdapter = pPlayer.GetEffectAdapter(null, GetDamageDoneCallback(), weapon_direction_, pDamageStat, focusAddedDamageComponent, pPushSpeed);

    // The main projectile is always shot, and it is the only one that gets the poison component.
    pRangeWeapon.Shoot(effectAdapter, weapon_direction_, pRangeFactor, arrowSpawnPosition);

    if (pPlayer.pRuneManager.HasRune(Priterix.Rune.RuneTypeEnum.LindaPrimaryAttackTrippleShot))
    {
      // The two side shots use weapon_direction_ rotated by +20 and -20 through
      // MathUtility.Rotate. Their adapters leave out the poison component.
      float triple_projectile_angle = 20.0f;

      Vector2 angle_weapon_direction = MathUtility.Rotate(weapon_direction_, triple_projectile_angle);
      EffectAdapterDelegate angle_effectAdapter = pPlayer.GetEffectAdapter(null, GetDamageDoneCallback(), angle_weapon_direction, pDamageStat, pPushSpeed);
      pRangeWeapon.Shoot(angle_effectAdapter, angle_weapon_direction, pRangeFactor, arrowSpawnPosition);

      angle_weapon_direction = MathUtility.Rotate(weapon_direction_, -triple_projectile_angle);
      EffectAdapterDelegate angle_effectAdapter2 = pPlayer.GetEffectAdapter(null, GetDamageDoneCallback(), angle_weapon_direction, pDamageStat, pPushSpeed);
      pRangeWeapon.Shoot(angle_effectAdapter2, angle_weapon_direction, pRangeFactor, arrowSpawnPosition);
    }

    pPlayer.mFaceFourDirectionComponent.Unlock();
  }

  protected override void LateUpdate()
  {

  }

  public override void CheckNotification(object sender, params object[] notification_parameters)
  {
    Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)notification_parameters[0];

    if (notification == Priterix_NotificationsEnum.ANIMATION_SHOOT)
    {
      Shoot();

      // The effect restarts from normalized time 0 on every shot and is rotated after Shoot, so it
      // follows any aim-assisted direction.
      effectAnimator.Play("PraimaryAttackEffect", 0, 0f);
      effectAnimator.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(weapon_direction_.y, weapon_direction_.x) * Mathf.Rad2Deg));
    }
  }

  protected override DamageDoneDelegate GetDamageDoneCallback()
  {
    return (MonoBehaviour damaged_component, DamageEffect damage_effect, float damage, bool is_dead) =>
    {
      // Hits feed OnPrimaryAttackHit only while Lucy is not in focus; in focus, the callback does
      // nothing.
      if (!(pPlayer as Lucy).isInFocus())
        (pPlayer as Lucy).OnPrimaryAttackHit();
    };
  }
}
