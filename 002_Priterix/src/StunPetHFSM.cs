/*
 * Builds the hierarchical state machine that drives a stun pet, and pushes inspector tuning into
 * its states. Initialization creates the state tree under ROOT: Return To Player, Respawn, and
 * Normal, whose children split into an in-sense branch for chasing and attacking enemies and an
 * out-of-sense branch for idling and following the player. It then links the states with numbered
 * transitions and installs the root. Just before the HFSM applies its state,
 * hfsm_OnBeforeSettingHFSMState copies the serialized distances, speeds, event and halt duration
 * into private fields of the states by reflection, so those states must already exist when the
 * event fires.
 */
using UnityEngine;
using System;
using ZenraRen;
using Priterix.Player;
using Priterix.Effect;
using Valrarel;
using Priterix.Utilities;
using Priterix.Weapon;
using Priterix.Stat;
using Priterix.DivineRelic;

public class StunPetHFSM : HFSMComponent
{
    /// <summary>
    /// Reach distance used only by the Return To Player state.
    /// </summary>
    [SerializeField] private float recall_reach_distance_;
    /// <summary>
    /// One speed shared by every moving state: both follow-player states, Follow Enemy and Attack.
    /// </summary>
    [SerializeField] private float move_speed_;
    /// <summary>
    /// Event raised on reaching the player, given to both Return To Player and Follow Player.
    /// </summary>
    [SerializeField] private EnumInt Follow_Player_reach_event_;

    /// <summary>
    /// Also used as Respawn's reach distance.
    /// </summary>
    [SerializeField] private float player_reach_distance_;
    [SerializeField] private float recall_distance_;
    [SerializeField] private float summon_back_distance_;

    [SerializeField] private float enemy_reach_distance_;
    /// <summary>
    /// Handed to Attack as the stat reference itself, not as its current value.
    /// </summary>
    [SerializeField] private Valrarel.Data.StatNodeReference Attack_halt_duration_;

    #region GEN_CODE_DECLARE_SECTION


    //Objects
    CombatPetFollowPlayer Return_To_Player_108;
    /// <summary>
    /// Kept as fields, unlike the EmptyState and Idle states built as locals, because the
    /// before-setting handler writes their tuning after construction.
    /// </summary>
    CombatPetRespawn Respawn_109;
    PetCheckDistanceFromPlayerState Normal_110;
    CombatPetStunAttack Attack_7;
    CombatPetFollowEnemy Follow_Enemy_6;
    CombatPetFollowPlayer Follow_Player_5;

    protected override void Initialization()
    {
        Transform gameObjectTransform = transform;
        hfsm_ = new HFSM(gameObjectTransform);

        //States
        ZenraRen.EmptyState ROOT = new ZenraRen.EmptyState();
        ROOT.InitializeStateBasics(gameObjectTransform, hfsm_, -1, "ROOT");
        // Each state that gets children calls AddParallel once first, and every AddChild below
        // uses index 0; exactly one child per parent is added with true.
        ROOT.AddParallel();
        
            // Entered from Normal on event 13; leaves to Respawn on 8, or back to Normal on 14.
            Return_To_Player_108 = new CombatPetFollowPlayer();
            Return_To_Player_108.InitializeStateBasics(gameObjectTransform, hfsm_, 108, "Return To Player");
            ROOT.AddChild(0, Return_To_Player_108, false);
        
            // Also entered from Normal on event 8, the same event that moves Return To Player
            // here; event 14 takes it to Normal.
            Respawn_109 = new CombatPetRespawn();
            Respawn_109.InitializeStateBasics(gameObjectTransform, hfsm_, 109, "Respawn");
            ROOT.AddChild(0, Respawn_109, true);
        
            // Its transitions to Respawn and Return To Player are attached to Normal itself, not
            // to its leaf states.
            Normal_110 = new PetCheckDistanceFromPlayerState();
            Normal_110.InitializeStateBasics(gameObjectTransform, hfsm_, 110, "Normal");
            Normal_110.AddParallel();
            ROOT.AddChild(0, Normal_110, false);
        
                ZenraRen.EmptyState In_Sense_113 = new ZenraRen.EmptyState();
                In_Sense_113.InitializeStateBasics(gameObjectTransform, hfsm_, 113, "In Sense");
                In_Sense_113.AddParallel();
                Normal_110.AddChild(0, In_Sense_113, false);
            
                    ZenraRen.EmptyState In_Reach_112 = new ZenraRen.EmptyState();
                    // Registered with id 111; the transitions below refer to the object, not the
                    // id.
                    In_Reach_112.InitializeStateBasics(gameObjectTransform, hfsm_, 111, "In Reach");
                    In_Reach_112.AddParallel();
                    In_Sense_113.AddChild(0, In_Reach_112, false);
                
                        // Event 7 sends it to Idle, which sits in the Out of Sense branch.
                        Attack_7 = new CombatPetStunAttack();
                        Attack_7.InitializeStateBasics(gameObjectTransform, hfsm_, 7, "Attack");
                        In_Reach_112.AddChild(0, Attack_7, true);
                    
                        // Event 10 moves it into In Reach, and In Reach returns here on 12.
                        Follow_Enemy_6 = new CombatPetFollowEnemy();
                        Follow_Enemy_6.InitializeStateBasics(gameObjectTransform, hfsm_, 6, "Follow Enemy");
                        In_Sense_113.AddChild(0, Follow_Enemy_6, true);
                    
                // Switches to In Sense on event 9, and In Sense comes back on 11.
                ZenraRen.EmptyState Out_of_Sense_114 = new ZenraRen.EmptyState();
                Out_of_Sense_114.InitializeStateBasics(gameObjectTransform, hfsm_, 114, "Out of Sense");
                Out_of_Sense_114.AddParallel();
                Normal_110.AddChild(0, Out_of_Sense_114, true);
                
                    // Idle and Follow Player swap on events 3 and 4.
                    CombatPetIdleState Idle_4 = new CombatPetIdleState();
                    Idle_4.InitializeStateBasics(gameObjectTransform, hfsm_, 4, "Idle");
                    Out_of_Sense_114.AddChild(0, Idle_4, false);
                
                    Follow_Player_5 = new CombatPetFollowPlayer();
                    Follow_Player_5.InitializeStateBasics(gameObjectTransform, hfsm_, 5, "Follow Player");
                    Out_of_Sense_114.AddChild(0, Follow_Player_5, true);
                

        //Transitions
        //Idle_4 -> [Follow_Player_5] If Latch: Idle -> Follow_Player
        Idle_4.AddTransition(new TransitionComponent(hfsm_,
            Idle_4,
            3,
            null,
            Follow_Player_5));

        //Follow_Player_5 -> [Idle_4] If Latch: Follow_Player -> Idle
        Follow_Player_5.AddTransition(new TransitionComponent(hfsm_,
            Follow_Player_5,
            4,
            null,
            Idle_4));

        //Attack_7 -> [Idle_4] If Latch: Attack -> Idle
        Attack_7.AddTransition(new TransitionComponent(hfsm_,
            Attack_7,
            7,
            null,
            Idle_4));

        //Normal_110 -> [Respawn_109] If Latch: Return -> Respawn
        Normal_110.AddTransition(new TransitionComponent(hfsm_,
            Normal_110,
            8,
            null,
            Respawn_109));

        //Normal_110 -> [Return_To_Player_108] If Latch: Normal -> Return
        Normal_110.AddTransition(new TransitionComponent(hfsm_,
            Normal_110,
            13,
            null,
            Return_To_Player_108));

        //Out_of_Sense_114 -> [In_Sense_113] If Latch: Enter Sense
        Out_of_Sense_114.AddTransition(new TransitionComponent(hfsm_,
            Out_of_Sense_114,
            9,
            null,
            In_Sense_113));

        //In_Sense_113 -> [Out_of_Sense_114] If Latch: Exit Sense
        In_Sense_113.AddTransition(new TransitionComponent(hfsm_,
            In_Sense_113,
            11,
            null,
            Out_of_Sense_114));

        //Follow_Enemy_6 -> [In_Reach_112] If Latch: In Reach A
        Follow_Enemy_6.AddTransition(new TransitionComponent(hfsm_,
            Follow_Enemy_6,
            10,
            null,
            In_Reach_112));

        //Respawn_109 -> [Normal_110] If Latch: Normal
        Respawn_109.AddTransition(new TransitionComponent(hfsm_,
            Respawn_109,
            14,
            null,
            Normal_110));

        //Return_To_Player_108 -> [Respawn_109] If Latch: Return -> Respawn (for far away)
        Return_To_Player_108.AddTransition(new TransitionComponent(hfsm_,
            Return_To_Player_108,
            8,
            null,
            Respawn_109));

        //In_Reach_112 -> [Follow_Enemy_6] If Latch: OUT Has reach A
        In_Reach_112.AddTransition(new TransitionComponent(hfsm_,
            In_Reach_112, 
            12,
            null,
            Follow_Enemy_6));

        //Return_To_Player_108 -> [Normal_110] If Latch: Return -> Normal
        Return_To_Player_108.AddTransition(new TransitionComponent(hfsm_,
            Return_To_Player_108,
            14,
            null,
            Normal_110));

        //Parent
        ROOT.SetParentParallelIndex(null, 0);
        // Installed only after every state and transition is attached.
        hfsm_.pRootState = ROOT;

        // Subscribed last, because the handler reads the state fields assigned above.
        hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
    }

    #endregion

    #region GEN_CODE_HFSM_BEFORE_INIT
    private void hfsm_OnBeforeSettingHFSMState(HFSM hfsm) {
        System.Type type;
        // Field names are matched as strings, so renaming one of these private fields in a state
        // class is not caught by the compiler.
        type = Return_To_Player_108.GetType();
        Valrarel.Utilities.ReflectionUtility.GetField(type, "reach_distance_").SetValue(Return_To_Player_108, recall_reach_distance_);
        Valrarel.Utilities.ReflectionUtility.GetField(type, "move_speed_").SetValue(Return_To_Player_108, move_speed_);
        Valrarel.Utilities.ReflectionUtility.GetField(type, "reach_event_").SetValue(Return_To_Player_108, Follow_Player_reach_event_);
        type = Respawn_109.GetType();
        // Respawn and Follow Player share player_reach_distance_, while Return To Player uses
        // recall_reach_distance_.
        Valrarel.Utilities.ReflectionUtility.GetField(type, "reach_distance_").SetValue(Respawn_109, player_reach_distance_);
        type = Normal_110.GetType();
        Valrarel.Utilities.ReflectionUtility.GetField(type, "recall_distance_").SetValue(Normal_110, recall_distance_);
        Valrarel.Utilities.ReflectionUtility.GetField(type, "summon_back_distance_").SetValue(Normal_110, summon_back_distance_);
        type = Attack_7.GetType();
        Valrarel.Utilities.ReflectionUtility.GetField(type, "enemy_reach_distance_").SetValue(Attack_7, enemy_reach_distance_);
        Valrarel.Utilities.ReflectionUtility.GetField(type, "move_speed_").SetValue(Attack_7, move_speed_);
        Valrarel.Utilities.ReflectionUtility.GetField(type, "halt_duration_").SetValue(Attack_7, Attack_halt_duration_);
        type = Follow_Enemy_6.GetType();
        // Same reach value as Attack, so Follow Enemy and Attack measure the enemy with one
        // distance.
        Valrarel.Utilities.ReflectionUtility.GetField(type, "enemy_reach_distance_").SetValue(Follow_Enemy_6, enemy_reach_distance_);
        Valrarel.Utilities.ReflectionUtility.GetField(type, "move_speed_").SetValue(Follow_Enemy_6, move_speed_);
        type = Follow_Player_5.GetType();
        Valrarel.Utilities.ReflectionUtility.GetField(type, "reach_distance_").SetValue(Follow_Player_5, player_reach_distance_);
        Valrarel.Utilities.ReflectionUtility.GetField(type, "move_speed_").SetValue(Follow_Player_5, move_speed_);
        Valrarel.Utilities.ReflectionUtility.GetField(type, "reach_event_").SetValue(Follow_Player_5, Follow_Player_reach_event_);
    }

    #endregion
}
