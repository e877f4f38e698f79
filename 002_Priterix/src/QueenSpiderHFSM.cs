/*
 * Builds the queen spider's hierarchical state machine in code. ROOT holds Initial, Out of Screen
 * and Main; Main holds Hitable, Redo, Hit, Corpse Throw, Dead and Halt. Hitable splits into sense
 * and reach branches. Transitions fire on integer event codes with no conditions. Within reach the
 * spider loops from Choose Behaviour into spawning or shooting and back. A handler then gives the
 * serialized spawner to the spawn and choose states when the HFSM raises OnBeforeSettingHFSMState.
 */
using ZenraRen;
using Valrarel.Utilities;
using UnityEngine;
using Priterix.Enemy;
using Priterix.Utilities;

public class QueenSpiderHFSM : HFSMComponent{
	/// <summary>
	/// One spawner is shared by the spawn and choose states; they read it through their own private
	/// spawner fields, which the handler below fills in.
	/// </summary>
	[SerializeField]
	private EnemySpawnerComponent SPAWN_SPIDERS_spawner;
	/// <summary>
	/// These three states are fields rather than locals so the handler can reach them after
	/// Initialization returns.
	/// </summary>
	private QueenSpiderSpawnState SPAWN_SPIDERS_1189; private SpiderQueenChooseBehaviorState Choose_Behaviour_1190; private EnemyCorpseThrowState Corpse_Throw_598; protected override void Initialization() {
		Transform game_object_transform = this.transform; 
		hfsm_ = new HFSM(game_object_transform);
		// Every state gets this transform, the machine, an id matching its variable suffix (ROOT
		// uses -1) and a display name. The parents that call AddParallel are ROOT, Main, Hitable,
		// In Sense, Out of Reach, In Reach and Out of Sense. Each parent passes true to AddChild
		// for exactly one child: Initial under ROOT, Hitable under Main, Out of Sense under
		// Hitable, Out of Reach under In Sense, Move To Target under Out of Reach, Choose
		// Behaviour under In Reach, and Stand under Out of Sense.
		EmptyState ROOT = new EmptyState(); ROOT.InitializeStateBasics(game_object_transform, hfsm_, -1, "ROOT"); ROOT.AddParallel(); EmptyState Out_of_Screen_355 = new EmptyState(); Out_of_Screen_355.InitializeStateBasics(game_object_transform, hfsm_, 355, "Out of Screen"); ROOT.AddChild(0, Out_of_Screen_355, false); EnemyInScreenState Main_356 = new EnemyInScreenState(); Main_356.InitializeStateBasics(game_object_transform, hfsm_, 356, "Main"); Main_356.AddParallel(); ROOT.AddChild(0, Main_356, false); EmptyState Hitable_382 = new EmptyState(); Hitable_382.InitializeStateBasics(game_object_transform, hfsm_, 382, "Hitable"); Hitable_382.AddParallel(); Main_356.AddChild(0, Hitable_382, true); EnemyInSenseState In_Sense_358 = new EnemyInSenseState(); In_Sense_358.InitializeStateBasics(game_object_transform, hfsm_, 358, "In Sense"); In_Sense_358.AddParallel(); Hitable_382.AddChild(0, In_Sense_358, false); EnemyOutOfReachState Out_of_Reach_359 = new EnemyOutOfReachState(); Out_of_Reach_359.InitializeStateBasics(game_object_transform, hfsm_, 359, "Out of Reach"); Out_of_Reach_359.AddParallel(); In_Sense_358.AddChild(0, Out_of_Reach_359, true); EnemyMoveToTargetState Move_To_Target_370 = new EnemyMoveToTargetState(); Move_To_Target_370.InitializeStateBasics(game_object_transform, hfsm_, 370, "Move To Target"); Out_of_Reach_359.AddChild(0, Move_To_Target_370, true); EnemyStandState Stand_371 = new EnemyStandState(); Stand_371.InitializeStateBasics(game_object_transform, hfsm_, 371, "Stand"); Out_of_Reach_359.AddChild(0, Stand_371, false); EnemyInReachState In_Reach_360 = new EnemyInReachState(); In_Reach_360.InitializeStateBasics(game_object_transform, hfsm_, 360, "In Reach"); In_Reach_360.AddParallel(); In_Sense_358.AddChild(0, In_Reach_360, false); EnemyRandomMoveState Move_Random_372 = new EnemyRandomMoveState(); Move_Random_372.InitializeStateBasics(game_object_transform, hfsm_, 372, "Move Random"); In_Reach_360.AddChild(0, Move_Random_372, false); SpiderQueenAttackState Shoot_373 = new SpiderQueenAttackState(); Shoot_373.InitializeStateBasics(game_object_transform, hfsm_, 373, "Shoot"); In_Reach_360.AddChild(0, Shoot_373, false); SpiderQueenAttackStartState Shoot_Start_477 = new SpiderQueenAttackStartState(); Shoot_Start_477.InitializeStateBasics(game_object_transform, hfsm_, 477, "Shoot Start"); In_Reach_360.AddChild(0, Shoot_Start_477, false); SPAWN_SPIDERS_1189 = new QueenSpiderSpawnState(); SPAWN_SPIDERS_1189.InitializeStateBasics(game_object_transform, hfsm_, 1189, "SPAWN SPIDERS"); In_Reach_360.AddChild(0, SPAWN_SPIDERS_1189, false); Choose_Behaviour_1190 = new SpiderQueenChooseBehaviorState(); Choose_Behaviour_1190.InitializeStateBasics(game_object_transform, hfsm_, 1190, "Choose Behaviour"); In_Reach_360.AddChild(0, Choose_Behaviour_1190, true); EnemyStandState Stand_1191 = new EnemyStandState(); Stand_1191.InitializeStateBasics(game_object_transform, hfsm_, 1191, "Stand"); In_Reach_360.AddChild(0, Stand_1191, false); EnemyOutOfSenseState Out_of_Sense_357 = new EnemyOutOfSenseState(); Out_of_Sense_357.InitializeStateBasics(game_object_transform, hfsm_, 357, "Out of Sense"); Out_of_Sense_357.AddParallel(); Hitable_382.AddChild(0, Out_of_Sense_357, true); EnemyStandState Stand_363 = new EnemyStandState(); Stand_363.InitializeStateBasics(game_object_transform, hfsm_, 363, "Stand"); Out_of_Sense_357.AddChild(0, Stand_363, true); EnemyRandomMoveState Move_364 = new EnemyRandomMoveState(); Move_364.InitializeStateBasics(game_object_transform, hfsm_, 364, "Move"); Out_of_Sense_357.AddChild(0, Move_364, false); RedoState Redo_596 = new RedoState(); Redo_596.InitializeStateBasics(game_object_transform, hfsm_, 596, "Redo"); Main_356.AddChild(0, Redo_596, false); EnemyHitState Hit_597 = new EnemyHitState(); Hit_597.InitializeStateBasics(game_object_transform, hfsm_, 597, "Hit"); Main_356.AddChild(0, Hit_597, false); Corpse_Throw_598 = new EnemyCorpseThrowState(); Corpse_Throw_598.InitializeStateBasics(game_object_transform, hfsm_, 598, "Corpse Throw"); Main_356.AddChild(0, Corpse_Throw_598, false); EnemyDeadState Dead_660 = new EnemyDeadState(); Dead_660.InitializeStateBasics(game_object_transform, hfsm_, 660, "Dead"); Main_356.AddChild(0, Dead_660, false); HaltState Halt_State_1192 = new HaltState(); Halt_State_1192.InitializeStateBasics(game_object_transform, hfsm_, 1192, "Halt State"); Main_356.AddChild(0, Halt_State_1192, false); EmptyState Initial_1086 = new EmptyState(); Initial_1086.InitializeStateBasics(game_object_transform, hfsm_, 1086, "Initial"); ROOT.AddChild(0, Initial_1086, true); 
		// Each transition reads as: from the source state, on this event code, with a null
		// condition, go to the target. The codes link to states only by value. For example, the
		// spawn and choose states push 46, and choose pushes 101 or 83.
		Out_of_Screen_355.AddTransition(new TransitionComponent(hfsm_, Out_of_Screen_355, 33, null, Main_356));
		Out_of_Sense_357.AddTransition(new TransitionComponent(hfsm_, Out_of_Sense_357, 35, null, In_Sense_358));
		In_Sense_358.AddTransition(new TransitionComponent(hfsm_, In_Sense_358, 36, null, Out_of_Sense_357));
		Out_of_Reach_359.AddTransition(new TransitionComponent(hfsm_, Out_of_Reach_359, 39, null, In_Reach_360));
		In_Reach_360.AddTransition(new TransitionComponent(hfsm_, In_Reach_360, 87, null, Out_of_Reach_359));
		Stand_363.AddTransition(new TransitionComponent(hfsm_, Stand_363, 46, null, Move_364));
		Move_364.AddTransition(new TransitionComponent(hfsm_, Move_364, 46, null, Stand_363));
		Move_To_Target_370.AddTransition(new TransitionComponent(hfsm_, Move_To_Target_370, 46, null, Stand_371));
		Stand_371.AddTransition(new TransitionComponent(hfsm_, Stand_371, 46, null, Move_To_Target_370));
		// Event 11 ends a phase. It takes Shoot Start to Shoot, Shoot to Move Random, SPAWN
		// SPIDERS to Stand, and Hit back to Hitable.
		Shoot_Start_477.AddTransition(new TransitionComponent(hfsm_, Shoot_Start_477, 11, null, Shoot_373));
		// Event 94 takes Hitable into Hit; after that, each further 94 swaps between Hit and Redo.
		Hitable_382.AddTransition(new TransitionComponent(hfsm_, Hitable_382, 94, null, Hit_597));
		Hit_597.AddTransition(new TransitionComponent(hfsm_, Hit_597, 94, null, Redo_596));
		Redo_596.AddTransition(new TransitionComponent(hfsm_, Redo_596, 94, null, Hit_597));
		// Event 17 reaches Corpse Throw from Hit, Hitable, Out of Screen and Halt State.
		Hit_597.AddTransition(new TransitionComponent(hfsm_, Hit_597, 17, null, Corpse_Throw_598));
		Hitable_382.AddTransition(new TransitionComponent(hfsm_, Hitable_382, 17, null, Corpse_Throw_598));
		Hit_597.AddTransition(new TransitionComponent(hfsm_, Hit_597, 11, null, Hitable_382));
		// Initial leaves on code -1 for Out of Screen, and event 75 returns either Out of Screen
		// or Main to Initial.
		Initial_1086.AddTransition(new TransitionComponent(hfsm_, Initial_1086, -1, null, Out_of_Screen_355));
		Out_of_Screen_355.AddTransition(new TransitionComponent(hfsm_, Out_of_Screen_355, 75, null, Initial_1086));
		Main_356.AddTransition(new TransitionComponent(hfsm_, Main_356, 75, null, Initial_1086));
		// Choose Behaviour goes to spawning on 101 and to Shoot Start on 83 or 46. It pushes 46 on
		// Enter when no spawn is needed, so the spider shoots at once. One spawn loop is Choose,
		// then 101 to spawn, 11 to Stand, and 46 back to Choose. One shoot loop is Shoot Start,
		// then 11 to Shoot, 11 to Move Random, and 46 back to Choose.
		Choose_Behaviour_1190.AddTransition(new TransitionComponent(hfsm_, Choose_Behaviour_1190, 101, null, SPAWN_SPIDERS_1189));
		Stand_1191.AddTransition(new TransitionComponent(hfsm_, Stand_1191, 46, null, Choose_Behaviour_1190));
		SPAWN_SPIDERS_1189.AddTransition(new TransitionComponent(hfsm_, SPAWN_SPIDERS_1189, 46, null, Choose_Behaviour_1190));
		Choose_Behaviour_1190.AddTransition(new TransitionComponent(hfsm_, Choose_Behaviour_1190, 83, null, Shoot_Start_477));
		Choose_Behaviour_1190.AddTransition(new TransitionComponent(hfsm_, Choose_Behaviour_1190, 46, null, Shoot_Start_477));
		Move_Random_372.AddTransition(new TransitionComponent(hfsm_, Move_Random_372, 46, null, Choose_Behaviour_1190));
		Out_of_Screen_355.AddTransition(new TransitionComponent(hfsm_, Out_of_Screen_355, 17, null, Corpse_Throw_598));
		// Event 132 sends Out of Screen, Hit or Hitable to Halt State, which leaves on 46 to
		// Hitable or on 17 to Corpse Throw.
		Out_of_Screen_355.AddTransition(new TransitionComponent(hfsm_, Out_of_Screen_355, 132, null, Halt_State_1192));
		Hit_597.AddTransition(new TransitionComponent(hfsm_, Hit_597, 132, null, Halt_State_1192));
		Hitable_382.AddTransition(new TransitionComponent(hfsm_, Hitable_382, 132, null, Halt_State_1192));
		Halt_State_1192.AddTransition(new TransitionComponent(hfsm_, Halt_State_1192, 17, null, Corpse_Throw_598));
		Halt_State_1192.AddTransition(new TransitionComponent(hfsm_, Halt_State_1192, 46, null, Hitable_382));
		SPAWN_SPIDERS_1189.AddTransition(new TransitionComponent(hfsm_, SPAWN_SPIDERS_1189, 11, null, Stand_1191));
		Shoot_373.AddTransition(new TransitionComponent(hfsm_, Shoot_373, 11, null, Move_Random_372));

		// ROOT gets a null parent and parallel index 0 before it is installed as the machine's
		// root.
		ROOT.SetParentParallelIndex(null, 0); hfsm_.pRootState = ROOT;
		hfsm_.OnBeforeSettingHFSMState += new HFSMDelegate(hfsm_OnBeforeSettingHFSMState);

	}

	/// <summary>
	/// Writes the serialized spawner into the private field named "spawner" on both states through
	/// reflection. Renaming that field in either state class breaks this lookup.
	/// </summary>
	private void hfsm_OnBeforeSettingHFSMState(HFSM hfsm) {
		var type = SPAWN_SPIDERS_1189.GetType();
		ReflectionUtility.GetField(type, "spawner").SetValue(SPAWN_SPIDERS_1189, SPAWN_SPIDERS_spawner);

		type = Choose_Behaviour_1190.GetType();
		ReflectionUtility.GetField(type, "spawner").SetValue(Choose_Behaviour_1190, SPAWN_SPIDERS_spawner); 

		type = Corpse_Throw_598.GetType(); 
	}
}
