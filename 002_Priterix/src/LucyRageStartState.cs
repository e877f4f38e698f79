/*
 * Starts Lucy's rage by playing "FocusStart" with no face-direction mode and locking facing. Exit
 * unlocks facing after the base exit runs.
 */
using UnityEngine;
using Priterix;
using Priterix.Effect;
using Priterix.Rune;
using Priterix.Player;
using Priterix.VFX;
using Priterix.Sound;
using ZenraRen;
using Valrarel.Handle;
using Priterix.UI;
using Priterix.Animation;
using Priterix.AI;

public class LucyRageStartState : ZenraRen.State
{
  Lucy lucy;

  public override void InitializeState()
  {
    base.InitializeState();

    lucy = pGameObjectTransform.GetComponent<Lucy>();
  }

  protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
  {
    lucy.pAnimation.Play("FocusStart", FaceDirectionMode.None);
    lucy.mFaceFourDirectionComponent.Lock();
  }

  protected override void Exit(int event_code, object sender, params object[] event_parameters)
  {
    base.Exit(event_code, sender, event_parameters);

    lucy.mFaceFourDirectionComponent.Unlock();
  }
}
