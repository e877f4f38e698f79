/*
 * Wind-up before the ray attack. It makes the boss immune to physical damage and hides hit
 * reactions while it lasts, restores both on Exit, and starts the aurora's "Start" clip.
 */
using Priterix.Enemy;

class NoharRayAttackStartState : EnemyAttackStartState
{
    protected override bool pDisableHit
    {
        get { return true; }
    }

    protected override bool pSetFaceDirectionInUpdate
    {
        get { return false; }
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);

        pEnemy.SetIsHitAnimationEnabled(false);
        // Exit turns both settings back on, so the two calls must stay paired with it.
        pEnemy.pHealthComponent.SetPhysicalDamageEnabled(false);
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        base.Exit(event_code, sender, event_parameters);
        pEnemy.SetIsHitAnimationEnabled(true);
        pEnemy.pHealthComponent.SetPhysicalDamageEnabled(true);
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        // The base setup runs first, then the aurora starts its "Start" clip.
        base.BeforeFirstUpdate(event_code, sender, event_parameters);
        (pEnemy as Nohar).pAurora.Play("Start");
    }

    protected override int pAnimation { get { return EnemyAnimationStates.Nohar.sRayStart; }  }
}
