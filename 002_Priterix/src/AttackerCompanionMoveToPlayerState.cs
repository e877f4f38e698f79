/*
 * Builds on the move-around-player enemy state as its base, not a move-to-player one. It starts
 * the bat fly sound before the base entry logic and stops it before the base exit logic.
 */
using UnityEngine;
using ZenraRen;
using FMOD = Valrarel.FMOD;

public class AttackerCompanionMoveToPlayerState : EnemyMoveAroundPlayerState
{
    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        pEnemy.pFMODEventHandler.FMODEvent_Bat_Fly_Start();
        base.Enter(event_code, sender, event_parameters);
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        pEnemy.pFMODEventHandler.FMODEvent_Bat_Fly_Stop();
        base.Exit(event_code, sender, event_parameters);
    }
}
