/*
 * Defines the DarkWorm enemy component and its hierarchical state machine. DarkWorm exposes the
 * melee weapon and the minimum-distance range that DarkWormOutOfMinimumDistanceState reads. It
 * switches the weapon component off when released and can jump to the stand animation when
 * acquired. DarkWormHFSM builds the whole state tree in Initialization: it creates each state,
 * gives it an id and a name, nests it with AddChild, wires event-driven transitions, and finally
 * sets the root. Sibling states are mostly toggled by a pair of opposite events, such as found and
 * lost target, or reached and out of reach.
 */
using UnityEngine;
using System;
using Valrarel;
using ZenraRen;
using Priterix;
using Priterix.Enemy;
using Priterix.Utilities;
using Priterix.Weapon;
using Priterix.Stat;

namespace Priterix.Enemy{
	public class DarkWorm : EnemyBase {
		[SerializeField]public CircleWeaponComponent m_attackMeleeWeapon;
		
		[SerializeField] RangeValue minimum_distance_range_;
        public CircleWeaponComponent pAttackMeleeWeapon{get{return m_attackMeleeWeapon;}}
        public RangeValue pMinimumDistanceRange { get { return minimum_distance_range_; } }
		
		protected override void OnReleasing(){
			base.OnReleasing();
			// Runs after base.OnReleasing. It turns off the component's enabled flag, rather than
			// calling DisableWeapon as the minimum-distance state's Exit does.
			m_attackMeleeWeapon.enabled = false;
		}
		
		void OnAcquired_EventHandler(object sender, object parameter){
			// The animator jumps straight to the stand animation only when the
			// SkipEmptyAnimationState symbol is set; otherwise it is left as it is.
			if(pBehaviourSymbols.CheckSymbol(EnemyBehaviourSymbolEnum.SkipEmptyAnimationState)){
				pAnimator.Play(EnemyAnimationStates.sStand);
			}
		}
	}
}

/// <summary>
/// Every state and transition built below shares the owner's transform and the single HFSM instance
/// created in Initialization.
/// </summary>
public class DarkWormHFSM : HFSMComponent {
    protected override void Initialization() {
        var owner_transform = transform;

        // Every InitializeStateBasics call and every TransitionComponent below takes this hfsm_,
        // so it must exist before any of them.
        hfsm_ = new HFSM(owner_transform);

        var root_state = new EmptyState();
        root_state.InitializeStateBasics(owner_transform, hfsm_, -1, "ROOT");
        // Each state that receives children first calls AddParallel once and then adds every child
        // at index 0. Root's children are Out of Screen, In Screen and Initial.
        root_state.AddParallel();

        var out_of_screen_state = new EmptyState();
        out_of_screen_state.InitializeStateBasics(owner_transform, hfsm_, 224, "Out of Screen");
        root_state.AddChild(0, out_of_screen_state);

        var in_screen_state = new EnemyInScreenState();
        in_screen_state.InitializeStateBasics(owner_transform, hfsm_, 225, "In Screen");
        in_screen_state.AddParallel();
        root_state.AddChild(0, in_screen_state);

        var in_screen_behaviour_state = new EmptyState();
        in_screen_behaviour_state.InitializeStateBasics(owner_transform, hfsm_, 288, "In Screen Behavior");
        in_screen_behaviour_state.AddParallel();
        in_screen_state.AddChild(0, in_screen_behaviour_state);

        var out_of_sense_state = new EnemyOutOfSenseState();
        out_of_sense_state.InitializeStateBasics(owner_transform, hfsm_, 448, "Out of Sense");
        out_of_sense_state.AddParallel();
        // Among each parent's children, exactly one is added with true. Here that is Out of Sense
        // rather than In Sense. The same holds for Random Move under Out of Sense, Move to Target
        // under Out of Reach, the branch state under In Reach, Spawn under In Screen and Initial
        // under root.
        in_screen_behaviour_state.AddChild(0, out_of_sense_state, true);

        var out_of_sense_random_move_state = new EnemyRandomMoveState();
        out_of_sense_random_move_state.InitializeStateBasics(owner_transform, hfsm_, 450, "Random Move");
        out_of_sense_state.AddChild(0, out_of_sense_random_move_state, true);

        var out_of_sense_stand_state = new EnemyStandState();
        out_of_sense_stand_state.InitializeStateBasics(owner_transform, hfsm_, 451, "Stand");
        out_of_sense_state.AddChild(0, out_of_sense_stand_state, false);

        var in_sense_state = new EnemyInSenseState();
        in_sense_state.InitializeStateBasics(owner_transform, hfsm_, 449, "In Sense");
        in_sense_state.AddParallel();
        in_screen_behaviour_state.AddChild(0, in_sense_state, false);

        var in_sense_out_of_reach_state = new EnemyOutOfReachState();
        in_sense_out_of_reach_state.InitializeStateBasics(owner_transform, hfsm_, 452, "Out of Reach");
        in_sense_out_of_reach_state.AddParallel();
        in_sense_state.AddChild(0, in_sense_out_of_reach_state, true);

        var in_sense_out_of_reach_move_state = new EnemyStandState();
        in_sense_out_of_reach_move_state.InitializeStateBasics(owner_transform, hfsm_, 454, "Stand");
        in_sense_out_of_reach_state.AddChild(0, in_sense_out_of_reach_move_state, false);

        var in_sense_out_of_reach_move_to_target_state = new EnemyMoveToTargetState();
        in_sense_out_of_reach_move_to_target_state.InitializeStateBasics(owner_transform, hfsm_, 455, "Move to Target");
        in_sense_out_of_reach_state.AddChild(0, in_sense_out_of_reach_move_to_target_state, true);

        var in_sense_in_reach_state = new EnemyInReachState();
        in_sense_in_reach_state.InitializeStateBasics(owner_transform, hfsm_, 453, "In Reach");
        in_sense_in_reach_state.AddParallel();
        in_sense_state.AddChild(0, in_sense_in_reach_state, false);
		
		// The custom DarkWorm state sits under In Reach. While it is active, the melee weapon is
		// armed and its children, Move to Target and Stand, swap on sMovementStop. Its
		// sMinimumReachState event hands control to the Random Move sibling.
		var in_sense_in_reach_move_away_branch_state = new DarkWormOutOfMinimumDistanceState();
		in_sense_in_reach_move_away_branch_state.InitializeStateBasics(owner_transform, hfsm_, 457, "Out of Minimum Distance");
		in_sense_in_reach_move_away_branch_state.AddParallel();
		in_sense_in_reach_state.AddChild(0, in_sense_in_reach_move_away_branch_state, true);
		
		var in_sense_in_reach_move_away_to_target_state = new EnemyMoveToTargetState();
		in_sense_in_reach_move_away_to_target_state.InitializeStateBasics(owner_transform, hfsm_, 456, "Move to Target");
		in_sense_in_reach_move_away_branch_state.AddChild(0, in_sense_in_reach_move_away_to_target_state, true);
		
		var in_sense_in_reach_move_away_stand_state = new EnemyStandState();
		in_sense_in_reach_move_away_stand_state.InitializeStateBasics(owner_transform, hfsm_, 458, "Stand");
		in_sense_in_reach_move_away_branch_state.AddChild(0, in_sense_in_reach_move_away_stand_state, false);
		
         var in_sense_in_reach_random_move_state = new EnemyRandomMoveState();
         in_sense_in_reach_random_move_state.InitializeStateBasics(owner_transform, hfsm_, 459, "Random Move");
         in_sense_in_reach_state.AddChild(0, in_sense_in_reach_random_move_state, false);

        var hit_redo_state = new RedoState();
        hit_redo_state.InitializeStateBasics(owner_transform, hfsm_, 580, "Hit Redo");
        in_screen_state.AddChild(0, hit_redo_state, false);

        var hit_state = new EnemyHitState();
        hit_state.InitializeStateBasics(owner_transform, hfsm_, 581, "Redo");
        in_screen_state.AddChild(0, hit_state, false);

        var corpse_state = new EnemyCorpseThrowState();
        corpse_state.InitializeStateBasics(owner_transform, hfsm_, 582, "Corpse");
        in_screen_state.AddChild(0, corpse_state, false);

        var halt_state = new HaltState();
        halt_state.InitializeStateBasics(owner_transform, hfsm_, 1177, "Halt");
        in_screen_state.AddChild(0, halt_state, false);

        var spawn_state = new EnemySpawnState();
        spawn_state.InitializeStateBasics(owner_transform, hfsm_, 1178, "Spawn");
        in_screen_state.AddChild(0, spawn_state, true);

        var initial_state = new EmptyState();
        initial_state.InitializeStateBasics(owner_transform, hfsm_, 1076, "Initial");
        root_state.AddChild(0, initial_state, true);

        // Out of Screen moves to In Screen when sBoundsOnScreenStart arrives. Further down,
        // sBoundsOnScreenStop from either screen state goes back to Initial.
        out_of_screen_state.AddTransition(new TransitionComponent(hfsm_, out_of_screen_state, EventCodes.sBoundsOnScreenStart, null, in_screen_state));

        // Each move and stand pair swaps on sMovementStop, so an unsensed worm alternates Random
        // Move and Stand until sEnemyFoundTarget moves it to In Sense.
        out_of_sense_random_move_state.AddTransition(new TransitionComponent(hfsm_, out_of_sense_random_move_state, EventCodes.sMovementStop, null, out_of_sense_stand_state));
        out_of_sense_stand_state.AddTransition(new TransitionComponent(hfsm_, out_of_sense_stand_state, EventCodes.sMovementStop, null, out_of_sense_random_move_state));

        // Out of Sense and In Sense toggle on found and lost target, and Out of Reach and In Reach
        // toggle on reached and out of reach, so each branch always has one opposite event leading
        // back.
        out_of_sense_state.AddTransition(new TransitionComponent(hfsm_, out_of_sense_state, EventCodes.sEnemyFoundTarget, null, in_sense_state));
        in_sense_state.AddTransition(new TransitionComponent(hfsm_, in_sense_state, EventCodes.sEnemyLostTarget, null, out_of_sense_state));

        in_sense_out_of_reach_state.AddTransition(new TransitionComponent(hfsm_, in_sense_out_of_reach_state, EventCodes.sEnemyReachedTarget, null, in_sense_in_reach_state));
        in_sense_in_reach_state.AddTransition(new TransitionComponent(hfsm_, in_sense_in_reach_state, EventCodes.sEnemyOutOfReachTarget, null, in_sense_out_of_reach_state));

        in_sense_out_of_reach_move_to_target_state.AddTransition(new TransitionComponent(hfsm_, in_sense_out_of_reach_move_to_target_state, EventCodes.sMovementStop, null, in_sense_out_of_reach_move_state));
        in_sense_out_of_reach_move_state.AddTransition(new TransitionComponent(hfsm_, in_sense_out_of_reach_move_state, EventCodes.sMovementStop, null, in_sense_out_of_reach_move_to_target_state));

        in_sense_in_reach_move_away_to_target_state.AddTransition(new TransitionComponent(hfsm_, in_sense_in_reach_move_away_to_target_state, EventCodes.sMovementStop, null, in_sense_in_reach_move_away_stand_state));
        in_sense_in_reach_move_away_stand_state.AddTransition(new TransitionComponent(hfsm_, in_sense_in_reach_move_away_stand_state, EventCodes.sMovementStop, null, in_sense_in_reach_move_away_to_target_state));

        // Trace while in reach: the branch state pushes sMinimumReachState once the target is
        // within the rolled distance, and control moves to Random Move, with Exit disarming the
        // weapon. When that movement stops, the branch is re-entered and Enter arms the weapon
        // again.
        in_sense_in_reach_move_away_branch_state.AddTransition(new TransitionComponent(hfsm_, in_sense_in_reach_move_away_branch_state, EventCodes.sMinimumReachState, null, in_sense_in_reach_random_move_state));
        in_sense_in_reach_random_move_state.AddTransition(new TransitionComponent(hfsm_, in_sense_in_reach_random_move_state, EventCodes.sMovementStop, null, in_sense_in_reach_move_away_branch_state));

        // Hit and death are wired on In Screen Behavior, the common parent of both sense branches,
        // rather than on each leaf.
        in_screen_behaviour_state.AddTransition(new TransitionComponent(hfsm_, in_screen_behaviour_state, EventCodes.sEnemyHit, null, hit_state));
        in_screen_behaviour_state.AddTransition(new TransitionComponent(hfsm_, in_screen_behaviour_state, EventCodes.sEnemyDead, null, corpse_state));

        // A hit during Hit goes to Hit Redo, and a hit there goes back to Hit, so consecutive hits
        // alternate between the two states. sEnemyHitNoAnimation returns to the behaviour subtree.
        hit_state.AddTransition(new TransitionComponent(hfsm_, hit_state, EventCodes.sEnemyHit, null, hit_redo_state));
        hit_state.AddTransition(new TransitionComponent(hfsm_, hit_state, EventCodes.sEnemyHitNoAnimation, null, in_screen_behaviour_state));
        hit_state.AddTransition(new TransitionComponent(hfsm_, hit_state, EventCodes.sEnemyDead, null, corpse_state));
        hit_redo_state.AddTransition(new TransitionComponent(hfsm_, hit_redo_state, EventCodes.sEnemyHit, null, hit_state));

        // Initial's only exit is to Out of Screen on event code -1.
        initial_state.AddTransition(new TransitionComponent(hfsm_, initial_state, -1, null, out_of_screen_state));
        out_of_screen_state.AddTransition(new TransitionComponent(hfsm_, out_of_screen_state, EventCodes.sBoundsOnScreenStop, null, initial_state));
        in_screen_state.AddTransition(new TransitionComponent(hfsm_, in_screen_state, EventCodes.sBoundsOnScreenStop, null, initial_state));

        // sEnemyDead leads to Corpse from Halt, Out of Screen, In Screen Behavior, Hit and Spawn.
        // Corpse is given no outgoing transition here.
        halt_state.AddTransition(new TransitionComponent(hfsm_, halt_state, EventCodes.sEnemyDead, null, corpse_state));

        out_of_screen_state.AddTransition(new TransitionComponent(hfsm_, out_of_screen_state, EventCodes.sEnemyDead, null, corpse_state));
        // sContainerEnemy_HaltEnemy reaches Halt from Out of Screen, In Screen Behavior, Hit and
        // Spawn, and Halt returns to the behaviour subtree on sMovementStop.
        out_of_screen_state.AddTransition(new TransitionComponent(hfsm_, out_of_screen_state, EventCodes.sContainerEnemy_HaltEnemy, null, halt_state));
        in_screen_behaviour_state.AddTransition(new TransitionComponent(hfsm_, in_screen_behaviour_state, EventCodes.sContainerEnemy_HaltEnemy, null, halt_state));
        hit_state.AddTransition(new TransitionComponent(hfsm_, hit_state, EventCodes.sContainerEnemy_HaltEnemy, null, halt_state));
        halt_state.AddTransition(new TransitionComponent(hfsm_, halt_state, EventCodes.sMovementStop, null, in_screen_behaviour_state));

        // Spawn hands over to the behaviour subtree on either sMovementStop or
        // sEnemyHitNoAnimation. It can also be cut short by a halt, a death or a hit.
        spawn_state.AddTransition(new TransitionComponent(hfsm_, spawn_state, EventCodes.sMovementStop, null, in_screen_behaviour_state));
        spawn_state.AddTransition(new TransitionComponent(hfsm_, spawn_state, EventCodes.sEnemyHitNoAnimation, null, in_screen_behaviour_state));
        spawn_state.AddTransition(new TransitionComponent(hfsm_, spawn_state, EventCodes.sContainerEnemy_HaltEnemy, null, halt_state));
        spawn_state.AddTransition(new TransitionComponent(hfsm_, spawn_state, EventCodes.sEnemyDead, null, corpse_state));
        spawn_state.AddTransition(new TransitionComponent(hfsm_, spawn_state, EventCodes.sEnemyHit, null, hit_state));

        // Root has no parent, so it gets null and index 0. pRootState is assigned only after the
        // tree and all transitions are complete.
        root_state.SetParentParallelIndex(null, 0);

        hfsm_.pRootState = root_state;
    }
}
