/*
 * Sets up the shared attack-start base for the stinger wind-up: hits are disabled, facing is not
 * updated in Update, and the stinger-start animation is played.
 */
using UnityEngine;
using Priterix.Boss;
using Priterix;
using Priterix.Enemy;

public class ScorpionKingStingerAttackStart : EnemyAttackStartState {
    protected override bool pDisableHit {
        get {
            return true;
        }
    }

    protected override bool pSetFaceDirectionInUpdate {
        get {
            return false;
        }
    }

    protected override int pAnimation {
        get {
            return Priterix.Enemy.EnemyAnimationStates.ScorpionKing.sStingerAttackStart;
        }
    }
}
