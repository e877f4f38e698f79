/*
 * A poison gas trap driven by a state machine and animation events. A player staying in the
 * trigger while Stable makes the spreader play its Unstable animation. The UnstableDone event
 * starts spreading: the gas object is shown and its animation is played. While spreading, the gas
 * collider's stay events apply damage and push. When the gas animation ends,
 * PoisonGasSpreaderGasEventReceiver calls SpreadDone, which hides the gas and returns the trap to
 * Stable.
 */
using UnityEngine;

using Priterix;
using Priterix.Effect;
using Priterix.VFX;
using Priterix.Utilities;
using Priterix.Common;
using Priterix.Player;

namespace Priterix.Hazard {
  public static class PoisonGasSpreaderAnimatorStates
  {
    public static readonly int sSpreaderStable = Animator.StringToHash("Stable");
    public static readonly int sSpreaderUnstble = Animator.StringToHash("Unstable");
    public static readonly int sSpreaderSpreading = Animator.StringToHash("SpreadrSpreading");

    public static readonly int sGasSpread = Animator.StringToHash("GasSpreading");

  }

  /// <summary>
  /// Sits on the gas object and forwards the end of the spread animation to the spreader.
  /// </summary>
  public class PoisonGasSpreaderGasEventReceiver : MonoBehaviour
  {
    [SerializeField]
    PoisonGasSpreaderHazzard hazzard;

    public void SpreadAnimationEnd_EventHandler()
    {
      hazzard.AnimationEvent_SpreadDone();
    }

  }

  public class PoisonGasSpreaderHazzard : MonoBehaviour, IDamageOwner
  {
    enum State
    {
      Stable,
      Unstable,
      PosionSpread,
    }

    [SerializeField]
    Animator spreader_animator_;

    [SerializeField]
    Animator gas_animator_;

    [SerializeField]
    EffectAssetPackage m_effectPackage;

    [SerializeField]
    float damage_value_;
    [SerializeField]
    Valrarel.Data.StatNodeReference push_speed_stat_;

    State state_;


    public void Trigger_OnStay_EventHandler(object sender, object parameter)
    {
      // Only a Stable spreader reacts, so staying players do not restart the sequence mid-cycle.
      if(state_ == State.Stable && (parameter as Collider2D).GetComponent<PlayerBase>() != null) Unstablize();
    }

    public void AnimationEvent_UnstableDone()
    {
      SpreadPoison();
    }

    public void AnimationEvent_SpreadDone()
    {
      Stablize();
    }

    void Stablize()
    {
      state_ = State.Stable;

      spreader_animator_.Play(PoisonGasSpreaderAnimatorStates.sSpreaderStable);

      // The gas object is hidden, so its collider and animation are inactive until the next
      // spread.
      gas_animator_.gameObject.SetActive(false);
    }

    void Unstablize()
    {
      state_ = State.Unstable;

      spreader_animator_.Play(PoisonGasSpreaderAnimatorStates.sSpreaderUnstble);
    }

    void SpreadPoison()
    {
      state_ = State.PosionSpread;

      spreader_animator_.Play(PoisonGasSpreaderAnimatorStates.sSpreaderSpreading);

      gas_animator_.gameObject.SetActive(true);
      gas_animator_.Play(PoisonGasSpreaderAnimatorStates.sGasSpread);

    }

    public void Gas_OnStay_EventHandler(object sender, object parameter)
    {
      // Gas contacts outside the spreading state are ignored.
      if(state_ == State.PosionSpread)
      {
        Priterix.Effect.EffectReceiver receiver = (parameter as Collider2D).GetComponent<Priterix.Effect.EffectReceiver>();
        if(receiver != null) {
          receiver.ApplyEffectPackage(m_effectPackage,
            EffectUtility.CommonEffectAdapter(
              new Priterix.Effect.DamageEffectDynamicData(this, new Valrarel.Data.ConstStat(damage_value_), null, Vector2.right, false, 0.0f),
              new Priterix.Effect.PushEffectDynamicData(Vector2.right, push_speed_stat_.GetValue()),
              null));
        }
      }
    }

    public DamageOwnerCategoryEnum GetOwnerType() {
      return DamageOwnerCategoryEnum.Hazard;
    }

    public MonoBehaviour GetMainComponent() {
      return this;
    }
  }
}
