/*
 * On first update, plays the egg-spawn animation from frame zero and at once asks the boss to
 * spawn a random number of offspring, drawn from an exposed range, over ground tiles near the
 * selected target.
 */
using UnityEngine;
using System.Collections.Generic;
using Priterix;
using Priterix.Enemy;
using Priterix.LevelGeneration;
using Priterix.Utilities;
using Valrarel;

public class ScorpionKingSpawnBabiesState : ZenraRen.State {
    [ZenraRen.ExposeField]
    Valrarel.RangeValue babies_spawn_count_;

    Priterix.Boss.ScorpionKing enemy_;

    public override void InitializeState() {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<Priterix.Boss.ScorpionKing>();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.ScorpionKing.sEggSpawn, 0, 0f);
        Spawn();
    }

    void Spawn() {
        // Ground tiles are gathered with area arguments 6, 6 around the target's move transform
        // and passed to the boss, which places the offspring.
        List<Priterix.LevelGeneration.Tile> tiles_in_direction = Architect.GetTilesAroundPosition(enemy_.pEnemySenseComponent.pSelectedTarget.GetMoveTransform().position, 6, 6, tile => tile.pTilePhysicEnum == Priterix.LevelGeneration.TilePhysicEnum.Ground);

        enemy_.SpawnBabiesPhase2(babies_spawn_count_.GetRandomInt(), tiles_in_direction);
    }
}
