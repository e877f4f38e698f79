/*
 * Builds the character's hierarchical state machine (a root, a parallel main layer, nested parents
 * for standing and moving, shield abilities and primary attacks, and leaf states for rolls, shield
 * moves, soul actions, pausing, death and halting), then wires the numbered transitions between
 * them. Initialization creates every state with the same owner transform and hfsm_, attaches
 * conditions to the guarded transitions, and installs ROOT_0 as the root. It then subscribes
 * hfsm_OnBeforeSettingHFSMState, which uses reflection to copy the Inspector-assigned animators,
 * curves and effect packages into private fields of five states before the machine sets its state.
 */
using UnityEngine;
using System.Reflection;
using ZenraRen;
using Valrarel;
using Valrarel.Utilities;
using Priterix.Effect;
using System;

/// <summary>
/// The states are built in code, but some need assets that only a MonoBehaviour can get from the
/// Inspector; the serialized fields below carry those across.
/// </summary>
public class FatherHFSM : HFSMComponent
{
    #region Serialized Fields

    /// <summary>
    /// Each serialized field is copied by hfsm_OnBeforeSettingHFSMState into one state's private
    /// field: the prefix names the receiving state and the rest names the field, for example
    /// Roll_move_curve_ goes into Roll_1123's move_curve_ and Shield_Parent_m_effectPackage into
    /// Shield_Parent_306's m_effectPackage.
    /// </summary>
    [SerializeField]
    private EffectAssetPackage Shield_Parent_m_effectPackage;
    [SerializeField]
    private Animator primary_weapon_animator_;
    [SerializeField]
    private AnimationCurve Roll_move_curve_;
    [SerializeField]
    private EffectAssetPackage Roll_effectPackage_;
    [SerializeField]
    private Animator shieldSlam_weapon_animator_;
    [SerializeField]
    private Animator ShieldDash_weapon_animator_;
    [SerializeField]
    private AnimationCurve ShieldDash_move_curve_;

    #endregion Serialized Fields

	#region State Variables
    /// <summary>
    /// Only these five states are kept as fields, because the reflection handler must reach them
    /// after Initialization returns; every other state is a local. They stay null until
    /// Initialization assigns them.
    /// </summary>
    private FatherAbilityParentState Shield_Parent_306 = null;
    private FatherPrimaryAttack01State PrimaryAttack_313 = null;
    private JohnRollState Roll_1123 = null;
    private JohnShieldSlamState ShieldSlam_1124 = null;
    private JohnShieldDashState ShieldDash_1125 = null;

	#endregion State Variables
    #region Protected Methods

    /// <summary>
    /// Create all states and add transitions
    /// </summary>
    protected override void Initialization()
    {
        // The same transform is handed to the HFSM, to every state and to every condition, so all
        // of them act on this GameObject.
        var owner = transform;

        // Set up the root FSM
        hfsm_ = new HFSM(owner);

		var ROOT_0 = new EmptyState();
		// The root gets id -1, while every other state gets a positive id and a display name.
		ROOT_0.InitializeStateBasics(owner, hfsm_, 	-1, "ROOT");
		// Each state that receives children here calls AddParallel right after
		// InitializeStateBasics and before its first AddChild.
		ROOT_0.AddParallel();

		
		var MainParallel_188 = new EmptyState();
		MainParallel_188.InitializeStateBasics(owner, hfsm_, 	188, "MainParallel");
		MainParallel_188.AddParallel();
		ROOT_0.AddChild(0, MainParallel_188);

		var StandMoveParent_247 = new PlayerStandMoveParentState();
		StandMoveParent_247.InitializeStateBasics(owner, hfsm_, 	247, "StandMoveParent");
		StandMoveParent_247.AddParallel();
		// In every parent, exactly one child is added with the true flag: Initial_310 under
		// ROOT_0, StandMoveParent_247 under MainParallel_188, StandMoveInitial_250 under
		// StandMoveParent_247, Stand_Move_Select_307 under Shield_Parent_306 and PrimaryAttack_313
		// under PrimaryAttackParent_315.
		MainParallel_188.AddChild(0, StandMoveParent_247 ,true);

		var Stand_192 = new PlayerStandState();
		Stand_192.InitializeStateBasics(owner, hfsm_, 	192, "Stand");
		StandMoveParent_247.AddChild(0, Stand_192 );

		var Move_193 = new PlayerMoveState();
		Move_193.InitializeStateBasics(owner, hfsm_, 	193, "Move");
		StandMoveParent_247.AddChild(0, Move_193 );

		var StandMoveInitial_250 = new PlayerStandMoveSelectState();
		StandMoveInitial_250.InitializeStateBasics(owner, hfsm_, 	250, "StandMoveInitial");
		// StandMoveInitial_250 only chooses among the four stand and move leaves; its outgoing
		// transitions below pick a sheathed or unsheathed target.
		StandMoveParent_247.AddChild(0, StandMoveInitial_250 ,true);

		var StandSheathed_1021 = new PlayerStandSheathedState();
		StandSheathed_1021.InitializeStateBasics(owner, hfsm_, 	1021, "StandSheathed");
		StandMoveParent_247.AddChild(0, StandSheathed_1021 );

		var MoveSheathed_1022 = new PlayerMoveSheathedState();
		MoveSheathed_1022.InitializeStateBasics(owner, hfsm_, 	1022, "MoveSheathed");
		StandMoveParent_247.AddChild(0, MoveSheathed_1022 );

		// Assigned to the field rather than a local so the reflection handler can inject
		// m_effectPackage later.
		Shield_Parent_306 = new FatherAbilityParentState();
		Shield_Parent_306.InitializeStateBasics(owner, hfsm_, 	306, "Shield Parent");
		Shield_Parent_306.AddParallel();
		MainParallel_188.AddChild(0, Shield_Parent_306);

		// The same select type as StandMoveInitial_250, but here its two transitions lead to the
		// ability variants of stand and move.
		var Stand_Move_Select_307 = new PlayerStandMoveSelectState();
		Stand_Move_Select_307.InitializeStateBasics(owner, hfsm_, 	307, "Stand Move Select");
		Shield_Parent_306.AddChild(0, Stand_Move_Select_307 ,true);

		var Ability_in_Stand_308 = new FatherAbilityInStandState();
		Ability_in_Stand_308.InitializeStateBasics(owner, hfsm_, 	308, "Ability in Stand");
		Shield_Parent_306.AddChild(0, Ability_in_Stand_308 );

		var Ability_in_Move_309 = new FatherAbilityInMoveState();
		Ability_in_Move_309.InitializeStateBasics(owner, hfsm_, 	309, "Ability in Move");
		Shield_Parent_306.AddChild(0, Ability_in_Move_309 );

		var PrimaryAttackParent_315 = new FatherPrimaryAttackParentState();
		PrimaryAttackParent_315.InitializeStateBasics(owner, hfsm_, 	315, "PrimaryAttackParent");
		PrimaryAttackParent_315.AddParallel();
		MainParallel_188.AddChild(0, PrimaryAttackParent_315);

		PrimaryAttack_313 = new FatherPrimaryAttack01State();
		PrimaryAttack_313.InitializeStateBasics(owner, hfsm_, 	313, "PrimaryAttack");
		PrimaryAttackParent_315.AddChild(0, PrimaryAttack_313 ,true);

		var PrimaryAttackTransition_1126 = new JohnPrimaryAttackTransitionState();
		PrimaryAttackTransition_1126.InitializeStateBasics(owner, hfsm_, 	1126, "PrimaryAttackTransition");
		PrimaryAttackParent_315.AddChild(0, PrimaryAttackTransition_1126 );

		var SecondaryAttack_607 = new JohnSwordFallState();
		SecondaryAttack_607.InitializeStateBasics(owner, hfsm_, 	607, "Secondary Attack");
		MainParallel_188.AddChild(0, SecondaryAttack_607 );

		var Pause_704 = new PlayerPauseState();
		Pause_704.InitializeStateBasics(owner, hfsm_, 	704, "Pause");
		MainParallel_188.AddChild(0, Pause_704 );

		Roll_1123 = new JohnRollState();
		Roll_1123.InitializeStateBasics(owner, hfsm_, 	1123, "Roll");
		MainParallel_188.AddChild(0, Roll_1123 );

		ShieldSlam_1124 = new JohnShieldSlamState();
		ShieldSlam_1124.InitializeStateBasics(owner, hfsm_, 	1124, "ShieldSlam");
		MainParallel_188.AddChild(0, ShieldSlam_1124 );

		ShieldDash_1125 = new JohnShieldDashState();
		ShieldDash_1125.InitializeStateBasics(owner, hfsm_, 	1125, "ShieldDash");
		MainParallel_188.AddChild(0, ShieldDash_1125 );

		// An EmptyState with no behavior of its own; it sits between two Roll_1123 activations so
		// a repeated roll goes through a separate state instead of a transition from Roll to
		// itself.
		var RollToRoll_1129 = new EmptyState();
		RollToRoll_1129.InitializeStateBasics(owner, hfsm_, 	1129, "RollToRoll");
		MainParallel_188.AddChild(0, RollToRoll_1129 );

		var SoulSacrifice_1130 = new JohnSoulSacrificeState();
		SoulSacrifice_1130.InitializeStateBasics(owner, hfsm_, 	1130, "SoulSacrifice");
		MainParallel_188.AddChild(0, SoulSacrifice_1130 );

		var SoulInteraction_1131 = new PlayerSoulInterationState();
		SoulInteraction_1131.InitializeStateBasics(owner, hfsm_, 	1131, "SoulInteraction");
		MainParallel_188.AddChild(0, SoulInteraction_1131 );

		// Initial_310 is the root's flagged child; MainParallel_188 is reached from it only
		// through the -1 transition set up below.
		var Initial_310 = new PlayerInitialState();
		Initial_310.InitializeStateBasics(owner, hfsm_, 	310, "Initial");
		ROOT_0.AddChild(0, Initial_310 ,true);

		var Die_542 = new PlayerDieState();
		Die_542.InitializeStateBasics(owner, hfsm_, 	542, "Die");
		ROOT_0.AddChild(0, Die_542 );

		var Dead_543 = new PlayerDeadState();
		Dead_543.InitializeStateBasics(owner, hfsm_, 	543, "Dead");
		ROOT_0.AddChild(0, Dead_543 );

		var HaltState_1128 = new HaltState();
		HaltState_1128.InitializeStateBasics(owner, hfsm_, 	1128, "Halt State");
		ROOT_0.AddChild(0, HaltState_1128 );


// set up transitions

		ICondition[] conditions;

		Move_193.AddTransition(new TransitionComponent(hfsm_, Move_193, 2,  null,  Stand_192));

		// The conditions variable is reassigned to a new array for each guarded transition, so
		// earlier TransitionComponents keep their own arrays. Every condition is initialized with
		// the same source and target states as the TransitionComponent that holds it; a copied
		// block must update both.
		conditions = new ICondition[1];
		conditions[0] = new PlayerNotSheathedCondition();
		conditions[0].Initialize(owner, StandMoveInitial_250, Stand_192);
		// Both 70 and 73 leave StandMoveInitial_250 twice, once guarded by
		// PlayerNotSheathedCondition and once, further down, by PlayerIsSheathedCondition, so the
		// sheath check decides which pair of leaves is entered.
		StandMoveInitial_250.AddTransition(new TransitionComponent(hfsm_, StandMoveInitial_250, 70,  null,  Stand_192, conditions));

		conditions = new ICondition[1];
		conditions[0] = new PlayerNotSheathedCondition();
		conditions[0].Initialize(owner, StandMoveInitial_250, Move_193);
		StandMoveInitial_250.AddTransition(new TransitionComponent(hfsm_, StandMoveInitial_250, 73,  null,  Move_193, conditions));

		// Unlike StandMoveInitial_250, this select state has no conditions on 70 and 73, because
		// the shield parent has no sheathed variants.
		Stand_Move_Select_307.AddTransition(new TransitionComponent(hfsm_, Stand_Move_Select_307, 70,  null,  Ability_in_Stand_308));

		Stand_Move_Select_307.AddTransition(new TransitionComponent(hfsm_, Stand_Move_Select_307, 73,  null,  Ability_in_Move_309));

		// The ability stand and move leaves switch on 1 and 2, the same numbers used by Stand_192,
		// Move_193 and the sheathed pair.
		Ability_in_Stand_308.AddTransition(new TransitionComponent(hfsm_, Ability_in_Stand_308, 1,  null,  Ability_in_Move_309));

		Ability_in_Move_309.AddTransition(new TransitionComponent(hfsm_, Ability_in_Move_309, 2,  null,  Ability_in_Stand_308));

		conditions = new ICondition[1];
		conditions[0] = new ResourceCondition();
		conditions[0].Initialize(owner, StandMoveParent_247, Shield_Parent_306);
		// Shield_Parent_306 is entered on 42 behind ResourceCondition from StandMoveParent_247,
		// PrimaryAttackParent_315 and SecondaryAttack_607; it returns to StandMoveParent_247 on
		// either 43 or 91.
		StandMoveParent_247.AddTransition(new TransitionComponent(hfsm_, StandMoveParent_247, 42,  null,  Shield_Parent_306, conditions));

		Shield_Parent_306.AddTransition(new TransitionComponent(hfsm_, Shield_Parent_306, 43,  null,  StandMoveParent_247));

		Shield_Parent_306.AddTransition(new TransitionComponent(hfsm_, Shield_Parent_306, 91,  null,  StandMoveParent_247));

		// Paired with MainParallel_188's 75 transition back to Initial_310 and Dead_543's 51
		// transition into it, so every return to Initial_310 leads again into the main parallel
		// layer.
		Initial_310.AddTransition(new TransitionComponent(hfsm_, Initial_310, -1,  null,  MainParallel_188));

		MainParallel_188.AddTransition(new TransitionComponent(hfsm_, MainParallel_188, 75,  null,  Initial_310));

		conditions = new ICondition[1];
		conditions[0] = new PlayerPrimaryAttackCondition();
		conditions[0].Initialize(owner, StandMoveParent_247, PrimaryAttackParent_315);
		// Number 3 means different targets depending on the source: from StandMoveParent_247 it
		// enters the primary attack parent, from Shield_Parent_306 it enters ShieldDash_1125, and
		// from PrimaryAttackTransition_1126 it re-enters PrimaryAttack_313.
		StandMoveParent_247.AddTransition(new TransitionComponent(hfsm_, StandMoveParent_247, 3,  null,  PrimaryAttackParent_315, conditions));

		conditions = new ICondition[1];
		conditions[0] = new ResourceCondition();
		conditions[0].Initialize(owner, PrimaryAttackParent_315, Shield_Parent_306);
		PrimaryAttackParent_315.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackParent_315, 42,  null,  Shield_Parent_306, conditions));

		conditions = new ICondition[1];
		conditions[0] = new CancelCondition();
		conditions[0].Initialize(owner, PrimaryAttackParent_315, StandMoveParent_247);
		// The primary attack parent returns to StandMoveParent_247 on 126 only when
		// CancelCondition holds, or on 46 with no condition.
		PrimaryAttackParent_315.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackParent_315, 126,  null,  StandMoveParent_247, conditions));

		PrimaryAttackParent_315.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackParent_315, 46,  null,  StandMoveParent_247));

		// Death is reachable on 17 both from MainParallel_188 and from HaltState_1128, so halting
		// does not block it.
		MainParallel_188.AddTransition(new TransitionComponent(hfsm_, MainParallel_188, 17,  null,  Die_542));

		Die_542.AddTransition(new TransitionComponent(hfsm_, Die_542, 11,  null,  Dead_543));

		conditions = new ICondition[1];
		conditions[0] = new PlayerSecondaryAttackCondition();
		conditions[0].Initialize(owner, SecondaryAttack_607, Pause_704);
		// SecondaryAttack_607 and Pause_704 form a loop: 92 behind PlayerSecondaryAttackCondition
		// enters Pause_704, and 46 returns to the attack.
		SecondaryAttack_607.AddTransition(new TransitionComponent(hfsm_, SecondaryAttack_607, 92,  null,  Pause_704, conditions));

		Pause_704.AddTransition(new TransitionComponent(hfsm_, Pause_704, 46,  null,  SecondaryAttack_607));

		conditions = new ICondition[2];
		conditions[0] = new PlayerSecondaryAttackCondition();
		conditions[0].Initialize(owner, StandMoveParent_247, SecondaryAttack_607);
		conditions[1] = new ResourceCondition();
		conditions[1].Initialize(owner, StandMoveParent_247, SecondaryAttack_607);
		// Entering the secondary attack from the stand or primary attack parents needs both
		// conditions in the two-element array, unlike the single-condition guards elsewhere.
		StandMoveParent_247.AddTransition(new TransitionComponent(hfsm_, StandMoveParent_247, 92,  null,  SecondaryAttack_607, conditions));

		conditions = new ICondition[2];
		conditions[0] = new PlayerSecondaryAttackCondition();
		conditions[0].Initialize(owner, PrimaryAttackParent_315, SecondaryAttack_607);
		conditions[1] = new ResourceCondition();
		conditions[1].Initialize(owner, PrimaryAttackParent_315, SecondaryAttack_607);
		PrimaryAttackParent_315.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackParent_315, 92,  null,  SecondaryAttack_607, conditions));

		conditions = new ICondition[1];
		conditions[0] = new ResourceCondition();
		conditions[0].Initialize(owner, SecondaryAttack_607, Shield_Parent_306);
		SecondaryAttack_607.AddTransition(new TransitionComponent(hfsm_, SecondaryAttack_607, 42,  null,  Shield_Parent_306, conditions));

		// Leaving on 11 has no condition, while leaving on 42 to the shield still needs
		// ResourceCondition.
		SecondaryAttack_607.AddTransition(new TransitionComponent(hfsm_, SecondaryAttack_607, 11,  null,  StandMoveParent_247));


        Stand_192.AddTransition(new TransitionComponent(hfsm_, Stand_192, 1,  null,  Move_193));

        StandSheathed_1021.AddTransition(new TransitionComponent(hfsm_, StandSheathed_1021, 1,  null,  MoveSheathed_1022));

        MoveSheathed_1022.AddTransition(new TransitionComponent(hfsm_, MoveSheathed_1022, 2,  null,  StandSheathed_1021));

        // Stand_192 and Move_193 both move to their sheathed counterpart on 107, and the sheathed
        // pair then switches between itself on 1 and 2.
        Stand_192.AddTransition(new TransitionComponent(hfsm_, Stand_192, 107,  null,  StandSheathed_1021));

        Move_193.AddTransition(new TransitionComponent(hfsm_, Move_193, 107,  null,  MoveSheathed_1022));

        Dead_543.AddTransition(new TransitionComponent(hfsm_, Dead_543, 51,  null,  Initial_310));

		// Roll_1123 is entered on 118 from StandMoveParent_247, PrimaryAttackParent_315 and
		// SecondaryAttack_607, each without a condition.
		StandMoveParent_247.AddTransition(new TransitionComponent(hfsm_, StandMoveParent_247, 118,  null,  Roll_1123));

		conditions = new ICondition[1];
		conditions[0] = new PlayerIsAbilityNotSensedCondition();
		conditions[0].Initialize(owner, Roll_1123, StandMoveParent_247);
		// Each ability leaf (Roll_1123 and ShieldSlam_1124 on 11, ShieldDash_1125 on 117) has two
		// exits on the same number: PlayerIsAbilityNotSensedCondition leads to StandMoveParent_247
		// and PlayerIsAbilityInSenseCondition back to Shield_Parent_306.
		Roll_1123.AddTransition(new TransitionComponent(hfsm_, Roll_1123, 11,  null,  StandMoveParent_247, conditions));

		conditions = new ICondition[1];
		conditions[0] = new ResourceCondition();
		conditions[0].Initialize(owner, Shield_Parent_306, ShieldSlam_1124);
		// Both shield moves are entered from Shield_Parent_306 behind ResourceCondition: 92 leads
		// to ShieldSlam_1124 and 3 to ShieldDash_1125.
		Shield_Parent_306.AddTransition(new TransitionComponent(hfsm_, Shield_Parent_306, 92,  null,  ShieldSlam_1124, conditions));

		conditions = new ICondition[1];
		conditions[0] = new PlayerIsAbilityNotSensedCondition();
		conditions[0].Initialize(owner, ShieldSlam_1124, StandMoveParent_247);
		ShieldSlam_1124.AddTransition(new TransitionComponent(hfsm_, ShieldSlam_1124, 11,  null,  StandMoveParent_247, conditions));

		conditions = new ICondition[1];
		conditions[0] = new ResourceCondition();
		conditions[0].Initialize(owner, Shield_Parent_306, ShieldDash_1125);
		Shield_Parent_306.AddTransition(new TransitionComponent(hfsm_, Shield_Parent_306, 3,  null,  ShieldDash_1125, conditions));

		conditions = new ICondition[1];
		conditions[0] = new PlayerIsAbilityNotSensedCondition();
		conditions[0].Initialize(owner, ShieldDash_1125, StandMoveParent_247);
		ShieldDash_1125.AddTransition(new TransitionComponent(hfsm_, ShieldDash_1125, 117,  null,  StandMoveParent_247, conditions));

		PrimaryAttackParent_315.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackParent_315, 118,  null,  Roll_1123));

		SecondaryAttack_607.AddTransition(new TransitionComponent(hfsm_, SecondaryAttack_607, 118,  null,  Roll_1123));

		// PrimaryAttack_313 and PrimaryAttackTransition_1126 hand control back and forth inside
		// PrimaryAttackParent_315, on 133 and 3.
		PrimaryAttack_313.AddTransition(new TransitionComponent(hfsm_, PrimaryAttack_313, 133,  null,  PrimaryAttackTransition_1126));

		PrimaryAttackTransition_1126.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackTransition_1126, 3,  null,  PrimaryAttack_313));

		conditions = new ICondition[1];
		conditions[0] = new PlayerIsAbilityInSenseCondition();
		conditions[0].Initialize(owner, ShieldDash_1125, Shield_Parent_306);
		ShieldDash_1125.AddTransition(new TransitionComponent(hfsm_, ShieldDash_1125, 117,  null,  Shield_Parent_306, conditions));

		conditions = new ICondition[1];
		conditions[0] = new PlayerIsAbilityInSenseCondition();
		conditions[0].Initialize(owner, ShieldSlam_1124, Shield_Parent_306);
		ShieldSlam_1124.AddTransition(new TransitionComponent(hfsm_, ShieldSlam_1124, 11,  null,  Shield_Parent_306, conditions));

		conditions = new ICondition[1];
		conditions[0] = new PlayerIsSheathedCondition();
		conditions[0].Initialize(owner, StandMoveInitial_250, StandSheathed_1021);
		StandMoveInitial_250.AddTransition(new TransitionComponent(hfsm_, StandMoveInitial_250, 70,  null,  StandSheathed_1021, conditions));

		conditions = new ICondition[1];
		conditions[0] = new PlayerIsSheathedCondition();
		conditions[0].Initialize(owner, StandMoveInitial_250, MoveSheathed_1022);
		StandMoveInitial_250.AddTransition(new TransitionComponent(hfsm_, StandMoveInitial_250, 73,  null,  MoveSheathed_1022, conditions));

		// HaltState_1128 is left on 46, straight back into MainParallel_188, or on 17 into
		// Die_542.
		MainParallel_188.AddTransition(new TransitionComponent(hfsm_, MainParallel_188, 132,  null,  HaltState_1128));

		HaltState_1128.AddTransition(new TransitionComponent(hfsm_, HaltState_1128, 46,  null,  MainParallel_188));

		HaltState_1128.AddTransition(new TransitionComponent(hfsm_, HaltState_1128, 17,  null,  Die_542));

		conditions = new ICondition[1];
		conditions[0] = new PlayerIsAbilityInSenseCondition();
		conditions[0].Initialize(owner, Roll_1123, Shield_Parent_306);
		Roll_1123.AddTransition(new TransitionComponent(hfsm_, Roll_1123, 11,  null,  Shield_Parent_306, conditions));

		conditions = new ICondition[1];
		conditions[0] = new CancelCondition();
		conditions[0].Initialize(owner, Roll_1123, PrimaryAttackParent_315);
		// During a roll, 3, 92 and 118 open primary attack, secondary attack or a new roll only
		// when CancelCondition holds for that target.
		Roll_1123.AddTransition(new TransitionComponent(hfsm_, Roll_1123, 3,  null,  PrimaryAttackParent_315, conditions));

		conditions = new ICondition[1];
		conditions[0] = new CancelCondition();
		conditions[0].Initialize(owner, Roll_1123, SecondaryAttack_607);
		Roll_1123.AddTransition(new TransitionComponent(hfsm_, Roll_1123, 92,  null,  SecondaryAttack_607, conditions));

		conditions = new ICondition[1];
		conditions[0] = new CancelCondition();
		conditions[0].Initialize(owner, Roll_1123, RollToRoll_1129);
		Roll_1123.AddTransition(new TransitionComponent(hfsm_, Roll_1123, 118,  null,  RollToRoll_1129, conditions));

		// Uses -1 like the Initial_310 transition, so RollToRoll_1129 leads straight back to
		// Roll_1123 without any condition.
		RollToRoll_1129.AddTransition(new TransitionComponent(hfsm_, RollToRoll_1129, -1,  null,  Roll_1123));

		conditions = new ICondition[1];
		conditions[0] = new HasSoulCondition();
		conditions[0].Initialize(owner, StandMoveParent_247, SoulSacrifice_1130);
		// SoulSacrifice_1130 needs HasSoulCondition while SoulInteraction_1131 on 145 has no
		// guard; both return to StandMoveParent_247 on 11.
		StandMoveParent_247.AddTransition(new TransitionComponent(hfsm_, StandMoveParent_247, 143,  null,  SoulSacrifice_1130, conditions));

		SoulSacrifice_1130.AddTransition(new TransitionComponent(hfsm_, SoulSacrifice_1130, 11,  null,  StandMoveParent_247));

		StandMoveParent_247.AddTransition(new TransitionComponent(hfsm_, StandMoveParent_247, 145,  null,  SoulInteraction_1131));

		SoulInteraction_1131.AddTransition(new TransitionComponent(hfsm_, SoulInteraction_1131, 11,  null,  StandMoveParent_247));


        // Runs once the whole tree and all transitions exist, starting from the root with a null
        // parent and index 0.
        ROOT_0.SetParentParallelIndex(null, 0);

        // The root is assigned only after the tree is complete.
        hfsm_.pRootState = ROOT_0;

        // Subscribed last, after all five state fields have been assigned, so the handler always
        // finds them set.
        hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
    }

    /// <summary>
    /// Looks up fields by name on each state's runtime type, so the strings must match field names
    /// declared on those state types; a rename there is not caught at compile time. The type
    /// variable is reused for the second field of Roll_1123 and ShieldDash_1125.
    /// </summary>
    private void hfsm_OnBeforeSettingHFSMState(HFSM hfsm)
    {
		Type type = Shield_Parent_306.GetType();
		// The serialized value is passed as is, so an unassigned Inspector slot gives the state a
		// null.
		ReflectionUtility.GetField(type, "m_effectPackage").SetValue(Shield_Parent_306, Shield_Parent_m_effectPackage);
		type = PrimaryAttack_313.GetType();
		ReflectionUtility.GetField(type, "weapon_animator_").SetValue(PrimaryAttack_313, primary_weapon_animator_);
		type = Roll_1123.GetType();
		// Roll_1123 gets two values, move curve and effect package, through the same type lookup.
		ReflectionUtility.GetField(type, "move_curve_").SetValue(Roll_1123, Roll_move_curve_);
		ReflectionUtility.GetField(type, "effectPackage_").SetValue(Roll_1123, Roll_effectPackage_);
		type = ShieldSlam_1124.GetType();
		ReflectionUtility.GetField(type, "weapon_animator_").SetValue(ShieldSlam_1124, shieldSlam_weapon_animator_);
		type = ShieldDash_1125.GetType();
		// ShieldDash_1125 likewise receives both an animator and a move curve, while
		// ShieldSlam_1124 above gets only its animator.
		ReflectionUtility.GetField(type, "weapon_animator_").SetValue(ShieldDash_1125, ShieldDash_weapon_animator_);
		ReflectionUtility.GetField(type, "move_curve_").SetValue(ShieldDash_1125, ShieldDash_move_curve_);
    }

    #endregion Protected Methods
}
