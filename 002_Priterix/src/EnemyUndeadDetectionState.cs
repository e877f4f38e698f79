/*
 * Logs "Undead Detection" as an error each time the state is entered, and otherwise does nothing.
 */
using UnityEngine;
using Valrarel;
using Priterix;
using Priterix.Enemy;

public class EnemyUndeadDetectionState : ZenraRen.State
{

    public override void InitializeState()
    {
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        Debug.LogError("Undead Detection");
    }


}
