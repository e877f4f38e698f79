/*
 * Lucy's roll: the primary attack event pushed from a roll is 135 while in focus, otherwise 80,
 * and each roll leaves a decoy where she stands.
 */
using ZenraRen;
using Valrarel.Handle;
using UnityEngine;
using Priterix;
using Priterix.Enemy;
using Priterix.Player;
using Priterix.Player.Input;
using Priterix.VFX;

public class LucyRollState : PlayerRollState
{
  [ExposeField]
  private PrefabHandle leftDecoy;

  protected override int GetPrimaryAttackEventToPush()
  {
    return (mPlayer as Lucy).isInFocus() ? 135 : 80;
  }
  
  protected override void PlayAdditionalAnimationIfApplicable()
  {
    // The decoy is placed at the player's current position and given the player so it can
    // initialize.
    GameObject decoy = leftDecoy.AcquireInstance(false);
    decoy.transform.position = mPlayer.transform.position;
    decoy.GetComponent<LucyBlinkLeftEffect>().Init(mPlayer as Lucy);
  }
}
