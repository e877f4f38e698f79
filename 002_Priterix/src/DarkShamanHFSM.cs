/*
 * Builds the DarkShaman enemy's hierarchical state machine in code, nesting states under a
 * parallel root and wiring event-driven transitions. Inside In Sense, Decision Making is a hub:
 * its CHILD_ATTACK, CHILD_MOVE_AROUND_PLAYER and NEW_ENEMY_CORPSE_GRAB events lead to Attack
 * Start, Move Around Player and Shamanic Resurrect. Each of those paths returns to Decision
 * Making. Hit, Halt, Spawn and Die under Main cut in on animation events, and Initial and Wait Out
 * of Screen gate entry at the root. No serialized fields or reflection are used here.
 */
using UnityEngine;


public class DarkShamanHFSM : ZenraRen.HFSMComponent
{
	/// <summary>
	/// Each parent calls AddParallel once, and every child goes into slot 0. The child added with
	/// true is Initial under the root, Spawn under Main, Out of Sense under Behavior, Random Move
	/// under Out of Sense and Move Around Player under In Sense.
	/// </summary>
	protected override void Initialization()
	{
		Transform transform = this.transform;

		hfsm_ = new ZenraRen.HFSM(transform);


		var root = new ZenraRen.EmptyState();

		root.InitializeStateBasics(transform, hfsm_, -1, "ROOT" );
		root.AddParallel();


		var wait_out_of_screen = new ZenraRen.EmptyState();

		wait_out_of_screen.InitializeStateBasics(transform, hfsm_, 224, "Wait Out of Screen" );
		// Wait Out of Screen, Main and Initial are the root's three children; control moves
		// between them only through the transitions below.
		root.AddChild(0, wait_out_of_screen, false);


		var main = new EnemyInScreenState();

		main.InitializeStateBasics(transform, hfsm_, 340, "Main" );
		main.AddParallel();
		root.AddChild(0, main, false);


		var main_behavior = new ZenraRen.EmptyState();

		main_behavior.InitializeStateBasics(transform, hfsm_, 535, "Behavior" );
		main_behavior.AddParallel();
		main.AddChild(0, main_behavior, false);


		var main_behavior_out_of_sense = new EnemyOutOfSenseState();

		main_behavior_out_of_sense.InitializeStateBasics(transform, hfsm_, 428, "Out of Sense" );
		main_behavior_out_of_sense.AddParallel();
		main_behavior.AddChild(0, main_behavior_out_of_sense, true);


		var main_behavior_out_of_sense_stand = new EnemyStandState();

		main_behavior_out_of_sense_stand.InitializeStateBasics(transform, hfsm_, 430, "Stand" );
		main_behavior_out_of_sense.AddChild(0, main_behavior_out_of_sense_stand, false);


		var main_behavior_out_of_sense_random_move = new EnemyRandomMoveState();

		main_behavior_out_of_sense_random_move.InitializeStateBasics(transform, hfsm_, 431, "Random Move" );
		main_behavior_out_of_sense.AddChild(0, main_behavior_out_of_sense_random_move, true);


		var main_behavior_in_sense = new EnemyInSenseState();

		main_behavior_in_sense.InitializeStateBasics(transform, hfsm_, 429, "In Sense" );
		main_behavior_in_sense.AddParallel();
		main_behavior.AddChild(0, main_behavior_in_sense, false);


		var main_behavior_in_sense_attack_start = new DarkShamanAttackStartState();

		main_behavior_in_sense_attack_start.InitializeStateBasics(transform, hfsm_, 437, "Attack Start" );
		main_behavior_in_sense.AddChild(0, main_behavior_in_sense_attack_start, false);


		var main_behavior_in_sense_attack = new DarkShamanAttackState();

		main_behavior_in_sense_attack.InitializeStateBasics(transform, hfsm_, 438, "Attack" );
		main_behavior_in_sense.AddChild(0, main_behavior_in_sense_attack, false);


		var main_behavior_in_sense_move_around_player = new EnemyMoveAroundPlayerState();

		main_behavior_in_sense_move_around_player.InitializeStateBasics(transform, hfsm_, 662, "Move Around Player" );
		// As the child added with true, this comes first in In Sense, and its CHECK_ENEMY_MOVE
		// edge is what first reaches Decision Making.
		main_behavior_in_sense.AddChild(0, main_behavior_in_sense_move_around_player, true);


		// Reached only from Attack on HIT_END, from Move Around Player on CHECK_ENEMY_MOVE, and
		// from Shamanic Resurrect on HIT_END.
		var main_behavior_in_sense_decision_making = new DarkShamanDecisionMakingState();

		main_behavior_in_sense_decision_making.InitializeStateBasics(transform, hfsm_, 663, "Decision Making" );
		main_behavior_in_sense.AddChild(0, main_behavior_in_sense_decision_making, false);


		var main_behavior_in_sense_resurrect = new DarkShamanResurrectState();

		main_behavior_in_sense_resurrect.InitializeStateBasics(transform, hfsm_, 1119, "Shamanic Resurrect" );
		main_behavior_in_sense.AddChild(0, main_behavior_in_sense_resurrect, false);


		var main_hit = new EnemyHitState();

		main_hit.InitializeStateBasics(transform, hfsm_, 536, "Hit" );
		main.AddChild(0, main_hit, false);


		// Labelled "Die" but built from EnemyCorpseThrowState. It is the target of every PREPARE
		// edge and of ENEMY_OUT_OF_SCREEN, and it has no outgoing edge here.
		var main_prepare = new EnemyCorpseThrowState();

		main_prepare.InitializeStateBasics(transform, hfsm_, 562, "Die" );
		main.AddChild(0, main_prepare, false);


		var main_hit_redo = new RedoState();

		main_hit_redo.InitializeStateBasics(transform, hfsm_, 563, "Hit Redo" );
		main.AddChild(0, main_hit_redo, false);


		var main_dead = new EnemyDeadState();

		main_dead.InitializeStateBasics(transform, hfsm_, 655, "Dead" );
		main.AddChild(0, main_dead, false);


		// A HaltState that leaves only on PREPARE to Die or on CHECK_ENEMY_MOVE back to Behavior.
		var main_halt = new HaltState();

		main_halt.InitializeStateBasics(transform, hfsm_, 1220, "Halt State" );
		main.AddChild(0, main_halt, false);


		var main_spawn = new Priterix.Enemy.EnemySpawnState();

		main_spawn.InitializeStateBasics(transform, hfsm_, 1221, "Spawn" );
		main.AddChild(0, main_spawn, true);


		var initial = new ZenraRen.EmptyState();

		initial.InitializeStateBasics(transform, hfsm_, 1075, "Initial" );
		root.AddChild(0, initial, true);



		// Out of sense, each CHECK_ENEMY_MOVE flips between Stand and Random Move.
		main_behavior_out_of_sense_stand.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior_out_of_sense_stand, (int)Valrarel.Constant.GuardEventState.CHECK_ENEMY_MOVE, null, main_behavior_out_of_sense_random_move ));
		main_behavior_out_of_sense_random_move.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior_out_of_sense_random_move, (int)Valrarel.Constant.GuardEventState.CHECK_ENEMY_MOVE, null, main_behavior_out_of_sense_stand ));
		// The sense switch sits on the parent states, so it is attached to Out of Sense and In
		// Sense rather than to the hub or its targets.
		main_behavior_out_of_sense.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior_out_of_sense, (int)Valrarel.Constant.GuardEventState.CHECK_ENEMY_IN_SENSE, null, main_behavior_in_sense ));
		main_behavior_in_sense.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior_in_sense, (int)Valrarel.Constant.GuardEventState.CHECK_ENEMY_OUT_OF_SENSE, null, main_behavior_out_of_sense ));
		// CHECK_ROARING_SYMBOL takes Wait Out of Screen straight into Main; this is the only edge
		// whose target is Main itself.
		wait_out_of_screen.AddTransition(new ZenraRen.TransitionComponent(hfsm_, wait_out_of_screen, (int)Valrarel.Constant.GuardEventState.CHECK_ROARING_SYMBOL, null, main ));
		// Only the Behavior-to-Hit edge is gated by this condition; Spawn's HIT edge is
		// unconditional.
		ZenraRen.ICondition main_behavior_hit_condition = new EnemyHitCondition();
		main_behavior_hit_condition.Initialize(transform, main_behavior, main_hit);
		main_behavior.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior, (int)Valrarel.Constant.AnimationEventState.HIT, null, main_hit, main_behavior_hit_condition ));
		main_hit.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_hit, (int)Valrarel.Constant.AnimationEventState.HIT_END, null, main_behavior ));
		main_behavior.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior, (int)Valrarel.Constant.AnimationEventState.PREPARE, null, main_prepare ));
		main_hit.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_hit, (int)Valrarel.Constant.AnimationEventState.PREPARE, null, main_prepare ));
		// Repeated HIT events alternate between Hit and Hit Redo, and only Hit returns to Behavior
		// on HIT_END.
		main_hit.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_hit, (int)Valrarel.Constant.AnimationEventState.HIT, null, main_hit_redo ));
		main_hit_redo.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_hit_redo, (int)Valrarel.Constant.AnimationEventState.HIT, null, main_hit ));
		// Attack Start goes to Attack on HIT_END, and Attack returns to Decision Making on its own
		// HIT_END.
		main_behavior_in_sense_attack_start.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior_in_sense_attack_start, (int)Valrarel.Constant.AnimationEventState.HIT_END, null, main_behavior_in_sense_attack ));
		main_behavior_in_sense_attack.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior_in_sense_attack, (int)Valrarel.Constant.AnimationEventState.HIT_END, null, main_behavior_in_sense_decision_making ));
		// DarkShamanDecisionMakingState.Update pushes CHILD_MOVE_AROUND_PLAYER and CHILD_ATTACK on
		// its timers, and these edges turn those pushes into state changes.
		main_behavior_in_sense_decision_making.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior_in_sense_decision_making, (int)Valrarel.Constant.HFSMEventState.CHILD_MOVE_AROUND_PLAYER, null, main_behavior_in_sense_move_around_player ));
		// INIT_DONE and ENEMY_IN_SCREEN bounce between Initial and Wait Out of Screen, and Main
		// also falls back to Initial on ENEMY_IN_SCREEN.
		initial.AddTransition(new ZenraRen.TransitionComponent(hfsm_, initial, (int)Valrarel.Constant.GuardEventState.INIT_DONE, null, wait_out_of_screen ));
		wait_out_of_screen.AddTransition(new ZenraRen.TransitionComponent(hfsm_, wait_out_of_screen, (int)Valrarel.Constant.GuardEventState.ENEMY_IN_SCREEN, null, initial ));
		main.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main, (int)Valrarel.Constant.GuardEventState.ENEMY_IN_SCREEN, null, initial ));
		// Crosses from a root-level state directly into Main's Die child, skipping Behavior.
		wait_out_of_screen.AddTransition(new ZenraRen.TransitionComponent(hfsm_, wait_out_of_screen, (int)Valrarel.Constant.GuardEventState.ENEMY_OUT_OF_SCREEN, null, main_prepare ));
		main_behavior_in_sense_move_around_player.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior_in_sense_move_around_player, (int)Valrarel.Constant.GuardEventState.CHECK_ENEMY_MOVE, null, main_behavior_in_sense_decision_making ));
		main_behavior_in_sense_decision_making.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior_in_sense_decision_making, (int)Valrarel.Constant.HFSMEventState.CHILD_ATTACK, null, main_behavior_in_sense_attack_start ));
		// HALT is wired only on Behavior, Hit, Wait Out of Screen and Spawn.
		main_behavior.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior, (int)Valrarel.Constant.AnimationEventState.HALT, null, main_halt ));
		main_hit.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_hit, (int)Valrarel.Constant.AnimationEventState.HALT, null, main_halt ));
		wait_out_of_screen.AddTransition(new ZenraRen.TransitionComponent(hfsm_, wait_out_of_screen, (int)Valrarel.Constant.AnimationEventState.HALT, null, main_halt ));
		main_halt.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_halt, (int)Valrarel.Constant.AnimationEventState.PREPARE, null, main_prepare ));
		main_halt.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_halt, (int)Valrarel.Constant.GuardEventState.CHECK_ENEMY_MOVE, null, main_behavior ));
		// Spawn leaves on HIT_END or CHECK_ENEMY_MOVE to Behavior, HALT to Halt, PREPARE to Die,
		// or HIT to Hit.
		main_spawn.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_spawn, (int)Valrarel.Constant.AnimationEventState.HIT_END, null, main_behavior ));
		main_spawn.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_spawn, (int)Valrarel.Constant.GuardEventState.CHECK_ENEMY_MOVE, null, main_behavior ));
		main_spawn.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_spawn, (int)Valrarel.Constant.AnimationEventState.HALT, null, main_halt ));
		main_spawn.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_spawn, (int)Valrarel.Constant.AnimationEventState.PREPARE, null, main_prepare ));
		main_spawn.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_spawn, (int)Valrarel.Constant.AnimationEventState.HIT, null, main_hit ));
		main_behavior_in_sense_resurrect.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior_in_sense_resurrect, (int)Valrarel.Constant.AnimationEventState.HIT_END, null, main_behavior_in_sense_decision_making ));
		// Decision Making's Enter pushes this event when a matching corpse is nearby, and
		// Resurrect returns on HIT_END. So every return to Decision Making rechecks for corpses
		// before the timers in its Update run.
		main_behavior_in_sense_decision_making.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior_in_sense_decision_making, (int)Valrarel.Constant.HFSMEventState.NEW_ENEMY_CORPSE_GRAB, null, main_behavior_in_sense_resurrect ));

		// Runs only after every state and transition exists, and then the root is handed to hfsm_.
		root.SetParentParallelIndex(null, 0);
		hfsm_.pRootState = root;
	}
}
