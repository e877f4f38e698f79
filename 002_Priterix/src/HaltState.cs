/*
 * Keeps an enemy halted and, on leaving, turns the halt off through the HaltEffectComponent passed
 * as the first parameter of the entering event.
 */
using UnityEngine;
using Priterix;
using Priterix.Enemy;

public class HaltState : ZenraRen.State
{
    EnemyBase enemy;
    HaltEffectComponent haltComponent;

    public override void InitializeState()
    {
        base.InitializeState(); 
        enemy = pGameObjectTransform.GetComponent<EnemyBase>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);

        haltComponent = (HaltEffectComponent)event_parameters[0];
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        base.Exit(event_code, sender, event_parameters);

        // Disable halt when this state exit other than to self
        if (event_code != (int)Priterix_EventsEnum.BEING_INTERRUPTED)
        {
            // Re-entering through another Halt event keeps the effect on, and Enter then replaces
            // haltComponent with the new event's component.
            haltComponent.DisableHalt();
        }
    }
}
