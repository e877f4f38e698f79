/*
 * Builds a hierarchical state machine for one player-controlled ranged character, then pushes
 * per-character settings into the states it created. Initialization creates every state and nests
 * it under a parallel root. It then wires event-driven transitions, many guarded by cooldown,
 * input-device or soul conditions, assigns the root and subscribes a handler. That handler writes
 * Inspector references and fixed tuning numbers into named fields of the stored state objects by
 * reflection, so it relies on Initialization having filled those fields first. Only states that
 * receive such settings are kept in fields; the rest are locals reachable only through the graph.
 */
using ZenraRen;
using Valrarel.Data;
using Priterix;
using Priterix.Animation;
using Priterix.Effect;
using Priterix.Player;
using UnityEngine;

/// <summary>
/// Holds the Inspector-facing settings for the states and keeps the state objects that need those
/// settings after the machine is built.
/// </summary>
public class Daughter01HFSM : HFSMComponent
{
    /// <summary>
    /// This face-direction component is shared by PAttack_Parent_508 and Weapon_Shoot_730. So are
    /// the weapon order setter, weapon_aim_pivot_, arrow_transform_ and the arrow order setter:
    /// each object is given to both states, under the same field names.
    /// </summary>
    [SerializeField]
    private FaceDirectionComponent primary_weapon_face_direction_component_ = null;

    [SerializeField]
    private Priterix.RenderOrder.SpriteRendererDynamicOrderSetter weapon_sprite_renderer_order_setter_ = null;

    [SerializeField]
    private Transform weapon_aim_pivot_ = null;

    [SerializeField]
    private Transform arrow_transform_ = null;

    [SerializeField]
    private Priterix.RenderOrder.SpriteRendererDynamicOrderSetter arrow_sprite_renderer_order_setter_ = null;

    /// <summary>
    /// Given to both Weapon_Shoot_730 and Weapon_Pause_732 as weapon_animator_, so the shoot/pause
    /// pair drives one animator.
    /// </summary>
    [SerializeField]
    private DirectionalAnimationComponent primary_weapon_animator_ = null;

    /// <summary>
    /// Copied into Weapon_Shoot_730's set_weapon_direction_ and stays false unless changed in the
    /// Inspector.
    /// </summary>
    [SerializeField]
    private bool Weapon_Shoot_set_weapon_direction_ = false;

    /// <summary>
    /// Only Ability_1069 receives this, under the field name coolDown.
    /// </summary>
    [SerializeField]
    private StatNodeReference ability_coolDown = default(StatNodeReference);

    /// <summary>
    /// One stat object feeds two states: SecondaryAttack_1176 and
    /// SecondaryAttackJoystickAdjustment_1188 both get it, under different field names. The
    /// keyboard and controller paths therefore hold the same cooldown object.
    /// </summary>
    [SerializeField]
    private RemainingCooldownStatAsset SecondaryAttack_remaining_explosive_arrow_cooldown_stat_ = null;

    /// <summary>
    /// Both roll settings go only to Roll_1178, as move_curve_ and effectPackage_.
    /// </summary>
    [SerializeField]
    private AnimationCurve Roll_move_curve_ = null;

    [SerializeField]
    private EffectAssetPackage Roll_effectPackage_ = null;

    /// <summary>
    /// Like the secondary cooldown stat, this object goes to two states: RainOfArrow_1181 and
    /// RainOfArrowJoystickAdjustment_1189, each as remaining_roa_cooldown_stat_.
    /// </summary>
    [SerializeField]
    private RemainingCooldownStatAsset RainOfArrow_remaining_roa_cooldown_stat_ = null;

    /// <summary>
    /// These states are fields because hfsm_OnBeforeSettingHFSMState must reach them after
    /// Initialization returns. Each numeric suffix repeats the id the state is given in
    /// InitializeStateBasics.
    /// </summary>
    private Daughter01PAttackParentState PAttack_Parent_508;
    private RangePlayerPAttackHoldInStandState Hold_In_Stand_734;
    private RangePlayerPAttackHoldInStandPauseState LindaHoldInStandPause_1179;
    private Daughter01PAttackRangeWeaponShootState Weapon_Shoot_730;
    private Daughter01PAttackRangeWeaponPauseState Weapon_Pause_732;
    private Daughter01AbilityState Ability_1069;
    private RangePlayerPrimaryAttackStartState PrimaryAttackStart_1173;
    private RangePlayerPrimaryAttackEndState PrimaryAttackEnd_1174;
    private LindaSecondaryAttack SecondaryAttack_1176;
    private LindaRollState Roll_1178;
    private LindaRainOfArrowState RainOfArrow_1181;
    private SecondaryAttackJoystickAdjustment SecondaryAttackJoystickAdjustment_1188;
    private RainOfArrowJoystickAdjustment RainOfArrowJoystickAdjustment_1189;

    /// <summary>
    /// Works in three phases that must stay in this order: create and nest every state, attach
    /// transitions between states that already exist, then hand the finished root to hfsm_ and
    /// subscribe the settings handler. Each state receives the transform, the machine, an integer
    /// id and a display name before it is added as a child.
    /// </summary>
    protected override void Initialization()
    {
		Transform self = transform;

		// A new HFSM bound to this object's transform. Every state, condition and transition below
		// is given this same instance.
		hfsm_ = new HFSM(self);

		// The root has id -1 and one parallel region. AddParallel is called once per child index
		// used: once here for index 0, and twice on PAttack Parent for indices 0 and 1.
		EmptyState state_root = new EmptyState();
		state_root.InitializeStateBasics(self, hfsm_, -1, @"ROOT");
		state_root.AddParallel();

		#region Main
		// Main's index-0 children are every living behaviour. Only Stand Move Parent is added with
		// true; each region in this graph has exactly one child added that way.
		EmptyState state_main = new EmptyState();
		state_main.InitializeStateBasics(self, hfsm_, 188, @"Main");
		state_main.AddParallel();
		// Main is added to the root with false; on the root only Initial is added with true.
		state_root.AddChild(0, state_main, false);
		#region Stand Move Parent
		// Most attack, roll, ability and soul transitions start from this parent rather than from
		// Stand, Move or the sheathed states inside it. Entering any of those leaves the whole
		// stand/move group.
		PlayerStandMoveParentState state_stand_move_parent = new PlayerStandMoveParentState();
		state_stand_move_parent.InitializeStateBasics(self, hfsm_, 247, @"Stand Move Parent");
		state_stand_move_parent.AddParallel();
		state_main.AddChild(0, state_stand_move_parent, true);
		#region Stand
		PlayerStandState state_stand = new PlayerStandState();
		state_stand.InitializeStateBasics(self, hfsm_, 192, @"Stand");
		state_stand_move_parent.AddChild(0, state_stand, false);
		#endregion Stand
		#region Move
		LindaMoveState state_move = new LindaMoveState();
		state_move.InitializeStateBasics(self, hfsm_, 193, @"Move");
		state_stand_move_parent.AddChild(0, state_move, false);
		#endregion Move
		#region Stand Move Select
		// This is the true-flagged child of Stand Move Parent. It branches to Stand on 70 and to
		// Move on 73.
		PlayerStandMoveSelectState state_stand_move_select = new PlayerStandMoveSelectState();
		state_stand_move_select.InitializeStateBasics(self, hfsm_, 250, @"Stand Move Select");
		state_stand_move_parent.AddChild(0, state_stand_move_select, true);
		#endregion Stand Move Select
		#region Stand Sheathed
		// The sheathed pair is reached from Stand and Move on 107. Within the parent, the sheathed
		// states only lead to each other, using the same ids 1 and 2 as the unsheathed pair.
		PlayerStandSheathedState state_stand_sheathed = new PlayerStandSheathedState();
		state_stand_sheathed.InitializeStateBasics(self, hfsm_, 1024, @"Stand Sheathed");
		state_stand_move_parent.AddChild(0, state_stand_sheathed, false);
		#endregion Stand Sheathed
		#region Move Sheathed
		LindaMoveSheathedState state_move_sheathed = new LindaMoveSheathedState();
		state_move_sheathed.InitializeStateBasics(self, hfsm_, 1025, @"Move Sheathed");
		state_stand_move_parent.AddChild(0, state_move_sheathed, false);
		#endregion Move Sheathed
		#endregion Stand Move Parent
		#region PAttack Parent
		// Two AddParallel calls give PAttack Parent two regions. Children at index 0 handle
		// holding and movement; those at index 1 handle shooting. The two run side by side.
		PAttack_Parent_508 = new Daughter01PAttackParentState();
		PAttack_Parent_508.InitializeStateBasics(self, hfsm_, 508, @"PAttack Parent");
		PAttack_Parent_508.AddParallel();
		PAttack_Parent_508.AddParallel();
		state_main.AddChild(0, PAttack_Parent_508, false);
		#region Hold In Move
		// Reached only from the attack's own Stand Move Select on 73, and it leaves to Hold In
		// Stand on 2.
		Daughter01PAttackHoldInMoveState state_attack_hold_in_move = new Daughter01PAttackHoldInMoveState();
		state_attack_hold_in_move.InitializeStateBasics(self, hfsm_, 733, @"Hold In Move");
		PAttack_Parent_508.AddChild(0, state_attack_hold_in_move, false);
		#endregion Hold In Move
		#region Hold In Stand
		// This is the true-flagged child of region 0. It alternates with
		// LindaHoldInStandPause_1179: 11 goes to the pause and 83 comes back.
		Hold_In_Stand_734 = new RangePlayerPAttackHoldInStandState();
		Hold_In_Stand_734.InitializeStateBasics(self, hfsm_, 734, @"Hold In Stand");
		PAttack_Parent_508.AddChild(0, Hold_In_Stand_734, true);
		#endregion Hold In Stand
		#region Stand Move Select
		// A second PlayerStandMoveSelectState with its own id 735. It reuses ids 70 and 73 but
		// targets the attack hold states instead of Stand and Move.
		PlayerStandMoveSelectState state_attack_stand_move_select = new PlayerStandMoveSelectState();
		state_attack_stand_move_select.InitializeStateBasics(self, hfsm_, 735, @"Stand Move Select");
		PAttack_Parent_508.AddChild(0, state_attack_stand_move_select, false);
		#endregion Stand Move Select
		#region LindaHoldInStandPause
		LindaHoldInStandPause_1179 = new RangePlayerPAttackHoldInStandPauseState();
		LindaHoldInStandPause_1179.InitializeStateBasics(self, hfsm_, 1179, @"LindaHoldInStandPause");
		PAttack_Parent_508.AddChild(0, LindaHoldInStandPause_1179, false);
		#endregion LindaHoldInStandPause
		#region Weapon Shoot
		// This is the true-flagged child of region 1. It swaps with Weapon_Pause_732 on 11 and 83,
		// the same ids the hold pair in region 0 uses.
		Weapon_Shoot_730 = new Daughter01PAttackRangeWeaponShootState();
		Weapon_Shoot_730.InitializeStateBasics(self, hfsm_, 730, @"Weapon Shoot");
		PAttack_Parent_508.AddChild(1, Weapon_Shoot_730, true);
		#endregion Weapon Shoot
		#region Weapon Pause
		Weapon_Pause_732 = new Daughter01PAttackRangeWeaponPauseState();
		Weapon_Pause_732.InitializeStateBasics(self, hfsm_, 732, @"Weapon Pause");
		PAttack_Parent_508.AddChild(1, Weapon_Pause_732, false);
		#endregion Weapon Pause
		#endregion PAttack Parent
		#region Ability
		// Entered on 42 from three sources, each guarded only by a CooldownCondition with no
		// input-device check. It always returns to Stand Move Parent on 131.
		Ability_1069 = new Daughter01AbilityState();
		Ability_1069.InitializeStateBasics(self, hfsm_, 1069, @"Ability");
		state_main.AddChild(0, Ability_1069, false);
		#endregion Ability
		#region PrimaryAttackStart
		// PrimaryAttackStart and PrimaryAttackEnd bracket PAttack Parent: Start moves into it on
		// 11, and End moves back to Stand Move Parent on 11.
		PrimaryAttackStart_1173 = new RangePlayerPrimaryAttackStartState();
		PrimaryAttackStart_1173.InitializeStateBasics(self, hfsm_, 1173, @"PrimaryAttackStart");
		state_main.AddChild(0, PrimaryAttackStart_1173, false);
		#endregion PrimaryAttackStart
		#region PrimaryAttackEnd
		PrimaryAttackEnd_1174 = new RangePlayerPrimaryAttackEndState();
		PrimaryAttackEnd_1174.InitializeStateBasics(self, hfsm_, 1174, @"PrimaryAttackEnd");
		state_main.AddChild(0, PrimaryAttackEnd_1174, false);
		#endregion PrimaryAttackEnd
		#region SecondaryAttack
		// Reached either directly on 92 under a keyboard condition, or through
		// SecondaryAttackJoystickAdjustment_1188 on 93. It exits to Stand Move Parent on 46.
		SecondaryAttack_1176 = new LindaSecondaryAttack();
		SecondaryAttack_1176.InitializeStateBasics(self, hfsm_, 1176, @"SecondaryAttack");
		state_main.AddChild(0, SecondaryAttack_1176, false);
		#endregion SecondaryAttack
		#region Roll
		Roll_1178 = new LindaRollState();
		Roll_1178.InitializeStateBasics(self, hfsm_, 1178, @"Roll");
		state_main.AddChild(0, Roll_1178, false);
		#endregion Roll
		#region RainOfArrow
		RainOfArrow_1181 = new LindaRainOfArrowState();
		RainOfArrow_1181.InitializeStateBasics(self, hfsm_, 1181, @"RainOfArrow");
		state_main.AddChild(0, RainOfArrow_1181, false);
		#endregion RainOfArrow
		#region SecondaryAttackJoystickAdjustment
		// The two joystick adjustment states are entered on the same ids as their keyboard
		// counterparts, 92 and 128, but under ControllerBasedCondition. They hand over to the real
		// attack on 93 and 134.
		SecondaryAttackJoystickAdjustment_1188 = new SecondaryAttackJoystickAdjustment();
		SecondaryAttackJoystickAdjustment_1188.InitializeStateBasics(self, hfsm_, 1188, @"SecondaryAttackJoystickAdjustment");
		state_main.AddChild(0, SecondaryAttackJoystickAdjustment_1188, false);
		#endregion SecondaryAttackJoystickAdjustment
		#region RainOfArrowJoystickAdjustment
		RainOfArrowJoystickAdjustment_1189 = new RainOfArrowJoystickAdjustment();
		RainOfArrowJoystickAdjustment_1189.InitializeStateBasics(self, hfsm_, 1189, @"RainOfArrowJoystickAdjustment");
		state_main.AddChild(0, RainOfArrowJoystickAdjustment_1189, false);
		#endregion RainOfArrowJoystickAdjustment
		#region SoulSacrifice
		// Soul Sacrifice and Soul Interaction are Main's last children. Both return to Stand Move
		// Parent on 11.
		LindaSoulSacrifice state_soul_sacrifice = new LindaSoulSacrifice();
		state_soul_sacrifice.InitializeStateBasics(self, hfsm_, 1190, @"SoulSacrifice");
		state_main.AddChild(0, state_soul_sacrifice, false);
		#endregion SoulSacrifice
		#region SoulInteraction
		PlayerSoulInterationState state_soul_interaction = new PlayerSoulInterationState();
		state_soul_interaction.InitializeStateBasics(self, hfsm_, 1191, @"SoulInteraction");
		state_main.AddChild(0, state_soul_interaction, false);
		#endregion SoulInteraction
		#endregion Main
		#region Die
		// Die, Dead and Initial sit beside Main on the root, outside every playable state.
		PlayerDieState state_die = new PlayerDieState();
		state_die.InitializeStateBasics(self, hfsm_, 201, @"Die");
		state_root.AddChild(0, state_die, false);
		#endregion Die
		#region Initial
		// This is the true-flagged root child. Its only transition, on -1, leads into Main.
		PlayerInitialState state_initial = new PlayerInitialState();
		state_initial.InitializeStateBasics(self, hfsm_, 310, @"Initial");
		state_root.AddChild(0, state_initial, true);
		#endregion Initial
		#region Dead
		PlayerDeadState state_dead = new PlayerDeadState();
		state_dead.InitializeStateBasics(self, hfsm_, 641, @"Dead");
		state_root.AddChild(0, state_dead, false);
		#endregion Dead
		#region Halt State
		// Entered from Main on 132. It leaves to Die on 17 or back to Main on 46.
		HaltState HaltState_ = new HaltState();
		HaltState_.InitializeStateBasics(self, hfsm_, 1187, @"Halt State");
		state_root.AddChild(0, HaltState_, false);
		#endregion Halt State

		// Each transition is registered on its source state with an integer id, null as its fourth
		// argument, and the target. Stand and Move toggle on 1 and 2.
		state_stand.AddTransition(new TransitionComponent(hfsm_, state_stand, 1, null, state_move));
		state_move.AddTransition(new TransitionComponent(hfsm_, state_move, 2, null, state_stand));
		// Main and Halt State both reach Die on 17, so that id leads to Die from either of them.
		state_main.AddTransition(new TransitionComponent(hfsm_, state_main, 17, null, state_die));
		state_stand_move_select.AddTransition(new TransitionComponent(hfsm_, state_stand_move_select, 70, null, state_stand));
		state_stand_move_select.AddTransition(new TransitionComponent(hfsm_, state_stand_move_select, 73, null, state_move));
		// Main can also drop back to Initial on 75.
		state_initial.AddTransition(new TransitionComponent(hfsm_, state_initial, -1, null, state_main));
		state_main.AddTransition(new TransitionComponent(hfsm_, state_main, 75, null, state_initial));
		// Closes the life cycle together with Dead to Initial on 51: Initial goes to Main, Main to
		// Die, Die to Dead on 11, and Dead back to Initial.
		state_die.AddTransition(new TransitionComponent(hfsm_, state_die, 11, null, state_dead));
		Weapon_Shoot_730.AddTransition(new TransitionComponent(hfsm_, Weapon_Shoot_730, 11, null, Weapon_Pause_732));
		Weapon_Pause_732.AddTransition(new TransitionComponent(hfsm_, Weapon_Pause_732, 83, null, Weapon_Shoot_730));
		// Inside the attack, the select state picks Hold In Stand on 70 or Hold In Move on 73,
		// mirroring the outer Stand Move Select.
		state_attack_stand_move_select.AddTransition(new TransitionComponent(hfsm_, state_attack_stand_move_select, 70, null, Hold_In_Stand_734));
		state_attack_stand_move_select.AddTransition(new TransitionComponent(hfsm_, state_attack_stand_move_select, 73, null, state_attack_hold_in_move));
		state_attack_hold_in_move.AddTransition(new TransitionComponent(hfsm_, state_attack_hold_in_move, 2, null, Hold_In_Stand_734));
		// Worked trace: from Stand, 107 leads to Stand Sheathed, 1 then leads to Move Sheathed,
		// and 2 leads back to Stand Sheathed.
		state_stand.AddTransition(new TransitionComponent(hfsm_, state_stand, 107, null, state_stand_sheathed));
		state_move.AddTransition(new TransitionComponent(hfsm_, state_move, 107, null, state_move_sheathed));
		state_stand_sheathed.AddTransition(new TransitionComponent(hfsm_, state_stand_sheathed, 1, null, state_move_sheathed));
		state_move_sheathed.AddTransition(new TransitionComponent(hfsm_, state_move_sheathed, 2, null, state_stand_sheathed));
		// Every guarded transition gets a fresh condition array. Each condition is initialised
		// with the transform plus the same source and target as its transition, so every condition
		// is bound to exactly one pair.
		ICondition[] stand_move_ability_conditions = new ICondition[1];
		stand_move_ability_conditions[0] = new CooldownCondition();
		stand_move_ability_conditions[0].Initialize(self, state_stand_move_parent, Ability_1069);
		// Ability from Stand Move Parent on 42 needs only the cooldown condition.
		state_stand_move_parent.AddTransition(new TransitionComponent(hfsm_, state_stand_move_parent, 42, null, Ability_1069, stand_move_ability_conditions));
		Ability_1069.AddTransition(new TransitionComponent(hfsm_, Ability_1069, 131, null, state_stand_move_parent));
		state_dead.AddTransition(new TransitionComponent(hfsm_, state_dead, 51, null, state_initial));
		// Primary attack chain: Stand Move Parent goes to Start on 3, Start goes to PAttack Parent
		// on 11, PAttack Parent goes to End, and End goes back to Stand Move Parent on 11.
		state_stand_move_parent.AddTransition(new TransitionComponent(hfsm_, state_stand_move_parent, 3, null, PrimaryAttackStart_1173));
		PrimaryAttackStart_1173.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackStart_1173, 11, null, PAttack_Parent_508));
		// Leaving the attack on 112 has no condition. The second route, on 1, also requires
		// KeyboardBasedCondition.
		PAttack_Parent_508.AddTransition(new TransitionComponent(hfsm_, PAttack_Parent_508, 112, null, PrimaryAttackEnd_1174));
		ICondition[] attack_end_conditions = new ICondition[1];
		attack_end_conditions[0] = new KeyboardBasedCondition();
		attack_end_conditions[0].Initialize(self, PAttack_Parent_508, PrimaryAttackEnd_1174);
		PAttack_Parent_508.AddTransition(new TransitionComponent(hfsm_, PAttack_Parent_508, 1, null, PrimaryAttackEnd_1174, attack_end_conditions));
		PrimaryAttackEnd_1174.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackEnd_1174, 11, null, state_stand_move_parent));
		// Secondary attack from Stand Move Parent needs both a cooldown and a keyboard condition.
		// The controller route on the same id 92 is added further down.
		ICondition[] stand_move_secondary_conditions = new ICondition[2];
		stand_move_secondary_conditions[0] = new CooldownCondition();
		stand_move_secondary_conditions[0].Initialize(self, state_stand_move_parent, SecondaryAttack_1176);
		stand_move_secondary_conditions[1] = new KeyboardBasedCondition();
		stand_move_secondary_conditions[1].Initialize(self, state_stand_move_parent, SecondaryAttack_1176);
		state_stand_move_parent.AddTransition(new TransitionComponent(hfsm_, state_stand_move_parent, 92, null, SecondaryAttack_1176, stand_move_secondary_conditions));
		// The same cooldown-plus-keyboard guard on 92, now from PAttack Parent, so the secondary
		// attack can interrupt an ongoing primary attack.
		ICondition[] attack_secondary_conditions = new ICondition[2];
		attack_secondary_conditions[0] = new CooldownCondition();
		attack_secondary_conditions[0].Initialize(self, PAttack_Parent_508, SecondaryAttack_1176);
		attack_secondary_conditions[1] = new KeyboardBasedCondition();
		attack_secondary_conditions[1].Initialize(self, PAttack_Parent_508, SecondaryAttack_1176);
		PAttack_Parent_508.AddTransition(new TransitionComponent(hfsm_, PAttack_Parent_508, 92, null, SecondaryAttack_1176, attack_secondary_conditions));
		// Both special attacks return on 46, the same id Halt State uses to go back to Main.
		SecondaryAttack_1176.AddTransition(new TransitionComponent(hfsm_, SecondaryAttack_1176, 46, null, state_stand_move_parent));
		// Roll is reachable on 118 from both Stand Move Parent and PAttack Parent. It returns to
		// the stand/move group on 142 or to the attack on 80.
		state_stand_move_parent.AddTransition(new TransitionComponent(hfsm_, state_stand_move_parent, 118, null, Roll_1178));
		Roll_1178.AddTransition(new TransitionComponent(hfsm_, Roll_1178, 142, null, state_stand_move_parent));
		PAttack_Parent_508.AddTransition(new TransitionComponent(hfsm_, PAttack_Parent_508, 118, null, Roll_1178));
		// Hold In Stand and its pause toggle on 11 and 83, like Weapon Shoot and Weapon Pause in
		// the other region.
		Hold_In_Stand_734.AddTransition(new TransitionComponent(hfsm_, Hold_In_Stand_734, 11, null, LindaHoldInStandPause_1179));
		LindaHoldInStandPause_1179.AddTransition(new TransitionComponent(hfsm_, LindaHoldInStandPause_1179, 83, null, Hold_In_Stand_734));
		Roll_1178.AddTransition(new TransitionComponent(hfsm_, Roll_1178, 80, null, PAttack_Parent_508));
		RainOfArrow_1181.AddTransition(new TransitionComponent(hfsm_, RainOfArrow_1181, 46, null, state_stand_move_parent));
		// Rain of Arrow follows the secondary pattern on id 128: cooldown plus keyboard from Stand
		// Move Parent, PAttack Parent and PrimaryAttackEnd.
		ICondition[] stand_move_roa_conditions = new ICondition[2];
		stand_move_roa_conditions[0] = new CooldownCondition();
		stand_move_roa_conditions[0].Initialize(self, state_stand_move_parent, RainOfArrow_1181);
		stand_move_roa_conditions[1] = new KeyboardBasedCondition();
		stand_move_roa_conditions[1].Initialize(self, state_stand_move_parent, RainOfArrow_1181);
		state_stand_move_parent.AddTransition(new TransitionComponent(hfsm_, state_stand_move_parent, 128, null, RainOfArrow_1181, stand_move_roa_conditions));
		ICondition[] attack_roa_conditions = new ICondition[2];
		attack_roa_conditions[0] = new CooldownCondition();
		attack_roa_conditions[0].Initialize(self, PAttack_Parent_508, RainOfArrow_1181);
		attack_roa_conditions[1] = new KeyboardBasedCondition();
		attack_roa_conditions[1].Initialize(self, PAttack_Parent_508, RainOfArrow_1181);
		PAttack_Parent_508.AddTransition(new TransitionComponent(hfsm_, PAttack_Parent_508, 128, null, RainOfArrow_1181, attack_roa_conditions));
		// PrimaryAttackEnd repeats the secondary, ability and Rain of Arrow transitions of the
		// other two sources, so these moves can also be chained while the attack is ending.
		ICondition[] attack_end_secondary_conditions = new ICondition[2];
		attack_end_secondary_conditions[0] = new CooldownCondition();
		attack_end_secondary_conditions[0].Initialize(self, PrimaryAttackEnd_1174, SecondaryAttack_1176);
		attack_end_secondary_conditions[1] = new KeyboardBasedCondition();
		attack_end_secondary_conditions[1].Initialize(self, PrimaryAttackEnd_1174, SecondaryAttack_1176);
		PrimaryAttackEnd_1174.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackEnd_1174, 92, null, SecondaryAttack_1176, attack_end_secondary_conditions));
		ICondition[] attack_end_ability_conditions = new ICondition[1];
		attack_end_ability_conditions[0] = new CooldownCondition();
		attack_end_ability_conditions[0].Initialize(self, PrimaryAttackEnd_1174, Ability_1069);
		PrimaryAttackEnd_1174.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackEnd_1174, 42, null, Ability_1069, attack_end_ability_conditions));
		ICondition[] attack_end_roa_conditions = new ICondition[2];
		attack_end_roa_conditions[0] = new CooldownCondition();
		attack_end_roa_conditions[0].Initialize(self, PrimaryAttackEnd_1174, RainOfArrow_1181);
		attack_end_roa_conditions[1] = new KeyboardBasedCondition();
		attack_end_roa_conditions[1].Initialize(self, PrimaryAttackEnd_1174, RainOfArrow_1181);
		PrimaryAttackEnd_1174.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackEnd_1174, 128, null, RainOfArrow_1181, attack_end_roa_conditions));
		ICondition[] attack_ability_conditions = new ICondition[1];
		attack_ability_conditions[0] = new CooldownCondition();
		attack_ability_conditions[0].Initialize(self, PAttack_Parent_508, Ability_1069);
		PAttack_Parent_508.AddTransition(new TransitionComponent(hfsm_, PAttack_Parent_508, 42, null, Ability_1069, attack_ability_conditions));
		// Registered on Main, so Halt State can be entered on 132 from anywhere inside Main.
		state_main.AddTransition(new TransitionComponent(hfsm_, state_main, 132, null, HaltState_));
		HaltState_.AddTransition(new TransitionComponent(hfsm_, HaltState_, 17, null, state_die));
		HaltState_.AddTransition(new TransitionComponent(hfsm_, HaltState_, 46, null, state_main));
		// Has the same source and id 92 as the keyboard transition to SecondaryAttack, but
		// requires ControllerBasedCondition. Its CooldownCondition is bound to the adjustment
		// state rather than to SecondaryAttack.
		ICondition[] stand_move_secondary_joystick_conditions = new ICondition[2];
		stand_move_secondary_joystick_conditions[0] = new ControllerBasedCondition();
		stand_move_secondary_joystick_conditions[0].Initialize(self, state_stand_move_parent, SecondaryAttackJoystickAdjustment_1188);
		stand_move_secondary_joystick_conditions[1] = new CooldownCondition();
		stand_move_secondary_joystick_conditions[1].Initialize(self, state_stand_move_parent, SecondaryAttackJoystickAdjustment_1188);
		state_stand_move_parent.AddTransition(new TransitionComponent(hfsm_, state_stand_move_parent, 92, null, SecondaryAttackJoystickAdjustment_1188, stand_move_secondary_joystick_conditions));
		ICondition[] attack_end_secondary_joystick_conditions = new ICondition[2];
		attack_end_secondary_joystick_conditions[0] = new ControllerBasedCondition();
		attack_end_secondary_joystick_conditions[0].Initialize(self, PrimaryAttackEnd_1174, SecondaryAttackJoystickAdjustment_1188);
		attack_end_secondary_joystick_conditions[1] = new CooldownCondition();
		attack_end_secondary_joystick_conditions[1].Initialize(self, PrimaryAttackEnd_1174, SecondaryAttackJoystickAdjustment_1188);
		PrimaryAttackEnd_1174.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackEnd_1174, 92, null, SecondaryAttackJoystickAdjustment_1188, attack_end_secondary_joystick_conditions));
		ICondition[] attack_secondary_joystick_conditions = new ICondition[2];
		attack_secondary_joystick_conditions[0] = new ControllerBasedCondition();
		attack_secondary_joystick_conditions[0].Initialize(self, PAttack_Parent_508, SecondaryAttackJoystickAdjustment_1188);
		attack_secondary_joystick_conditions[1] = new CooldownCondition();
		attack_secondary_joystick_conditions[1].Initialize(self, PAttack_Parent_508, SecondaryAttackJoystickAdjustment_1188);
		PAttack_Parent_508.AddTransition(new TransitionComponent(hfsm_, PAttack_Parent_508, 92, null, SecondaryAttackJoystickAdjustment_1188, attack_secondary_joystick_conditions));
		// The handover to SecondaryAttack on 93 carries no condition; the cooldown was only tested
		// when entering the adjustment state.
		SecondaryAttackJoystickAdjustment_1188.AddTransition(new TransitionComponent(hfsm_, SecondaryAttackJoystickAdjustment_1188, 93, null, SecondaryAttack_1176));
		// The Rain of Arrow controller route mirrors the secondary one: it uses id 128 from the
		// same three sources and hands over on 134.
		ICondition[] stand_move_roa_joystick_conditions = new ICondition[2];
		stand_move_roa_joystick_conditions[0] = new ControllerBasedCondition();
		stand_move_roa_joystick_conditions[0].Initialize(self, state_stand_move_parent, RainOfArrowJoystickAdjustment_1189);
		stand_move_roa_joystick_conditions[1] = new CooldownCondition();
		stand_move_roa_joystick_conditions[1].Initialize(self, state_stand_move_parent, RainOfArrowJoystickAdjustment_1189);
		state_stand_move_parent.AddTransition(new TransitionComponent(hfsm_, state_stand_move_parent, 128, null, RainOfArrowJoystickAdjustment_1189, stand_move_roa_joystick_conditions));
		ICondition[] attack_end_roa_joystick_conditions = new ICondition[2];
		attack_end_roa_joystick_conditions[0] = new CooldownCondition();
		attack_end_roa_joystick_conditions[0].Initialize(self, PrimaryAttackEnd_1174, RainOfArrowJoystickAdjustment_1189);
		attack_end_roa_joystick_conditions[1] = new ControllerBasedCondition();
		attack_end_roa_joystick_conditions[1].Initialize(self, PrimaryAttackEnd_1174, RainOfArrowJoystickAdjustment_1189);
		PrimaryAttackEnd_1174.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackEnd_1174, 128, null, RainOfArrowJoystickAdjustment_1189, attack_end_roa_joystick_conditions));
		ICondition[] attack_roa_joystick_conditions = new ICondition[2];
		attack_roa_joystick_conditions[0] = new ControllerBasedCondition();
		attack_roa_joystick_conditions[0].Initialize(self, PAttack_Parent_508, RainOfArrowJoystickAdjustment_1189);
		attack_roa_joystick_conditions[1] = new CooldownCondition();
		attack_roa_joystick_conditions[1].Initialize(self, PAttack_Parent_508, RainOfArrowJoystickAdjustment_1189);
		PAttack_Parent_508.AddTransition(new TransitionComponent(hfsm_, PAttack_Parent_508, 128, null, RainOfArrowJoystickAdjustment_1189, attack_roa_joystick_conditions));
		// Like 93 for the secondary attack, this handover carries no condition.
		RainOfArrowJoystickAdjustment_1189.AddTransition(new TransitionComponent(hfsm_, RainOfArrowJoystickAdjustment_1189, 134, null, RainOfArrow_1181));
		// Soul Sacrifice on 143 needs HasSoulCondition and is wired from Stand Move Parent and
		// PAttack Parent only, not from PrimaryAttackEnd.
		ICondition[] stand_move_soul_conditions = new ICondition[1];
		stand_move_soul_conditions[0] = new HasSoulCondition();
		stand_move_soul_conditions[0].Initialize(self, state_stand_move_parent, state_soul_sacrifice);
		state_stand_move_parent.AddTransition(new TransitionComponent(hfsm_, state_stand_move_parent, 143, null, state_soul_sacrifice, stand_move_soul_conditions));
		ICondition[] attack_soul_conditions = new ICondition[1];
		attack_soul_conditions[0] = new HasSoulCondition();
		attack_soul_conditions[0].Initialize(self, PAttack_Parent_508, state_soul_sacrifice);
		PAttack_Parent_508.AddTransition(new TransitionComponent(hfsm_, PAttack_Parent_508, 143, null, state_soul_sacrifice, attack_soul_conditions));
		state_soul_sacrifice.AddTransition(new TransitionComponent(hfsm_, state_soul_sacrifice, 11, null, state_stand_move_parent));
		// Soul Interaction on 145 has no condition and starts only from Stand Move Parent.
		state_stand_move_parent.AddTransition(new TransitionComponent(hfsm_, state_stand_move_parent, 145, null, state_soul_interaction));
		state_soul_interaction.AddTransition(new TransitionComponent(hfsm_, state_soul_interaction, 11, null, state_stand_move_parent));

		// The root has no parent, so null is passed with parallel index 0.
		state_root.SetParentParallelIndex(null, 0);

		// The root is assigned only after every child and transition is attached, so hfsm_
		// receives a complete graph.
		hfsm_.pRootState = state_root;
		// Subscribed last; the state settings are written only when hfsm_ raises this event, and
		// until then the stored states keep their own field values.
		hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
    }

    /// <summary>
    /// Writes the same values on every call, so repeated events reapply identical settings. Each
    /// line finds a field by its string name on the state's runtime type and sets it on that
    /// instance. The compiler does not catch a renamed or removed field in a state class.
    /// </summary>
    void hfsm_OnBeforeSettingHFSMState(HFSM hfsm)
    {
		// Reused for each block; it must be reset from the next state before that state's fields
		// are looked up.
		System.Type type;

		//SET PAttack_Parent_508 VARIABLES
		type = PAttack_Parent_508.GetType();
		// These references match the ones given to Weapon_Shoot_730 below, so the attack parent
		// and the shoot state work on the same weapon objects.
		Valrarel.Utilities.ReflectionUtility.GetField(type, "weapon_face_direction_component_").SetValue(PAttack_Parent_508, primary_weapon_face_direction_component_);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "weapon_sprite_renderer_order_setter_").SetValue(PAttack_Parent_508, weapon_sprite_renderer_order_setter_);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "weapon_aim_pivot_").SetValue(PAttack_Parent_508, weapon_aim_pivot_);
		// The five values run 90, 30, 0, -30, -90, symmetric about zero. The same five are set on
		// Weapon_Shoot_730 below, so changing one set alone makes the two states disagree.
		Valrarel.Utilities.ReflectionUtility.GetField(type, "weapon_up_angle_").SetValue(PAttack_Parent_508, 90f);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "weapon_side_up_angle_").SetValue(PAttack_Parent_508, 30f);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "weapon_side_angle_").SetValue(PAttack_Parent_508, 0f);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "weapon_side_down_angle_").SetValue(PAttack_Parent_508, -30f);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "weapon_down_angle_").SetValue(PAttack_Parent_508, -90f);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "arrow_transform_").SetValue(PAttack_Parent_508, arrow_transform_);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "arrow_sprite_renderer_order_setter_").SetValue(PAttack_Parent_508, arrow_sprite_renderer_order_setter_);
		//SET Hold_In_Stand_734 VARIABLES
		type = Hold_In_Stand_734.GetType();
		// The shared range-player state types receive RangePlayers.Linda as PlayerType. The same
		// is set on the hold pause, PrimaryAttackStart and PrimaryAttackEnd.
		Valrarel.Utilities.ReflectionUtility.GetField(type, "PlayerType").SetValue(Hold_In_Stand_734, RangePlayers.Linda);
		//SET LindaHoldInStandPause_1179 VARIABLES
		type = LindaHoldInStandPause_1179.GetType();
		Valrarel.Utilities.ReflectionUtility.GetField(type, "PlayerType").SetValue(LindaHoldInStandPause_1179, RangePlayers.Linda);
		//SET Weapon_Shoot_730 VARIABLES
		type = Weapon_Shoot_730.GetType();
		// Weapon_Shoot_730 is the only state here given the animator, the direction flag, the
		// angles and the arrow objects together, and it is the only one given
		// aim_raycast_distance_.
		Valrarel.Utilities.ReflectionUtility.GetField(type, "weapon_animator_").SetValue(Weapon_Shoot_730, primary_weapon_animator_);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "set_weapon_direction_").SetValue(Weapon_Shoot_730, Weapon_Shoot_set_weapon_direction_);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "weapon_face_direction_component_").SetValue(Weapon_Shoot_730, primary_weapon_face_direction_component_);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "weapon_sprite_renderer_order_setter_").SetValue(Weapon_Shoot_730, weapon_sprite_renderer_order_setter_);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "arrow_sprite_renderer_order_setter_").SetValue(Weapon_Shoot_730, arrow_sprite_renderer_order_setter_);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "weapon_aim_pivot_").SetValue(Weapon_Shoot_730, weapon_aim_pivot_);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "weapon_up_angle_").SetValue(Weapon_Shoot_730, 90f);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "weapon_side_up_angle_").SetValue(Weapon_Shoot_730, 30f);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "weapon_side_angle_").SetValue(Weapon_Shoot_730, 0f);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "weapon_side_down_angle_").SetValue(Weapon_Shoot_730, -30f);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "weapon_down_angle_").SetValue(Weapon_Shoot_730, -90f);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "arrow_transform_").SetValue(Weapon_Shoot_730, arrow_transform_);
		// Set to 5f, the same number both joystick adjustment states get as
		// joystick_enemyless_distance_.
		Valrarel.Utilities.ReflectionUtility.GetField(type, "aim_raycast_distance_").SetValue(Weapon_Shoot_730, 5f);
		//SET Weapon_Pause_732 VARIABLES
		type = Weapon_Pause_732.GetType();
		// Only the animator goes to the pause state, the same instance the shoot state drives.
		Valrarel.Utilities.ReflectionUtility.GetField(type, "weapon_animator_").SetValue(Weapon_Pause_732, primary_weapon_animator_);
		//SET Ability_1069 VARIABLES
		type = Ability_1069.GetType();
		// The stat node for Ability_1069, whose entry transitions are all guarded by
		// CooldownCondition.
		Valrarel.Utilities.ReflectionUtility.GetField(type, "coolDown").SetValue(Ability_1069, ability_coolDown);
		//SET PrimaryAttackStart_1173 VARIABLES
		type = PrimaryAttackStart_1173.GetType();
		Valrarel.Utilities.ReflectionUtility.GetField(type, "PlayerType").SetValue(PrimaryAttackStart_1173, RangePlayers.Linda);
		//SET PrimaryAttackEnd_1174 VARIABLES
		type = PrimaryAttackEnd_1174.GetType();
		Valrarel.Utilities.ReflectionUtility.GetField(type, "PlayerType").SetValue(PrimaryAttackEnd_1174, RangePlayers.Linda);
		//SET SecondaryAttack_1176 VARIABLES
		type = SecondaryAttack_1176.GetType();
		// The same stat object goes to SecondaryAttackJoystickAdjustment_1188 below under the name
		// remaining_secondary_ability_cooldown_stat_.
		Valrarel.Utilities.ReflectionUtility.GetField(type, "remaining_explosive_arrow_cooldown_stat_").SetValue(SecondaryAttack_1176, SecondaryAttack_remaining_explosive_arrow_cooldown_stat_);
		//SET Roll_1178 VARIABLES
		type = Roll_1178.GetType();
		// Both Inspector values are passed through unchanged.
		Valrarel.Utilities.ReflectionUtility.GetField(type, "move_curve_").SetValue(Roll_1178, Roll_move_curve_);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "effectPackage_").SetValue(Roll_1178, Roll_effectPackage_);
		//SET RainOfArrow_1181 VARIABLES
		type = RainOfArrow_1181.GetType();
		// Shared with RainOfArrowJoystickAdjustment_1189 under the same field name.
		Valrarel.Utilities.ReflectionUtility.GetField(type, "remaining_roa_cooldown_stat_").SetValue(RainOfArrow_1181, RainOfArrow_remaining_roa_cooldown_stat_);
		//SET SecondaryAttackJoystickAdjustment_1188 VARIABLES
		type = SecondaryAttackJoystickAdjustment_1188.GetType();
		// 0.15f here against 0.3f for the Rain of Arrow adjustment, so the secondary adjustment
		// gets half that speed value.
		Valrarel.Utilities.ReflectionUtility.GetField(type, "speed_").SetValue(SecondaryAttackJoystickAdjustment_1188, 0.15f);
		// The field name differs from SecondaryAttack_1176's, but the object is the same cooldown
		// stat.
		Valrarel.Utilities.ReflectionUtility.GetField(type, "remaining_secondary_ability_cooldown_stat_").SetValue(SecondaryAttackJoystickAdjustment_1188, SecondaryAttack_remaining_explosive_arrow_cooldown_stat_);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "joystick_enemyless_distance_").SetValue(SecondaryAttackJoystickAdjustment_1188, 5f);
		//SET RainOfArrowJoystickAdjustment_1189 VARIABLES
		type = RainOfArrowJoystickAdjustment_1189.GetType();
		// Twice the secondary adjustment's 0.15f.
		Valrarel.Utilities.ReflectionUtility.GetField(type, "speed_").SetValue(RainOfArrowJoystickAdjustment_1189, 0.3f);
		Valrarel.Utilities.ReflectionUtility.GetField(type, "remaining_roa_cooldown_stat_").SetValue(RainOfArrowJoystickAdjustment_1189, RainOfArrow_remaining_roa_cooldown_stat_);
		// Set to 5f, matching the secondary adjustment and the shoot state's
		// aim_raycast_distance_.
		Valrarel.Utilities.ReflectionUtility.GetField(type, "joystick_enemyless_distance_").SetValue(RainOfArrowJoystickAdjustment_1189, 5f);
    }
}
