/*
 * The start of the underground attack. It overrides pDisableHit to true and
 * pSetFaceDirectionInUpdate to false, and it uses the underground-attack-start animation. While
 * this state is active, the boss's shadow and physical damage are off.
 */
using Priterix.Boss;

public class ScorpionKingGroundAttackStartState : EnemyAttackStartState
{
    protected override bool pDisableHit
    {
        get
        {
            return true;
        }
    }

    protected override bool pSetFaceDirectionInUpdate
    {
        get
        {
            return false;
        }
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);

        pEnemy.SetShadowEnabled(false);
        pEnemy.pHealthComponent.SetPhysicalDamageEnabled(false);
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        base.Exit(event_code, sender, event_parameters);
        // Exit turns both back on, so leaving this state by any transition restores them.
        pEnemy.SetShadowEnabled(true);
        pEnemy.pHealthComponent.SetPhysicalDamageEnabled(true);
    }

    protected override int pAnimation
    { 
        get 
        { 
            return Priterix.Enemy.EnemyAnimationStates.ScorpionKing.sUndergroundAttackStart; 
        } 
    }


}
