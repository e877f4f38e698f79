/*
 * Builds the hierarchical state machine for a player character at startup and feeds inspector-set
 * assets into three of its states. Initialization creates each state, gives it an id and a display
 * name, and nests it under its parent. It then registers event-numbered transitions, some guarded
 * by conditions, and finally installs ROOT as the machine's root. Three states are also kept in
 * fields, so that hfsm_OnBeforeSettingHFSMState, subscribed at the end of Initialization, can push
 * the serialized animator, curve and effect values into them by reflection. Under ROOT sit
 * Initial, Die, Dead, Halt and MainParallel, which holds the movement, shield, attack, roll and
 * soul states.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Utilities;
using System;

public class Son01HFSM : HFSMComponent
{
	/// <summary>
	/// Inspector-set values that hfsm_OnBeforeSettingHFSMState copies into state objects; each
	/// field's prefix names the state it is written into.
	/// </summary>
	[SerializeField] private Priterix.Effect.EffectAssetPackage Shield_Parent_m_effectPackage;

    [SerializeField] Animator primary_weapon_animator_;
    [SerializeField] AnimatorTimeApplierComponent PrimaryAttack_weapon_animator_time_applier_;

	[SerializeField] private AnimationCurve Roll_move_curve_;
    [SerializeField] private Priterix.Effect.EffectAssetPackage Roll_effectPackage_;

	/// <summary>
	/// Filled inside Initialization alongside the same-named locals and read by the reflection
	/// handler, so they stay null until Initialization has run.
	/// </summary>
	FatherAbilityParentState Shield_Parent_306;
	FatherPrimaryAttack01State PrimaryAttack_313;
	JohnRollState Roll_1123;

	protected override void Initialization()
	{
		// Every state and condition below is initialized with this same transform.
		Transform go = transform;

		hfsm_ = new HFSM(go);

		// Each state is built in its own block: construct it, call InitializeStateBasics with the
		// machine, a numeric id matching the variable suffix and a display name, then call
		// AddParallel once if it will get children; ROOT alone takes -1 as its id.
		EmptyState ROOT_0;
		{
			EmptyState state = new EmptyState();
			state.InitializeStateBasics(go, hfsm_, -1, "ROOT");
			state.AddParallel();

			ROOT_0 = state;
		}

		EmptyState MainParallel_188;
		{
			EmptyState state = new EmptyState();
			state.InitializeStateBasics(go, hfsm_, 188, "MainParallel");
			state.AddParallel();

			MainParallel_188 = state;
		}
		// Every AddChild here uses index 0, and the last argument is true for exactly one child
		// per parent (StandMoveParent here; StandMoveInitial, the Shield select state,
		// PrimaryAttack and Initial elsewhere), false for the rest.
		ROOT_0.AddChild(0, MainParallel_188, false);

		PlayerStandMoveParentState StandMoveParent_247;
		{
			PlayerStandMoveParentState state = new PlayerStandMoveParentState();
			state.InitializeStateBasics(go, hfsm_, 247, "StandMoveParent");
			state.AddParallel();

			StandMoveParent_247 = state;
		}
		MainParallel_188.AddChild(0, StandMoveParent_247, true);

		PlayerStandState Stand_192;
		{
			PlayerStandState state = new PlayerStandState();
			state.InitializeStateBasics(go, hfsm_, 192, "Stand");

			Stand_192 = state;
		}
		StandMoveParent_247.AddChild(0, Stand_192,                  false);

		PlayerMoveState Move_193;
		{
			PlayerMoveState state = new PlayerMoveState();
			state.InitializeStateBasics(go, hfsm_, 193, "Move");

			Move_193 = state;
		}
		StandMoveParent_247.AddChild(0, Move_193,                   false);

		PlayerStandMoveSelectState StandMoveInitial_250;
		{
			PlayerStandMoveSelectState state = new PlayerStandMoveSelectState();
			state.InitializeStateBasics(go, hfsm_, 250, "StandMoveInitial");

			StandMoveInitial_250 = state;
		}
		// This select state is the child flagged true, and its transitions on events 70 and 73
		// choose among the four stand and move children using the sheathed conditions.
		StandMoveParent_247.AddChild(0, StandMoveInitial_250,       true);

		PlayerStandSheathedState StandSheathed_1021;
		{
			PlayerStandSheathedState state = new PlayerStandSheathedState();
			state.InitializeStateBasics(go, hfsm_, 1021, "StandSheathed");

			StandSheathed_1021 = state;
		}
		StandMoveParent_247.AddChild(0, StandSheathed_1021,         false);

		PlayerMoveSheathedState MoveSheathed_1022;
		{
			PlayerMoveSheathedState state = new PlayerMoveSheathedState();
			state.InitializeStateBasics(go, hfsm_, 1022, "MoveSheathed");

			MoveSheathed_1022 = state;
		}
		StandMoveParent_247.AddChild(0, MoveSheathed_1022,          false);

		FatherAbilityParentState Shield_Parent_306;
		{
			FatherAbilityParentState state = new FatherAbilityParentState();
			state.InitializeStateBasics(go, hfsm_, 306, "Shield Parent");
			state.AddParallel();

			// The local shadows the field of the same name; the chained assignment fills both, and
			// the handler later reads the field, so dropping this.Shield_Parent_306 would leave it
			// null there.
			this.Shield_Parent_306 = Shield_Parent_306 = state;
		}
		MainParallel_188.AddChild(0, Shield_Parent_306,false);

		PlayerStandMoveSelectState StandMoveInitial_307;
		{
			PlayerStandMoveSelectState state = new PlayerStandMoveSelectState();
			state.InitializeStateBasics(go, hfsm_, 307, "Stand Move Select");

			StandMoveInitial_307 = state;
		}
		// Shield Parent repeats the StandMoveParent pattern, with its own select state leading
		// into stand and move variants.
		Shield_Parent_306.AddChild(0, StandMoveInitial_307,         true);

		FatherAbilityInStandState in_Stand_308;
		{
			FatherAbilityInStandState state = new FatherAbilityInStandState();
			state.InitializeStateBasics(go, hfsm_, 308, "Ability in Stand");

			in_Stand_308 = state;
		}
        Shield_Parent_306.AddChild(0,                               in_Stand_308,   false);

		FatherAbilityInMoveState in_Move_309;
		{
			FatherAbilityInMoveState state = new FatherAbilityInMoveState();
			state.InitializeStateBasics(go, hfsm_, 309, "Ability in Move");

			in_Move_309 = state;
		}
        Shield_Parent_306.AddChild(0,                               in_Move_309,    false);

        FatherPrimaryAttackParentState PrimaryAttackParent_315;
        {
            FatherPrimaryAttackParentState state = new FatherPrimaryAttackParentState();
            state.InitializeStateBasics(go, hfsm_, 315, "PrimaryAttackParent");
            state.AddParallel();

            PrimaryAttackParent_315 = state;
        }
        MainParallel_188.AddChild(0, PrimaryAttackParent_315, false);

        FatherPrimaryAttack01State PrimaryAttack_313;
        {
            FatherPrimaryAttack01State state = new FatherPrimaryAttack01State();
            state.InitializeStateBasics(go, hfsm_, 313, "PrimaryAttack");

            // Also stored in the field, so that the reflection handler can give it the weapon
            // animator values.
            this.PrimaryAttack_313 = PrimaryAttack_313 = state;
        }
        PrimaryAttackParent_315.AddChild(0,                    PrimaryAttack_313                         , true);

        JohnPrimaryAttackTransitionState PrimaryAttackTransition_1126;
        {
            JohnPrimaryAttackTransitionState state = new JohnPrimaryAttackTransitionState();
            state.InitializeStateBasics(go, hfsm_, 1126, "PrimaryAttackTransition");

            PrimaryAttackTransition_1126 = state;
        }
        PrimaryAttackParent_315.AddChild(0,                    PrimaryAttackTransition_1126              , false);

		PlayerPauseState Pause_704;
		{
			PlayerPauseState state = new PlayerPauseState();
			state.InitializeStateBasics(go, hfsm_, 704, "Pause");

			Pause_704 = state;
		}
		MainParallel_188.AddChild(0, Pause_704, false);

		JohnRollState Roll_1123;
		{
		    JohnRollState state = new JohnRollState();
		    state.InitializeStateBasics(go, hfsm_, 1123, "Roll");

			// Stored in the field so the handler can set its move curve and effect package.
			this.Roll_1123 = Roll_1123 = state;
		}
		MainParallel_188.AddChild(0, Roll_1123, false);

		// ShieldSlam, ShieldDash and RollToRoll are plain EmptyState instances; their behaviour
		// comes only from the transitions registered for them below.
		EmptyState ShieldSlam_1124;
		{
			EmptyState state = new EmptyState();
			state.InitializeStateBasics(go, hfsm_, 1124, "ShieldSlam");

			ShieldSlam_1124 = state;
		}
		MainParallel_188.AddChild(0, ShieldSlam_1124, false);

		EmptyState ShieldDash_1125;
		{
			EmptyState state = new EmptyState();
			state.InitializeStateBasics(go, hfsm_, 1125, "ShieldDash");

			ShieldDash_1125 = state;
		}
		MainParallel_188.AddChild(0, ShieldDash_1125, false);

        EmptyState RollToRoll_1129;
        {
            EmptyState state = new EmptyState();
            state.InitializeStateBasics(go, hfsm_, 1129, "RollToRoll");

            RollToRoll_1129 = state;
        }
        MainParallel_188.AddChild(0, RollToRoll_1129, false);

        JohnSoulSacrificeState SoulSacrifice_1130;
		{
			JohnSoulSacrificeState state = new JohnSoulSacrificeState();
			state.InitializeStateBasics(go, hfsm_, 1130, "SoulSacrifice");

			SoulSacrifice_1130 = state;
		}
		MainParallel_188.AddChild(0, SoulSacrifice_1130, false);

		PlayerSoulInterationState SoulInteraction_1131;
		{
			PlayerSoulInterationState state = new PlayerSoulInterationState();
			state.InitializeStateBasics(go, hfsm_, 1131, "SoulInteraction");

			SoulInteraction_1131 = state;
		}
		MainParallel_188.AddChild(0, SoulInteraction_1131, false);

		// Initial, Die, Dead and Halt are siblings of MainParallel directly under ROOT, not
		// children of it.
		PlayerInitialState Initial_310;
		{
			PlayerInitialState state = new PlayerInitialState();
			state.InitializeStateBasics(go, hfsm_, 310, "Initial");

			Initial_310 = state;
		}
		ROOT_0.AddChild(0, Initial_310,  true);

		PlayerDieState Die_542;
		{
			PlayerDieState state = new PlayerDieState();
			state.InitializeStateBasics(go, hfsm_, 542, "Die");

			Die_542 = state;
		}
		ROOT_0.AddChild(0, Die_542,      false);

		PlayerDeadState Dead_543;
		{
			PlayerDeadState state = new PlayerDeadState();
			state.InitializeStateBasics(go, hfsm_, 543, "Dead");

			Dead_543 = state;
		}
		ROOT_0.AddChild(0, Dead_543,     false);

		HaltState HaltState_1128;
		{
			HaltState state = new HaltState();
			state.InitializeStateBasics(go, hfsm_, 1128, "Halt State");

			HaltState_1128 = state;
		}
		ROOT_0.AddChild(0, HaltState_1128,     false);



		// Transitions are registered only after the whole tree exists, because each
		// TransitionComponent takes both endpoint states; the arguments are machine, source, event
		// number, a null slot, target and conditions.
		Move_193.AddTransition(new TransitionComponent(hfsm_, Move_193, 2, null, Stand_192,   new ICondition[0]));


		{
			// Each condition is initialized with the same source and target as the transition it
			// guards. This pairs with the PlayerIsSheathedCondition transitions added later on
			// events 70 and 73, so the select state goes to Stand or Move when not sheathed and to
			// the sheathed variants when sheathed.
			ICondition[] conditions = new ICondition[1]{ new PlayerNotSheathedCondition() };
			conditions[0].Initialize(go, StandMoveInitial_250, Stand_192);
			StandMoveInitial_250.AddTransition(new TransitionComponent(hfsm_, StandMoveInitial_250, 70, null, Stand_192, conditions));
		}

		{
			ICondition[] conditions = new ICondition[1]{ new PlayerNotSheathedCondition() };
			conditions[0].Initialize(go, StandMoveInitial_250, Move_193);
			StandMoveInitial_250.AddTransition(new TransitionComponent(hfsm_, StandMoveInitial_250, 73, null, Move_193, conditions));
		}

		// Shield's select state uses the same events 70 and 73 with no conditions, so it has a
		// single target per event.
		StandMoveInitial_307.AddTransition(new TransitionComponent(hfsm_, StandMoveInitial_307, 70, null, in_Stand_308, new ICondition[0]{}));

		StandMoveInitial_307.AddTransition(new TransitionComponent(hfsm_, StandMoveInitial_307, 73, null, in_Move_309, new ICondition[0]{}));
		
		in_Stand_308.AddTransition(new TransitionComponent(hfsm_, in_Stand_308, 1, null, in_Move_309,   new ICondition[0]{}));

		in_Move_309.AddTransition(new TransitionComponent(hfsm_, in_Move_309, 2, null, in_Stand_308,   new ICondition[0]{}));


		{
			// Entering Shield Parent on event 42 requires ResourceCondition, both from
			// StandMoveParent and from PrimaryAttackParent, while its exits on events 43 and 91
			// have no check.
			ICondition[] conditions = new ICondition[1]{ new ResourceCondition() };
			conditions[0].Initialize(go, StandMoveParent_247, Shield_Parent_306);
			StandMoveParent_247.AddTransition(new TransitionComponent(hfsm_, StandMoveParent_247, 42, null, Shield_Parent_306, conditions));
		}

		Shield_Parent_306.AddTransition(new TransitionComponent(hfsm_, Shield_Parent_306, 43, null, StandMoveParent_247,  new ICondition[0]{}));

		Shield_Parent_306.AddTransition(new TransitionComponent(hfsm_, Shield_Parent_306, 91, null, StandMoveParent_247,  new ICondition[0]{}));


		// Initial leaves on event -1, and both Dead (event 51) and MainParallel (event 75) come
		// back to Initial, which makes it the way back into MainParallel.
		Initial_310.AddTransition(new TransitionComponent(hfsm_, Initial_310, -1, null, MainParallel_188,  new ICondition[0]));

		MainParallel_188.AddTransition(new TransitionComponent(hfsm_, MainParallel_188, 75, null, Initial_310,       new ICondition[0]{}));


        {
            ICondition[] conditions = new ICondition[1]{ new PlayerPrimaryAttackCondition() };
            conditions[0].Initialize(go, StandMoveParent_247, PrimaryAttackParent_315);
            // Event 3 leads to different targets depending on the source: from here to
            // PrimaryAttackParent, from Shield Parent to ShieldDash, from Roll to
            // PrimaryAttackParent, and from PrimaryAttackTransition to PrimaryAttack.
            StandMoveParent_247.AddTransition(new TransitionComponent(hfsm_, StandMoveParent_247, 3, null, PrimaryAttackParent_315, conditions));
        }

        {
            ICondition[] conditions = new ICondition[1]{ new ResourceCondition() };
            conditions[0].Initialize(go, PrimaryAttackParent_315, Shield_Parent_306);
            PrimaryAttackParent_315.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackParent_315, 42, null, Shield_Parent_306, conditions));
        }

        {
            ICondition[] conditions = new ICondition[1]{ new CancelCondition() };
            conditions[0].Initialize(go, PrimaryAttackParent_315, StandMoveParent_247);
            // Event 126 leaves the attack only through CancelCondition; event 46 below uses the
            // overload without a condition array.
            PrimaryAttackParent_315.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackParent_315, 126, null, StandMoveParent_247, conditions));
        }

        PrimaryAttackParent_315.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackParent_315, 46, null, StandMoveParent_247));




		// Event 17 reaches Die from MainParallel and from HaltState, and Die then moves on to Dead
		// on event 11.
		MainParallel_188.AddTransition(new TransitionComponent(hfsm_, MainParallel_188, 17, null, Die_542, new ICondition[0]{}));

		Die_542.AddTransition(new TransitionComponent(hfsm_, Die_542, 11, null, Dead_543, new ICondition[0]{}));


		Stand_192.AddTransition(new TransitionComponent(hfsm_, Stand_192, 1, null, Move_193,   new ICondition[0]));

		StandSheathed_1021.AddTransition(new TransitionComponent(hfsm_, StandSheathed_1021, 1, null, MoveSheathed_1022, new ICondition[0]{}));

		MoveSheathed_1022.AddTransition(new TransitionComponent(hfsm_, MoveSheathed_1022, 2, null, StandSheathed_1021, new ICondition[0]{}));

		// Event 107 moves Stand and Move to their sheathed counterparts, which switch between each
		// other on events 1 and 2, like the unsheathed pair.
		Stand_192.AddTransition(new TransitionComponent(hfsm_, Stand_192, 107, null, StandSheathed_1021,       new ICondition[0]{}));

		Move_193.AddTransition(new TransitionComponent(hfsm_, Move_193, 107, null, MoveSheathed_1022,         new ICondition[0]{}));

		Dead_543.AddTransition(new TransitionComponent(hfsm_, Dead_543, 51, null, Initial_310,                new ICondition[0]));


		// Roll is entered on event 118 from StandMoveParent and from PrimaryAttackParent, with no
		// condition.
		StandMoveParent_247.AddTransition(new TransitionComponent(hfsm_, StandMoveParent_247, 118, null, Roll_1123, new ICondition[0]));

		{
			ICondition[] conditions = new ICondition[1]{ new PlayerIsAbilityNotSensedCondition() };
			conditions[0].Initialize(go, Roll_1123, StandMoveParent_247);
			// On event 11, Roll returns to StandMoveParent under
			// PlayerIsAbilityNotSensedCondition; the PlayerIsAbilityInSenseCondition transition on
			// the same event, added in the Roll block, sends it to Shield Parent instead.
			Roll_1123.AddTransition(new TransitionComponent(hfsm_, Roll_1123, 11, null, StandMoveParent_247, conditions));
		}


		{
			ICondition[] conditions = new ICondition[1]{ new ResourceCondition() };
			conditions[0].Initialize(go, Shield_Parent_306, ShieldSlam_1124);
			// ShieldSlam (event 92) and ShieldDash (event 3) are entered from Shield Parent only
			// through ResourceCondition, just as Shield Parent itself is.
			Shield_Parent_306.AddTransition(new TransitionComponent(hfsm_, Shield_Parent_306, 92, null, ShieldSlam_1124, conditions));
		}

		{
			ICondition[] conditions = new ICondition[1]{ new PlayerIsAbilityNotSensedCondition() };
			conditions[0].Initialize(go, ShieldSlam_1124, StandMoveParent_247);
			// ShieldSlam and ShieldDash each have two exits on one event, 11 and 117 respectively,
			// split by this NotSensed condition and the InSense condition registered further down.
			ShieldSlam_1124.AddTransition(new TransitionComponent(hfsm_, ShieldSlam_1124, 11, null, StandMoveParent_247, conditions));
		}

		{
			ICondition[] conditions = new ICondition[1]{ new ResourceCondition() };
			conditions[0].Initialize(go, Shield_Parent_306, ShieldDash_1125);
			Shield_Parent_306.AddTransition(new TransitionComponent(hfsm_, Shield_Parent_306, 3, null, ShieldDash_1125, conditions));
		}

		{
			ICondition[] conditions = new ICondition[1]{ new PlayerIsAbilityNotSensedCondition() };
			conditions[0].Initialize(go, ShieldDash_1125, StandMoveParent_247);
			ShieldDash_1125.AddTransition(new TransitionComponent(hfsm_, ShieldDash_1125, 117, null, StandMoveParent_247, conditions));
		}

        PrimaryAttackParent_315.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackParent_315, 118, null, Roll_1123, new ICondition[0]));

        // PrimaryAttack and PrimaryAttackTransition form a loop: event 133 goes out to the
        // transition state, and event 3 comes back into PrimaryAttack.
        PrimaryAttack_313.AddTransition(new TransitionComponent(hfsm_, PrimaryAttack_313, 133, null, PrimaryAttackTransition_1126, new ICondition[0]));
        PrimaryAttackTransition_1126.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackTransition_1126, 3, null, PrimaryAttack_313, new ICondition[0]));




		{
			ICondition[] conditions = new ICondition[1]{ new PlayerIsAbilityInSenseCondition() };
			conditions[0].Initialize(go, ShieldDash_1125, Shield_Parent_306);
			ShieldDash_1125.AddTransition(new TransitionComponent(hfsm_, ShieldDash_1125, 117, null, Shield_Parent_306, conditions));
		}

		{
			ICondition[] conditions = new ICondition[1]{ new PlayerIsAbilityInSenseCondition() };
			conditions[0].Initialize(go, ShieldSlam_1124, Shield_Parent_306);
			ShieldSlam_1124.AddTransition(new TransitionComponent(hfsm_, ShieldSlam_1124, 11, null, Shield_Parent_306, conditions));
		}


		{
			// These are the sheathed halves of the event 70 and 73 pairs started above.
			ICondition[] conditions = new ICondition[1]{ new PlayerIsSheathedCondition() };
			conditions[0].Initialize(go, StandMoveInitial_250, StandSheathed_1021);
			StandMoveInitial_250.AddTransition(new TransitionComponent(hfsm_, StandMoveInitial_250, 70, null, StandSheathed_1021, conditions));
		}

		{
			ICondition[] conditions = new ICondition[1]{ new PlayerIsSheathedCondition() };
			conditions[0].Initialize(go, StandMoveInitial_250, MoveSheathed_1022);
			StandMoveInitial_250.AddTransition(new TransitionComponent(hfsm_, StandMoveInitial_250, 73, null, MoveSheathed_1022, conditions));
		}



		// HaltState takes over from MainParallel on event 132, and leaves either back to it on 46
		// or to Die on 17.
		MainParallel_188.AddTransition(new TransitionComponent(hfsm_, MainParallel_188, 132, null, HaltState_1128, new ICondition[0]));

		HaltState_1128.AddTransition(new TransitionComponent(hfsm_, HaltState_1128, 46, null, MainParallel_188, new ICondition[0]));

		HaltState_1128.AddTransition(new TransitionComponent(hfsm_, HaltState_1128, 17, null, Die_542, new ICondition[0]));



		// Roll
		{
		    {
		        ICondition[] conditions = new ICondition[1]{ new PlayerIsAbilityInSenseCondition() };
		        conditions[0].Initialize(go, Roll_1123, Shield_Parent_306);
		        Roll_1123.AddTransition(new TransitionComponent(hfsm_, Roll_1123, 11, null, Shield_Parent_306, conditions));
		    }
		    {
		        ICondition[] conditions = new ICondition[1]{ new CancelCondition() };
		        conditions[0].Initialize(go, Roll_1123, PrimaryAttackParent_315);
		        // Event 3 during Roll, under CancelCondition, goes straight to the attack parent.
		        Roll_1123.AddTransition(new TransitionComponent(hfsm_, Roll_1123, 3, null, PrimaryAttackParent_315, conditions));
		    }
		    {
		        ICondition[] conditions = new ICondition[1]{ new CancelCondition() };
		        conditions[0].Initialize(go, Roll_1123, RollToRoll_1129);
		        // Roll reaches itself again by going to RollToRoll on event 118 under
		        // CancelCondition; RollToRoll then leaves on event -1 back to Roll.
		        Roll_1123.AddTransition(new TransitionComponent(hfsm_, Roll_1123, 118, null, RollToRoll_1129, conditions));
		    }

            RollToRoll_1129.AddTransition(new TransitionComponent(hfsm_, RollToRoll_1129, -1, null, Roll_1123));
		}



		{
			ICondition[] conditions = new ICondition[1]{ new HasSoulCondition() };
			conditions[0].Initialize(go, StandMoveParent_247, SoulSacrifice_1130);
			// SoulSacrifice needs HasSoulCondition on event 143, while SoulInteraction is entered
			// on 145 without a guard; both return to StandMoveParent on event 11.
			StandMoveParent_247.AddTransition(new TransitionComponent(hfsm_, StandMoveParent_247, 143, null, SoulSacrifice_1130, conditions));
		}

		SoulSacrifice_1130.AddTransition(new TransitionComponent(hfsm_, SoulSacrifice_1130, 11, null, StandMoveParent_247, new ICondition[0]));



		StandMoveParent_247.AddTransition(new TransitionComponent(hfsm_, StandMoveParent_247, 145, null, SoulInteraction_1131, new ICondition[0]));

		SoulInteraction_1131.AddTransition(new TransitionComponent(hfsm_, SoulInteraction_1131, 11, null, StandMoveParent_247, new ICondition[0]));

		// Called on ROOT, with a null parent and index 0, only after every child and transition is
		// in place.
		ROOT_0.SetParentParallelIndex(null, 0);

		hfsm_.pRootState = ROOT_0;

		// Subscribed last, after the three fields that the handler reads have been assigned.
		hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
	}

	/// <summary>
	/// Copies the inspector values into the state objects' fields by reflection, naming the fields
	/// as strings; renaming m_effectPackage, weapon_animator_, weapon_animator_time_applier_,
	/// move_curve_ or effectPackage_ in those state classes must be mirrored here.
	/// </summary>
	void hfsm_OnBeforeSettingHFSMState(HFSM hfsm)
	{
		Type Shield_Parent_306Type = Shield_Parent_306.GetType();
		ReflectionUtility.GetField(Shield_Parent_306Type, "m_effectPackage").SetValue(Shield_Parent_306, Shield_Parent_m_effectPackage);

		Type PrimaryAttack_313Type = PrimaryAttack_313.GetType();
		ReflectionUtility.GetField(PrimaryAttack_313Type, "weapon_animator_").SetValue(PrimaryAttack_313, primary_weapon_animator_);
		ReflectionUtility.GetField(PrimaryAttack_313Type, "weapon_animator_time_applier_").SetValue(PrimaryAttack_313, PrimaryAttack_weapon_animator_time_applier_);

		Type Roll_1123Type = Roll_1123.GetType();
		ReflectionUtility.GetField(Roll_1123Type, "move_curve_").SetValue(Roll_1123, Roll_move_curve_);
		ReflectionUtility.GetField(Roll_1123Type, "effectPackage_").SetValue(Roll_1123, Roll_effectPackage_);
	}
}
