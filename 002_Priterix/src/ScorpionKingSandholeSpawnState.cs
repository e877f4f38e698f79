/*
 * While this state is active, the boss's shadow is hidden and physical damage to it is off; Exit
 * restores both. The state plays the disappear animation. When the animation sends its first
 * behaviour signal, sand holes are placed on distinct random ground tiles near the selected
 * target, each shifted by up to one unit per axis. Each hole is added to the boss's sand hole list
 * and reported to the boss.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Priterix;
using Priterix.Enemy;
using Priterix.LevelGeneration;
using Priterix.Utilities;

public class ScorpionKingSandholeSpawnState : ZenraRen.State {
    const int EVENT_FINISH = 46;

    [ZenraRen.ExposeField]
    int sandhole_counts_;

    Priterix.Boss.ScorpionKing enemy_;

    public override void InitializeState() {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<Priterix.Boss.ScorpionKing>();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.ScorpionKing.sDisappear);
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters) {
        base.Enter(event_code, sender, event_parameters);

        // Enter and Exit are paired, so leaving by any transition turns damage and the shadow back
        // on.
        enemy_.SetShadowEnabled(false);
        enemy_.pHealthComponent.SetPhysicalDamageEnabled(false);
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters) {
        base.Exit(event_code, sender, event_parameters);

        enemy_.SetShadowEnabled(true);
        enemy_.pHealthComponent.SetPhysicalDamageEnabled(true);
    }

    void SpawnSandholes() {
        // Uses area arguments of 3, 3 with a Ground filter, where the poison pool and offspring
        // states use 6, 6.
        List<Priterix.LevelGeneration.Tile> tiles_in_direction = Architect.GetTilesAroundPosition(enemy_.pEnemySenseComponent.pSelectedTarget.GetMoveTransform().position, 3, 3, tile => tile.pTilePhysicEnum == Priterix.LevelGeneration.TilePhysicEnum.Ground);

        for(int i = 0; i < sandhole_counts_; i++) {
            // Once every candidate tile has been used, the loop ends early and fewer holes than
            // sandhole_counts_ are placed.
            if(tiles_in_direction.Count == 0) {
                Debug.LogWarning("No more tiles around player");
                break;
            }

            var random_tile = Valrarel.Utilities.RandomUtility.GetRandomItem<Tile>(tiles_in_direction);
            var tile_position = random_tile.transform.position;

            // Each axis shift is in [-1,1], e.g. Random.value results of 0.9 and 0.1 give an
            // offset of (+0.8, -0.8).
            Vector2 random_position = (Vector2)tile_position + (new Vector2(UnityEngine.Random.value - 0.5f, UnityEngine.Random.value - 0.5f)) * 2.0f;

            // Removing the tile after use keeps two holes from sharing a tile.
            tiles_in_direction.Remove(random_tile);

            GameObject sand_hole = enemy_.pSandHole.AcquireInstance();
            sand_hole.transform.position = random_position;

            enemy_.sandholes_.Add(sand_hole);
            // The boss is notified once for each hole, right after that hole joins its list.
            enemy_.SanholeSpawned();
        }

        // The finish event is pushed once, after the loop, however many holes were placed.
        PushEvent(EVENT_FINISH, null, null);
    }

    public override void CheckNotification(System.Object sender, params System.Object[] notification_parameters) {
        Priterix_NotificationsEnum notify = (Priterix_NotificationsEnum)notification_parameters[0];
        switch(notify) {
            case Priterix_NotificationsEnum.ANIMATION_BEHAVIOR1_START:
                SpawnSandholes();
                break;
        }
    }
}
