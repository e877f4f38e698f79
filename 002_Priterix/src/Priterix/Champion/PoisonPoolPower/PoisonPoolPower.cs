/*
 * Creates poison pools at the champion's target. It finds its enemy in the parent hierarchy if it
 * has none, and re-applies nearest-target retargeting each frame. When the selected target is
 * seekable and visible and createPoisonInterval has passed, it places a pooled pool there with the
 * power damage stat.
 */
using Valrarel.Handle;
using Valrarel.Utilities;
using UnityEngine;
using Priterix.AI;
using Priterix.Enemy;
using Priterix.LevelGeneration;
using Priterix.Utilities;

namespace Priterix.Champion.PoisonPoolPower
{
    public class PoisonPoolPower : ChampionPowerParent
    {
        [SerializeField] private PrefabHandle acidPool;
        [SerializeField] private float createPoisonInterval;
        
        private float lastPoisonCreatedTime;

        private void Update()
        {
            if (enemy_ != null)
            {
                if (enemy_.pEnemySenseComponent.pHaveTarget)
                {
                    // The nearest-target comparison is measured from the enemy's transform.
                    enemy_.pEnemySenseComponent.SetTargettingMethod
						(EnemySenseComponent.RetargettingMode.Auto,
							(target) =>
							{
								return target.GetIsSeekableNow();
							},
							SeekManagerComponent.sSingleton.MostNearTargetComparison(enemy_.transform), null, true);
                }

                // Unlike the ice shard power, this also requires the selected target to be
                // seekable at this moment.
                if (enemy_.pEnemySenseComponent.pHaveTarget && enemy_.pEnemySenseComponent.pSelectedTarget.GetIsSeekableNow() &&
                    enemy_.pEnemySenseComponent.CanSeeTarget() &&
                    Time.pEnemy.pTime - lastPoisonCreatedTime >= createPoisonInterval)
                {
                    lastPoisonCreatedTime = Time.pEnemy.pTime;
                    
                    var go = acidPool.AcquireInstance();
                    go.GetComponent<PoisonPool>().SetDamageStat(PowerDamageStat);
                    // The offset is added to the enemy's position: enemy at (2, 1) with a vector
                    // of (3, -1) places the pool at (5, 0).
                    go.transform.position = enemy_.pEnemySenseComponent.GetSelectedTargetVector() +
                                            (Vector2) enemy_.transform.position;
                }
            }
            else
            {
                // Found lazily, so a power whose parent enemy is missing keeps searching every
                // frame.
                enemy_ = GetComponentInParent<EnemyBase>();
            }
        }
    }
}
