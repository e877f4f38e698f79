/*
 * Builds the DarkClaw enemy's hierarchical state machine in code and then pushes values set in the
 * inspector into two attack states through reflection. Initialization creates every state, nests
 * them under a parallel root, wires the event-driven transitions, assigns the root and subscribes
 * hfsm_OnBeforeSettingHFSMState. That handler writes the serialized fields below into private
 * fields of the Attack Start and Attack states by name. Inside In Sense, the combat states form a
 * ring driven by CHECK_ENEMY_MOVE and HIT_END. Hit, Halt, Spawn and Corpse Throw under Main cut in
 * on animation events.
 */
using UnityEngine;
using System.Reflection;
using Priterix.Enemy;


public class DarkClawHFSM : ZenraRen.HFSMComponent
{
	/// <summary>
	/// Never read here directly; hfsm_OnBeforeSettingHFSMState copies it into the Attack Start
	/// state's move_curve_ field.
	/// </summary>
	[SerializeField] private AnimationCurve Attack_Start_move_curve_;
	/// <summary>
	/// These four Attack_p fields are copied into the Attack state's fields of the same name
	/// without the Attack_ prefix, so their types must match those fields: CircleWeaponComponent,
	/// bool, float and float.
	/// </summary>
	[SerializeField] private Priterix.Weapon.CircleWeaponComponent Attack_pMeleeWeapon;
	[SerializeField] private bool Attack_pDisableHit;
	[SerializeField] private float Attack_pMoveStartSpeed;
	[SerializeField] private float Attack_pMoveStopAcceleration;

	/// <summary>
	/// Kept as fields, unlike every other state, because the reflection handler needs both
	/// instances after Initialization returns; they stay null until Initialization runs.
	/// </summary>
	private DarkClawAttackStartState Attack_Start_437;
	private EnemyAttackMeleeState Attack_438;

	/// <summary>
	/// Builds the tree top down. Each parent calls AddParallel once, and every AddChild targets
	/// slot 0. Exactly one child of each parent is added with true: Initial under the root, Spawn
	/// under Main, Out of Sense under Behavior, Random Move under Out of Sense and Move To Player
	/// under In Sense.
	/// </summary>
	protected override void Initialization()
	{
		Transform transform = this.transform;

		// The machine is bound to this component's transform, and every state receives the same
		// transform in InitializeStateBasics.
		hfsm_ = new ZenraRen.HFSM(transform);


		var root = new ZenraRen.EmptyState();

		// The root is the only state initialized with -1 rather than a positive id, and it has no
		// parent, matching the later SetParentParallelIndex(null, 0).
		root.InitializeStateBasics(transform, hfsm_, -1, "ROOT" );
		root.AddParallel();


		var wait_out_of_screen = new ZenraRen.EmptyState();

		wait_out_of_screen.InitializeStateBasics(transform, hfsm_, 224, "Wait Out of Screen" );
		// Wait Out of Screen, Main, Initial and Roaring Symbol Check are siblings under the root;
		// control moves among them only through the transitions wired below.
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


		Attack_Start_437 = new DarkClawAttackStartState();

		Attack_Start_437.InitializeStateBasics(transform, hfsm_, 437, "Attack Start" );
		main_behavior_in_sense.AddChild(0, Attack_Start_437, false);


		Attack_438 = new EnemyAttackMeleeState();

		Attack_438.InitializeStateBasics(transform, hfsm_, 438, "Attack" );
		main_behavior_in_sense.AddChild(0, Attack_438, false);


		var main_behavior_in_sense_move_to_player = new EnemyMoveToPlayerState();

		main_behavior_in_sense_move_to_player.InitializeStateBasics(transform, hfsm_, 662, "Move To Player" );
		main_behavior_in_sense.AddChild(0, main_behavior_in_sense_move_to_player, true);


		var main_behavior_in_sense_move_far_from_player = new EnemyMoveFarFromPlayer();

		main_behavior_in_sense_move_far_from_player.InitializeStateBasics(transform, hfsm_, 663, "Move Far From Player" );
		main_behavior_in_sense.AddChild(0, main_behavior_in_sense_move_far_from_player, false);


		// This is the only state with a transition into Attack Start, so every attack begins from
		// here.
		var main_behavior_in_sense_wait_before_next_attack = new DarkCalawWaitBeforeAttack();

		main_behavior_in_sense_wait_before_next_attack.InitializeStateBasics(transform, hfsm_, 1117, "Wait Before Attack" );
		main_behavior_in_sense.AddChild(0, main_behavior_in_sense_wait_before_next_attack, false);


		var main_hit = new EnemyHitState();

		main_hit.InitializeStateBasics(transform, hfsm_, 536, "Hit" );
		main.AddChild(0, main_hit, false);


		var main_prepare = new EnemyCorpseThrowState();

		main_prepare.InitializeStateBasics(transform, hfsm_, 562, "Corpse Throw" );
		main.AddChild(0, main_prepare, false);


		var main_hit_redo = new RedoState();

		main_hit_redo.InitializeStateBasics(transform, hfsm_, 563, "Hit Redo" );
		main.AddChild(0, main_hit_redo, false);


		var main_dead = new EnemyDeadState();

		main_dead.InitializeStateBasics(transform, hfsm_, 655, "Dead" );
		main.AddChild(0, main_dead, false);


		// An EmptyState, so Halt does no work of its own; it leaves only on PREPARE to Corpse
		// Throw or on CHECK_ENEMY_MOVE back to Behavior.
		var main_halt = new ZenraRen.EmptyState();

		main_halt.InitializeStateBasics(transform, hfsm_, 1219, "Halt State" );
		main.AddChild(0, main_halt, false);


		var main_spawn = new Priterix.Enemy.EnemySpawnState();

		main_spawn.InitializeStateBasics(transform, hfsm_, 1220, "Spawn" );
		main.AddChild(0, main_spawn, true);


		var initial = new ZenraRen.EmptyState();

		initial.InitializeStateBasics(transform, hfsm_, 1075, "Initial" );
		root.AddChild(0, initial, true);


		var roaring_symbol_check = new EnemyRoaringSymbolCheckState();

		roaring_symbol_check.InitializeStateBasics(transform, hfsm_, 1221, "Roaring Symbol Check" );
		root.AddChild(0, roaring_symbol_check, false);



		// While out of sense, each CHECK_ENEMY_MOVE flips between Stand and Random Move, starting
		// from Random Move.
		main_behavior_out_of_sense_stand.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior_out_of_sense_stand, (int)Valrarel.Constant.GuardEventState.CHECK_ENEMY_MOVE, null, main_behavior_out_of_sense_random_move ));
		main_behavior_out_of_sense_random_move.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior_out_of_sense_random_move, (int)Valrarel.Constant.GuardEventState.CHECK_ENEMY_MOVE, null, main_behavior_out_of_sense_stand ));
		// The sense switch is attached to the parent states Out of Sense and In Sense rather than
		// to any of their children.
		main_behavior_out_of_sense.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior_out_of_sense, (int)Valrarel.Constant.GuardEventState.CHECK_ENEMY_IN_SENSE, null, main_behavior_in_sense ));
		main_behavior_in_sense.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior_in_sense, (int)Valrarel.Constant.GuardEventState.CHECK_ENEMY_OUT_OF_SENSE, null, main_behavior_out_of_sense ));
		// Only the Behavior-to-Hit edge is gated by EnemyHitCondition, which is built with
		// Behavior as source and Hit as target; Spawn's HIT edge further down has no condition.
		ZenraRen.ICondition main_behavior_hit_condition = new EnemyHitCondition();
		main_behavior_hit_condition.Initialize(transform, main_behavior, main_hit);
		main_behavior.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior, (int)Valrarel.Constant.AnimationEventState.HIT, null, main_hit, main_behavior_hit_condition ));
		main_hit.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_hit, (int)Valrarel.Constant.AnimationEventState.HIT_END, null, main_behavior ));
		main_behavior.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior, (int)Valrarel.Constant.AnimationEventState.PREPARE, null, main_prepare ));
		main_hit.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_hit, (int)Valrarel.Constant.AnimationEventState.PREPARE, null, main_prepare ));
		// A HIT while already in Hit goes to Hit Redo and the next HIT goes back, so repeated hits
		// alternate between the two states; only Hit has a HIT_END edge back to Behavior.
		main_hit.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_hit, (int)Valrarel.Constant.AnimationEventState.HIT, null, main_hit_redo ));
		main_hit_redo.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_hit_redo, (int)Valrarel.Constant.AnimationEventState.HIT, null, main_hit ));
		// Combat ring: Wait Before Attack goes to Attack Start on CHECK_ENEMY_MOVE, then on
		// HIT_END to Attack, then on HIT_END to Move Far From Player, then on CHECK_ENEMY_MOVE to
		// Move To Player, then on CHECK_ENEMY_MOVE back to Wait Before Attack.
		Attack_Start_437.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Attack_Start_437, (int)Valrarel.Constant.AnimationEventState.HIT_END, null, Attack_438 ));
		Attack_438.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Attack_438, (int)Valrarel.Constant.AnimationEventState.HIT_END, null, main_behavior_in_sense_move_far_from_player ));
		main_behavior_in_sense_move_far_from_player.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior_in_sense_move_far_from_player, (int)Valrarel.Constant.GuardEventState.CHECK_ENEMY_MOVE, null, main_behavior_in_sense_move_to_player ));
		// INIT_DONE and ENEMY_IN_SCREEN bounce between Initial and Wait Out of Screen, and Main
		// also falls back to Initial on ENEMY_IN_SCREEN.
		initial.AddTransition(new ZenraRen.TransitionComponent(hfsm_, initial, (int)Valrarel.Constant.GuardEventState.INIT_DONE, null, wait_out_of_screen ));
		wait_out_of_screen.AddTransition(new ZenraRen.TransitionComponent(hfsm_, wait_out_of_screen, (int)Valrarel.Constant.GuardEventState.ENEMY_IN_SCREEN, null, initial ));
		main.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main, (int)Valrarel.Constant.GuardEventState.ENEMY_IN_SCREEN, null, initial ));
		main_behavior_in_sense_move_to_player.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior_in_sense_move_to_player, (int)Valrarel.Constant.GuardEventState.CHECK_ENEMY_MOVE, null, main_behavior_in_sense_wait_before_next_attack ));
		main_behavior_in_sense_wait_before_next_attack.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior_in_sense_wait_before_next_attack, (int)Valrarel.Constant.GuardEventState.CHECK_ENEMY_MOVE, null, Attack_Start_437 ));
		// Crosses from a root-level state straight into Main's Corpse Throw child, skipping
		// Behavior.
		wait_out_of_screen.AddTransition(new ZenraRen.TransitionComponent(hfsm_, wait_out_of_screen, (int)Valrarel.Constant.GuardEventState.ENEMY_OUT_OF_SCREEN, null, main_prepare ));
		// HALT is wired only on Behavior, Hit, Wait Out of Screen, Spawn and Roaring Symbol Check;
		// a HALT raised in any other state has no edge here.
		main_behavior.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_behavior, (int)Valrarel.Constant.AnimationEventState.HALT, null, main_halt ));
		main_hit.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_hit, (int)Valrarel.Constant.AnimationEventState.HALT, null, main_halt ));
		wait_out_of_screen.AddTransition(new ZenraRen.TransitionComponent(hfsm_, wait_out_of_screen, (int)Valrarel.Constant.AnimationEventState.HALT, null, main_halt ));
		main_halt.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_halt, (int)Valrarel.Constant.AnimationEventState.PREPARE, null, main_prepare ));
		main_halt.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_halt, (int)Valrarel.Constant.GuardEventState.CHECK_ENEMY_MOVE, null, main_behavior ));
		// Spawn leaves on five events: HIT_END or CHECK_ENEMY_MOVE to Behavior, HALT to Halt,
		// PREPARE to Corpse Throw, and an unconditional HIT to Hit.
		main_spawn.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_spawn, (int)Valrarel.Constant.AnimationEventState.HIT_END, null, main_behavior ));
		main_spawn.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_spawn, (int)Valrarel.Constant.GuardEventState.CHECK_ENEMY_MOVE, null, main_behavior ));
		main_spawn.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_spawn, (int)Valrarel.Constant.AnimationEventState.HALT, null, main_halt ));
		main_spawn.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_spawn, (int)Valrarel.Constant.AnimationEventState.PREPARE, null, main_prepare ));
		main_spawn.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main_spawn, (int)Valrarel.Constant.AnimationEventState.HIT, null, main_hit ));
		// This is the only edge whose target is Main itself: Wait Out of Screen goes to Roaring
		// Symbol Check, which enters Main on CHECK_ENEMY_MOVE.
		wait_out_of_screen.AddTransition(new ZenraRen.TransitionComponent(hfsm_, wait_out_of_screen, (int)Valrarel.Constant.GuardEventState.CHECK_ROARING_SYMBOL, null, roaring_symbol_check ));
		roaring_symbol_check.AddTransition(new ZenraRen.TransitionComponent(hfsm_, roaring_symbol_check, (int)Valrarel.Constant.GuardEventState.CHECK_ENEMY_MOVE, null, main ));
		roaring_symbol_check.AddTransition(new ZenraRen.TransitionComponent(hfsm_, roaring_symbol_check, (int)Valrarel.Constant.AnimationEventState.HALT, null, main_halt ));
		roaring_symbol_check.AddTransition(new ZenraRen.TransitionComponent(hfsm_, roaring_symbol_check, (int)Valrarel.Constant.AnimationEventState.PREPARE, null, main_prepare ));

		// Runs only after the whole tree and its transitions exist, and then the root is handed to
		// hfsm_.
		root.SetParentParallelIndex(null, 0);
		hfsm_.pRootState = root;
		
		// Subscribed last, after both attack fields are assigned, so the handler depends on
		// Initialization having completed first.
		hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
	}

	/// <summary>
	/// Looks each target field up by its string name with ReflectionUtility.GetField on the runtime
	/// type, then writes it with SetValue. Renaming move_curve_, pMeleeWeapon, pDisableHit,
	/// pMoveStartSpeed or pMoveStopAcceleration in those state classes breaks these lookups.
	/// </summary>
	private void hfsm_OnBeforeSettingHFSMState( ZenraRen.HFSM hfsm )
	{
		System.Type type;

		type = Attack_Start_437.GetType();
		Valrarel.Utilities.ReflectionUtility.GetField(type, "move_curve_").SetValue(Attack_Start_437, Attack_Start_move_curve_);

		type = Attack_438.GetType();
		Valrarel.Utilities.ReflectionUtility.GetField(type, "pMeleeWeapon").SetValue(Attack_438, Attack_pMeleeWeapon);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "pDisableHit").SetValue(Attack_438, Attack_pDisableHit);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "pMoveStartSpeed").SetValue(Attack_438, Attack_pMoveStartSpeed);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "pMoveStopAcceleration").SetValue(Attack_438, Attack_pMoveStopAcceleration);
	}
}
