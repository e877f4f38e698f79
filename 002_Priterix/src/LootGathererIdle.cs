/*
 * HFSM state in which the loot gatherer pet stands still and, on each update, picks what to chase
 * next by pushing COMBAT_LOOTSEEN or PLAYER_FOLLOW_START.
 */
using Priterix;
using Priterix.DivineRelic;
using ZenraRen;
using UnityEngine;

public class LootGathererIdle : State
{
    LootGathererPet lootGatherer;
    public override void InitializeState()
    {
        lootGatherer = pGameObjectTransform.GetComponent<LootGathererPet>();
        
        base.InitializeState();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        // Clears the speed on entry so the pet stops after leaving either follow state.
        lootGatherer.GetComponent<MovementComponent>().AddSpeed(Vector2.zero, false);
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void Update()
    {
        // Loot is checked first, so seen loot wins over a distant owner; IsLootSeen also stores
        // the nearest loot as the target Follow Loot will read.
        if (lootGatherer.IsLootSeen())
        {
            PushEvent((int)PetProject_EventsEnum.COMBAT_LOOTSEEN);
        }
        else if (lootGatherer.IsPlayerFar())
        {
            PushEvent((int)PetProject_EventsEnum.PLAYER_FOLLOW_START);
        }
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
