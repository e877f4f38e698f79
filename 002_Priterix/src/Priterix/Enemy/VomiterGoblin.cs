/*
 * Enemy type that holds the throw and the effect package its attack state reads. Both are assigned
 * in the inspector and exposed read-only.
 */
using UnityEngine;

using Priterix.Effect;
using Priterix.Stat;

namespace Priterix.Enemy
{
    public class VomiterGoblin : EnemyBase
    {
        [SerializeField] private Throw attack_throw_ = null;
        [SerializeField] private EffectAssetPackage m_attackEffectPackage = null;

        public Throw pAttackThrow
        {
            get
            {
                return attack_throw_;
            }
        }

        public EffectAssetPackage pAttackEffectPackage
        {
            get
            {
                return m_attackEffectPackage;
            }
        }

        protected override void InitializeComponentsEverytime()
        {
            base.InitializeComponentsEverytime();

            // Runs after the base initialization each time this method is called, so the throw is
            // reinitialized on every call rather than only once.
            attack_throw_.Initialize();
        }
    }
}
