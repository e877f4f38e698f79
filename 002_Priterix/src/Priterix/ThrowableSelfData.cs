/*
 * Serializable data holding only the throwable's face type.
 */
namespace Priterix
{
 using UnityEngine;
 using System;

 [Serializable]
 public class ThrowableSelfData
 {
  [SerializeField] RangeFaceTypeEnum face_type_;

  public RangeFaceTypeEnum pFaceType
  {
   get { return face_type_; }
  }
 }
}
