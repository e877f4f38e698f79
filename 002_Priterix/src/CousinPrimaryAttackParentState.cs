/*
 * Parent state for the primary combo. Its only work is, on its first update, to enable the primary
 * attack input buffer for the player's delay between primary attacks. It looks up PlayerBase after
 * base initialization, and every other hook is empty.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Player;

public class CousinPrimaryAttackParentState : State
{
    PlayerBase m_player;

    public override void InitializeState()
    {
        base.InitializeState();
        m_player = pGameObjectTransform.GetComponent<PlayerBase>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        m_player.pPlayerInputsController.SetPrimaryAttackBufferByDurationEnabled(m_player.GetDelayBetweenPrimaryAttacks());
    }

    protected override void Update()
    {
    }

    protected override void LateUpdate()
    {
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }
}
