/*
 * Builds the boss's state machine once: it creates every state, nests them under a root and a Main
 * state, and wires event-driven transitions between them. Phase 1 starts from an intro, approaches
 * the player and, once in reach, chooses a branch or slide attack. Phase 2 backs away, digs, loops
 * root attacks, and goes back to chasing and branch attacks as roots are destroyed. Phase 3
 * alternates frost and normal attacks. Every phase state can move to Die, which leads to Dead. All
 * states share one transform and the hfsm_ instance, and the root is handed to hfsm_ only after
 * the whole tree is built.
 */
using UnityEngine;

using Priterix.Enemy;

using ZenraRen;

using Priterix.Boss.DeadBois;

/// <summary>
/// Fills the inherited hfsm_ field in Initialization and adds nothing else to the base component.
/// </summary>
public class DeadBoisHFSM : HFSMComponent 
{

	#region UNITY LIFECYCLE METHODS:

	#endregion

	#region PUBLIC METHODS:
	
	/// <summary>
	/// The order of steps matters here. hfsm_ must exist before any state is made, because every
	/// InitializeStateBasics call takes it. Each parent calls AddParallel before it gets children.
	/// Transitions are added only after every state exists, so each source and target can be
	/// referenced.
	/// </summary>
	protected override void Initialization() {
		Transform transform = base.transform;
		this.hfsm_ = new ZenraRen.HFSM(transform);
		
		ZenraRen.State state;
		ZenraRen.State state1;
		ZenraRen.State state2;
		ZenraRen.State state3;
		ZenraRen.State state4;
		ZenraRen.State state5;
		ZenraRen.State state6;
		ZenraRen.State state7;
		ZenraRen.State state8;
		ZenraRen.State state9;
		ZenraRen.State state10;
		
		ZenraRen.State state11;
		ZenraRen.State state12;
		ZenraRen.State state13;
		ZenraRen.State state14;
		ZenraRen.State state15;
		ZenraRen.State state16;
		ZenraRen.State state17;
		ZenraRen.State state18;
		
		ZenraRen.State state19;
		ZenraRen.State state20;
		ZenraRen.State state21;
		ZenraRen.State state22;
		ZenraRen.State state23;
		ZenraRen.State state24;
		ZenraRen.State state25;
		
		ZenraRen.State state26;
		ZenraRen.State state27;
		ZenraRen.State state28;
		ZenraRen.State state29;
		ZenraRen.State state30;
		ZenraRen.State state31;
		
		ZenraRen.State state32;
		ZenraRen.State state33;
		ZenraRen.State state34;
		ZenraRen.State state35;
		
		ZenraRen.State state36;
		ZenraRen.State state37;
		ZenraRen.State state38;
		
		ZenraRen.State state39;
		ZenraRen.State state40;
		ZenraRen.State state41;
		ZenraRen.State state42;
		
		ZenraRen.State state43;
		
		ZenraRen.State state44;
		ZenraRen.State state45;
		ZenraRen.State state46;
		ZenraRen.State state47;
		ZenraRen.State state48;
		
		ZenraRen.State state49;
		

		// Every transition gets this same null action and an empty condition array, so each one
		// here is told apart only by its source state, its event code and its target.
		ITransitionAction null_transition_action = null;
		
		
		// ROOT has two children, Main and Initial. Logging is switched off on this state only.
		state = new EmptyState();
		
		state.pIsLogEnabled = false;
		state.InitializeStateBasics(transform, hfsm_, -1, "ROOT");
		// Every state that receives children calls AddParallel first, and all children are then
		// added at index 0. In each parent, exactly one child is added with the last AddChild
		// argument set to true.
		state.AddParallel();
		
		state1 = new EmptyState();
		state1.InitializeStateBasics(transform, hfsm_, 552, "Main");
		state1.AddParallel();
		
		// Phase 1 Behavior pushes 99 once health is 800 or below. The transition registered on
		// state2 below turns that event into a move to Phase 2 Behavior.
		state2 = new DeadBoisPhase01Behavior();
		state2.InitializeStateBasics(transform, hfsm_, 429, "Phase 1 Behavior");
		state2.AddParallel();
		
		// In Reach pushes 103 or 104 on every update, depending on the current reach distance. Its
		// Should Attack child routes those events to the branch attack chain or the slide attack
		// chain.
		state3 = new DeadBoisInReachState();
		state3.InitializeStateBasics(transform, hfsm_, 433, "In Reach");
		state3.AddParallel();
		
		state4 = new EmptyState();
		state4.InitializeStateBasics(transform, hfsm_, 438, "Should  Attack");
		state3.AddChild(0, state4, true);
		
		state2.AddChild(0, state3, false);
		
		// First Time Out of Reach starts at Stand. On 46 it goes from Stand to Pull Out, and on 11
		// from Pull Out to Move to Target.
		state5 = new EnemyOutOfReachState();
		state5.InitializeStateBasics(transform, hfsm_, 432, "First Time Out of Reach");
		state5.AddParallel();
		
		state6 = new EnemyMoveToPlayerState();
		state6.InitializeStateBasics(transform, hfsm_, 434, "Move to Target");
		
		state5.AddChild(0, state6, false);
		
		state7 = new EnemyStandState();
		state7.InitializeStateBasics(transform, hfsm_, 435, "Stand");
		
		state5.AddChild(0, state7, true);
		
		state8 = new DeadBoisPullOutState();
		state8.InitializeStateBasics(transform, hfsm_, 746, "Pull Out");
		
		state5.AddChild(0, state8, false);
		
		state2.AddChild(0, state5, false);
		
		state9 = new EmptyState();
		state9.InitializeStateBasics(transform, hfsm_, 731, "Phase 01 Intro");
		
		// The intro is the flagged child of Phase 1. It leaves for First Time Out of Reach through
		// a transition registered with code -1.
		state2.AddChild(0, state9, true);
		
		// The attack states are siblings of In Reach under Phase 1, and every attack chain ends in
		// state17 rather than in the first-time state.
		state10 = new DeadBoisBranchAttackState();
		state10.InitializeStateBasics(transform, hfsm_, 749, "Branch Attack State");
		
		state2.AddChild(0, state10, false);
		
		state11 = new DeadBoisBranchAttackStart();
		state11.InitializeStateBasics(transform, hfsm_, 748, "Branch Attack Start");
		
		state2.AddChild(0, state11, false);
		
		state12 = new DeadBoisSlideAttack01Start();
		state12.InitializeStateBasics(transform, hfsm_, 752, "Slide Attack 01 Start");
		
		state2.AddChild(0, state12, false);
		
		state13 = new DeadBoisSlideAttack01State();
		state13.InitializeStateBasics(transform, hfsm_, 753, "Slid Attack 01 State");
		
		state2.AddChild(0, state13, false);
		
		state14 = new DeadBoisSlideAttackSelectState();
		state14.InitializeStateBasics(transform, hfsm_, 1000, "Slide Attack Select");
		
		state2.AddChild(0, state14, false);
		
		state15 = new DeadBoisSlideAttack02State();
		state15.InitializeStateBasics(transform, hfsm_, 1002, "Slide Attack 02 State");
		
		state2.AddChild(0, state15, false);
		
		state16 = new DeadBoisSlideAttack02Start();
		state16.InitializeStateBasics(transform, hfsm_, 1003, "Slide Attack 02 Start");
		
		state2.AddChild(0, state16, false);
		
		// This second Out of Reach holds only Move To Player. After an attack the boss therefore
		// chases straight away, with no Stand or Pull Out step.
		state17 = new EnemyOutOfReachState();
		state17.InitializeStateBasics(transform, hfsm_, 1004, "Out Of Reach");
		state17.AddParallel();
		
		state18 = new EnemyMoveToPlayerState();
		state18.InitializeStateBasics(transform, hfsm_, 1008, "Move To Player");
		
		state17.AddChild(0, state18, true);
		
		state2.AddChild(0, state17, false);
		
		// Phase 1 is the flagged child of Main. Phase 2, Phase 3, Die and Dead are added
		// unflagged.
		state1.AddChild(0, state2, true);
		
		// Phase 2 begins at Move Away From Player, which pushes 37 after a random time. That event
		// leads to Root Attack Initialize, and its Root Attack Start moves on 11 into the Root
		// Attack loop.
		state19 = new DeadBoisPhase02Behavior();
		state19.InitializeStateBasics(transform, hfsm_, 714, "Phase 2 Behavior");
		state19.AddParallel();
		
		state20 = new EmptyState();
		state20.InitializeStateBasics(transform, hfsm_, 715, "Root Attack Initialize");
		state20.AddParallel();
		
		state21 = new DeadBoisRootAttackStart();
		state21.InitializeStateBasics(transform, hfsm_, 716, "Root Attack Start");
		
		state20.AddChild(0, state21, true);
		
		state19.AddChild(0, state20, false);
		
		state22 = new EmptyState();
		state22.InitializeStateBasics(transform, hfsm_, 730, "Phase 02 Intro");
		
		state19.AddChild(0, state22, false);
		
		state23 = new DeadBoisMoveFarFromPlayer();
		state23.InitializeStateBasics(transform, hfsm_, 757, "Move Away From Player");
		
		state19.AddChild(0, state23, true);
		
		state24 = new EnemyOutOfReachState();
		state24.InitializeStateBasics(transform, hfsm_, 758, "Out of Reach");
		state24.AddParallel();
		
		state25 = new EnemyMoveToPlayerState();
		state25.InitializeStateBasics(transform, hfsm_, 759, "Move to Player");
		
		state24.AddChild(0, state25, true);
		
		state19.AddChild(0, state24, false);
		
		state26 = new DeadBoisPullOutState();
		state26.InitializeStateBasics(transform, hfsm_, 761, "Pull Out");
		
		state19.AddChild(0, state26, false);
		
		// Phase 2 uses the generic EnemyInReachState here. Its Should Attack leaves through a -1
		// transition straight to Branch Attack Start, so no slide attack is wired in this phase.
		state27 = new EnemyInReachState();
		state27.InitializeStateBasics(transform, hfsm_, 762, "In Reach");
		state27.AddParallel();
		
		state28 = new EmptyState();
		state28.InitializeStateBasics(transform, hfsm_, 765, "Should Attack");
		
		state27.AddChild(0, state28, true);
		
		state19.AddChild(0, state27, false);
		
		state29 = new DeadBoisBranchAttackStart();
		state29.InitializeStateBasics(transform, hfsm_, 766, "Branch Attack Start");
		
		state19.AddChild(0, state29, false);
		
		state30 = new DeadBoisBranchAttackState();
		state30.InitializeStateBasics(transform, hfsm_, 767, "Branch Attack");
		
		state19.AddChild(0, state30, false);
		
		// Root Attack counts tagged roots on every update. A drop in the count pushes 105, which
		// leads to Pull Out and then chasing. An empty count pushes 106, which leads to After All
		// Roots Destroyed.
		state31 = new DeadBoisRootAttackBehavior();
		state31.InitializeStateBasics(transform, hfsm_, 1014, "Root Attack");
		state31.AddParallel();
		
		// Two instances each of Root Attack State and Stand form a four-step loop: state32 goes to
		// state34 on 11, then to state33 on 46, then to state35 on 11, then back to state32 on 46.
		state32 = new DeadBoisRootAttackState();
		state32.InitializeStateBasics(transform, hfsm_, 1015, "Root Attack State");
		
		state31.AddChild(0, state32, true);
		
		state33 = new DeadBoisRootAttackState();
		state33.InitializeStateBasics(transform, hfsm_, 1016, "Root Attack State");
		
		state31.AddChild(0, state33, false);
		
		state34 = new EnemyStandState();
		state34.InitializeStateBasics(transform, hfsm_, 1020, "Stand");
		
		state31.AddChild(0, state34, false);
		
		state35 = new EnemyStandState();
		state35.InitializeStateBasics(transform, hfsm_, 1021, "Stand");
		
		state31.AddChild(0, state35, false);
		
		state19.AddChild(0, state31, false);
		
		state36 = new DeadBoisAfterRootDestructionState();
		state36.InitializeStateBasics(transform, hfsm_, 1023, "After All Roots Destroyed");
		
		state19.AddChild(0, state36, false);
		
		state1.AddChild(0, state19, false);
		
		// Phase 3 starts in Out of Reach at Stand. Its Should Attack takes 98 to the frost chain
		// or 97 to the normal chain, and both chains return to Out of Reach on 11.
		state37 = new EmptyState();
		state37.InitializeStateBasics(transform, hfsm_, 727, "Phase 03");
		state37.AddParallel();
		
		state38 = new EnemyOutOfReachState();
		state38.InitializeStateBasics(transform, hfsm_, 732, "Out of Reach");
		state38.AddParallel();
		
		state39 = new EnemyStandState();
		state39.InitializeStateBasics(transform, hfsm_, 733, "Stand");
		
		state38.AddChild(0, state39, true);
		
		state40 = new EnemyMoveToPlayerState();
		state40.InitializeStateBasics(transform, hfsm_, 745, "Move To Player");
		
		state38.AddChild(0, state40, false);
		
		state37.AddChild(0, state38, true);
		
		state41 = new ScorpionReachState();
		state41.InitializeStateBasics(transform, hfsm_, 736, "In Reach");
		state41.AddParallel();
		
		state42 = new EmptyState();
		state42.InitializeStateBasics(transform, hfsm_, 737, "Should Attack");
		
		state41.AddChild(0, state42, true);
		
		state37.AddChild(0, state41, false);
		
		state43 = new ScorpionFrostAttackStart();
		state43.InitializeStateBasics(transform, hfsm_, 738, "Frost Attack Start");
		
		state37.AddChild(0, state43, false);
		
		state44 = new ScorpionFrostAttackState();
		state44.InitializeStateBasics(transform, hfsm_, 739, "Frost Attack");
		
		state37.AddChild(0, state44, false);
		
		state45 = new ScorpionNormalAttackStartState();
		state45.InitializeStateBasics(transform, hfsm_, 740, "Normal Attack Start");
		
		state37.AddChild(0, state45, false);
		
		state46 = new ScorpionNormalAttackState();
		state46.InitializeStateBasics(transform, hfsm_, 741, "Normal Attack");
		
		state37.AddChild(0, state46, false);
		
		state1.AddChild(0, state37, false);
		
		// Die and Dead sit directly under Main, so each of the three phase states can reach Die
		// with its own transition on 17.
		state47 = new EnemyDieState();
		state47.InitializeStateBasics(transform, hfsm_, 728, "Die");
		
		state1.AddChild(0, state47, false);
		
		state48 = new EnemyDeadState();
		state48.InitializeStateBasics(transform, hfsm_, 729, "Dead");
		
		state1.AddChild(0, state48, false);
		
		state.AddChild(0, state1, false);
		
		// Initial is the flagged child of ROOT. Its -1 transition enters Main, and Main comes back
		// to Initial on 75.
		state49 = new EmptyState();
		state49.InitializeStateBasics(transform, hfsm_, 553, "Initial");
		
		state.AddChild(0, state49, true);
		
		
		state49.AddTransition(new TransitionComponent(
			hfsm_, 
			state49, 
			-1, 
			null_transition_action, 
			state1,
			new ICondition[] {}
		));
		
		// On 39 the first-time approach hands over to Phase 1's In Reach.
		state5.AddTransition(new TransitionComponent(
			hfsm_, 
			state5, 
			39, 
			null_transition_action, 
			state3,
			new ICondition[] {}
		));
		
		// 99 comes from DeadBoisPhase01Behavior.Update once health is at or below 800.
		state2.AddTransition(new TransitionComponent(
			hfsm_, 
			state2, 
			99, 
			null_transition_action, 
			state19,
			new ICondition[] {}
		));
		
		// Each phase state gets its own copy of this move to Die on 17.
		state2.AddTransition(new TransitionComponent(
			hfsm_, 
			state2, 
			17, 
			null_transition_action, 
			state47,
			new ICondition[] {}
		));
		
		state19.AddTransition(new TransitionComponent(
			hfsm_, 
			state19, 
			17, 
			null_transition_action, 
			state47,
			new ICondition[] {}
		));
		
		state37.AddTransition(new TransitionComponent(
			hfsm_, 
			state37, 
			17, 
			null_transition_action, 
			state47,
			new ICondition[] {}
		));
		
		// Die moves on to Dead on 11.
		state47.AddTransition(new TransitionComponent(
			hfsm_, 
			state47, 
			11, 
			null_transition_action, 
			state48,
			new ICondition[] {}
		));
		
		// Phase 3 keeps the same approach and attack loop pattern as Phase 1. It goes to In Reach
		// on 39 and comes back on 87.
		state38.AddTransition(new TransitionComponent(
			hfsm_, 
			state38, 
			39, 
			null_transition_action, 
			state41,
			new ICondition[] {}
		));
		
		state42.AddTransition(new TransitionComponent(
			hfsm_, 
			state42, 
			98, 
			null_transition_action, 
			state43,
			new ICondition[] {}
		));
		
		state43.AddTransition(new TransitionComponent(
			hfsm_, 
			state43, 
			11, 
			null_transition_action, 
			state44,
			new ICondition[] {}
		));
		
		state44.AddTransition(new TransitionComponent(
			hfsm_, 
			state44, 
			11, 
			null_transition_action, 
			state38,
			new ICondition[] {}
		));
		
		state42.AddTransition(new TransitionComponent(
			hfsm_, 
			state42, 
			97, 
			null_transition_action, 
			state45,
			new ICondition[] {}
		));
		
		state45.AddTransition(new TransitionComponent(
			hfsm_, 
			state45, 
			11, 
			null_transition_action, 
			state46,
			new ICondition[] {}
		));
		
		state46.AddTransition(new TransitionComponent(
			hfsm_, 
			state46, 
			11, 
			null_transition_action, 
			state38,
			new ICondition[] {}
		));
		
		state39.AddTransition(new TransitionComponent(
			hfsm_, 
			state39, 
			46, 
			null_transition_action, 
			state40,
			new ICondition[] {}
		));
		
		state40.AddTransition(new TransitionComponent(
			hfsm_, 
			state40, 
			46, 
			null_transition_action, 
			state39,
			new ICondition[] {}
		));
		
		state41.AddTransition(new TransitionComponent(
			hfsm_, 
			state41, 
			87, 
			null_transition_action, 
			state38,
			new ICondition[] {}
		));
		
		state7.AddTransition(new TransitionComponent(
			hfsm_, 
			state7, 
			46, 
			null_transition_action, 
			state8,
			new ICondition[] {}
		));
		
		state8.AddTransition(new TransitionComponent(
			hfsm_, 
			state8, 
			11, 
			null_transition_action, 
			state6,
			new ICondition[] {}
		));
		
		// DeadBoisInReachState pushes 103 when the reach distance is below 4, for example 2.5,
		// which starts the branch attack.
		state4.AddTransition(new TransitionComponent(
			hfsm_, 
			state4, 
			103, 
			null_transition_action, 
			state11,
			new ICondition[] {}
		));
		
		// Each attack start state hands over to its attack state on 11.
		state11.AddTransition(new TransitionComponent(
			hfsm_, 
			state11, 
			11, 
			null_transition_action, 
			state10,
			new ICondition[] {}
		));
		
		state12.AddTransition(new TransitionComponent(
			hfsm_, 
			state12, 
			11, 
			null_transition_action, 
			state13,
			new ICondition[] {}
		));
		
		// 37 comes from DeadBoisMoveFarFromPlayer once its random duration has passed.
		state23.AddTransition(new TransitionComponent(
			hfsm_, 
			state23, 
			37, 
			null_transition_action, 
			state20,
			new ICondition[] {}
		));
		
		// After a root is destroyed, Phase 2 pulls out and then chases.
		state26.AddTransition(new TransitionComponent(
			hfsm_, 
			state26, 
			11, 
			null_transition_action, 
			state24,
			new ICondition[] {}
		));
		
		state24.AddTransition(new TransitionComponent(
			hfsm_, 
			state24, 
			39, 
			null_transition_action, 
			state27,
			new ICondition[] {}
		));
		
		state27.AddTransition(new TransitionComponent(
			hfsm_, 
			state27, 
			87, 
			null_transition_action, 
			state24,
			new ICondition[] {}
		));
		
		// The -1 transition sends Phase 2's Should Attack straight to the branch attack, with no
		// choice between attacks.
		state28.AddTransition(new TransitionComponent(
			hfsm_, 
			state28, 
			-1, 
			null_transition_action, 
			state29,
			new ICondition[] {}
		));
		
		state29.AddTransition(new TransitionComponent(
			hfsm_, 
			state29, 
			11, 
			null_transition_action, 
			state30,
			new ICondition[] {}
		));
		
		state14.AddTransition(new TransitionComponent(
			hfsm_, 
			state14, 
			80, 
			null_transition_action, 
			state12,
			new ICondition[] {}
		));
		
		// DeadBoisInReachState pushes 104 when the reach distance is 4 or more, for example 5.2.
		// That sends Should Attack to Slide Attack Select, which leaves on 80 for slide 01 or on
		// 81 for slide 02.
		state4.AddTransition(new TransitionComponent(
			hfsm_, 
			state4, 
			104, 
			null_transition_action, 
			state14,
			new ICondition[] {}
		));
		
		state14.AddTransition(new TransitionComponent(
			hfsm_, 
			state14, 
			81, 
			null_transition_action, 
			state16,
			new ICondition[] {}
		));
		
		state16.AddTransition(new TransitionComponent(
			hfsm_, 
			state16, 
			11, 
			null_transition_action, 
			state15,
			new ICondition[] {}
		));
		
		state17.AddTransition(new TransitionComponent(
			hfsm_, 
			state17, 
			39, 
			null_transition_action, 
			state3,
			new ICondition[] {}
		));
		
		// In Reach pushes 87 when its periodic range check fails. That returns the boss to the
		// chase, and 39 on state17 brings it back.
		state3.AddTransition(new TransitionComponent(
			hfsm_, 
			state3, 
			87, 
			null_transition_action, 
			state17,
			new ICondition[] {}
		));
		
		// Both slide chains and the branch chain end in the same chasing state.
		state13.AddTransition(new TransitionComponent(
			hfsm_, 
			state13, 
			11, 
			null_transition_action, 
			state17,
			new ICondition[] {}
		));
		
		state15.AddTransition(new TransitionComponent(
			hfsm_, 
			state15, 
			11, 
			null_transition_action, 
			state17,
			new ICondition[] {}
		));
		
		state10.AddTransition(new TransitionComponent(
			hfsm_, 
			state10, 
			11, 
			null_transition_action, 
			state17,
			new ICondition[] {}
		));
		
		state9.AddTransition(new TransitionComponent(
			hfsm_, 
			state9, 
			-1, 
			null_transition_action, 
			state5,
			new ICondition[] {}
		));
		
		// Root Attack Start moves on 11 into the Root Attack loop.
		state21.AddTransition(new TransitionComponent(
			hfsm_, 
			state21, 
			11, 
			null_transition_action, 
			state31,
			new ICondition[] {}
		));
		
		// 105 and 106 both come from DeadBoisRootAttackBehavior. When the last root is destroyed,
		// both can be pushed in the same update, 106 first.
		state31.AddTransition(new TransitionComponent(
			hfsm_, 
			state31, 
			105, 
			null_transition_action, 
			state26,
			new ICondition[] {}
		));
		
		state32.AddTransition(new TransitionComponent(
			hfsm_, 
			state32, 
			11, 
			null_transition_action, 
			state34,
			new ICondition[] {}
		));
		
		state34.AddTransition(new TransitionComponent(
			hfsm_, 
			state34, 
			46, 
			null_transition_action, 
			state33,
			new ICondition[] {}
		));
		
		state33.AddTransition(new TransitionComponent(
			hfsm_, 
			state33, 
			11, 
			null_transition_action, 
			state35,
			new ICondition[] {}
		));
		
		state35.AddTransition(new TransitionComponent(
			hfsm_, 
			state35, 
			46, 
			null_transition_action, 
			state32,
			new ICondition[] {}
		));
		
		// After a Phase 2 branch attack the boss backs away again, and that leads back into
		// another root attack.
		state30.AddTransition(new TransitionComponent(
			hfsm_, 
			state30, 
			11, 
			null_transition_action, 
			state23,
			new ICondition[] {}
		));
		
		state31.AddTransition(new TransitionComponent(
			hfsm_, 
			state31, 
			106, 
			null_transition_action, 
			state36,
			new ICondition[] {}
		));
		
		// After the roots are gone, Phase 2 goes on chasing through Out of Reach.
		state36.AddTransition(new TransitionComponent(
			hfsm_, 
			state36, 
			11, 
			null_transition_action, 
			state24,
			new ICondition[] {}
		));
		
		// On 75, Main returns to Initial, whose -1 transition then re-enters Main.
		state1.AddTransition(new TransitionComponent(
			hfsm_, 
			state1, 
			75, 
			null_transition_action, 
			state49,
			new ICondition[] {}
		));
		
		
		// The root has no parent, so it gets null with parallel index 0. The finished tree is
		// assigned to hfsm_ only after this step.
		state.SetParentParallelIndex(null, 0);
		hfsm_.pRootState = state;
	}
	#endregion	

}
