/*
 * Plays the weapon's eight-direction "Pause" animation when the state is entered. Every other hook
 * is empty, and the cached Lucy reference is not read here.
 */
using UnityEngine;
using ZenraRen;
using Priterix;
using Priterix.Player;
using Priterix.Animation;

public class LucyPAttackRangeWeaponPauseState : ZenraRen.State
{
  [ExposeField]
  DirectionalAnimationComponent weapon_animator_;

  Lucy m_player;
  
  public override void InitializeState()
  {
    base.InitializeState();

    m_player = pGameObjectTransform.GetComponent <Lucy>();
  }

  protected override void Enter(int event_code, object sender, params object[] event_parameters)
  {
    // The clip plays once on Enter and is not replayed during updates.
    weapon_animator_.Play("Pause", FaceDirectionMode.EightDirection);
  }

  protected override void Exit(int event_code, object sender, params object[] event_parameters)
  {

  }

  protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
  {

  }

  protected override void Update()
  {

  }

  protected override void LateUpdate()
  {

  }

  public override void CheckNotification(object sender, params object[] notification_parameters)
  {

  }
}
