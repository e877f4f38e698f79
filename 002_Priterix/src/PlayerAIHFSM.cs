/*
 * Builds the player AI state machine in code. ROOT holds a parallel AI Parent with Stand and Move,
 * and a User control state. AI_TO_POSITION leads to Move from User control or Stand.
 * TARGET_REACHED or AI_TO_STAND leads from Move to Stand, AI_TO_STAND also leads from User control
 * to Stand, and AI_TO_NORMAL_CONTROL on AI Parent returns to User control. Before states are set,
 * player_component_ is written into the player_ fields of Stand and Move by reflection.
 */
using System;
using System.Reflection;
using Priterix.Player;

using Priterix.Player.AI;
using Valrarel;
using ZenraRen;
using Valrarel.Collection;
using Valrarel.Utilities;
using UnityEngine;

public class PlayerAIHFSM : ZenraRen.HFSMComponent
{
    [SerializeField]
    private PlayerBase  player_component_ = null;

    /// <summary>
    /// Kept as fields so hfsm_OnBeforeSettingHFSMState can reach them; each suffix matches the
    /// state id given to InitializeStateBasics.
    /// </summary>
    private PlayerAI_StandState Stand_3;
    private PlayerAI_MoveState Move_2;

    protected override void Initialization()
    {
        Transform my_transform_ = transform;
        
        hfsm_ = new HFSM(my_transform_);
        EmptyState empty_state_0 = new EmptyState();
        empty_state_0.InitializeStateBasics(my_transform_, hfsm_, -1, "ROOT");

        empty_state_0.AddParallel();

        EmptyState empty_state_1 = new EmptyState();
        empty_state_1.InitializeStateBasics(my_transform_, hfsm_, 1, "AI Parent");

        empty_state_1.AddParallel();

        empty_state_0.AddChild(0, empty_state_1);

        Stand_3 = new PlayerAI_StandState();
        Stand_3.InitializeStateBasics(my_transform_, hfsm_, 3, "Stand");

        empty_state_1.AddChild(0, Stand_3);

        Move_2 = new PlayerAI_MoveState();
        Move_2.InitializeStateBasics(my_transform_, hfsm_, 2, "Move");

        empty_state_1.AddChild(0, Move_2, true);

        PlayerAI_UserControlState user_control_state = new PlayerAI_UserControlState();
        user_control_state.InitializeStateBasics(my_transform_, hfsm_, 0, "User control");

        empty_state_0.AddChild(0, user_control_state, true);

        user_control_state.AddTransition(new TransitionComponent(hfsm_, user_control_state, (int)AIPlayerEvents.AI_TO_POSITION, null, Move_2));

        Move_2.AddTransition(new TransitionComponent(hfsm_, Move_2, (int)AIPlayerEvents.TARGET_REACHED, null, Stand_3));
        Move_2.AddTransition(new TransitionComponent(hfsm_, Move_2, (int)AIPlayerEvents.AI_TO_STAND, null, Stand_3));

        Stand_3.AddTransition(new TransitionComponent(hfsm_, Stand_3, (int)AIPlayerEvents.AI_TO_POSITION, null, Move_2));

        // Placed on the parent, so this event leaves AI control whether Stand or Move is active.
        empty_state_1.AddTransition(new TransitionComponent(hfsm_, empty_state_1, (int)AIPlayerEvents.AI_TO_NORMAL_CONTROL, null, user_control_state));

        user_control_state.AddTransition(new TransitionComponent(hfsm_, user_control_state, (int)AIPlayerEvents.AI_TO_STAND, null, Stand_3));

        empty_state_0.SetParentParallelIndex(null, 0);

        hfsm_.pRootState = empty_state_0;

        hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
    }

    private void hfsm_OnBeforeSettingHFSMState(HFSM hfsm)
    {
        // The field is found by its name, so renaming player_ in either state class breaks this
        // lookup at run time rather than at compile time.
        Type t = Stand_3.GetType();
        FieldInfo field_info = ReflectionUtility.GetField(t, "player_");
        field_info.SetValue(Stand_3, player_component_);

        t = Move_2.GetType();
        field_info = ReflectionUtility.GetField(t, "player_");
        field_info.SetValue(Move_2, player_component_);
    }

}
