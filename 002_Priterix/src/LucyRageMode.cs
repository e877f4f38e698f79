/*
 * Runs Lucy's rage mode. On entry she is healed by a fraction of her max health without VFX, and
 * every later heal also raises the remembered pre-rage HP. Each Update hands activity to the next
 * trail effect in turn. When focus empties, event 147 is pushed to her state machine. On exit, HP
 * above the remembered value is removed, so rage health is taken back and real healing is kept.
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

public class LucyRageMode : ZenraRen.State
{
  private Lucy lucy;
  private float rageEnterHp;
  private float gainedHp;
  private HealthComponent healthComponent;
  private int currentTrailIndex;

  [ExposeField]
  private TrailingShadowComponent[] lucyRageTrailEffects;

  public override void InitializeState()
  {
    base.InitializeState();

    lucy = pGameObjectTransform.GetComponent<Lucy>();
    healthComponent = lucy.pHealth;
  }

  protected override void Enter(int event_code, object sender, params object[] event_parameters)
  {
    rageEnterHp = lucy.HPBeforeEnteringRage;

    // Example: with a modifier of 0.5 and max health 100, she gains 50.
    gainedHp = lucy.GetHealthModiferValue() * healthComponent.GetMaxHealthValue();
    healthComponent.ChangePointByAmountWithoutShowingVFX(gainedHp);
    
    // This is subscribed before the rage gain is applied, so the rage heal itself does not raise
    // the baseline.
    healthComponent.OnHealed += HealedHandler;

    currentTrailIndex = 0;
  }

  protected override void Update()
  {
    base.Update();

    // The current trail is marked to stop and the next one is enabled, wrapping to 0. This needs
    // at least one trail in the array.
    lucyRageTrailEffects[currentTrailIndex].disable_at_next_interval_ = true;

    currentTrailIndex++;
    if (currentTrailIndex >= lucyRageTrailEffects.Length)
      currentTrailIndex = 0;

    lucyRageTrailEffects[currentTrailIndex].disable_at_next_interval_ = false;
    lucyRageTrailEffects[currentTrailIndex].gameObject.SetActive(true);
  }

  void HealedHandler(HealthComponent health_component, float heal_value)
  {
    rageEnterHp += heal_value;
  }

  protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
  {
    // Subscribed here and removed in Exit, so the handler fires only while this state is active.
    lucy.FocusComponent.OnFocusEmptiedEvent += OnFocusEmptied;
  }

  void OnFocusEmptied()
  {
    lucy.pHFSM.PushEvent(147, this, null);
  }
  
  protected override void Exit(int event_code, object sender, params object[] event_parameters)
  {
    lucy.FocusComponent.OnFocusEmptiedEvent -= OnFocusEmptied;

    healthComponent.OnHealed -= HealedHandler;

    // Example: entering at 40 HP, then a heal of 10, gives a baseline of 50. Leaving at 95 drops
    // HP to 50, while leaving at 30 changes nothing.
    float hp_to_be_left = Mathf.Min(rageEnterHp, healthComponent.pPoint);

    if(healthComponent.pPoint > hp_to_be_left)
      healthComponent.ChangePointByAmountWithoutShowingVFX(hp_to_be_left - healthComponent.pPoint);

    // Trails are only flagged to stop at their next interval; none is deactivated at once.
    for (int i = 0; i < lucyRageTrailEffects.Length; i++)
      lucyRageTrailEffects[i].disable_at_next_interval_ = true;
  }
}
