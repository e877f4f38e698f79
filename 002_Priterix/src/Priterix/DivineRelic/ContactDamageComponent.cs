/*
 * Deals repeated contact damage around the player through a CircleWeaponComponent on the same
 * object. Init supplies the player and the base damage stat and switches ticking on. Update then
 * hits once per damageStep seconds on the chosen clock until EndDamage switches it off. Each hit
 * reports the player as its owner.
 */
using Valrarel;
using Valrarel.Data;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Priterix.CameraManager;
using Priterix.Effect;
using Priterix.Player;
using Priterix.Stat;
using Priterix.Utilities;
using Priterix.Weapon;

namespace Priterix.DivineRelic
{
    public class ContactDamageComponent : MonoBehaviour, IDamageOwner
    {
        [SerializeField] private TimeType time_type_ = TimeType.Game;

        /// <summary>
        /// Seconds between hits, measured on the clock selected by time_type_.
        /// </summary>
        [SerializeField] private float damageStep = 0.3f;
        [SerializeField] private StatNodeReference damageMultiplier;
        [SerializeField] private StatNodeReference push_speed_stat_;

        private PlayerBase player_;
        private float last_damage_time_;
        private bool must_damage_;
        private CircleWeaponComponent melee_weapon_;
        private IStat player_damage_stat_;

        private void Awake()
        {
            melee_weapon_ = GetComponent<CircleWeaponComponent>();
        }

        public void Init(PlayerBase player, StatComponentEntry playerDamageStat)
        {
            player_ = player;
            // Built as a delegate so the product is recomputed on each read; for example, a base
            // of 20 times a multiplier of 0.5 gives 10 per hit.
            var damage_stat = new DelegateStat(() => { return playerDamageStat.GetValue() * damageMultiplier.GetValue(); });
            // Passes the base stat's invalidation on, so listeners of the derived stat also learn
            // that the player's damage changed.
            playerDamageStat.OnStatValueInvalidate += (stat) => { damage_stat.RaiseOnInvalidate(); };
            player_damage_stat_ = damage_stat;
            // Set last, so Update never runs while player_ or the damage stat is unset.
            must_damage_ = true;
        }

        private IEnumerator ApplyDamage()
        {
            while (true)
            {
                melee_weapon_.InstantDamage(EffectUtility.CommonEffectAdapter(this, null, player_damage_stat_, Vector2.zero, push_speed_stat_.GetValue()));
                yield return new WaitForSeconds(damageStep);
            }
        }

        private void Update()
        {
            if (!must_damage_) return;
            // last_damage_time_ starts at 0, so the first hit comes once pTime reaches damageStep.
            // A late frame at 1.45 hits, and the next hit then waits for 1.75, so missed time is
            // not caught up.
            if (Time.GetTimeData(time_type_).pTime >= last_damage_time_ + damageStep)
            {
                last_damage_time_ = Time.GetTimeData(time_type_).pTime;
                melee_weapon_.InstantDamage(EffectUtility.CommonEffectAdapter(this, null, player_damage_stat_, Vector2.zero, push_speed_stat_.GetValue()));
            }
        }

        /// <summary>
        /// Only stops Update; nothing else is released here.
        /// </summary>
        public void EndDamage() => must_damage_ = false;

        public DamageOwnerCategoryEnum GetOwnerType()
        {
            return DamageOwnerCategoryEnum.Player;
        }

        public MonoBehaviour GetMainComponent()
        {
            // Hits are credited to the player object, not to this component.
            return player_;
        }
    }
}
