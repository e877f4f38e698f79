/*
 * Builds the IceSlipper enemy's hierarchical state machine in one pass: it creates each state,
 * names it and gives it an id, nests it under a parent, then wires event-coded transitions and
 * finally hands the root to the machine. The tree runs ROOT, Main, Behavior, with Out of Sense and
 * In Sense as sub-machines inside Behavior and the slip, flip and attack states as their siblings.
 * Hit, Die, Hit Redo and Dead sit beside Behavior under Main. Transitions are added only after
 * every state exists, because each TransitionComponent takes both its source and its target state.
 */
using ZenraRen;

public class IceSlipperHFSM : HFSMComponent {
	public IceSlipperHFSM() {

	}

	protected override void Initialization() {
		// One transform is shared by the machine and by every state built below.
		UnityEngine.Transform gameObjectTransform = transform;

		hfsm_ = new HFSM(gameObjectTransform);

		State root_state_ = new EmptyState();
		// The root is the only state here built with id -1 and with logging turned off. Like every
		// state that receives children in this method, it calls AddParallel before any AddChild
		// with index 0.
		root_state_.pIsLogEnabled = false;
		root_state_.InitializeStateBasics(gameObjectTransform, hfsm_, -1, "ROOT");
		root_state_.AddParallel();

		IceSlipperInitializeState _IceSlipperInitializeState_ = new IceSlipperInitializeState();
		_IceSlipperInitializeState_.InitializeStateBasics(gameObjectTransform, hfsm_, 224, "Wait Out of Screen");
		// Wait Out of Screen is not flagged true; it is reached through the transition from
		// Initial that is added below with event code -1.
		root_state_.AddChild(0, _IceSlipperInitializeState_);

		EnemyInScreenState _EnemyInScreenState_ = new EnemyInScreenState();
		_EnemyInScreenState_.InitializeStateBasics(gameObjectTransform, hfsm_, 340, "Main");
		_EnemyInScreenState_.AddParallel();

		EmptyState _EmptyState_ = new EmptyState();
		_EmptyState_.InitializeStateBasics(gameObjectTransform, hfsm_, 535, "Behavior");
		_EmptyState_.AddParallel();

		EnemyOutOfSenseState _EnemyOutOfSenseState_ = new EnemyOutOfSenseState();
		_EnemyOutOfSenseState_.InitializeStateBasics(gameObjectTransform, hfsm_, 428, "Out of Sense");
		_EnemyOutOfSenseState_.AddParallel();

		EnemyStandState _EnemyStandState_ = new EnemyStandState();
		_EnemyStandState_.InitializeStateBasics(gameObjectTransform, hfsm_, 430, "Stand");
		// Stand and Random Move alternate on event 46. Random Move is the child flagged true in
		// this region, and exactly one child per parent is flagged true throughout this method.
		_EnemyOutOfSenseState_.AddChild(0, _EnemyStandState_);

		EnemyRandomMoveState _EnemyRandomMoveState_ = new EnemyRandomMoveState();
		_EnemyRandomMoveState_.InitializeStateBasics(gameObjectTransform, hfsm_, 431, "Random Move");
		_EnemyOutOfSenseState_.AddChild(0, _EnemyRandomMoveState_, true);

		_EmptyState_.AddChild(0, _EnemyOutOfSenseState_, true);

		EnemyInSenseState _EnemyInSenseState_ = new EnemyInSenseState();
		_EnemyInSenseState_.InitializeStateBasics(gameObjectTransform, hfsm_, 429, "In Sense");
		_EnemyInSenseState_.AddParallel();

		IceSlipperAttackStartState _IceSlipperAttackStartState_ = new IceSlipperAttackStartState();
		_IceSlipperAttackStartState_.InitializeStateBasics(gameObjectTransform, hfsm_, 437, "Attack Start");
		_EnemyInSenseState_.AddChild(0, _IceSlipperAttackStartState_);

		EnemyMoveToPlayerState _EnemyMoveToPlayerState_ = new EnemyMoveToPlayerState();
		_EnemyMoveToPlayerState_.InitializeStateBasics(gameObjectTransform, hfsm_, 662, "Move To Player");
		_EnemyInSenseState_.AddChild(0, _EnemyMoveToPlayerState_, true);

		IceSlipperAttackEndState _IceSlipperAttackEndState_ = new IceSlipperAttackEndState();
		_IceSlipperAttackEndState_.InitializeStateBasics(gameObjectTransform, hfsm_, 702, "Attack End");
		_EnemyInSenseState_.AddChild(0, _IceSlipperAttackEndState_);

		// This is a second, separate EnemyRandomMoveState instance with its own id 703. Its event
		// 46 leads to Move To Player, not to Stand as the instance under Out of Sense does.
		EnemyRandomMoveState _MoveRandomState_ = new EnemyRandomMoveState();
		_MoveRandomState_.InitializeStateBasics(gameObjectTransform, hfsm_, 703, "Move Random");
		_EnemyInSenseState_.AddChild(0, _MoveRandomState_);

		_EmptyState_.AddChild(0, _EnemyInSenseState_);

		IceSlipperSlipState _IceSlipperSlipState_ = new IceSlipperSlipState();
		_IceSlipperSlipState_.InitializeStateBasics(gameObjectTransform, hfsm_, 701, "Slip");
		_EmptyState_.AddChild(0, _IceSlipperSlipState_);

		IceSlipperFlipState _IceSlipperFlipState_  = new IceSlipperFlipState();
		_IceSlipperFlipState_.InitializeStateBasics(gameObjectTransform, hfsm_, 700, "Attack to Flip");
		_EmptyState_.AddChild(0, _IceSlipperFlipState_);

		// Attack and the slip and flip states are siblings of In Sense under Behavior, not its
		// children. So Move To Player, Attack Start and then Attack crosses out of In Sense, and
		// Attack End brings control back into it.
		IceSlipperAttackState _IceSlipperAttackState_ = new IceSlipperAttackState();
		_IceSlipperAttackState_.InitializeStateBasics(gameObjectTransform, hfsm_, 438, "Attack");
		_EmptyState_.AddChild(0, _IceSlipperAttackState_);

		IceSlipperSlipToFlipState _IceSlipperSlipToFlipState_ = new IceSlipperSlipToFlipState();
		_IceSlipperSlipToFlipState_.InitializeStateBasics(gameObjectTransform, hfsm_, 1045, "Slip to Flip");
		_EmptyState_.AddChild(0, _IceSlipperSlipToFlipState_);

		IceSlipperFlipStandState _IceSlipperFlipStandState_ = new IceSlipperFlipStandState();
		_IceSlipperFlipStandState_.InitializeStateBasics(gameObjectTransform, hfsm_, 1046, "Flip Stand");
		_EmptyState_.AddChild(0, _IceSlipperFlipStandState_);

		IceSlipperFlipToStand _IceSlipperFlipToStand_ = new IceSlipperFlipToStand();
		_IceSlipperFlipToStand_.InitializeStateBasics(gameObjectTransform, hfsm_, 1047, "Flip to Stand");
		_EmptyState_.AddChild(0, _IceSlipperFlipToStand_);

		// Behavior is the child of Main flagged true; Hit, Die, Hit Redo and Dead are added after
		// it as its siblings.
		_EnemyInScreenState_.AddChild(0, _EmptyState_, true);

		EnemyHitState _EnemyHitState_ = new EnemyHitState();
		_EnemyHitState_.InitializeStateBasics(gameObjectTransform, hfsm_, 536, "Hit");
		_EnemyInScreenState_.AddChild(0, _EnemyHitState_);

		EnemyDieState _EnemyDieState_ = new EnemyDieState();
		_EnemyDieState_.InitializeStateBasics(gameObjectTransform, hfsm_, 562, "Die");
		_EnemyInScreenState_.AddChild(0, _EnemyDieState_);

		RedoState _RedoState_ = new RedoState();
		_RedoState_.InitializeStateBasics(gameObjectTransform, hfsm_, 563, "Hit Redo");
		_EnemyInScreenState_.AddChild(0, _RedoState_);

		EnemyDeadState _EnemyDeadState_ = new EnemyDeadState();
		_EnemyDeadState_.InitializeStateBasics(gameObjectTransform, hfsm_, 655, "Dead");

		// Dead gets no transition of its own in this method; Die reaches it on event 11.
		_EnemyInScreenState_.AddChild(0, _EnemyDeadState_);

		// Main is added with false and Initial below with true, so Initial is the only root child
		// flagged true.
		root_state_.AddChild(0, _EnemyInScreenState_, false);

		EmptyState _InitialState_ = new EmptyState();
		_InitialState_.InitializeStateBasics(gameObjectTransform, hfsm_, 1080, "Initial");
		root_state_.AddChild(0, _InitialState_, true);

		// The arguments are the machine, the source state, the event code, a null fourth argument
		// and the target state. One code can mean different moves in different states: 94 leads In
		// Sense to Hit, Attack to Attack to Flip, and Hit and Hit Redo to each other.
		_EnemyStandState_.AddTransition(new TransitionComponent(hfsm_, _EnemyStandState_, 46, null, _EnemyRandomMoveState_));
		_EnemyRandomMoveState_.AddTransition(new TransitionComponent(hfsm_, _EnemyRandomMoveState_, 46, null, _EnemyStandState_));
		_EnemyOutOfSenseState_.AddTransition(new TransitionComponent(hfsm_, _EnemyOutOfSenseState_, 35, null, _EnemyInSenseState_));
		_EnemyInSenseState_.AddTransition(new TransitionComponent(hfsm_, _EnemyInSenseState_, 36, null, _EnemyOutOfSenseState_));
		_IceSlipperInitializeState_.AddTransition(new TransitionComponent(hfsm_, _IceSlipperInitializeState_, 33, null, _EnemyInScreenState_));
		_EnemyHitState_.AddTransition(new TransitionComponent(hfsm_, _EnemyHitState_, 11, null, _EmptyState_));
		// Die is reached on event 17 both from Behavior and from Hit. The Behavior transition is
		// attached to the parent itself rather than to each of its children.
		_EmptyState_.AddTransition(new TransitionComponent(hfsm_, _EmptyState_, 17, null, _EnemyDieState_));
		_EnemyHitState_.AddTransition(new TransitionComponent(hfsm_, _EnemyHitState_, 17, null, _EnemyDieState_));
		// Hit and Hit Redo each move to the other on event 94, so repeated 94 events alternate
		// between the two.
		_EnemyHitState_.AddTransition(new TransitionComponent(hfsm_, _EnemyHitState_, 94, null, _RedoState_));
		_RedoState_.AddTransition(new TransitionComponent(hfsm_, _RedoState_, 94, null, _EnemyHitState_));
		_EnemyDieState_.AddTransition(new TransitionComponent(hfsm_, _EnemyDieState_, 11, null, _EnemyDeadState_));
		// Attack Start, a child of In Sense, moves on 11 to Attack, a child of Behavior.
		_IceSlipperAttackStartState_.AddTransition(new TransitionComponent(hfsm_, _IceSlipperAttackStartState_, 11, null, _IceSlipperAttackState_));
		_EnemyMoveToPlayerState_.AddTransition(new TransitionComponent(hfsm_, _EnemyMoveToPlayerState_, 46, null, _IceSlipperAttackStartState_));
		_IceSlipperFlipState_.AddTransition(new TransitionComponent(hfsm_, _IceSlipperFlipState_, 94, null, _IceSlipperSlipState_));
		_IceSlipperAttackState_.AddTransition(new TransitionComponent(hfsm_, _IceSlipperAttackState_, 11, null, _IceSlipperAttackEndState_));
		_IceSlipperAttackState_.AddTransition(new TransitionComponent(hfsm_, _IceSlipperAttackState_, 94, null, _IceSlipperFlipState_));
		_IceSlipperAttackEndState_.AddTransition(new TransitionComponent(hfsm_, _IceSlipperAttackEndState_, 11, null, _MoveRandomState_));
		_MoveRandomState_.AddTransition(new TransitionComponent(hfsm_, _MoveRandomState_, 46, null, _EnemyMoveToPlayerState_));
		// Out of Sense gets no 94 transition in this method; only In Sense is wired here to reach
		// Hit on that code.
		_EnemyInSenseState_.AddTransition(new TransitionComponent(hfsm_, _EnemyInSenseState_, 94, null, _EnemyHitState_));
		// The flip chain runs as follows: Attack to Flip goes to Flip Stand on 11. Flip Stand goes
		// to Flip to Stand on the 46 that its own timer pushes, or to Slip on 94. Slip goes to
		// Slip to Flip on 46, Slip to Flip goes to Flip to Stand on 11, and Flip to Stand returns
		// to In Sense on 11.
		_IceSlipperFlipState_.AddTransition(new TransitionComponent(hfsm_, _IceSlipperFlipState_, 11, null, _IceSlipperFlipStandState_));
		_IceSlipperFlipStandState_.AddTransition(new TransitionComponent(hfsm_, _IceSlipperFlipStandState_, 94, null, _IceSlipperSlipState_));
		_IceSlipperFlipStandState_.AddTransition(new TransitionComponent(hfsm_, _IceSlipperFlipStandState_, 46, null, _IceSlipperFlipToStand_));
		_IceSlipperFlipToStand_.AddTransition(new TransitionComponent(hfsm_, _IceSlipperFlipToStand_, 11, null, _EnemyInSenseState_));
		_IceSlipperSlipState_.AddTransition(new TransitionComponent(hfsm_, _IceSlipperSlipState_, 46, null, _IceSlipperSlipToFlipState_));
		_IceSlipperSlipToFlipState_.AddTransition(new TransitionComponent(hfsm_, _IceSlipperSlipToFlipState_, 11, null, _IceSlipperFlipToStand_));

		// Initial goes to Wait Out of Screen on code -1. Event 75 from Wait Out of Screen or from
		// Main returns to Initial, so the cycle of Initial, Wait Out of Screen and then Main on
		// event 33 can repeat.
		_InitialState_.AddTransition(new TransitionComponent(hfsm_, _InitialState_, -1, null, _IceSlipperInitializeState_));
		_IceSlipperInitializeState_.AddTransition(new TransitionComponent(hfsm_, _IceSlipperInitializeState_, 75, null, _InitialState_));
		_EnemyInScreenState_.AddTransition(new TransitionComponent(hfsm_, _EnemyInScreenState_, 75, null, _InitialState_));

		// This runs only after the whole tree and all transitions are in place; the root has no
		// parent, so null is passed.
		root_state_.SetParentParallelIndex(null, 0);
		// The machine receives its root as the very last step, after everything beneath it is
		// wired.
		hfsm_.pRootState = root_state_;
	}
}
