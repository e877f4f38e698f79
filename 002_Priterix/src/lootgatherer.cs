/*
 * Builds the loot gatherer pet's state machine: an empty ROOT holding Init, under which Idle,
 * Follow Loot and Follow Player sit as siblings. Idle moves to Follow Loot on COMBAT_LOOTSEEN and
 * to Follow Player on PLAYER_FOLLOW_START. Both follow states return to Idle on
 * PLAYER_FOLLOW_STOP, the event each pushes when it reaches its target.
 */
using Priterix.DivineRelic;
using ZenraRen;
using UnityEngine;

public class lootgatherer : HFSMComponent
{
    LootGathererInit Init_1;
    LootGathererIdle Idle_2;
    LootGathererFollowLoot Follow_Loot_3;
    LootGathererFollowPlayer Follow_Player_4;

    protected override void Initialization()
    {
        Transform gameObjectTransform = transform;
        hfsm_ = new HFSM(gameObjectTransform);

        //States
        ZenraRen.EmptyState ROOT = new ZenraRen.EmptyState();
        // ROOT gets id -1; the states below get ids 1 to 4 and display names.
        ROOT.InitializeStateBasics(gameObjectTransform, hfsm_, -1, "ROOT");
        ROOT.AddParallel();

            Init_1 = new LootGathererInit();
            Init_1.InitializeStateBasics(gameObjectTransform, hfsm_, 1, "Init");
            Init_1.AddParallel();
            ROOT.AddChild(0, Init_1, true);

                Idle_2 = new LootGathererIdle();
                Idle_2.InitializeStateBasics(gameObjectTransform, hfsm_, 2, "Idle");
                // Idle is the only child added with true; the follow states are added with false.
                Init_1.AddChild(0, Idle_2, true);

                Follow_Loot_3 = new LootGathererFollowLoot();
                Follow_Loot_3.InitializeStateBasics(gameObjectTransform, hfsm_, 3, "Follow Loot");
                Init_1.AddChild(0, Follow_Loot_3, false);

                Follow_Player_4 = new LootGathererFollowPlayer();
                Follow_Player_4.InitializeStateBasics(gameObjectTransform, hfsm_, 4, "Follow Player");
                Init_1.AddChild(0, Follow_Player_4, false);

        //Transitions
        //Idle_2 -> [Follow_Loot_3] If Latch: Loot Seen
        Idle_2.AddTransition(new TransitionComponent(hfsm_, Idle_2, (int)PetProject_EventsEnum.COMBAT_LOOTSEEN, null, Follow_Loot_3));

        //Idle_2 -> [Follow_Player_4] If Latch: Idle -> Follow_Player
        Idle_2.AddTransition(new TransitionComponent(hfsm_, Idle_2, (int)PetProject_EventsEnum.PLAYER_FOLLOW_START, null, Follow_Player_4));

        //Follow_Loot_3 -> [Idle_2] If Latch: Loot reached
        Follow_Loot_3.AddTransition(new TransitionComponent(hfsm_, Follow_Loot_3, (int)PetProject_EventsEnum.PLAYER_FOLLOW_STOP, null, Idle_2));

        //Follow_Player_4 -> [Idle_2] If Latch: Follow_Player -> Idle
        Follow_Player_4.AddTransition(new TransitionComponent(hfsm_, Follow_Player_4, (int)PetProject_EventsEnum.PLAYER_FOLLOW_STOP, null, Idle_2));

        //Parent
        ROOT.SetParentParallelIndex(null, 0);
        // The root is set only after every state and transition is in place.
        hfsm_.pRootState = ROOT;
    }
}
