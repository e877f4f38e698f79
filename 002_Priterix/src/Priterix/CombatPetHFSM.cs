/*
 * Builds the pet's hierarchical state machine in code and copies inspector-set tuning into its
 * states. Initialization creates the states, nests them under a root, wires event transitions, and
 * adds three condition-guarded attack transitions. States that need tuning are kept in fields.
 * Just before the machine sets its state, hfsm_OnBeforeSettingHFSMState writes the serialized
 * values into their private fields by reflection. The root holds Respawn, Normal and Recal
 * Distance Check. Normal splits into Out of Sense (Idle and Follow Player) and In Sense (Follow
 * Enemy and In Reach, which holds Idle and the melee, range and stun attacks).
 */
using System;
using UnityEngine;

namespace Priterix
{
    namespace DivineRelic
    {
        public class CombatPetHFSM : ZenraRen.HFSMComponent
        {

            /// <summary>
            /// Written as the reach of Respawn and Follow Player, and as the return_distance_ of
            /// Idle 4.
            /// </summary>
            [SerializeField]
            float player_reach_distance_;

            /// <summary>
            /// Written into the distance_ field of Normal, whose event_ is RECALL_TO_PLAYER.
            /// </summary>
            [SerializeField]
            float recall_distance_;

            /// <summary>
            /// Shared by In Reach, all three attacks and Follow Enemy, so changing it moves the
            /// reach for all of them together.
            /// </summary>
            [SerializeField]
            float enemy_reach_distance_;

            /// <summary>
            /// Shared by every state that moves the pet: the three attacks, Follow Enemy, Follow
            /// Player and Return To Player.
            /// </summary>
            [SerializeField]
            float move_speed_;

            /// <summary>
            /// Given only to the melee and range attacks.
            /// </summary>
            [SerializeField]
            float Attack_Enemy_damage_multiplier_;

            /// <summary>
            /// Stat reference for the stun attack's halt duration; the stun state resolves it on
            /// its first cast.
            /// </summary>
            [SerializeField]
            Valrarel.Data.StatNodeReference StunAttack_halt_duration_;

            /// <summary>
            /// Written into the distance_ field of Recal Distance Check, whose event_ is RESPAWN.
            /// </summary>
            [SerializeField]
            float summon_back_distance_;

            /// <summary>
            /// Reach for Return To Player, which pushes RESPAWN_COMPLETED when the pet arrives.
            /// </summary>
            [SerializeField]
            float recall_reach_distance_;

            protected override void Initialization()
            {
                Transform game_object_transform = this.transform;
                // New machine bound to this object; every state and transition below is registered
                // with it.
                hfsm_ = new ZenraRen.HFSM(game_object_transform);

                ZenraRen.EmptyState root_state = new ZenraRen.EmptyState();
                root_state.InitializeStateBasics(game_object_transform, hfsm_, -1, "ROOT");

                // Each state that receives children first calls AddParallel, and every child is
                // added at index 0.
                root_state.AddParallel();

                Respawn_109 = new CombatPetRespawn();
                Respawn_109.InitializeStateBasics(game_object_transform, hfsm_, 109, "Respawn");
                // Under each parent, exactly one child is added with true: Respawn, Out of Sense,
                // Follow Enemy, Idle 112, Follow Player and Return To Player.
                root_state.AddChild(0, Respawn_109, true);

                Normal_110 = new PetCheckDistanceFromPlayerState();
                Normal_110.InitializeStateBasics(game_object_transform, hfsm_, 110, "Normal");

                Normal_110.AddParallel();
                root_state.AddChild(0, Normal_110, false);


                ZenraRen.EmptyState In_Sense_113 = new ZenraRen.EmptyState();
                In_Sense_113.InitializeStateBasics(game_object_transform, hfsm_, 113, "In Sense");

                In_Sense_113.AddParallel();
                Normal_110.AddChild(0, In_Sense_113, false);

                In_Reach_111 = new PetCheckEnemyReachState();
                In_Reach_111.InitializeStateBasics(game_object_transform, hfsm_, 111, "In Reach");

                In_Reach_111.AddParallel();
                In_Sense_113.AddChild(0, In_Reach_111, false);

                MeleeAttack_7 = new CombatPetAttackEnemy();
                // Logging is switched on only for the four children of In Reach.
                MeleeAttack_7.pIsLogEnabled = true;
                MeleeAttack_7.InitializeStateBasics(game_object_transform, hfsm_, 7, "MeleeAttack");
                In_Reach_111.AddChild(0, MeleeAttack_7, false);

                // Idle 112, In Sense and Out of Sense stay local variables because no tuning is
                // written into them.
                CombatPetIdleState Idle_112 = new CombatPetIdleState();
                Idle_112.pIsLogEnabled = true;
                Idle_112.InitializeStateBasics(game_object_transform, hfsm_, 112, "Idle");
                In_Reach_111.AddChild(0, Idle_112, true);


                RangeAttack_116 = new CombatPetRangeAttackEnemy();
                RangeAttack_116.pIsLogEnabled = true;
                RangeAttack_116.InitializeStateBasics(game_object_transform, hfsm_, 116, "RangeAttack");
                In_Reach_111.AddChild(0, RangeAttack_116, false);

                StunAttack_117 = new CombatPetStunAttack();
                StunAttack_117.pIsLogEnabled = true;
                StunAttack_117.InitializeStateBasics(game_object_transform, hfsm_, 117, "StunAttack");
                In_Reach_111.AddChild(0, StunAttack_117, false);


                Follow_Enemy_6 = new CombatPetFollowEnemy();
                Follow_Enemy_6.InitializeStateBasics(game_object_transform, hfsm_, 6, "Follow Enemy");
                In_Sense_113.AddChild(0, Follow_Enemy_6, true);

                ZenraRen.EmptyState Out_of_Sense_114 = new ZenraRen.EmptyState();
                Out_of_Sense_114.InitializeStateBasics(game_object_transform, hfsm_, 114, "Out of Sense");

                Out_of_Sense_114.AddParallel();
                Normal_110.AddChild(0, Out_of_Sense_114, true);

                Idle_4 = new PetCheckFollowDistanceState();
                Idle_4.InitializeStateBasics(game_object_transform, hfsm_, 4, "Idle");
                Out_of_Sense_114.AddChild(0, Idle_4, false);

                Follow_Player_5 = new CombatPetFollowPlayer();
                Follow_Player_5.InitializeStateBasics(game_object_transform, hfsm_, 5, "Follow Player");
                Out_of_Sense_114.AddChild(0, Follow_Player_5, true);



                // Second instance of the distance-check class, tuned separately with
                // summon_back_distance_ and RESPAWN for both of its events.
                Recal_Distance_Check_115 = new PetCheckDistanceFromPlayerState();
                Recal_Distance_Check_115.InitializeStateBasics(game_object_transform, hfsm_, 115, "Recal Distance Check");

                Recal_Distance_Check_115.AddParallel();
                root_state.AddChild(0, Recal_Distance_Check_115, false);


                // Second CombatPetFollowPlayer instance, used for recall with enemy seeking
                // switched off.
                Return_To_Player_108 = new CombatPetFollowPlayer();
                Return_To_Player_108.InitializeStateBasics(game_object_transform, hfsm_, 108, "Return To Player");
                Recal_Distance_Check_115.AddChild(0, Return_To_Player_108, true);


                // Idle 4 and Follow Player alternate on PLAYER_FOLLOW_START and
                // PLAYER_FOLLOW_STOP; Follow Player pushes the latter as its reach event.
                Idle_4.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Idle_4, (int)PetProject_EventsEnum.PLAYER_FOLLOW_START, null, Follow_Player_5));
                Follow_Player_5.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Follow_Player_5, (int)PetProject_EventsEnum.PLAYER_FOLLOW_STOP, null, Idle_4));

                // Normal goes to Respawn on RESPAWN or to Return To Player on RECALL_TO_PLAYER;
                // both events are also written into Normal's own fields below.
                Normal_110.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Normal_110, (int)PetProject_EventsEnum.RESPAWN, null, Respawn_109));
                Normal_110.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Normal_110, (int)PetProject_EventsEnum.RECALL_TO_PLAYER, null, Return_To_Player_108));

                // Follow Player pushes ATTACK_START when it selects an enemy, and Follow Enemy
                // pushes ATTACK_STOP when its target is the player.
                Out_of_Sense_114.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Out_of_Sense_114, (int)PetProject_EventsEnum.ATTACK_START, null, In_Sense_113));
                In_Sense_113.AddTransition(new ZenraRen.TransitionComponent(hfsm_, In_Sense_113, (int)PetProject_EventsEnum.ATTACK_STOP, null, Out_of_Sense_114));
                // Follow Enemy pushes ATTACK_PLAYER_TARGET once the target is within enemy reach.
                Follow_Enemy_6.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Follow_Enemy_6, (int)PetProject_EventsEnum.ATTACK_PLAYER_TARGET, null, In_Reach_111));

                Respawn_109.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Respawn_109, (int)PetProject_EventsEnum.RESPAWN_COMPLETED, null, Normal_110));




                // Recall ends either in a respawn or in arrival, which Return To Player signals
                // with RESPAWN_COMPLETED through its reach_event_.
                Return_To_Player_108.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Return_To_Player_108, (int)PetProject_EventsEnum.RESPAWN, null, Respawn_109));

                Return_To_Player_108.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Return_To_Player_108, (int)PetProject_EventsEnum.RESPAWN_COMPLETED, null, Normal_110));

                // Each attack returns to Idle 112 on ATTACK_END.
                MeleeAttack_7.AddTransition(new ZenraRen.TransitionComponent(hfsm_, MeleeAttack_7, (int)PetProject_EventsEnum.ATTACK_END, null, Idle_112));

                // The three transitions out of Idle 112 use event code -1 and a condition array.
                // Each array pairs the attack-time check with one pet-type check, so for a Melee,
                // Range or Stun pet only the matching attack can pass.
                ZenraRen.ICondition[] melee_conditions = new ZenraRen.ICondition[] { new CombatPetAttackTimeCondition(), new CombatPetMeleeCondition() };
                foreach (ZenraRen.ICondition condition in melee_conditions)
                {
                    // Each condition caches the CombatPet from this transform, so it must be
                    // initialized before it is checked.
                    condition.Initialize(game_object_transform, Idle_112, MeleeAttack_7);
                }
                Idle_112.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Idle_112, -1, null, MeleeAttack_7, melee_conditions));

                RangeAttack_116.AddTransition(new ZenraRen.TransitionComponent(hfsm_, RangeAttack_116, (int)PetProject_EventsEnum.ATTACK_END, null, Idle_112));

                StunAttack_117.AddTransition(new ZenraRen.TransitionComponent(hfsm_, StunAttack_117, (int)PetProject_EventsEnum.ATTACK_END, null, Idle_112));

                ZenraRen.ICondition[] range_conditions = new ZenraRen.ICondition[] { new CombatPetAttackTimeCondition(), new CombatPetRangeCondition() };
                foreach (ZenraRen.ICondition condition in range_conditions)
                {
                    condition.Initialize(game_object_transform, Idle_112, RangeAttack_116);
                }
                Idle_112.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Idle_112, -1, null, RangeAttack_116, range_conditions));

                ZenraRen.ICondition[] stun_conditions = new ZenraRen.ICondition[] { new CombatPetAttackTimeCondition(), new CombatPetStunCondition() };
                foreach (ZenraRen.ICondition condition in stun_conditions)
                {
                    condition.Initialize(game_object_transform, Idle_112, StunAttack_117);
                }
                Idle_112.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Idle_112, -1, null, StunAttack_117, stun_conditions));

                // ENEMY_OUT_OF_REACH sends the idle pet back to Follow Enemy.
                Idle_112.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Idle_112, (int)PetProject_EventsEnum.ENEMY_OUT_OF_REACH, null, Follow_Enemy_6));

                root_state.SetParentParallelIndex(null, 0);

                hfsm_.pRootState = root_state;

                // Tuning is deferred to this handler, which the machine invokes before setting its
                // state.
                hfsm_.OnBeforeSettingHFSMState += this.hfsm_OnBeforeSettingHFSMState;
            }

            /// <summary>
            /// Fields are found by their string names, so renaming a field in a state class breaks
            /// the matching line here.
            /// </summary>
            private void hfsm_OnBeforeSettingHFSMState(ZenraRen.HFSM hfsm)
            {

                Type Respawn_109_type = Respawn_109.GetType();
                {
                    Valrarel.Utilities.ReflectionUtility.GetField(Respawn_109_type, "reach_distance_").SetValue(Respawn_109, player_reach_distance_);
                    
                }

                Type Normal_110_type = Normal_110.GetType();
                {
                    Valrarel.Utilities.ReflectionUtility.GetField(Normal_110_type, "distance_").SetValue(Normal_110, recall_distance_);
                    // Normal receives RECALL_TO_PLAYER as event_, RESPAWN as lost_event_ and 0.5
                    // as lost_check_interval_.
                    Valrarel.Utilities.ReflectionUtility.GetField(Normal_110_type, "event_").SetValue(Normal_110, PetProject_EventsEnum.RECALL_TO_PLAYER);
                    Valrarel.Utilities.ReflectionUtility.GetField(Normal_110_type, "lost_event_").SetValue(Normal_110, PetProject_EventsEnum.RESPAWN);
                    Valrarel.Utilities.ReflectionUtility.GetField(Normal_110_type, "lost_check_interval_").SetValue(Normal_110, 0.5f);
                }

                Type In_Reach_111_type = In_Reach_111.GetType();
                {
                    Valrarel.Utilities.ReflectionUtility.GetField(In_Reach_111_type, "enemy_reach_distance_").SetValue(In_Reach_111, enemy_reach_distance_);
                }

                Type MeleeAttack_7_type = MeleeAttack_7.GetType();
                {
                    Valrarel.Utilities.ReflectionUtility.GetField(MeleeAttack_7_type, "move_speed_").SetValue(MeleeAttack_7, move_speed_);
                    Valrarel.Utilities.ReflectionUtility.GetField(MeleeAttack_7_type, "enemy_reach_distance_").SetValue(MeleeAttack_7, enemy_reach_distance_);
                    Valrarel.Utilities.ReflectionUtility.GetField(MeleeAttack_7_type, "damage_multiplier_").SetValue(MeleeAttack_7, Attack_Enemy_damage_multiplier_);
                }

                Type RangeAttack_116_type = RangeAttack_116.GetType();
                {
                    Valrarel.Utilities.ReflectionUtility.GetField(RangeAttack_116_type, "move_speed_").SetValue(RangeAttack_116, move_speed_);
                    Valrarel.Utilities.ReflectionUtility.GetField(RangeAttack_116_type, "enemy_reach_distance_").SetValue(RangeAttack_116, enemy_reach_distance_);
                    Valrarel.Utilities.ReflectionUtility.GetField(RangeAttack_116_type, "damage_multiplier_").SetValue(RangeAttack_116, Attack_Enemy_damage_multiplier_);
                }

                Type StunAttack_117_type = StunAttack_117.GetType();
                {
                    Valrarel.Utilities.ReflectionUtility.GetField(StunAttack_117_type, "move_speed_").SetValue(StunAttack_117, move_speed_);
                    Valrarel.Utilities.ReflectionUtility.GetField(StunAttack_117_type, "enemy_reach_distance_").SetValue(StunAttack_117, enemy_reach_distance_);
                    Valrarel.Utilities.ReflectionUtility.GetField(StunAttack_117_type, "halt_duration_").SetValue(StunAttack_117, StunAttack_halt_duration_);
                }

                Type Follow_Enemy_6_type = Follow_Enemy_6.GetType();
                {
                    Valrarel.Utilities.ReflectionUtility.GetField(Follow_Enemy_6_type, "enemy_reach_distance_").SetValue(Follow_Enemy_6, enemy_reach_distance_);
                    Valrarel.Utilities.ReflectionUtility.GetField(Follow_Enemy_6_type, "move_speed_").SetValue(Follow_Enemy_6, move_speed_);
                }

                Type Idle_4_type = Idle_4.GetType();
                {
                    Valrarel.Utilities.ReflectionUtility.GetField(Idle_4_type, "return_distance_").SetValue(Idle_4, player_reach_distance_);
                }

                Type Follow_Player_5_type = Follow_Player_5.GetType();
                {
                    Valrarel.Utilities.ReflectionUtility.GetField(Follow_Player_5_type, "reach_distance_").SetValue(Follow_Player_5, player_reach_distance_);
                    Valrarel.Utilities.ReflectionUtility.GetField(Follow_Player_5_type, "move_speed_").SetValue(Follow_Player_5, move_speed_);
                    // Follow Player seeks enemies and pushes PLAYER_FOLLOW_STOP on arrival.
                    Valrarel.Utilities.ReflectionUtility.GetField(Follow_Player_5_type, "reach_event_").SetValue(Follow_Player_5, new Valrarel.EnumInt((int)PetProject_EventsEnum.PLAYER_FOLLOW_STOP));
                    Valrarel.Utilities.ReflectionUtility.GetField(Follow_Player_5_type, "seek_enemies_").SetValue(Follow_Player_5, true);
                }

                Type Recal_Distance_Check_115_type = Recal_Distance_Check_115.GetType();
                {
                    Valrarel.Utilities.ReflectionUtility.GetField(Recal_Distance_Check_115_type, "distance_").SetValue(Recal_Distance_Check_115, summon_back_distance_);
                    // Both events are RESPAWN, so either trigger of this check leads to a respawn.
                    Valrarel.Utilities.ReflectionUtility.GetField(Recal_Distance_Check_115_type, "event_").SetValue(Recal_Distance_Check_115, PetProject_EventsEnum.RESPAWN);
                    Valrarel.Utilities.ReflectionUtility.GetField(Recal_Distance_Check_115_type, "lost_event_").SetValue(Recal_Distance_Check_115, PetProject_EventsEnum.RESPAWN);
                    Valrarel.Utilities.ReflectionUtility.GetField(Recal_Distance_Check_115_type, "lost_check_interval_").SetValue(Recal_Distance_Check_115, 0.5f);
                }


                Type Return_To_Player_108_type = Return_To_Player_108.GetType();
                {
                    Valrarel.Utilities.ReflectionUtility.GetField(Return_To_Player_108_type, "reach_distance_").SetValue(Return_To_Player_108, recall_reach_distance_);
                    Valrarel.Utilities.ReflectionUtility.GetField(Return_To_Player_108_type, "move_speed_").SetValue(Return_To_Player_108, move_speed_);
                    // Return To Player keeps the player as its target and pushes RESPAWN_COMPLETED
                    // on arrival.
                    Valrarel.Utilities.ReflectionUtility.GetField(Return_To_Player_108_type, "reach_event_").SetValue(Return_To_Player_108, new Valrarel.EnumInt((int)PetProject_EventsEnum.RESPAWN_COMPLETED));
                    Valrarel.Utilities.ReflectionUtility.GetField(Return_To_Player_108_type, "seek_enemies_").SetValue(Return_To_Player_108, false);
                }
            }

            /// <summary>
            /// These fields keep the states that need tuning after Initialization has returned.
            /// </summary>
            private CombatPetRespawn Respawn_109;

            private PetCheckDistanceFromPlayerState Normal_110;

            private PetCheckEnemyReachState In_Reach_111;

            private CombatPetAttackEnemy MeleeAttack_7;

            private CombatPetRangeAttackEnemy RangeAttack_116;

            private CombatPetStunAttack StunAttack_117;

            private CombatPetFollowEnemy Follow_Enemy_6;

            private PetCheckFollowDistanceState Idle_4;

            private CombatPetFollowPlayer Follow_Player_5;

            private PetCheckDistanceFromPlayerState Recal_Distance_Check_115;

            private CombatPetFollowPlayer Return_To_Player_108;
        }
    }
}
