/*
 * Builds the scorpion's hierarchical state machine in Initialization. It constructs and nests
 * every state first, then registers every transition, and only then hands the root to hfsm_. The
 * root holds Initial and Main. Main holds three phase states plus Die and Dead, and each phase
 * nests its own reach, stand, move and attack states. Control moves by event codes: the active
 * state pushes a code, and the transition registered on it for that code names the next state.
 */
using UnityEngine;
using ZenraRen;

public class ScorpionHFSM : HFSMComponent
{
	protected override void Initialization()
	{
		Transform transform = base.transform;
		// The machine is bound to this component's transform. Every state receives the same
		// transform, so all of them act on one object.
		hfsm_ = new HFSM(transform);

		State root_state_ = new EmptyState();
		// Logging is switched off here for the root. Of the other states, only behavior_select_
		// sets this flag.
		root_state_.pIsLogEnabled = false;
		root_state_.InitializeStateBasics(transform, hfsm_, -1, "ROOT");

		// Every parent here calls AddParallel before its first AddChild(0, ...), so all children
		// go into slot 0. Keep that order when adding a new parent.
		root_state_.AddParallel();

		EmptyState main_state_ = new EmptyState();
		main_state_.InitializeStateBasics(transform, hfsm_, 552, "Main");

		main_state_.AddParallel();

		// Phase 1 is Main's flagged child. In it the scorpion switches between Out of Reach and In
		// Reach, and In Reach chooses a normal or frost attack.
		ScorpionPhase01Behavior phase_01_behavior_ = new ScorpionPhase01Behavior();
		phase_01_behavior_.InitializeStateBasics(transform, hfsm_, 429, "Phase 1 Behavior");

		phase_01_behavior_.AddParallel();

		ScorpionReachState reach_state_ = new ScorpionReachState();
		reach_state_.InitializeStateBasics(transform, hfsm_, 433, "In Reach");

		reach_state_.AddParallel();

		EmptyState decide_state_ = new EmptyState();
		decide_state_.InitializeStateBasics(transform, hfsm_, 438, "Should  Attack");
		// Should Attack is the only child of In Reach and gets no behaviour of its own. It leaves
		// only on code 97 or 98, which pick the attack.
		reach_state_.AddChild(0, decide_state_, true);

		phase_01_behavior_.AddChild(0, reach_state_, false);

		EnemyOutOfReachState out_of_rach_state_ = new EnemyOutOfReachState();
		out_of_rach_state_.InitializeStateBasics(transform, hfsm_, 432, "Out of Reach");

		out_of_rach_state_.AddParallel();

		EnemyMoveToTargetState move_state_ = new EnemyMoveToTargetState();
		move_state_.InitializeStateBasics(transform, hfsm_, 434, "Move to Target");

		out_of_rach_state_.AddChild(0, move_state_, false);

		EnemyStandState stand_state_ = new EnemyStandState();
		stand_state_.InitializeStateBasics(transform, hfsm_, 435, "Stand");

		// Stand is Out of Reach's flagged child. Code 46 swaps Stand and Move to Target in either
		// direction.
		out_of_rach_state_.AddChild(0, stand_state_, true);

		// In this method exactly one child of each parent is added with true. Keep that when
		// adding children.
		phase_01_behavior_.AddChild(0, out_of_rach_state_, true);

		// The attack states are siblings of the reach states, not their children. An attack
		// therefore replaces the whole reach subtree until code 11 sends control back to Out of
		// Reach.
		ScorpionNormalAttackState normal_attack_state_ = new ScorpionNormalAttackState();
		normal_attack_state_.InitializeStateBasics(transform, hfsm_, 710, "Normal Attack");

		phase_01_behavior_.AddChild(0, normal_attack_state_, false);

		ScorpionNormalAttackStartState normal_attack_start_state_ = new ScorpionNormalAttackStartState();
		normal_attack_start_state_.InitializeStateBasics(transform, hfsm_, 711, "Normal Attack Start");

		phase_01_behavior_.AddChild(0, normal_attack_start_state_, false);

		ScorpionFrostAttackStart frost_attack_start_state_ = new ScorpionFrostAttackStart();
		frost_attack_start_state_.InitializeStateBasics(transform, hfsm_, 712, "Frost Attack Start");
		
		phase_01_behavior_.AddChild(0, frost_attack_start_state_, false);

		ScorpionFrostAttackState frost_attack_state_ = new ScorpionFrostAttackState();
		frost_attack_state_.InitializeStateBasics(transform, hfsm_, 713, "Frost Attack");
		
		phase_01_behavior_.AddChild(0, frost_attack_state_, false);

		// Phase 01 Intro is nested here, but no transition leads into or out of it in this method.
		EmptyState phase_01_intro_state_ = new EmptyState();
		phase_01_intro_state_.InitializeStateBasics(transform, hfsm_, 731, "Phase 01 Intro");
	
		phase_01_behavior_.AddChild(0, phase_01_intro_state_, false);

		main_state_.AddChild(0, phase_01_behavior_, true);

		// Phase 2 has no Should Attack state. Entering In Reach starts a normal attack at once,
		// and Out of Reach uses Behavior Select to choose between nidle shots and walking.
		ScorpionPhase02Behavior phase_behavior_ = new ScorpionPhase02Behavior();
		phase_behavior_.InitializeStateBasics(transform, hfsm_, 714, "Phase 2 Behavior");

		phase_behavior_.AddParallel();

		EnemyOutOfReachState out_of_reach_state_ = new EnemyOutOfReachState();
		out_of_reach_state_.InitializeStateBasics(transform, hfsm_, 715, "Out Of Reach State");
		out_of_reach_state_.AddParallel();

		EnemyStandState stand_02_state_ = new EnemyStandState();
		stand_02_state_.InitializeStateBasics(transform, hfsm_, 716, "Stand");
		
		out_of_reach_state_.AddChild(0, stand_02_state_, true);

		ScorpionNidleAttackStart nidle_attack_start_state_ = new ScorpionNidleAttackStart();
		nidle_attack_start_state_.InitializeStateBasics(transform, hfsm_, 725, "Nidle Start");
		
		out_of_reach_state_.AddChild(0, nidle_attack_start_state_, false);

		ScorpionNidleAttackState nidle_attack_state_ = new ScorpionNidleAttackState();
		nidle_attack_state_.InitializeStateBasics(transform, hfsm_, 726, "Nidle Shoot");
		
		out_of_reach_state_.AddChild(0, nidle_attack_state_, false);

		ScorpionBehaviorSelect behavior_select_ = new ScorpionBehaviorSelect();
		// Logging is turned on only for this phase 2 selector. behavior_select_03_ keeps the
		// default.
		behavior_select_.pIsLogEnabled = true;
		behavior_select_.InitializeStateBasics(transform, hfsm_, 742, "Behavior Select");
		
		// Behavior Select, Nidle Start, Nidle Shoot and Move to Player are all unflagged. Stand
		// reaches the selector on code 46, and the selector branches on 101 or 102.
		out_of_reach_state_.AddChild(0, behavior_select_, false);

		EnemyMoveToPlayerState move_to_player_state_ = new EnemyMoveToPlayerState();
		move_to_player_state_.InitializeStateBasics(transform, hfsm_, 743, "Move to Player");
		
		out_of_reach_state_.AddChild(0, move_to_player_state_, false);

		phase_behavior_.AddChild(0, out_of_reach_state_, true);

		EnemyInReachState in_reach_state_ = new EnemyInReachState();
		in_reach_state_.InitializeStateBasics(transform, hfsm_, 719, "In Reach");

		in_reach_state_.AddParallel();

		ScorpionNormalAttackStartState normal_attack_start_02_state_ = new ScorpionNormalAttackStartState();
		normal_attack_start_02_state_.InitializeStateBasics(transform, hfsm_, 720, "Normal Attack Start");
		
		in_reach_state_.AddChild(0, normal_attack_start_02_state_, true);

		ScorpionNormalAttackState normal_attack_02_state_ = new ScorpionNormalAttackState();
		normal_attack_02_state_.InitializeStateBasics(transform, hfsm_, 721, "Normal Attack");
		
		in_reach_state_.AddChild(0, normal_attack_02_state_, false);

		// Move Far follows each phase 2 normal attack and returns to Normal Attack Start on 37.
		// While In Reach holds, phase 2 cycles attack, retreat, attack until code 87 leaves.
		ScorpionMoveFarFromPlayer move_far_state_ = new ScorpionMoveFarFromPlayer();
		move_far_state_.InitializeStateBasics(transform, hfsm_, 722, "Move Far");
		
		in_reach_state_.AddChild(0, move_far_state_, false);

		phase_behavior_.AddChild(0, in_reach_state_, false);

		EmptyState phase_behavior_02_intro_state = new EmptyState();
		phase_behavior_02_intro_state.InitializeStateBasics(transform, hfsm_, 730, "Phase 02 Intro");

		phase_behavior_.AddChild(0, phase_behavior_02_intro_state, false);

		main_state_.AddChild(0, phase_behavior_, false);

		// Phase 3 is a plain EmptyState, unlike the typed phase 1 and phase 2 states. It combines
		// phase 2's out-of-reach selector with phase 1's Should Attack and frost attack.
		EmptyState phase_03_behavior_ = new EmptyState();
		phase_03_behavior_.InitializeStateBasics(transform, hfsm_, 727, "Phase 03");

		phase_03_behavior_.AddParallel();

		EnemyOutOfReachState out_of_reach_03_state_ = new EnemyOutOfReachState();
		out_of_reach_03_state_.InitializeStateBasics(transform, hfsm_, 732, "Out of Reach");
		out_of_reach_03_state_.AddParallel();

		EnemyStandState stand_03_state_ = new EnemyStandState();
		stand_03_state_.InitializeStateBasics(transform, hfsm_, 733, "Stand");
		
		out_of_reach_03_state_.AddChild(0, stand_03_state_, true);

		ScorpionNidleAttackStart nidle_attack_start_03_state_ = new ScorpionNidleAttackStart();
		nidle_attack_start_03_state_.InitializeStateBasics(transform, hfsm_, 734, "Nidle Start");
		
		out_of_reach_03_state_.AddChild(0, nidle_attack_start_03_state_, false);

		ScorpionNidleAttackState nidle_attack_03_state_ = new ScorpionNidleAttackState();
		nidle_attack_03_state_.InitializeStateBasics(transform, hfsm_, 735, "Nidle Attack");
		
		out_of_reach_03_state_.AddChild(0, nidle_attack_03_state_, false);

		// This is the same selector class as phase 2, but its 101 and 102 targets are registered
		// the other way round below.
		ScorpionBehaviorSelect behavior_select_03_ = new ScorpionBehaviorSelect();
		behavior_select_03_.InitializeStateBasics(transform, hfsm_, 744, "Behavior Select");
		
		out_of_reach_03_state_.AddChild(0, behavior_select_03_, false);

		EnemyMoveToPlayerState move_to_player_03_state_ = new EnemyMoveToPlayerState();
		move_to_player_03_state_.InitializeStateBasics(transform, hfsm_, 745, "Move To Player");
		
		out_of_reach_03_state_.AddChild(0, move_to_player_03_state_, false);

		phase_03_behavior_.AddChild(0, out_of_reach_03_state_, true);

		ScorpionReachState reach_03_state_ = new ScorpionReachState();
		reach_03_state_.InitializeStateBasics(transform, hfsm_, 736, "In Reach");
		reach_03_state_.AddParallel();

		EmptyState decide_03_state_ = new EmptyState();
		decide_03_state_.InitializeStateBasics(transform, hfsm_, 737, "Should Attack");
		reach_03_state_.AddChild(0, decide_03_state_, true);

		phase_03_behavior_.AddChild(0, reach_03_state_, false);

		ScorpionFrostAttackStart frost_attack_start_03_state_ = new ScorpionFrostAttackStart();
		frost_attack_start_03_state_.InitializeStateBasics(transform, hfsm_, 738, "Frost Attack Start");
		
		phase_03_behavior_.AddChild(0, frost_attack_start_03_state_, false);

		ScorpionFrostAttackState frost_attack_03_state_ = new ScorpionFrostAttackState();
		frost_attack_03_state_.InitializeStateBasics(transform, hfsm_, 739, "Frost Attack");
		
		phase_03_behavior_.AddChild(0, frost_attack_03_state_, false);

		ScorpionNormalAttackStartState normal_attack_start_03_state_ = new ScorpionNormalAttackStartState();
		normal_attack_start_03_state_.InitializeStateBasics(transform, hfsm_, 740, "Normal Attack Start");
		
		phase_03_behavior_.AddChild(0, normal_attack_start_03_state_, false);

		ScorpionNormalAttackState normal_attack_03_state_ = new ScorpionNormalAttackState();
		normal_attack_03_state_.InitializeStateBasics(transform, hfsm_, 741, "Normal Attack");
		
		phase_03_behavior_.AddChild(0, normal_attack_03_state_, false);

		main_state_.AddChild(0, phase_03_behavior_, false);

		// Die and Dead are Main's last children. The 17 transition into Die is carried by each
		// phase, not by Main.
		EnemyDieState die_state_ = new EnemyDieState();
		die_state_.InitializeStateBasics(transform, hfsm_, 728, "Die");

		main_state_.AddChild(0, die_state_, false);

		// Dead gets no outgoing transition of its own. Main's 75 transition is the only one
		// registered on an ancestor of it.
		EmptyState dead_state_ = new EmptyState();
		dead_state_.InitializeStateBasics(transform, hfsm_, 729, "Dead");

		main_state_.AddChild(0, dead_state_, false);

		// Main is attached to the root only after all its descendants are nested, and it is
		// attached unflagged.
		root_state_.AddChild(0, main_state_, false);

		EmptyState initial_state_ = new EmptyState();
		initial_state_.InitializeStateBasics(transform, hfsm_, 553, "Initial");

		// Initial is the root's flagged child. Its only transition goes to Main on code -1, and
		// Main returns here on 75.
		root_state_.AddChild(0, initial_state_, true);

		// From here on only transitions are added. Each TransitionComponent takes the machine, the
		// source, the event code, null and the target, and is attached to that same source.
		stand_state_.AddTransition(new TransitionComponent(hfsm_, stand_state_, 46, null, move_state_));
		move_state_.AddTransition(new TransitionComponent(hfsm_, move_state_, 46, null, stand_state_));
		// Codes 87 and 39 link In Reach and Out of Reach in every phase, so any sub-state hands
		// off through the code registered on its reach parent.
		reach_state_.AddTransition(new TransitionComponent(hfsm_, reach_state_, 87, null, out_of_rach_state_));
		initial_state_.AddTransition(new TransitionComponent(hfsm_, initial_state_, -1, null, main_state_));
		out_of_rach_state_.AddTransition(new TransitionComponent(hfsm_, out_of_rach_state_, 39, null, reach_state_));
		// Phases 1 and 3 share these codes: 97 leads to Normal Attack Start and 98 to Frost Attack
		// Start. Each chain then steps start, attack, Out of Reach on two 11 events.
		decide_state_.AddTransition(new TransitionComponent(hfsm_, decide_state_, 97, null, normal_attack_start_state_));
		normal_attack_start_state_.AddTransition(new TransitionComponent(hfsm_, normal_attack_start_state_, 11, null, normal_attack_state_));
		normal_attack_state_.AddTransition(new TransitionComponent(hfsm_, normal_attack_state_, 11, null, out_of_rach_state_));
		decide_state_.AddTransition(new TransitionComponent(hfsm_, decide_state_, 98, null, frost_attack_start_state_));
		frost_attack_start_state_.AddTransition(new TransitionComponent(hfsm_, frost_attack_start_state_, 11, null, frost_attack_state_));
		frost_attack_state_.AddTransition(new TransitionComponent(hfsm_, frost_attack_state_, 11, null, out_of_rach_state_));
		// Phases only move forward: 99 goes from phase 1 to phase 2, 100 from phase 2 to phase 3,
		// and no transition leads back.
		phase_01_behavior_.AddTransition(new TransitionComponent(hfsm_, phase_01_behavior_, 99, null, phase_behavior_));
		out_of_reach_state_.AddTransition(new TransitionComponent(hfsm_, out_of_reach_state_, 39, null, in_reach_state_));
		in_reach_state_.AddTransition(new TransitionComponent(hfsm_, in_reach_state_, 87, null, out_of_reach_state_));
		normal_attack_start_02_state_.AddTransition(new TransitionComponent(hfsm_, normal_attack_start_02_state_, 11, null, normal_attack_02_state_));
		// In phase 2, code 11 after the normal attack leads to Move Far instead of Out of Reach.
		normal_attack_02_state_.AddTransition(new TransitionComponent(hfsm_, normal_attack_02_state_, 11, null, move_far_state_));
		move_far_state_.AddTransition(new TransitionComponent(hfsm_, move_far_state_, 37, null, normal_attack_start_02_state_));
		nidle_attack_start_state_.AddTransition(new TransitionComponent(hfsm_, nidle_attack_start_state_, 11, null, nidle_attack_state_));
		// A finished nidle shot returns to Stand, so the next 46 makes Behavior Select roll again.
		nidle_attack_state_.AddTransition(new TransitionComponent(hfsm_, nidle_attack_state_, 11, null, stand_02_state_));
		phase_behavior_.AddTransition(new TransitionComponent(hfsm_, phase_behavior_, 100, null, phase_03_behavior_));
		// Code 17 is registered on each phase separately. A new phase needs its own 17 transition
		// to reach Die.
		phase_01_behavior_.AddTransition(new TransitionComponent(hfsm_, phase_01_behavior_, 17, null, die_state_));
		phase_behavior_.AddTransition(new TransitionComponent(hfsm_, phase_behavior_, 17, null, die_state_));
		phase_03_behavior_.AddTransition(new TransitionComponent(hfsm_, phase_03_behavior_, 17, null, die_state_));
		// Die moves to Dead on 11, the same code that ends the attack chains.
		die_state_.AddTransition(new TransitionComponent(hfsm_, die_state_, 11, null, dead_state_));
		nidle_attack_start_03_state_.AddTransition(new TransitionComponent(hfsm_, nidle_attack_start_03_state_, 11, null, nidle_attack_03_state_));
		nidle_attack_03_state_.AddTransition(new TransitionComponent(hfsm_, nidle_attack_03_state_, 11, null, stand_03_state_));
		out_of_reach_03_state_.AddTransition(new TransitionComponent(hfsm_, out_of_reach_03_state_, 39, null, reach_03_state_));
		decide_03_state_.AddTransition(new TransitionComponent(hfsm_, decide_03_state_, 98, null, frost_attack_start_03_state_));
		frost_attack_start_03_state_.AddTransition(new TransitionComponent(hfsm_, frost_attack_start_03_state_, 11, null, frost_attack_03_state_));
		frost_attack_03_state_.AddTransition(new TransitionComponent(hfsm_, frost_attack_03_state_, 11, null, out_of_reach_03_state_));
		decide_03_state_.AddTransition(new TransitionComponent(hfsm_, decide_03_state_, 97, null, normal_attack_start_03_state_));
		normal_attack_start_03_state_.AddTransition(new TransitionComponent(hfsm_, normal_attack_start_03_state_, 11, null, normal_attack_03_state_));
		normal_attack_03_state_.AddTransition(new TransitionComponent(hfsm_, normal_attack_03_state_, 11, null, out_of_reach_03_state_));
		stand_02_state_.AddTransition(new TransitionComponent(hfsm_, stand_02_state_, 46, null, behavior_select_));
		// Behavior Select pushes 101 for a roll of 0 or above and 102 otherwise. Here 101 leads to
		// Nidle Start and 102 to Move to Player, so a roll of 0.3 makes phase 2 shoot.
		behavior_select_.AddTransition(new TransitionComponent(hfsm_, behavior_select_, 101, null, nidle_attack_start_state_));
		behavior_select_.AddTransition(new TransitionComponent(hfsm_, behavior_select_, 102, null, move_to_player_state_));
		move_to_player_state_.AddTransition(new TransitionComponent(hfsm_, move_to_player_state_, 46, null, stand_02_state_));
		stand_03_state_.AddTransition(new TransitionComponent(hfsm_, stand_03_state_, 46, null, behavior_select_03_));
		// Phase 3 maps the codes the other way: 102 leads to Nidle Start and 101 to Move to
		// Player. The same roll of 0.3 therefore makes phase 3 walk toward the player.
		behavior_select_03_.AddTransition(new TransitionComponent(hfsm_, behavior_select_03_, 102, null, nidle_attack_start_03_state_));
		behavior_select_03_.AddTransition(new TransitionComponent(hfsm_, behavior_select_03_, 101, null, move_to_player_03_state_));
		move_to_player_03_state_.AddTransition(new TransitionComponent(hfsm_, move_to_player_03_state_, 46, null, stand_03_state_));
		reach_03_state_.AddTransition(new TransitionComponent(hfsm_, reach_03_state_, 87, null, out_of_reach_03_state_));
		// Code 75 on Main sends the whole machine back to Initial, which passes straight back to
		// Main on -1.
		main_state_.AddTransition(new TransitionComponent(hfsm_, main_state_, 75, null, initial_state_));

		// The root has no parent, hence null, and it sits in slot 0 like every other child.
		root_state_.SetParentParallelIndex(null, 0);
		// The root is assigned last, after the tree and all transitions are complete.
		hfsm_.pRootState = root_state_;
	}
}
