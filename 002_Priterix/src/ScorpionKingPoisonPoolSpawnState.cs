/*
 * Plays the disappear animation, then scatters poison pools on ground tiles near the selected
 * target when the animation sends its first behaviour signal. Each pool goes on a different
 * randomly picked tile, shifted by up to one unit on each axis. Each pool comes from the boss's
 * instance pool and takes the boss's poison pool damage stat.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Priterix;
using Priterix.Enemy;
using Priterix.LevelGeneration;
using Priterix.Utilities;

public class ScorpionKingPoisonPoolSpawnState : ZenraRen.State {
    const int EVENT_FINISH = 46;

    [ZenraRen.ExposeField]
    int poison_pool_counts_;

    Priterix.Boss.ScorpionKing enemy_;

    public override void InitializeState() {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<Priterix.Boss.ScorpionKing>();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.ScorpionKing.sDisappear);
    }

    void SpawnPoisonPool() {
        // The filter keeps only Ground tiles around the target's move transform. This list shrinks
        // as tiles are used.
        List<Priterix.LevelGeneration.Tile> tiles_in_direction = Architect.GetTilesAroundPosition(enemy_.pEnemySenseComponent.pSelectedTarget.GetMoveTransform().position, 6, 6, tile => tile.pTilePhysicEnum == Priterix.LevelGeneration.TilePhysicEnum.Ground);

        for(int i = 0; i < poison_pool_counts_; i++)
        {
            // When fewer ground tiles exist than the exposed count, the loop stops early and the
            // remaining pools are not spawned.
            if(tiles_in_direction.Count == 0) {
                Debug.LogWarning("No more tiles around player");
                break;
            }

            var random_tile = Valrarel.Utilities.RandomUtility.GetRandomItem<Tile>(tiles_in_direction);
            var tile_position = random_tile.transform.position;

            // Random.value is in [0,1], so each axis shift is in [-1,1], e.g. values 0.75 and 0.25
            // move the pool by (+0.5, -0.5).
            Vector2 random_position = (Vector2)tile_position + (new Vector2(UnityEngine.Random.value - 0.5f, UnityEngine.Random.value - 0.5f)) * 2.0f;

            // Removing the picked tile keeps two pools from landing on the same tile.
            tiles_in_direction.Remove(random_tile);

            GameObject poison_pool = enemy_.pPoisonPool.AcquireInstance();
            poison_pool.GetComponent<Priterix.Champion.PoisonPoolPower.PoisonPool>().SetDamageStat(enemy_.pPoisonPoolDamage);
            poison_pool.transform.position = random_position;
        }

        // The finish event is pushed once, after the loop, however many pools were spawned.
        PushEvent(EVENT_FINISH, null, null);
    }

    public override void CheckNotification(System.Object sender, params System.Object[] notification_parameters) {
        Priterix_NotificationsEnum notify = (Priterix_NotificationsEnum)notification_parameters[0];
        switch(notify) {
            case Priterix_NotificationsEnum.ANIMATION_BEHAVIOR1_START:
                SpawnPoisonPool();
                break;
        }
    }
}
