/*
 * Picks Lucy's stand animation by focus: "FocusStand" with no face-direction mode while in focus,
 * otherwise "Stand" with the default mode.
 */
using ZenraRen;
using UnityEngine;
using Priterix;
using Priterix.Animation;
using Priterix.Player;
using Priterix.Player.Input;

public class LucyStandState : PlayerStandState
{
  protected override string GetAnimationStateName()
  {
    return (player as Lucy).isInFocus() ? "FocusStand" : "Stand";
  }

  protected override FaceDirectionMode GetAnimationFaceDirectionMode()
  {
    // Returning None in focus means the focus stand does not use the default face-direction mode.
    return (player as Lucy).isInFocus() ? FaceDirectionMode.None : FaceDirectionMode.DefaultMode;
  }
}
