using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Utilities;
using UnityEngine;
using System.Collections.Generic;
using Priterix.CameraManager;

namespace Priterix.DivineRelic
{
    /// <summary>
    /// This class is responsible for damaging all enemies on screen when the player takes damage or dies.
    /// The damage multiplier is adjustable and the effect is applied through a designated effect package.
    /// </summary>
    public class DamageEnemiesOnScreenDivineRelic : PassiveDivineRelicBase
    {
        /// <summary>
        /// The effect package applied to each enemy on screen.
        /// </summary>
        [SerializeField] private Priterix.Effect.EffectAssetPackage m_effectPackage;
        [SerializeField] private float damage_multiplier_;

        #region Implementations

        /// <summary>
        /// This method is called when the relic is achieved and hooks the player's hit and death events.
        /// </summary>
        protected override void OnAchieved()
        {
            // Attach the DamageEnemiesOnScreen method to the player's OnHit event handler.
            pPlayer.pHealth.OnHit += DamageEnemiesOnScreen;

            // Attach the DamageEnemiesOnScreen method to the player's OnDie event handler.
            pPlayer.pHealth.OnDie += DamageEnemiesOnScreen;
        }

        /// <summary>
        /// This method is responsible for damaging enemies on screen.
        /// It iterates over all enemies on screen and applies a damage effect to each.
        /// </summary>
        private void DamageEnemiesOnScreen(MonoBehaviour damagedComponent, DamageEffect inputdamageEffect, float applyedDamagePoint)
        {
            // Get a list of enemies on screen.
            List<EnemyBase> onScreenEnemies = EnemyBase.GetOnScreenEnemies();

            // Iterate over all enemies on screen.
            for (int i = 0; i < onScreenEnemies.Count; i++)
            {
                // Apply the damage effect to the current enemy.
                onScreenEnemies[i].pMainEffectReceiver.ApplyEffectPackage(m_effectPackage,
                    EffectUtility.CommonEffectAdapter(this, null, new Valrarel.Data.ConstStat(damage_multiplier_ * pPlayer.GetPrimaryAttackDamageStat().GetValue()), (onScreenEnemies[i].transform.position - transform.position).normalized, 10));
            }

            // Shake the camera!!!
            CameraManager.CameraShakeComponent.sSingleton.Shake(CameraShakeTypeEnum.Perlin, 0.3f, 0.1f, 2f);
        }

        /// <summary>
        /// This method is responsible for cleaning up the effect when it is no longer needed.
        /// </summary>
        public override void Nullify()
        {
            // Remove the DamageEnemiesOnScreen method from the player's OnHit event handler.
            pPlayer.pHealth.OnHit -= DamageEnemiesOnScreen;

            // Remove the DamageEnemiesOnScreen method from the player's OnDie event handler.
            pPlayer.pHealth.OnDie -= DamageEnemiesOnScreen;
        }

        #endregion
    }
}
