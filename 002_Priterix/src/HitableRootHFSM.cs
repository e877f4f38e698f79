/*
 * Builds the state hierarchy of a breakable root. A parallel ROOT holds Initial, which passes
 * straight to Behavior; Behavior holds In Room (Spawn, then Stand) and the two dying branches. An
 * ATTACKER_ROOT event sends In Room to Die and then Dead, DIE_AFTER_ROOT_DIED sends it to the dig
 * state and then Roots Destruction, and RESPAWN returns Behavior to Initial. States are created,
 * given their event codes, parented and linked, and the root state is assigned last.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Boss.DeadBois;
using Priterix.Enemy;


public class HitableRootHFSM : HFSMComponent
{
	protected override void Initialization ()
	{
		
		Transform pGameObjectTransform = this.transform;
		
		hfsm_ = new ZenraRen.HFSM(pGameObjectTransform);
		
		State root_1 = new EmptyState();
		root_1.pIsLogEnabled = false;
		root_1.InitializeStateBasics(pGameObjectTransform, hfsm_, -1, "ROOT");
		root_1.AddParallel();
		
		EmptyState state_1 = new EmptyState();
		state_1.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)DeadBoisNotificationsEnum.INITIAL, "Initial");
		// Initial, In Room and Spawn are the only children added with true, one under each parent,
		// which matches the entry path Initial, In Room, Spawn.
		root_1.AddChild(0, state_1, true);
		
		EmptyState state_2 = new EmptyState();
		state_2.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)DeadBoisNotificationsEnum.BEHAVIOR, "Behavior");
		state_2.AddParallel();
		
		EmptyState state_3 = new EmptyState();
		state_3.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)DeadBoisNotificationsEnum.IN_ROOM, "In Room");
		state_3.AddParallel();


        HitableRootSpawnState state_3_4 = new HitableRootSpawnState();
        state_3_4.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)DeadBoisNotificationsEnum.SPAWN, "Spawn");
        state_3.AddChild(0, state_3_4, true);

        HitableRootStandState state_3_5 = new HitableRootStandState();
        state_3_5.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)DeadBoisNotificationsEnum.STAND, "Stand");
        state_3.AddChild(0, state_3_5, false);
		
		state_2.AddChild(0, state_3, true);


        HitableRootDieState state_2_11 = new HitableRootDieState();
		state_2_11.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)DeadBoisNotificationsEnum.DIE, "Die");
		state_2.AddChild(0, state_2_11, false);
		
        HitableRootDeadState state_2_12 = new HitableRootDeadState();
        state_2_12.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)DeadBoisNotificationsEnum.DEAD, "Dead");
        state_2.AddChild(0, state_2_12, false);

        HitableRootDigAfterRootDied state_2_13 = new HitableRootDigAfterRootDied();
        state_2_13.pIsLogEnabled = true;
        state_2_13.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)DeadBoisNotificationsEnum.DIG_AFTER_ROOT_DIED, "Die After Root Died");
        state_2.AddChild(0, state_2_13, false);

        HitableRootDeadAfterRootDied state_2_14 = new HitableRootDeadAfterRootDied();
        state_2_14.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)DeadBoisNotificationsEnum.ROOT_DESTRUCTION, "Roots Destruction");
        state_2.AddChild(0, state_2_14, false);
		
		root_1.AddChild(0, state_2, false);
		
		// Initial has no behaviour of its own; this unconditional transition on code -1 moves it
		// on to Behavior.
		state_1.AddTransition(new TransitionComponent(hfsm_, state_1, -1, null, state_2,  new ICondition[0]));

        // These transitions sit on In Room rather than on Spawn or Stand, so either event leaves
        // whichever of the two is active.
        state_3.AddTransition(new TransitionComponent(hfsm_, state_3, (int)DeadBoisNotificationsEnum.ATTACKER_ROOT, null, state_2_11, new ICondition[0]));
        // ANIMATION_END_DONE drives three transitions; which one fires depends on whether Die,
        // Spawn or the dig state is the active source.
        state_2_11.AddTransition(new TransitionComponent(hfsm_, state_2_11, (int)DeadBoisNotificationsEnum.ANIMATION_END_DONE, null, state_2_12, new ICondition[0]));
        state_3_4.AddTransition(new TransitionComponent(hfsm_, state_3_4, (int)DeadBoisNotificationsEnum.ANIMATION_END_DONE, null, state_3_5, new ICondition[0]));

        state_3.AddTransition(new TransitionComponent(hfsm_, state_3, (int)DeadBoisNotificationsEnum.DIE_AFTER_ROOT_DIED, null, state_2_13, new ICondition[0]));
        state_2_13.AddTransition(new TransitionComponent(hfsm_, state_2_13, (int)DeadBoisNotificationsEnum.ANIMATION_END_DONE, null, state_2_14, new ICondition[0]));

        // Because it sits on Behavior, RESPAWN also leaves Die or the dig state before the root is
        // destroyed and restarts at Initial.
        state_2.AddTransition(new TransitionComponent(hfsm_, state_2, (int)DeadBoisNotificationsEnum.RESPAWN, null, state_1, new ICondition[0]));

		root_1.SetParentParallelIndex(null,0);
		
		// The root state is set only after every child and transition is in place.
		hfsm_.pRootState = root_1;
	}
}
