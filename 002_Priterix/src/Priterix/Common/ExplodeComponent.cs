/*
 * Pooled explosion that deals area damage in a circle and then returns itself to the object pool.
 * Either Explode overload stores the damage owner, the result handler and the damage source, and
 * can play the "Explode" state. ApplyDamage later reads that stored state to find each
 * EffectReceiver in range, applies the effect package and shakes the camera. OnAnimationOver
 * raises OnExplosionOver and releases the object unless DoNotDestroyAfterExplosion was called. The
 * layer mask used for the overlap is built once in Awake from m_sensibleLayers.
 */
using System.Collections.Generic;
using UnityEngine;

using Valrarel;

namespace Priterix.Common
{
    [RequireComponent(typeof(Animator))]
    public class ExplodeComponent : MonoBehaviour
    {
        /// <summary>
        /// Raised in OnAnimationOver before the pool release, so subscribers run while the object
        /// is still active.
        /// </summary>
        public event System.Action OnExplosionOver;

        [SerializeField]
        private Priterix.Effect.EffectAssetPackage m_effectPackage;

        [SerializeField]
        private Valrarel.Data.StatNodeReference damageStat;

        [SerializeField]
        private Valrarel.Data.StatNodeReference haltDurationStat;

        [SerializeField]
        private Valrarel.Data.StatNodeReference radius;

        /// <summary>
        /// Added to the transform position to get the centre of the damage circle; the push
        /// direction is still measured from the transform position itself.
        /// </summary>
        [SerializeField]
        private Vector3 ofsset;

        [SerializeField]
        private Valrarel.Data.StatNodeReference push_speed_stat_;

        private Animator animator_;

        private Priterix.Effect.IDamageOwner damage_owner_;

        private Priterix.Effect.DamageDoneDelegate damageDelegate;

        [SerializeField]
        private List<CombatLayer> m_sensibleLayers;

        [SerializeField]
        private bool should_shake_ = true;
        public bool pShouldShake
        {
            get
            {
                return should_shake_;
            }
            set
            {
                should_shake_ = value;
            }
        }

        float damage;
        private bool applyInGameDamageInstead = false;

        private int m_sensibleLayersMask;    
        /// <summary>
        /// DoNotDestroyAfterExplosion clears this, and nothing in this class sets it back to true.
        /// </summary>
        private bool destroyAfterExplosion = true;

        private void Awake()
        {
            animator_ = GetComponent<Animator>();
            // The mask is built only here, so changes to m_sensibleLayers after Awake do not reach
            // ApplyDamage.
            UpdateSensibleLayersMask();


        }
        public void DoNotDestroyAfterExplosion()
        {
            destroyAfterExplosion = false;
        }

        private bool lookForEffectRecieverInChildren = true;

        /// <summary>
        /// Damage comes from the damageStat asset: the damage field may still hold a value from the
        /// other overload, but it is ignored because applyInGameDamageInstead is cleared. With
        /// playAnimation false nothing is started here.
        /// </summary>
        public void Explode(Priterix.Effect.IDamageOwner damage_owner, Priterix.Effect.DamageDoneDelegate damageHandler = null, bool lookForEffectRecieverInChildren = true, bool playAnimation = true){
            damage_owner_ = damage_owner;
            damageDelegate = damageHandler;
            if (playAnimation)
            {
                animator_.Play("Explode");
            }
            applyInGameDamageInstead = false;
            this.lookForEffectRecieverInChildren = lookForEffectRecieverInChildren;
        }

        /// <summary>
        /// Damage comes from the given value, wrapped in a ConstStat at hit time instead of
        /// damageStat. resetTimer only has an effect when playAnimation is true, where it rewinds
        /// the animator before playing.
        /// </summary>
        public void Explode(float damage, Priterix.Effect.IDamageOwner damage_owner, Priterix.Effect.DamageDoneDelegate damageHandler = null, bool lookForEffectRecieverInChildren = true, bool playAnimation = true, bool resetTimer = false)
        {
            damage_owner_ = damage_owner;
            damageDelegate = damageHandler;
            if (playAnimation)
            {
                if (resetTimer)
                    animator_.SetTime(0.0);
                animator_.Play("Explode");
            }
            this.damage = damage;
            applyInGameDamageInstead = true;
            this.lookForEffectRecieverInChildren = lookForEffectRecieverInChildren;
        }

        public void ApplyDamage()
        {
            // Gathers colliders on the sensible layers within radius of the offset centre; the
            // radius stat is read again on every call.
            Collider2D[] collisions = Physics2D.OverlapCircleAll(transform.position + ofsset, radius.GetValue(), m_sensibleLayersMask);

            for (int i = 0; i < collisions.Length; i++)
            {
                // GetComponentInChildren also checks the collider's own object, so the receiver
                // may sit on it or below it. Colliders without a receiver are skipped.
                Priterix.Effect.EffectReceiver effectReceiver = lookForEffectRecieverInChildren ? collisions[i].GetComponentInChildren<Priterix.Effect.EffectReceiver>() : collisions[i].GetComponent<Priterix.Effect.EffectReceiver>();

                if (effectReceiver != null)
                {
                    Priterix.Effect.EffectAdapterDelegate damageTrigger;
                    if (!applyInGameDamageInstead)
                    {
                        // The push direction runs from this object to the receiver: explosion at
                        // (0,0) and receiver at (2,-1) push along (2,-1).
                        damageTrigger = Priterix.Utilities.EffectUtility.CommonEffectAdapter(damage_owner_, damageDelegate, damageStat, ((Vector2)(effectReceiver.transform.position - transform.position)), push_speed_stat_.GetValue(), haltDurationStat);
                    }
                    else
                    {
                        damageTrigger = Priterix.Utilities.EffectUtility.CommonEffectAdapter(damage_owner_, damageDelegate, new Valrarel.Data.ConstStat(damage), ((Vector2)(effectReceiver.transform.position - transform.position)), push_speed_stat_.GetValue(), haltDurationStat);
                    }
                    effectReceiver.ApplyEffectPackage(m_effectPackage, damageTrigger);
                }
            }

            // The shake happens once per ApplyDamage call, even when no receiver was hit.
            if (should_shake_)
            {
                Priterix.CameraManager.CameraShakeComponent.sSingleton.HeavyAttackShake(Priterix.CameraManager.CameraShakeTypeEnum.Perlin);
            }
        }

        public void OnAnimationOver()
        { 
            if (OnExplosionOver != null)
                OnExplosionOver();

            if(destroyAfterExplosion)
                Valrarel.Pool.ObjectPool.sSingleton.ReleaseInstance(gameObject, false);
        }

        private void UpdateSensibleLayersMask()
        {
            // Each CombatLayer is converted with Layers.CombatLayerToInt and OR-ed in; an empty
            // list leaves the mask at 0.
            m_sensibleLayersMask = 0;
            for (int i = 0; i < m_sensibleLayers.Count; i++)
            {
                m_sensibleLayersMask |= Layers.CombatLayerToInt(m_sensibleLayers[i]);
            }
        }
    }
}
