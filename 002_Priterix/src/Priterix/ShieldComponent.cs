/*
 * Gives an owner a point-based shield that absorbs damage effects. InitializeOnCreated registers
 * it as the Damage handler and adds an apply condition for shield-cancelable effects on the
 * receiver. Damage reaches the shield through EffectCanceled, which throttles hits, subtracts
 * points and notifies the state machine, the hit listeners and the damage effect itself. Refill
 * resets the points to a share of the maximum.
 */
using ZenraRen;
using System;
using UnityEngine;
using Priterix.Effect;

namespace Priterix
{
    [Serializable]
    public class ShieldComponent : MonoBehaviour, IEffectHandler
    {
        [SerializeField]
        private TimeType time_type = TimeType.Game;

        private MonoBehaviour m_owner;
        [SerializeField]
        private float m_point;
        [SerializeField]
        private int m_pointMaximum;
        private bool m_enabled;
        private HFSMComponent m_hfsmComponent;
        private float m_latestDamageTime;
        private float m_delayBetweenDamages;

        private event DamageNotificationDelegate m_onHitMehtods;

        public void SetEnabled(bool value) {
            m_enabled = value;
        }

        public void AddOnHitMethod(DamageNotificationDelegate method) {
            m_onHitMehtods += method;
        }

        private void RaiseOnHit(MonoBehaviour damagedComponent, DamageEffect damageEffect, float applyedDamagePoint) {
            if (m_onHitMehtods != null) {
                m_onHitMehtods(damagedComponent, damageEffect, applyedDamagePoint);
            }
        }

        public void InitializeOnCreated(MonoBehaviour owner, float delayBetweenDamages, EffectReceiver effectReceiver, HFSMComponent hfsm) {
            m_owner = owner;
            m_delayBetweenDamages = delayBetweenDamages;
            m_hfsmComponent = hfsm;
            // Starting at zero means hits that come before delayBetweenDamages of clock time has
            // passed are ignored.
            m_latestDamageTime = 0f;
            effectReceiver.RegisterEffectHandler(EffectEnum.Damage, this);
            effectReceiver.RegisterEffectApplyCondition(typeof(IShieldCanCancelEffect), ICancelableOnRollCondition);
            // The shield starts enabled only if its serialized points are above zero.
            m_enabled = m_point > 0;
        }

        private bool ICancelableOnRollCondition(IEffect effect) {
            IShieldCanCancelEffect o = effect as IShieldCanCancelEffect;
            // Returns false only when the shield is enabled and the effect says a shield can
            // cancel it.
            return (!m_enabled || !o.CanShieldCancelEffect());
        }

        public void Refill(float factor)
        {
            // Factor 0.5 with a maximum of 7 gives ceil(3.5) = 4. The sign of the factor is
            // dropped, and results above the maximum are capped.
            int newPoint = Mathf.CeilToInt(Mathf.Abs(factor * m_pointMaximum));
            m_point = Mathf.Min(m_pointMaximum, newPoint);
            m_enabled = m_point > 0;
        }

        public bool IsPointEqualOrLess(int amount) {
            return m_point <= amount;
        }

        #region Effect Handlers

        public void HandleEffectStart(IEffect effect) {
            // unused.
        }

        public void HandleEffectUpdate(IEffect effect) {
            // unused.
        }

        public void HandleEffectEnd(IEffect effect) {
            // unused.
        }

        public void EffectCanceled(IEffect effect) {
            DamageEffect damage_effect = effect as DamageEffect;
            // Hits inside the delay window are dropped entirely, without any notification.
            if (Time.GetTimeData(time_type).pTime - m_latestDamageTime >= m_delayBetweenDamages) {
                m_latestDamageTime = Time.GetTimeData(time_type).pTime;
                float mod_damage = -damage_effect.GetDamageValue();
                if (damage_effect.GetIsCritical()) {
                    // Ceiling on a negative value rounds toward zero, so 10 damage with factor
                    // 1.25 gives -12.5 and then -12.
                    mod_damage = Mathf.CeilToInt(damage_effect.GetCriticalFactor() * mod_damage);
                }
                m_point = Mathf.Max(0, m_point + mod_damage);
                bool isDestructive = false;
                // Without a state machine, neither event is pushed and RaiseOnHit is skipped, but
                // the damage effect is still told.
                if (m_hfsmComponent != null) {
                    if (IsPointEqualOrLess(0)) {
                        m_hfsmComponent.PushEvent((int) EnemyCommon.EnemyLocalEventEnum.shieldDestroyed, null, damage_effect);
                        isDestructive = true;
                    } else {
                        m_hfsmComponent.PushEvent((int) EnemyCommon.EnemyLocalEventEnum.shieldDamaged, null, damage_effect);
                        // Hit listeners hear only about hits that leave the points above zero.
                        RaiseOnHit(this, damage_effect, mod_damage);
                    }
                }
                damage_effect.RaiseOnDamageDone(m_owner, mod_damage, isDestructive);
            }
        }
        #endregion
    }
}
