/*
 * Builds the ranged pet's hierarchical state machine and feeds inspector values into its states.
 * Initialization creates the state tree, keeps the states that need tuning in fields, and wires
 * transitions keyed by integer event codes. Just before the HFSM sets a state,
 * hfsm_OnBeforeSettingHFSMState copies the serialized values into private fields of those states
 * by reflection. Other states drive the machine by pushing the event codes wired here:
 * PetKeepAroundPlayerState pushes 6 and 11, PetCheckEnemyReachState pushes 12, and
 * PetCheckFollowDistanceState pushes 3.
 */
using ZenraRen;
using Valrarel.Utilities;
using UnityEngine;
using System;
using Valrarel;
using Priterix.DivineRelic;

public class CombatPetRangeHFSM : HFSMComponent
{
    /// <summary>
    /// Serialized values are not read by the pet directly; the reflection step passes them on to
    /// states. move_speed_ goes to five states, and Follow_Player_reach_event_ goes to both
    /// follow-player states.
    /// </summary>
    [SerializeField]
    private float recall_reach_distance_;
    [SerializeField]
    private float move_speed_;
    [SerializeField]
    private EnumInt Follow_Player_reach_event_;
    [SerializeField]
    private float player_reach_distance_;
    [SerializeField]
    private float recall_distance_;
    [SerializeField]
    private float summon_back_distance_;
    [SerializeField]
    private float Attack_Enemy_damage_multiplier_;
    [SerializeField]
    private float enemy_reach_distance_;

    /// <summary>
    /// Only states that receive injected values are kept as fields; pure container states such as
    /// In Sense, Out of Sense and In Reach, and Idle, stay local to Initialization.
    /// </summary>
    CombatPetFollowPlayer Return_To_Player_108;
    CombatPetRespawn Respawn_109;
    PetCheckDistanceFromPlayerState Normal_110;
    CombatPetRangeAttackEnemy Attack_7;
    PetKeepAroundPlayerState Move_Around_Player_112;
    CombatPetFollowEnemy Follow_Enemy_6;
    CombatPetFollowPlayer Follow_Player_5;

    protected override void Initialization()
    {
        Transform game_object_transform = transform;
        hfsm_ = new HFSM(game_object_transform);
        // Tree: ROOT holds Return To Player, Respawn and Normal; Normal holds In Sense and Out of
        // Sense; In Sense holds In Reach (Attack, Move Around Player) and Follow Enemy; Out of
        // Sense holds Idle and Follow Player.
        EmptyState ROOT_0 = new EmptyState();
        // The third argument is the state's numeric id, and ROOT uses -1; the string is its
        // display name.
        ROOT_0.InitializeStateBasics(game_object_transform, hfsm_, (int)-1, "ROOT");
        ROOT_0.AddParallel();
        Return_To_Player_108 = new CombatPetFollowPlayer();
        Return_To_Player_108.InitializeStateBasics(game_object_transform, hfsm_, (int)108, "Return To Player");
        ROOT_0.AddChild((int)0, Return_To_Player_108, false);
        Respawn_109 = new CombatPetRespawn();
        Respawn_109.InitializeStateBasics(game_object_transform, hfsm_, (int)109, "Respawn");
        ROOT_0.AddChild((int)0, Respawn_109, true);
        Normal_110 = new PetCheckDistanceFromPlayerState();
        Normal_110.InitializeStateBasics(game_object_transform, hfsm_, (int)110, "Normal");
        Normal_110.AddParallel();
        ROOT_0.AddChild((int)0, Normal_110, false);
        EmptyState In_Sense_113 = new EmptyState();
        In_Sense_113.InitializeStateBasics(game_object_transform, hfsm_, (int)113, "In Sense");
        In_Sense_113.AddParallel();
        Normal_110.AddChild((int)0, In_Sense_113, false);
        EmptyState In_Reach_111 = new EmptyState();
        In_Reach_111.InitializeStateBasics(game_object_transform, hfsm_, (int)111, "In Reach");
        In_Reach_111.AddParallel();
        In_Sense_113.AddChild((int)0, In_Reach_111, false);
        Attack_7 = new CombatPetRangeAttackEnemy();
        Attack_7.InitializeStateBasics(game_object_transform, hfsm_, (int)7, "Attack");
        In_Reach_111.AddChild((int)0, Attack_7, true);
        Move_Around_Player_112 = new PetKeepAroundPlayerState();
        Move_Around_Player_112.InitializeStateBasics(game_object_transform, hfsm_, (int)112, "Move Around Player");
        In_Reach_111.AddChild((int)0, Move_Around_Player_112, false);
        Follow_Enemy_6 = new CombatPetFollowEnemy();
        Follow_Enemy_6.InitializeStateBasics(game_object_transform, hfsm_, (int)6, "Follow Enemy");
        In_Sense_113.AddChild((int)0, Follow_Enemy_6, true);
        EmptyState Out_of_Sense_114 = new EmptyState();
        Out_of_Sense_114.InitializeStateBasics(game_object_transform, hfsm_, (int)114, "Out of Sense");
        Out_of_Sense_114.AddParallel();
        Normal_110.AddChild((int)0, Out_of_Sense_114, true);
        CombatPetIdleState Idle_4 = new CombatPetIdleState();
        Idle_4.InitializeStateBasics(game_object_transform, hfsm_, (int)4, "Idle");
        Out_of_Sense_114.AddChild((int)0, Idle_4, false);
        Follow_Player_5 = new CombatPetFollowPlayer();
        Follow_Player_5.InitializeStateBasics(game_object_transform, hfsm_, (int)5, "Follow Player");
        Out_of_Sense_114.AddChild((int)0, Follow_Player_5, true);
        // Idle and Follow Player switch on events 3 and 4, so the pet alternates between waiting
        // and catching up while no enemy is sensed.
        Idle_4.AddTransition(new TransitionComponent(hfsm_, Idle_4, (int)3, null, Follow_Player_5));
        Follow_Player_5.AddTransition(new TransitionComponent(hfsm_, Follow_Player_5, (int)4, null, Idle_4));
        // Event 8 from Normal or Return To Player leads to Respawn, and event 14 from Respawn or
        // Return To Player leads back to Normal. Event 13 sends Normal to Return To Player.
        Normal_110.AddTransition(new TransitionComponent(hfsm_, Normal_110, (int)8, null, Respawn_109));
        Normal_110.AddTransition(new TransitionComponent(hfsm_, Normal_110, (int)13, null, Return_To_Player_108));
        // Sensing switches the Normal branch with events 9 (into In Sense) and 11 (back to Out of
        // Sense). Move Around Player can also leave directly on 11, when its selected target is
        // the player.
        Out_of_Sense_114.AddTransition(new TransitionComponent(hfsm_, Out_of_Sense_114, (int)9, null, In_Sense_113));
        In_Sense_113.AddTransition(new TransitionComponent(hfsm_, In_Sense_113, (int)11, null, Out_of_Sense_114));
        // Event 10 moves Follow Enemy into In Reach, and event 12 returns it. Inside In Reach,
        // Attack and Move Around Player swap on events 7 and 6.
        Follow_Enemy_6.AddTransition(new TransitionComponent(hfsm_, Follow_Enemy_6, (int)10, null, In_Reach_111));
        Respawn_109.AddTransition(new TransitionComponent(hfsm_, Respawn_109, (int)14, null, Normal_110));
        Return_To_Player_108.AddTransition(new TransitionComponent(hfsm_, Return_To_Player_108, (int)8, null, Respawn_109));
        In_Reach_111.AddTransition(new TransitionComponent(hfsm_, In_Reach_111, (int)12, null, Follow_Enemy_6));
        Return_To_Player_108.AddTransition(new TransitionComponent(hfsm_, Return_To_Player_108, (int)14, null, Normal_110));
        Attack_7.AddTransition(new TransitionComponent(hfsm_, Attack_7, (int)7, null, Move_Around_Player_112));
        Move_Around_Player_112.AddTransition(new TransitionComponent(hfsm_, Move_Around_Player_112, (int)6, null, Attack_7));
        Move_Around_Player_112.AddTransition(new TransitionComponent(hfsm_, Move_Around_Player_112, (int)11, null, Out_of_Sense_114));
        ROOT_0.SetParentParallelIndex(null, 0);
        hfsm_.pRootState = ROOT_0;
        // The handler is subscribed last, so every state field it touches has already been
        // assigned when it first runs.
        hfsm_.OnBeforeSettingHFSMState += new HFSMDelegate(hfsm_OnBeforeSettingHFSMState);
    }

    void hfsm_OnBeforeSettingHFSMState(HFSM hfsm)
    {
        Type script_type;

        // Fields are found by their string names, so renaming any of these private fields in a
        // state class is not caught by the compiler. Return To Player gets recall_reach_distance_,
        // while Follow Player and Respawn get player_reach_distance_.
        script_type = Return_To_Player_108.GetType();
        ReflectionUtility.GetField(script_type, "reach_distance_").SetValue(Return_To_Player_108, recall_reach_distance_);
        ReflectionUtility.GetField(script_type, "move_speed_").SetValue(Return_To_Player_108, move_speed_);
        ReflectionUtility.GetField(script_type, "reach_event_").SetValue(Return_To_Player_108, Follow_Player_reach_event_);

        script_type = Respawn_109.GetType();
        ReflectionUtility.GetField(script_type, "reach_distance_").SetValue(Respawn_109, player_reach_distance_);

        script_type = Normal_110.GetType();
        ReflectionUtility.GetField(script_type, "recall_distance_").SetValue(Normal_110, recall_distance_);
        ReflectionUtility.GetField(script_type, "summon_back_distance_").SetValue(Normal_110, summon_back_distance_);

        // Attack and Follow Enemy receive the same enemy_reach_distance_, so both use one
        // threshold for being close enough to the enemy.
        script_type = Attack_7.GetType();
        ReflectionUtility.GetField(script_type, "damage_multiplier_").SetValue(Attack_7, Attack_Enemy_damage_multiplier_);
        ReflectionUtility.GetField(script_type, "enemy_reach_distance_").SetValue(Attack_7, enemy_reach_distance_);
        ReflectionUtility.GetField(script_type, "move_speed_").SetValue(Attack_7, move_speed_);

        script_type = Move_Around_Player_112.GetType();
        ReflectionUtility.GetField(script_type, "move_speed_").SetValue(Move_Around_Player_112, move_speed_);

        script_type = Follow_Enemy_6.GetType();
        ReflectionUtility.GetField(script_type, "enemy_reach_distance_").SetValue(Follow_Enemy_6, enemy_reach_distance_);
        ReflectionUtility.GetField(script_type, "move_speed_").SetValue(Follow_Enemy_6, move_speed_);

        script_type = Follow_Player_5.GetType();
        ReflectionUtility.GetField(script_type, "reach_distance_").SetValue(Follow_Player_5, player_reach_distance_);
        ReflectionUtility.GetField(script_type, "move_speed_").SetValue(Follow_Player_5, move_speed_);
        ReflectionUtility.GetField(script_type, "reach_event_").SetValue(Follow_Player_5, Follow_Player_reach_event_);
    }
}
