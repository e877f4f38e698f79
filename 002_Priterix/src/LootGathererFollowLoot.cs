/*
 * HFSM state that steers the loot gatherer pet toward its current loot target on every update.
 * Once the pet reports the loot reached, it pushes PLAYER_FOLLOW_STOP, which lootgatherer wires
 * back to Idle. The pet and movement components are cached once in InitializeState.
 */
using Priterix;
using Priterix.DivineRelic;
using ZenraRen;
using UnityEngine;

public class LootGathererFollowLoot : State
{
    LootGathererPet lootGatherer;
    Transform mTransform;
    private MovementComponent moveComponent;

    public override void InitializeState()
    {
        mTransform = pGameObjectTransform;
        lootGatherer = pGameObjectTransform.GetComponent<LootGathererPet>();
        moveComponent = pGameObjectTransform.GetComponent<MovementComponent>();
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
        // IsLootReached also returns true when no target is set, so a null target never gets to
        // the position read below.
        if (lootGatherer.IsLootReached())
        {
            PushEvent((int)PetProject_EventsEnum.PLAYER_FOLLOW_STOP);
        }
        else
        {
            GameObject targetLoot = lootGatherer.GetLootTarget();
            // Normalising makes speed independent of distance: a target 3 right and 4 up gives
            // (0.6, 0.8), and moveSpeed 5 yields (3, 4); z is dropped.
            Vector3 dir = targetLoot.transform.position-mTransform.position;
            dir = dir.normalized;
            float moveSpeed = lootGatherer.moveSpeed;

            moveComponent.AddSpeed(moveSpeed * dir.x, moveSpeed * dir.y, false);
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
