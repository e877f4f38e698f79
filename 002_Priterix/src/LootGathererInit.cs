/*
 * HFSM state whose hooks are all empty; lootgatherer uses it as the parent of Idle, Follow Loot
 * and Follow Player, and it adds no behaviour of its own.
 */
using Priterix.DivineRelic;
using ZenraRen;
using UnityEngine;

public class LootGathererInit : State
{
    public override void InitializeState()
    {
        // Only the base setup runs; nothing is cached here.
        base.InitializeState();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void Update()
    {
    }

    protected override void LateUpdate()
    {
        // nothing
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        // nothing
    }
}
