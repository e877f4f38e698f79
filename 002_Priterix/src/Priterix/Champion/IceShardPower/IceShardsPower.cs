/*
 * Periodically scatters ice shards around the champion's target. Each frame the power re-applies
 * automatic retargeting toward the nearest aggroed seekable target. When a visible target exists
 * and the interval has passed, it gathers the ground tiles around the target. It then places up to
 * iceShardsCount shards on distinct random tiles, each jittered within one unit and given the
 * power damage stat as its halt stat.
 */
using System.Collections.Generic;
using System.Resources;
using Valrarel.Data;
using Valrarel.Handle;
using Valrarel.Utilities;
using UnityEngine;
using Priterix.AI;
using Priterix.LevelGeneration;
using Priterix.Utilities;

namespace Priterix.Champion.IceShardPower
{
    public class IceShardsPower : ChampionPowerParent
    {
        [SerializeField] private PrefabHandle iceShard;

        [SerializeField] private int iceShardsCount;
        [SerializeField] private float createIceShardsInterval;
        
        private float lastIceShardCreatedTime;

        private void Update()
        {
            if (enemy_ != null)
            {
                if (enemy_.pEnemySenseComponent.pHaveTarget)
                {
                    // This is reapplied every frame while a target exists, using the
                    // aggroed-nearest comparison relative to this enemy.
                    enemy_.pEnemySenseComponent.SetTargettingMethod
                        (EnemySenseComponent.RetargettingMode.Auto,
                            target => target.GetIsSeekableNow(),
                            SeekManagerComponent.sSingleton.AgroedMostNearTargetComparison(enemy_), null, true);
                }

                // The interval is measured in enemy time: with an interval of 3, a burst at 10
                // allows the next only after 13.
                if (enemy_.pEnemySenseComponent.pHaveTarget && 
                    enemy_.pEnemySenseComponent.CanSeeTarget() &&
                    Time.pEnemy.pTime - lastIceShardCreatedTime > createIceShardsInterval)
                {
                    lastIceShardCreatedTime = Time.pEnemy.pTime;

                    // Only tiles with ground physics around the selected target's move transform
                    // are candidates; 3 and 3 are passed as the area arguments.
                    var tiles =
                        Architect.GetTilesAroundPosition(enemy_.pEnemySenseComponent.pSelectedTarget.GetMoveTransform()
                            .position, 3, 3, tile => tile.pTilePhysicEnum == TilePhysicEnum.Ground);

                    for (int i = 0; i < iceShardsCount; i++)
                    {
                        if (tiles.Count == 0)
                        {
                            Debug.LogWarning("No more tiles around player");
                            break;
                        }
                        
                        var tile = RandomUtility.GetRandomItem(tiles);

                        var pos = tile.transform.position;
                        // Each axis shifts by (Random.value - 0.5) * 2, a value in [-1, 1]: values
                        // 0.75 and 0.25 give an offset of (+0.5, -0.5).
                        var randomPos = (Vector2) pos + new Vector2(Random.value - 0.5f, Random.value - 0.5f) * 2;
                        
                        // Removing the tile keeps each shard on a distinct tile; when tiles run
                        // out, the loop stops early and fewer shards appear.
                        tiles.Remove(tile);

                        var go = iceShard.AcquireInstance();
                        go.GetComponent<IceShard>().SetHaltStat(PowerDamageStat);
                        go.transform.position = randomPos;
                    }
                }
            }
        }
    }
}
