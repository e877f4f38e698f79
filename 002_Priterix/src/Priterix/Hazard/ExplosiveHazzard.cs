/*
 * An explosive hazard that cycles through Stable, Unstable, Explosion and Cooldown, then back to
 * Stable. When the object is created in the pool, its health component's OnDie event is bound to
 * OnHit. A death caused by a player or hazard owner while Stable blinks the material and triggers
 * ExplodeComponent at once. After that, animation events drive the cycle: ExplosionDone, also
 * forwarded by a child receiver, enters cooldown and hides the explosion object, and CooldownDone
 * resets health and returns to Stable. Damage shows the explosion object and applies the
 * explosion's damage. OnEnable also resets the hazard to Stable.
 */
using UnityEngine;

using Priterix;
using Priterix.Effect;
using Priterix.VFX;
using Priterix.Utilities;
using Priterix.Common;

namespace Priterix.Hazard {
  [RequireComponent(typeof(HealthComponent), typeof(EffectReceiver))]
  public class ExplosiveHazzard : MonoBehaviour, IDamageOwner {
    enum State {
      Stable,
      Unstable,
      Explosion,
      Cooldown,
    }

    [SerializeField]
    HealthComponent health_component_;
    [SerializeField]
    EffectReceiver effect_receiver_;
    [SerializeField]
    Animator trigger_animator_;

    [SerializeField]
    Transform explosion_animator_;
    [SerializeField]
    ExplodeComponent explosion;

    MaterialPropertyBlockSetterComponent material_medium_;


    State state_;

    public void Pool_OnCreated_EventHandler(object sender, object parameter) {
      effect_receiver_.Initialize();
      // OnHit runs from the health component's OnDie event, not from every damage effect.
      health_component_.Initialize_OnCreated(this, null, GetComponent<EffectReceiver>(), null);
      health_component_.OnDie += OnHit;

      material_medium_ = GetComponent<MaterialPropertyBlockSetterComponent>();

      // The explosion visual stays hidden until Damage shows it.
      explosion_animator_.gameObject.SetActive(false);
    }

    public void OnHit(MonoBehaviour damagedOwnerComponent, DamageEffect damageEffect, float applyedDamagePoint) {
      // Damage from other owner categories is ignored. Hazard-owned damage counts, so other
      // hazards can set this one off.
      if(damageEffect.GetOwner().GetOwnerType() == DamageOwnerCategoryEnum.Player || damageEffect.GetOwner().GetOwnerType() == DamageOwnerCategoryEnum.Hazard) {
        // Only the Stable state reacts, so deaths reported during explosion or cooldown do
        // nothing.
        switch(state_) {
          case State.Stable:
            Utilities.PriterixUtility.Blink(VFXStaticDataContainer.sSingleton.pExplosiveBlinkerPrefab, material_medium_);
            Unstablize();
          break;
        }
      }
    }

    void Stablize() {
      state_ = State.Stable;
      // Health is re-initialized here, so each cycle starts from the same health value.
      health_component_.Initialize(1.0f);

      trigger_animator_.Play(ExplosiveHazzardAnimatorStates.sTriggerStable);
    }

    /// <summary>
    /// Unstable is set and then immediately replaced by Explosion inside Explode, so it never lasts
    /// past this call.
    /// </summary>
    void Unstablize() {
      state_ = State.Unstable;

      Explode();
    }

    void Explode() {
      state_ = State.Explosion;

      trigger_animator_.Play(ExplosiveHazzardAnimatorStates.sExplosion);
      explosion.Explode(this, null, true, false);
    }

    public void Damage() {
      explosion_animator_.gameObject.SetActive(true);
      explosion.ApplyDamage();
    }

    void Cooldown() {
      state_ = State.Cooldown;
      trigger_animator_.Play(ExplosiveHazzardAnimatorStates.sCoolDown);
      explosion_animator_.gameObject.SetActive(false);
    }

    public void AnimationEvent_ExplosionDone() {
      Cooldown();
    }

    public void AnimationEvent_CooldownDone() {
      Stablize();
    }

    public DamageOwnerCategoryEnum GetOwnerType() {
      return DamageOwnerCategoryEnum.Hazard;
    }

    public MonoBehaviour GetMainComponent() {
      return this;
    }

    /// <summary>
    /// Every enable, including reuse, starts the cycle from Stable with the trigger's stable
    /// animation.
    /// </summary>
    void OnEnable() {
      Stablize();
    }
  }

  public static class ExplosiveHazzardAnimatorStates {
    public static readonly int sTriggerStable = Animator.StringToHash("Stable");
    public static readonly int sTriggerUnstble = Animator.StringToHash("Unstable");
    public static readonly int sTriggerExploded = Animator.StringToHash("TriggerExploded");

    public static readonly int sCoolDown = Animator.StringToHash("CoolDown");
    public static readonly int sExplosion = Animator.StringToHash("Explosion");
  }

}
