/*
 * Serializable throwable settings: the height curve, the speed, and the sensed combat layers as a
 * mask.
 */
namespace Priterix
{
 using UnityEngine;
 using System;
 using System.Collections.Generic;

 [Serializable]
 public class ThrowableUserData
 {
  /// <summary>
  /// Evaluated at the flight fraction 0–1 and added to the Y position.
  /// </summary>
  [SerializeField] AnimationCurve movement_curve_;
  [SerializeField] float speed_;

  [SerializeField] List<CombatLayer> sensible_layers_;
  private int sensible_layers_mask_;

  public AnimationCurve pMovementCurve
  {
   get { return movement_curve_; }
  }

  public float pSpeed
  {
   get { return speed_; }
  }

  void UpdateSensibleLayersMask()
  {
   sensible_layers_mask_ = 0;
   for (int i = 0; i < sensible_layers_.Count; ++i)
   {
    sensible_layers_mask_ |= Layers.CombatLayerToInt(sensible_layers_[i]);
   }
  }

  public int pSensibleLayerMask
  {
   get { return sensible_layers_mask_; }
  }

  /// <summary>
  /// Builds the mask from sensible_layers_; pSensibleLayerMask reads 0 until this runs.
  /// </summary>
  virtual public void Initialize()
  {
   UpdateSensibleLayersMask();
  }
 }
}
