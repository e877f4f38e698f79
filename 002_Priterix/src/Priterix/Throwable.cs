/*
 * Moves a thrown object along an arc from a start point to a target, applying effects to sensed
 * colliders on the way and raising a land event at the end. OnCreated_EventHandler must run first
 * to cache the transform and hit list. Initialize supplies the data and effects, and Throw starts
 * a flight by enabling Update; landing disables it again.
 */
namespace Priterix
{
 using System;
 using System.Collections.Generic;
 using UnityEngine;
 using Valrarel;
 using Valrarel.Pool;
 using Priterix.Effect;
 using Priterix.CameraManager;

 public class Throwable : MonoBehaviour
 {
  Transform transform_;

  [SerializeField] TimeType time_type_;
  [SerializeField] ThrowableSelfData self_data_;
  ThrowableUserData user_data;
  Vector2 start_position_;
  Vector2 target_position_;
  float fraction_speed_;
  float fraction_;

  Vector2 direction;

  EffectAssetPackage effect_package_;
  EffectAdapterDelegate effect_adapter_;
  List<RaycastHit2D> sensedRaycastHit2Ds;

  private event Action  m_onLandEvent;
  private void RaiseOnLandEvent() {
   if (m_onLandEvent != null) m_onLandEvent();
  }

  /// <summary>
  /// Handlers stay subscribed across throws; each call adds one more.
  /// </summary>
  public void AddOnLandEvent(Action method) {
   m_onLandEvent += method;
  }

  public void OnCreated_EventHandler(object sender, object parameter) {
   InitializeOnCreated();
  }

  void InitializeOnCreated() {
   transform_ = GetComponent<Transform>();
   sensedRaycastHit2Ds = new List<RaycastHit2D>();
  }

  public void Initialize(ThrowableUserData user_data, EffectAssetPackage effect_package, EffectAdapterDelegate effect_adapter) {
   this.user_data = user_data;
   effect_package_ = effect_package;
   effect_adapter_ = effect_adapter;
  }

  public void Throw(Vector2 position, Vector2 direction, float distance) {
   start_position_ = position;
   transform_.position = start_position_;
   this.direction = direction;
   // The target lies distance × |direction| away, so a unit direction gives exactly distance.
   target_position_ = start_position_ + distance * this.direction;
   // This is the fraction covered per second: speed 10 over distance 5 gives 2, a 0.5 s flight.
   fraction_speed_ = user_data.pSpeed / distance;
   fraction_ = 0f;
   sensedRaycastHit2Ds.Clear();
   enabled = true;
  }

  void Update() {
   ThrowingUpdate();
  }

  void ThrowingUpdate() {
   Vector3 last_position = transform_.position;
   fraction_ = Mathf.Min(fraction_ + fraction_speed_ * global::Time.GetTimeData(time_type_).pDeltaTime, 1f);

   if (fraction_ < 1f) {
    // The curve's value is added on top of the straight line as the arc height at this fraction.
    transform_.position = Vector2.Lerp(start_position_, target_position_, fraction_)
                          + new Vector2(0f, user_data.pMovementCurve.Evaluate(fraction_));

    direction = (transform_.position - last_position).normalized;

    var raycastHitInfos = Physics2D.RaycastAll(last_position, direction, (transform_.position - last_position).magnitude, user_data.pSensibleLayerMask);
    if (effect_package_ != null) {
     for (int i = 0; i < raycastHitInfos.Length; i++) {
      RaycastHit2D hitInfo = raycastHitInfos[i];
      // Each collider is hit once per throw, since the list is cleared in Throw; the collider
      // needs an EffectReceiver on its own object.
      if (!sensedRaycastHit2Ds.Exists(h => h.collider == hitInfo.collider)) {
       sensedRaycastHit2Ds.Add(hitInfo);
       hitInfo.collider.GetComponent<EffectReceiver>().ApplyEffectPackage(effect_package_, effect_adapter_);
       transform_.position = hitInfo.point;
      }
     }
    }
   } else {
    // Snaps to the exact target, dropping any curve offset.
    transform_.position = target_position_;
    RaiseOnLandEvent();
    enabled = false;
   }
  }
 }
}
