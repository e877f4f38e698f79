/*
 * Serializable description of a throw: which prefab, how many, a directional offset, an angle
 * range and the per-throwable data.
 */
namespace Priterix
{
 using UnityEngine;
 using System;
 using Valrarel.Handle;

 [Serializable]
 public class Throw
 {
  [SerializeField] PrefabHandle throwable_;
  [SerializeField] int count_;
  [SerializeField] DirectionalOffset offset_;
  [SerializeField] float angle_range_;
  [SerializeField] ThrowableUserData throwable_user_data_;

  public PrefabHandle pThrowable
  {
   get { return throwable_; }
  }

  public int pCount
  {
   get { return count_; }
  }

  public DirectionalOffset pOffset
  {
   get { return offset_; }
  }

  public float pAngleRange
  {
   get { return angle_range_; }
  }

  public ThrowableUserData pThrowableUserData
  {
   get { return throwable_user_data_; }
  }

  /// <summary>
  /// Builds the user data's layer mask; call this before throwing.
  /// </summary>
  public void Initialize()
  {
   throwable_user_data_.Initialize();
  }
 }
}
