/*
 * Positions a weapon sprite around its parent pivot and spawns pooled projectiles from a list of
 * muzzle points. Callers aim it with SetDirection, may swap the projectile prefab, effect package,
 * radius or distance, and then call a shoot method. Each shoot method loops m_count times, takes a
 * pooled instance, picks a start point by cycling through m_points, and passes it on with the
 * shared speed, spread, stopping and layer-mask settings. The layer mask and the default prefab
 * are captured once in Awake.
 */
namespace Priterix
{
 using System;
 using System.Collections.Generic;
 using UnityEngine;
 using Valrarel;
 using Valrarel.Handle;
 using Valrarel.Pool;
 using Priterix.Player;
 using Priterix.CameraManager;
 using Priterix.Effect;

 public class RangeWeaponComponent : MonoBehaviour, IEffectPackageAcceptor {
  Transform m_transform;
  SpriteRenderer m_spriteRenderer;
  Transform m_pivot;

  [SerializeField] float m_offsetY;
  [SerializeField] float m_aimRadius;

  [SerializeField] PrefabHandle m_shootable;
  /// <summary>
  /// Prefab assigned in the inspector, remembered in Awake so ResetShootable can undo SetShootable
  /// or SetCustomShootable.
  /// </summary>
  PrefabHandle m_default_shootable;
  [SerializeField] int m_count;
  [SerializeField] List<Transform> m_points;
  [SerializeField] float m_angleRange;
  [SerializeField] float m_startSpeed;
  [SerializeField] float m_stopAcceleration;
  /// <summary>
  /// Each projectile calls GetRandomFloat on this range separately; SetShootableRadiusAndDistance
  /// makes both bounds the same value.
  /// </summary>
  [SerializeField] RangeValue m_distance;
  /// <summary>
  /// Zero means keep the radius the prefab already has.
  /// </summary>
  [SerializeField] float m_shootableRadius;

  [SerializeField] List<CombatLayer> m_sensibleLayers;
  /// <summary>
  /// Bitwise OR of m_sensibleLayers, built once in Awake; edits to the list afterwards are not
  /// reflected.
  /// </summary>
  int m_sensibleLayersMask;

  [SerializeField] EffectAssetPackage m_effectPackage;
  [SerializeField] EffectAssetPackage NoRuneEffectPackage;

  void Awake(){
   m_transform = GetComponent<Transform>();
   m_spriteRenderer = GetComponent<SpriteRenderer>();
   m_pivot = transform.parent;

   UpdateSensibleLayersMask();
   m_default_shootable = m_shootable;
  }

  public float GetProjectileSpeed() {
   return m_startSpeed;
  }

  public void SetShootableRadiusAndDistance(float radius, float distance) {
   m_shootableRadius = radius;
   // With equal bounds, every shot gets exactly this distance.
   m_distance.Set(distance, distance);
  }

  public void MultiplyShootableDistance(float factor) {
   // Scales both bounds, e.g. a 4–6 range with factor 1.5 becomes 6–9.
   m_distance.Set(m_distance.pLowerBound * factor, m_distance.pUpperBound * factor);
  }

  public void SetEffectPackage(EffectAssetPackage effectPackage) {
   m_effectPackage = effectPackage;
  }

  public void SetShootable(PrefabHandle shootable) {
   m_shootable = shootable;
  }

  public void ChangeToDefaultEffectPackage() {
   m_effectPackage = NoRuneEffectPackage;
  }

  /// <summary>
  /// Places the weapon m_aimRadius along direction from a point m_offsetY above the pivot and faces
  /// it that way. Example: pivot (0,0), m_offsetY 0.5, m_aimRadius 1, direction (0,2) gives
  /// position (0,1.5) and a Z angle of 90°.
  /// </summary>
  public void SetDirection(Vector2 direction, bool is_mirror = false) {
   Vector2 position = m_pivot.position;
   position.y += m_offsetY;
   position += m_aimRadius * direction.normalized;
   m_transform.position = position;
   // Unity applies Z before X, so the negated angle followed by 180° about X still points along
   // direction while flipping the sprite vertically.
   if(is_mirror){
    m_transform.rotation = Quaternion.Euler(180, 0, (-Mathf.Atan2(direction.y, direction.x)) * 180 / Mathf.PI);
   } else {
    m_transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(direction.y, direction.x) * 180 / Mathf.PI);
   }
  }

  public void SetCustomShootable(PrefabHandle new_shootable_) {
   m_shootable = new_shootable_;
  }

  public void ResetShootable() {
   m_shootable = m_default_shootable;
  }

  public void Show(){
   m_spriteRenderer.enabled = true;
  }

  public void Hide(){
   m_spriteRenderer.enabled = false;
  }

  /// <summary>
  /// Returns the live list, so changes by the caller affect later shots.
  /// </summary>
  public List<Transform> GetPoints() {
   return m_points;
  }

  void UpdateSensibleLayersMask()
  {
   m_sensibleLayersMask = 0;
   for (int i = 0; i < m_sensibleLayers.Count; ++i)
   {
    m_sensibleLayersMask |= Layers.CombatLayerToInt(m_sensibleLayers[i]);
   }
  }

  //used to spawn projectiles
  Shootable GetShootableReady(int counter, bool is_penetrating, out Vector2 start_position)
  {
   GameObject shootableGameObject = m_shootable.AcquireInstance(false);
   // Start points cycle: with 2 points and 5 shots the indices are 0,1,0,1,0; an empty list throws
   // on the modulo.
   start_position = m_points[counter % m_points.Count].position;
   Shootable shootable = shootableGameObject.GetComponent<Shootable>();
   shootable.SetPenetration(is_penetrating);
   if (m_shootableRadius != 0f)
   {
    shootable.SetRadius(m_shootableRadius);
   }
   return shootable;
  }

  public void ShootAtCursor(EffectAdapterDelegate effect_adapter, Vector3 goDirection, float rangeFactor, Action<Shootable> post_shoot_action = null){
    // Each projectile aims from its own start point at the cursor's world position, so shots from
    // several points converge there.
    Vector2 mousePosition = CameraManagerComponent.sSingleton.ScreenToWorldPoint(Input.mousePosition);
    // rangeFactor scales speed linearly: factor 0.5 with start speed 20 gives 10.
    float speed = rangeFactor * m_startSpeed;
    Vector2 playerPosition = transform.parent.position;
    var mouseDirection = mousePosition - playerPosition;

    for (int i = 0; i < m_count; i++) {
      GameObject shootableGameObject = m_shootable.AcquireInstance(false);
      Vector2 start_position = m_points[i % m_points.Count].position;
      Vector2 direction = (mousePosition - start_position).normalized;

      Shootable shootable = shootableGameObject.GetComponent<Shootable>();
      if (m_shootableRadius != 0f) {
       shootable.SetRadius(m_shootableRadius);
      }

      // A negative dot product means the point-to-cursor direction runs against the
      // player-to-cursor direction, as when the cursor sits between player and muzzle; goDirection
      // is used instead.
      if (Vector2.Dot(direction, mouseDirection) < 0) {
        direction = goDirection;
      }

      RangeUtility.Shoot(
       shootable,
       start_position,
       direction,
       m_angleRange,
       speed,
       m_stopAcceleration,
       m_distance.GetRandomFloat(),
       m_sensibleLayersMask,
       m_effectPackage,
       effect_adapter
      );

      if (post_shoot_action != null) {
       post_shoot_action(shootable);
      }
    }
   }

  //shoots a shootable from the sky
  public void ShootFromSkyOnTarget(PlayerBase player, Vector2 target, Action<ShootableFromSky> post_shoot_action = null){
   // Speed is m_startSpeed plus a flat 15, e.g. 20 becomes 35; every projectile heads for the same
   // target, and the prefab needs a ShootableFromSky component.
   for (int i = 0; i < m_count; i++){
    GameObject projectile = m_shootable.AcquireInstance(false);
    Vector2 start_position = m_points[i % m_points.Count].position;
    ShootableFromSky shootable = projectile.GetComponent<ShootableFromSky>();
    shootable.Shoot(player, start_position, target, m_startSpeed + 15f, m_effectPackage);
    if (post_shoot_action != null) post_shoot_action(shootable);
   }
  }

  /// <summary>
  /// All m_count projectiles get the same direction, each from its cycled point.
  /// </summary>
  public void Shoot(EffectAdapterDelegate effect_adapter, Vector2 direction, float rangeFactor = 1f, bool is_penetrating = false, Action<Shootable> post_shoot_action = null) {
   float speed = rangeFactor * m_startSpeed;

   for (int i = 0; i < m_count; i++) {
    Vector2 start_position;
    var shootable = GetShootableReady(i, is_penetrating, out start_position);

    RangeUtility.Shoot(
     shootable,
     start_position,
     direction,
     m_angleRange,
     speed,
     m_stopAcceleration,
     m_distance.GetRandomFloat(),
     m_sensibleLayersMask,
     m_effectPackage,
     effect_adapter
    );

    if (post_shoot_action != null) {
     post_shoot_action(shootable);
    }
   }
  }

  /// <summary>
  /// Every projectile launches from arrowPosition rather than its cycled point.
  /// </summary>
  public void Shoot(EffectAdapterDelegate effect_adapter, Vector2 direction, float rangeFactor, Vector3 arrowPosition, bool is_penetrating = false, Action<Shootable> post_shoot_action = null) {
   float speed = rangeFactor * m_startSpeed;

   for (int i = 0; i < m_count; i++) {
    Vector2 start_position;
    var shootable = GetShootableReady(i, is_penetrating, out start_position);
    RangeUtility.Shoot(
     shootable,
     arrowPosition,
     direction,
     m_angleRange,
     speed,
     m_stopAcceleration,
     m_distance.GetRandomFloat(),
     m_sensibleLayersMask,
     m_effectPackage,
     effect_adapter
    );

    if (post_shoot_action != null) {
     post_shoot_action(shootable);
    }
   }
  }

  /// <summary>
  /// Projectile i uses direction[i], so the array needs at least m_count entries or indexing
  /// throws.
  /// </summary>
  public void ShootFromPoints(EffectAdapterDelegate effect_adapter, Vector2[] direction, float rangeFactor, bool isPenetrating = false, Action<Shootable> post_shoot_action = null) {
   float speed = rangeFactor * m_startSpeed;

   for (int i = 0; i < m_count; i++) {
    GameObject shootableGameObject = m_shootable.AcquireInstance(false);
    Vector2 start_position = m_points[i % m_points.Count].position;
    Shootable shootable = shootableGameObject.GetComponent<Shootable>();
    shootable.SetPenetration(isPenetrating);
    if (m_shootableRadius != 0f) {
     shootable.SetRadius(m_shootableRadius);
    }

    RangeUtility.Shoot(
     shootable,
     start_position,
     direction[i],
     m_angleRange,
     speed,
     m_stopAcceleration,
     m_distance.GetRandomFloat(),
     m_sensibleLayersMask,
     m_effectPackage,
     effect_adapter
    );

    if (post_shoot_action != null) {
     post_shoot_action(shootable);
    }
   }
  }

  public void OnDrawGizmosSelected() {
   for (int i = 0; i < m_points.Count; i++) {
    // Editor markers of the muzzle points, 0.25 units in radius, drawn while the object is
    // selected.
    Gizmos.DrawWireSphere(m_points[i].transform.position, 0.25f);
   }
  }
 }
}
