/*
 * Sets up the shared attack-start behavior for the dig that opens the root attack. It plays the
 * dig animation and returns false for both hit disabling and per-update facing.
 */
using ZenraRen;
using Priterix.Enemy;

public class DeadBoisRootAttackStart : EnemyAttackStartState {

    protected override int pAnimation {
        get {
            return EnemyAnimationStates.DeadBois.sDig;
        }
    }
    protected override bool pDisableHit { 
        get { 
            return false;
        }
    }
    protected override bool pSetFaceDirectionInUpdate {
        get {
            return false;
        }
    }
}
