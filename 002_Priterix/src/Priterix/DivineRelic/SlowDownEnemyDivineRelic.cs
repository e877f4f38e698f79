/*
 * Passive relic that hooks the player's damage-done callback. On each hit, with chance
 * effectChance, it applies its effect package to the damaged target if that target has an
 * EnemyBase. Nullify removes the hook.
 */
using UnityEngine;
using Priterix.Effect;
using Priterix.Utilities;
using Priterix.Enemy;

namespace Priterix.DivineRelic
{
    public class SlowDownEnemyDivineRelic : PassiveDivineRelicBase
    {
        [SerializeField]
        private EffectAssetPackage m_effectPackage;

        public float effectChance = 0.2f;

        protected override void OnAchieved()
        {
            pPlayer.AddDamageDoneMethod(OnDamageDone);
        }

        public void OnDamageDone(MonoBehaviour damagedOwnerComponent, DamageEffect damageEffect, float applyedDamage)
        {
            // With effectChance 0.2, a roll of 0.15 applies the effect and 0.2 does not, about one
            // hit in five.
            if (Random.Range(0f, 1f) < effectChance)
            {
                EnemyBase enemy = damagedOwnerComponent.GetComponent<EnemyBase>();
                if (enemy != null)
                {
                    enemy.pMainEffectReceiver.ApplyEffectPackage(m_effectPackage, EffectUtility.CommonEffectAdapter());
                }
            }
        }

        public override void Nullify()
        {
            pPlayer.RemoveDamageDoneMethod(OnDamageDone);
        }
    }
}
