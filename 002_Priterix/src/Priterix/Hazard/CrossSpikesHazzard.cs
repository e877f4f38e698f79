/*
 * A spike hazard that begins its attack when a player enters its trigger while it is stable.
 * Anything with an EffectReceiver that the spike collider touches gets the effect package, with
 * damage from damage_value_ and a push. All three handlers are public hooks that receive the
 * touching Collider2D as their parameter. Acquiring the object from its pool resets it to Stable
 * and the Idle animation.
 */
using UnityEngine;

using Priterix;
using Priterix.Effect;
using Priterix.Player;
using Priterix.Utilities;

namespace Priterix.Hazard {
  public class CrossSpikesHazzard : MonoBehaviour, IDamageOwner {
    enum State {
      Stable,
      Unstable,
      Attacking
    }

    [SerializeField]
    float range_;
    [SerializeField]
    AnimationCurve spike_attack_curve_;
    [SerializeField]
    Animator animator_;
    [SerializeField]
    Collider2D spike_hit_object_;
    Vector3 spike_relative_position_;

    [SerializeField]
    EffectAssetPackage m_effectPackage;
    [SerializeField]
    Valrarel.RangeValue damage_value_;

    State state_;

    float attack_start_time_;

    [SerializeField]
    Valrarel.Data.StatNodeReference push_speed_stat_;

    public void Pool_OnAquired_EventHandler(object sender, object parameter) {
      state_ = State.Stable;
      animator_.Play("Idle");
    }

    public void Trigger_OnEnter_EventHandler(object sender, object parameter) {
      // The attack starts only from Stable, so further enters during an attack do not restart its
      // timer. The parameter must be a Collider2D; otherwise the cast yields null and GetComponent
      // throws.
      if(state_ == State.Stable && (parameter as Collider2D).GetComponent<PlayerBase>() != null) StartAttacking();
    }

    public void Spike_OnEnter_EventHandler(object sender, object parameter) {
      // This handler does not check state_, so damage applies whenever the spike collider reports
      // an enter. The push has a zero direction, and its speed is read from the stat at the moment
      // of the hit.
      Priterix.Effect.EffectReceiver receiver = (parameter as Collider2D).GetComponent<Priterix.Effect.EffectReceiver>();
      if(receiver != null) {
        receiver.ApplyEffectPackage(m_effectPackage,
          EffectUtility.CommonEffectAdapter(
            new Priterix.Effect.DamageEffectDynamicData(this, damage_value_, null, Vector2.zero, false, 0.0f),
            new Priterix.Effect.PushEffectDynamicData(Vector2.zero, push_speed_stat_.GetValue()),
            null));
      }
    }

    void Stablize() {
      state_ = State.Stable;
    }

    void Unstablize() {
      state_ = State.Unstable;
      animator_.Play(CrossSpikesAnimatorStates.sAttack);
    }

    void StartAttacking() {
      // Records when the attack began on the level clock.
      attack_start_time_ = Time.pLevel.pTime;

      state_ = State.Attacking;

      animator_.Play("Attack");
    }

    public DamageOwnerCategoryEnum GetOwnerType() {
      return DamageOwnerCategoryEnum.Hazard;
    }

    public MonoBehaviour GetMainComponent() {
      return this;
    }
  }

  /// <summary>
  /// Animator state names are hashed once, so Play calls that use these ids avoid hashing a string
  /// each time.
  /// </summary>
  public static class CrossSpikesAnimatorStates {
    public static readonly int sIdle = Animator.StringToHash("Idle");
    public static readonly int sAttack = Animator.StringToHash("Attack");
    public static readonly int sReset = Animator.StringToHash("Reset");
  }

}
