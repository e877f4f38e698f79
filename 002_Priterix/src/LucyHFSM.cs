/*
 * Builds Lucy's hierarchical state machine. Initialization creates every state, nests them under
 * ROOT in a normal branch and a rage branch, wires transitions that each carry an event code and
 * optional conditions, and then installs ROOT as the machine's root. The states that need
 * inspector data are kept in fields. hfsm_OnBeforeSettingHFSMState copies the serialized values
 * into those states' own fields by reflection whenever the machine raises that event.
 * InitializeConditions binds each condition to the owner and to its transition's endpoints before
 * the transition receives it. The handler is subscribed last, after every field it writes to has
 * been assigned.
 */
using ZenraRen;
using Valrarel.Data;
using Valrarel.Handle;
using System;
using System.Reflection;
using UnityEngine;
using Priterix.Effect;
using Priterix.Player;
using Priterix.VFX;
using Valrarel.Utilities;
using Priterix;

public class LucyHFSM : HFSMComponent
{
	#region Serialized Semaphores/Public Semaphores 

	// common parameters
	[SerializeField] Animator PrimaryAttack_effectAnimator;
	// pattern Roll
	[SerializeField] AnimationCurve Roll_move_curve_;
	/// <summary>
	/// Each serialized field is named after the child state that receives it, followed by the name
	/// of the field it fills in that state: Roll_leftDecoy goes to Roll's leftDecoy. The copy
	/// happens by name in hfsm_OnBeforeSettingHFSMState, so renaming either side must be done in
	/// both places.
	/// </summary>
	[SerializeField] PrefabHandle Roll_leftDecoy;
	[SerializeField] EffectAssetPackage Roll_effectPackage_;
	// self varables
	[SerializeField] StatNodeReference ability_coolDown;
	// node SecondaryAttack
	[SerializeField] PrefabHandle SecondaryAttack_tornadoHandle;
	[SerializeField] RemainingCooldownStatAsset SecondaryAttack_remaining_tornado_cooldown_stat_;
	// node RageForm
	[SerializeField] TrailingShadowComponent[] RageForm_lucyRageTrailEffects;
	// node ArcaneBlast
	[SerializeField] RemainingCooldownStatAsset ArcaneBlast_remaining_arcaneBlast_cooldown_stat_;
	#endregion Serialized Semaphores/Public Semaphores


	#region Children states
	/// <summary>
	/// Only these nine states are fields; the rest stay locals in Initialization, because the
	/// reflection handler needs these after Initialization returns. Each numeric suffix matches the
	/// id given to that state in InitializeStateBasics.
	/// </summary>
	private LucyPAttackParentState PrimaryAttack_1173;
	private LucyRollState Roll_1178;
	private LucyAbilityState Ability_1069;
	private LucyTornadoAttack SecondaryAttack_1176;
	private LucyRageMode RageForm_1197;
	private LucyAbilityState AbilityInRage_1206;
	private LucyArcaneBlastState ArcaneBlast_1181;
	private PlayerPreAttackState FireRayStart_1191;
	private PlayerPreAttackState FireRayEnd_1192;
	#endregion Children states

	// base start method - use this for initialization
	protected override void Initialization()
	{
		// The same owner transform is passed to the HFSM, to every state and to every condition,
		// so all of them are tied to this GameObject's transform.
		Transform ownertransform = base.transform;
		hfsm_ = new HFSM( ownertransform );

		EmptyState root = new EmptyState();
		EmptyState main = new EmptyState();
		LucyNormalMode normalForm = new LucyNormalMode();
		PlayerStandMoveParentState standMove1 = new PlayerStandMoveParentState();
		LucyStandState stand1 = new LucyStandState();
		LucyMoveState move1 = new LucyMoveState();
		PlayerStandMoveSelectState standMoveSelect1 = new PlayerStandMoveSelectState();
		PlayerStandSheathedState standSheathed1 = new PlayerStandSheathedState();
		PlayerMoveSheathedState moveSheathed1 = new PlayerMoveSheathedState();
		PlayerSoulInterationState soulInteraction1 = new PlayerSoulInterationState();
		LucySoulSacrifice soulSacrifice1 = new LucySoulSacrifice();
		PlayerStandMoveParentState standMove2 = new PlayerStandMoveParentState();
		LucyStandState stand2 = new LucyStandState();
		LucyMoveState move2 = new LucyMoveState();
		PlayerStandMoveSelectState standMoveSelect2 = new PlayerStandMoveSelectState();
		PlayerSoulInterationState soulInteractionInRage1 = new PlayerSoulInterationState();
		LucyFireRayState fireRay = new LucyFireRayState();
		LucyRageStartState lucyRageStart = new LucyRageStartState();
		LucyRageEndState lucyRageEnd = new LucyRageEndState();
		PlayerDieState die1 = new PlayerDieState();
		PlayerInitialState initialState1 = new PlayerInitialState();
		PlayerDeadState dead1 = new PlayerDeadState();
		HaltState haltState1 = new HaltState();

		// Every state receives the shared HFSM, an id and a name. Each parent calls AddParallel
		// before its children are added, and every AddChild uses index 0. Within each parent
		// exactly one child is added with true: Initial under ROOT, NormalForm under Main, Stand
		// Move Parent under NormalForm, Stand Move Select in each stand-move group, and Stand Move
		// ParentInRage under RageForm.
		root.InitializeStateBasics( ownertransform, hfsm_, -1, "ROOT");		// ROOT
		root.AddParallel();
		{
			main.InitializeStateBasics(ownertransform, hfsm_, 188, "Main");		// Main
			main.AddParallel();
			root.AddChild(0, main, false);		// Main
			{
				normalForm.InitializeStateBasics(ownertransform, hfsm_, 1195, "NormalForm");		// NormalForm
				normalForm.AddParallel();
				main.AddChild(0, normalForm, true);		// NormalForm
				{
					standMove1.InitializeStateBasics(ownertransform, hfsm_, 247, "Stand Move Parent");		// Stand Move Parent
					standMove1.AddParallel();
					normalForm.AddChild(0, standMove1, true);		// Stand Move Parent
					{
						stand1.InitializeStateBasics(ownertransform, hfsm_, 192, "Stand");		// Stand
						standMove1.AddChild(0, stand1, false);		// Stand
						move1.InitializeStateBasics(ownertransform, hfsm_, 193, "Move");		// Move
						standMove1.AddChild(0, move1, false);		// Move
						standMoveSelect1.InitializeStateBasics(ownertransform, hfsm_, 250, "Stand Move Select");		// Stand Move Select
						standMove1.AddChild(0, standMoveSelect1, true);		// Stand Move Select
						standSheathed1.InitializeStateBasics(ownertransform, hfsm_, 1024, "Stand Sheathed");		// Stand Sheathed
						standMove1.AddChild(0, standSheathed1, false);		// Stand Sheathed
						moveSheathed1.InitializeStateBasics(ownertransform, hfsm_, 1025, "Move Sheathed");		// Move Sheathed
						standMove1.AddChild(0, moveSheathed1, false);		// Move Sheathed
					}

					PrimaryAttack_1173 = new LucyPAttackParentState();
					PrimaryAttack_1173.InitializeStateBasics(ownertransform, hfsm_, 1173, "PrimaryAttack");		// PrimaryAttack
					normalForm.AddChild(0, PrimaryAttack_1173, false);		// PrimaryAttack
					Roll_1178 = new LucyRollState();
					Roll_1178.InitializeStateBasics(ownertransform, hfsm_, 1178, "Roll");		// Roll
					normalForm.AddChild(0, Roll_1178, false);		// Roll
					Ability_1069 = new LucyAbilityState();
					Ability_1069.InitializeStateBasics(ownertransform, hfsm_, 1069, "Ability");		// Ability
					normalForm.AddChild(0, Ability_1069, false);		// Ability
					SecondaryAttack_1176 = new LucyTornadoAttack();
					SecondaryAttack_1176.InitializeStateBasics(ownertransform, hfsm_, 1176, "SecondaryAttack");		// SecondaryAttack
					normalForm.AddChild(0, SecondaryAttack_1176, false);		// SecondaryAttack
					soulInteraction1.InitializeStateBasics(ownertransform, hfsm_, 1194, "SoulInteraction");		// SoulInteraction
					normalForm.AddChild(0, soulInteraction1, false);		// SoulInteraction
					soulSacrifice1.InitializeStateBasics(ownertransform, hfsm_, 1193, "SoulSacrifice");		// SoulSacrifice
					normalForm.AddChild(0, soulSacrifice1, false);		// SoulSacrifice
				}

				// RageForm gets its own stand and move instances (ids 1198 to 1201) rather than
				// reusing the normal ones. It has no sheathed states, roll, primary attack or
				// secondary attack; its attacks are ArcaneBlast and the FireRayStart, FireRay,
				// FireRayEnd sequence.
				RageForm_1197 = new LucyRageMode();
				RageForm_1197.InitializeStateBasics(ownertransform, hfsm_, 1197, "RageForm");		// RageForm
				RageForm_1197.AddParallel();
				main.AddChild(0, RageForm_1197, false);		// RageForm
				{
					standMove2.InitializeStateBasics(ownertransform, hfsm_, 1198, "Stand Move ParentInRage");		// Stand Move ParentInRage
					standMove2.AddParallel();
					RageForm_1197.AddChild(0, standMove2, true);		// Stand Move ParentInRage
					{
						stand2.InitializeStateBasics(ownertransform, hfsm_, 1199, "Stand(Clone)");		// Stand(Clone)
						standMove2.AddChild(0, stand2, false);		// Stand(Clone)
						move2.InitializeStateBasics(ownertransform, hfsm_, 1200, "Move(Clone)");		// Move(Clone)
						standMove2.AddChild(0, move2, false);		// Move(Clone)
						standMoveSelect2.InitializeStateBasics(ownertransform, hfsm_, 1201, "Stand Move Select(Clone)");		// Stand Move Select(Clone)
						standMove2.AddChild(0, standMoveSelect2, true);		// Stand Move Select(Clone)
					}

					AbilityInRage_1206 = new LucyAbilityState();
					AbilityInRage_1206.InitializeStateBasics(ownertransform, hfsm_, 1206, "AbilityInRage");		// AbilityInRage
					RageForm_1197.AddChild(0, AbilityInRage_1206, false);		// AbilityInRage
					soulInteractionInRage1.InitializeStateBasics(ownertransform, hfsm_, 1208, "SoulInteractionInRage");		// SoulInteractionInRage
					RageForm_1197.AddChild(0, soulInteractionInRage1, false);		// SoulInteractionInRage
					ArcaneBlast_1181 = new LucyArcaneBlastState();
					ArcaneBlast_1181.InitializeStateBasics(ownertransform, hfsm_, 1181, "ArcaneBlast");		// ArcaneBlast
					RageForm_1197.AddChild(0, ArcaneBlast_1181, false);		// ArcaneBlast
					fireRay.InitializeStateBasics(ownertransform, hfsm_, 1190, "FireRay");		// FireRay
					RageForm_1197.AddChild(0, fireRay, false);		// FireRay
					// FireRayStart and FireRayEnd use the same PlayerPreAttackState class; only
					// the animationName_ written in hfsm_OnBeforeSettingHFSMState tells them
					// apart.
					FireRayStart_1191 = new PlayerPreAttackState();
					FireRayStart_1191.InitializeStateBasics(ownertransform, hfsm_, 1191, "FireRayStart");		// FireRayStart
					RageForm_1197.AddChild(0, FireRayStart_1191, false);		// FireRayStart
					FireRayEnd_1192 = new PlayerPreAttackState();
					FireRayEnd_1192.InitializeStateBasics(ownertransform, hfsm_, 1192, "FireRayEnd");		// FireRayEnd
					RageForm_1197.AddChild(0, FireRayEnd_1192, false);		// FireRayEnd
				}

				// RageStart and RageEnd sit beside the two forms under Main. In the transitions
				// below, NormalForm and RageForm never link to each other directly; each move
				// between them passes through one of these two states.
				lucyRageStart.InitializeStateBasics(ownertransform, hfsm_, 1211, "RageStart");		// RageStart
				main.AddChild(0, lucyRageStart, false);		// RageStart
				lucyRageEnd.InitializeStateBasics(ownertransform, hfsm_, 1212, "RageEnd");		// RageEnd
				main.AddChild(0, lucyRageEnd, false);		// RageEnd
			}

			// Die, Initial, Dead and Halt State are ROOT's other children. Initial is the child
			// flagged true, and from it the -1 transition leads into Main.
			die1.InitializeStateBasics(ownertransform, hfsm_, 201, "Die");		// Die
			root.AddChild(0, die1, false);		// Die
			initialState1.InitializeStateBasics(ownertransform, hfsm_, 310, "Initial");		// Initial
			root.AddChild(0, initialState1, true);		// Initial
			dead1.InitializeStateBasics(ownertransform, hfsm_, 641, "Dead");		// Dead
			root.AddChild(0, dead1, false);		// Dead
			haltState1.InitializeStateBasics(ownertransform, hfsm_, 1187, "Halt State");		// Halt State
			root.AddChild(0, haltState1, false);		// Halt State
		}

		// Each TransitionComponent takes the HFSM, its source state, an event code, a null
		// argument, the target state and an optional condition array, and it is added to its
		// source state. The same code can mean different moves from different sources: 11 takes
		// Die to Dead but takes Roll back to Stand Move Parent.
		stand1.AddTransition(new TransitionComponent( hfsm_, stand1, 1, null, move1));
		move1.AddTransition(new TransitionComponent( hfsm_, move1, 2, null, stand1));
		// Death, the reset to Initial and halting are registered once on Main rather than on each
		// leaf under it.
		main.AddTransition(new TransitionComponent( hfsm_, main, 17, null, die1));
		standMoveSelect1.AddTransition(new TransitionComponent( hfsm_, standMoveSelect1, 70, null, stand1));
		standMoveSelect1.AddTransition(new TransitionComponent( hfsm_, standMoveSelect1, 73, null, move1));
		// The lifecycle loop runs Initial on -1 to Main, Main on 17 to Die, Die on 11 to Dead, and
		// Dead on 51 back to Initial.
		initialState1.AddTransition(new TransitionComponent( hfsm_, initialState1, -1, null, main));
		main.AddTransition(new TransitionComponent( hfsm_, main, 75, null, initialState1));
		die1.AddTransition(new TransitionComponent( hfsm_, die1, 11, null, dead1));
		// Stand and Move switch to their sheathed counterparts on 107 only when NotFocusCondition
		// holds. The sheathed pair then toggles on 1 and 2, the same codes as the unsheathed pair.
		stand1.AddTransition(new TransitionComponent( hfsm_, stand1, 107, null, standSheathed1, InitializeConditions(ownertransform, stand1, standSheathed1, new NotFocusCondition())));
		move1.AddTransition(new TransitionComponent( hfsm_, move1, 107, null, moveSheathed1, InitializeConditions(ownertransform, move1, moveSheathed1, new NotFocusCondition())));
		standSheathed1.AddTransition(new TransitionComponent( hfsm_, standSheathed1, 1, null, moveSheathed1));
		moveSheathed1.AddTransition(new TransitionComponent( hfsm_, moveSheathed1, 2, null, standSheathed1));
		// In the normal form, Ability and SecondaryAttack need both CooldownCondition and
		// ResourceCondition. Roll checks only NotFocusCondition, and PrimaryAttack on 3 has no
		// condition at all.
		standMove1.AddTransition(new TransitionComponent( hfsm_, standMove1, 42, null, Ability_1069, InitializeConditions(ownertransform, standMove1, Ability_1069, new CooldownCondition(), new ResourceCondition())));
		Ability_1069.AddTransition(new TransitionComponent( hfsm_, Ability_1069, 131, null, standMove1));
		dead1.AddTransition(new TransitionComponent( hfsm_, dead1, 51, null, initialState1));
		standMove1.AddTransition(new TransitionComponent( hfsm_, standMove1, 3, null, PrimaryAttack_1173));
		standMove1.AddTransition(new TransitionComponent( hfsm_, standMove1, 92, null, SecondaryAttack_1176, InitializeConditions(ownertransform, standMove1, SecondaryAttack_1176, new CooldownCondition(), new ResourceCondition())));
		SecondaryAttack_1176.AddTransition(new TransitionComponent( hfsm_, SecondaryAttack_1176, 46, null, standMove1));
		standMove1.AddTransition(new TransitionComponent( hfsm_, standMove1, 118, null, Roll_1178, InitializeConditions(ownertransform, standMove1, Roll_1178, new NotFocusCondition())));
		Roll_1178.AddTransition(new TransitionComponent( hfsm_, Roll_1178, 11, null, standMove1));
		// Halt State can return to Main on 46 or go on to Die on 17.
		main.AddTransition(new TransitionComponent(hfsm_, main, 132, null, haltState1));
		haltState1.AddTransition(new TransitionComponent(hfsm_, haltState1, 17, null, die1));
		haltState1.AddTransition(new TransitionComponent(hfsm_, haltState1, 46, null, main));
		// PrimaryAttack repeats Stand Move Parent's exits on 118, 92, 42 and 143 with the same
		// conditions, but it has no 145 exit to SoulInteraction. Both 1 and 4 lead it back to
		// Stand Move Parent.
		PrimaryAttack_1173.AddTransition(new TransitionComponent( hfsm_, PrimaryAttack_1173, 1, null, standMove1));
		PrimaryAttack_1173.AddTransition(new TransitionComponent( hfsm_, PrimaryAttack_1173, 4, null, standMove1));
		// Roll can chain straight into PrimaryAttack on 80.
		Roll_1178.AddTransition(new TransitionComponent( hfsm_, Roll_1178, 80, null, PrimaryAttack_1173));
		PrimaryAttack_1173.AddTransition(new TransitionComponent( hfsm_, PrimaryAttack_1173, 118, null, Roll_1178, InitializeConditions(ownertransform, PrimaryAttack_1173, Roll_1178, new NotFocusCondition())));
		PrimaryAttack_1173.AddTransition(new TransitionComponent( hfsm_, PrimaryAttack_1173, 92, null, SecondaryAttack_1176, InitializeConditions(ownertransform, PrimaryAttack_1173, SecondaryAttack_1176, new CooldownCondition(), new ResourceCondition())));
		PrimaryAttack_1173.AddTransition(new TransitionComponent( hfsm_, PrimaryAttack_1173, 42, null, Ability_1069, InitializeConditions(ownertransform, PrimaryAttack_1173, Ability_1069, new CooldownCondition(), new ResourceCondition())));
		// Fire ray flow in rage form: Stand Move ParentInRage goes on 135 to FireRayStart, then on
		// 46 to FireRay, on 136 to FireRayEnd, and on 11 back. FireRayStart can also skip to
		// FireRayEnd on 136. FireRay can return directly on 1, and it jumps to ArcaneBlast on 137
		// when CooldownCondition is met.
		fireRay.AddTransition(new TransitionComponent( hfsm_, fireRay, 137, null, ArcaneBlast_1181, InitializeConditions(ownertransform, fireRay, ArcaneBlast_1181, new CooldownCondition())));
		FireRayStart_1191.AddTransition(new TransitionComponent( hfsm_, FireRayStart_1191, 46, null, fireRay));
		fireRay.AddTransition(new TransitionComponent( hfsm_, fireRay, 136, null, FireRayEnd_1192));
		// Both soul states require HasSoulCondition: 143 leads to SoulSacrifice and 145 leads to
		// SoulInteraction, and each returns on 11.
		standMove1.AddTransition(new TransitionComponent( hfsm_, standMove1, 143, null, soulSacrifice1, InitializeConditions(ownertransform, standMove1, soulSacrifice1, new HasSoulCondition())));
		soulSacrifice1.AddTransition(new TransitionComponent( hfsm_, soulSacrifice1, 11, null, standMove1));
		PrimaryAttack_1173.AddTransition(new TransitionComponent( hfsm_, PrimaryAttack_1173, 143, null, soulSacrifice1, InitializeConditions(ownertransform, PrimaryAttack_1173, soulSacrifice1, new HasSoulCondition())));
		standMove1.AddTransition(new TransitionComponent( hfsm_, standMove1, 145, null, soulInteraction1, InitializeConditions(ownertransform, standMove1, soulInteraction1, new HasSoulCondition())));
		soulInteraction1.AddTransition(new TransitionComponent( hfsm_, soulInteraction1, 11, null, standMove1));
		stand2.AddTransition(new TransitionComponent( hfsm_, stand2, 1, null, move2));
		move2.AddTransition(new TransitionComponent( hfsm_, move2, 2, null, stand2));
		standMoveSelect2.AddTransition(new TransitionComponent( hfsm_, standMoveSelect2, 70, null, stand2));
		standMoveSelect2.AddTransition(new TransitionComponent( hfsm_, standMoveSelect2, 73, null, move2));
		// In rage form, AbilityInRage and ArcaneBlast check only CooldownCondition, without the
		// ResourceCondition that the normal ability requires.
		standMove2.AddTransition(new TransitionComponent( hfsm_, standMove2, 42, null, AbilityInRage_1206, InitializeConditions(ownertransform, standMove2, AbilityInRage_1206, new CooldownCondition())));
		AbilityInRage_1206.AddTransition(new TransitionComponent( hfsm_, AbilityInRage_1206, 131, null, standMove2));
		ArcaneBlast_1181.AddTransition(new TransitionComponent( hfsm_, ArcaneBlast_1181, 46, null, standMove2));
		ArcaneBlast_1181.AddTransition(new TransitionComponent( hfsm_, ArcaneBlast_1181, 139, null, standMove2));
		standMove2.AddTransition(new TransitionComponent( hfsm_, standMove2, 137, null, ArcaneBlast_1181, InitializeConditions(ownertransform, standMove2, ArcaneBlast_1181, new CooldownCondition())));
		standMove2.AddTransition(new TransitionComponent( hfsm_, standMove2, 135, null, FireRayStart_1191));
		FireRayEnd_1192.AddTransition(new TransitionComponent( hfsm_, FireRayEnd_1192, 11, null, standMove2));
		standMove2.AddTransition(new TransitionComponent( hfsm_, standMove2, 145, null, soulInteractionInRage1, InitializeConditions(ownertransform, standMove2, soulInteractionInRage1, new HasSoulCondition())));
		soulInteractionInRage1.AddTransition(new TransitionComponent( hfsm_, soulInteractionInRage1, 11, null, standMove2));
		fireRay.AddTransition(new TransitionComponent( hfsm_, fireRay, 1, null, standMove2));
		// Form cycle: LucyNormalMode pushes 146 when focus fills, and NormalForm goes to
		// RageStart, which on 11 enters RageForm. Event 147 sends RageForm to RageEnd, which on 11
		// returns to NormalForm.
		normalForm.AddTransition(new TransitionComponent( hfsm_, normalForm, 146, null, lucyRageStart));
		lucyRageStart.AddTransition(new TransitionComponent( hfsm_, lucyRageStart, 11, null, RageForm_1197));
		RageForm_1197.AddTransition(new TransitionComponent( hfsm_, RageForm_1197, 147, null, lucyRageEnd));
		lucyRageEnd.AddTransition(new TransitionComponent( hfsm_, lucyRageEnd, 11, null, normalForm));
		FireRayStart_1191.AddTransition(new TransitionComponent( hfsm_, FireRayStart_1191, 136, null, FireRayEnd_1192));

		root.SetParentParallelIndex( null, 0 );

		// The tree becomes the machine's root only here, after all children and transitions are
		// attached.
		hfsm_.pRootState = root;

		// Subscribed last, so every child-state field read by the handler has already been
		// assigned.
		hfsm_.OnBeforeSettingHFSMState += new HFSMDelegate(hfsm_OnBeforeSettingHFSMState);
	}

	/// <summary>
	/// Calls Initialize on each condition with the owner and the transition's two endpoints, then
	/// returns the same array for the TransitionComponent constructor. With no conditions the
	/// params array is empty and the loop does nothing. Every call site creates new condition
	/// instances, so no instance is initialized for two transitions.
	/// </summary>
	private static ICondition[] InitializeConditions( Transform owner, State from, State to, params ICondition[] conditions )
	{
		foreach (ICondition condition in conditions)
		{
			condition.Initialize( owner, from, to );
		}
		return conditions;
	}

	/// <summary>
	/// Writes the serialized inspector values into fields of the child states by reflection,
	/// looking each field up by name on the state's runtime type. Each string must match a field
	/// declared in that state class. The handler reads the child-state fields, so it depends on
	/// Initialization having created them.
	/// </summary>
	private void hfsm_OnBeforeSettingHFSMState( HFSM hfsm )
	{
		Type t = PrimaryAttack_1173.GetType ();
		// set_weapon_direction_ is forced to false. Apart from the two animation names below, it
		// is the only value here not taken from a serialized field.
		ReflectionUtility.GetField (t, "set_weapon_direction_").SetValue (PrimaryAttack_1173, (bool)false);
		ReflectionUtility.GetField (t, "effectAnimator").SetValue (PrimaryAttack_1173, (Animator)PrimaryAttack_effectAnimator);
		t = Roll_1178.GetType ();
		ReflectionUtility.GetField (t, "move_curve_").SetValue (Roll_1178, (AnimationCurve)Roll_move_curve_);
		ReflectionUtility.GetField (t, "leftDecoy").SetValue (Roll_1178, (PrefabHandle)Roll_leftDecoy);
		ReflectionUtility.GetField (t, "effectPackage_").SetValue (Roll_1178, (EffectAssetPackage)Roll_effectPackage_);
		t = Ability_1069.GetType ();
		// Ability and AbilityInRage both receive ability_coolDown, so the ability states of the
		// two forms share one StatNodeReference.
		ReflectionUtility.GetField (t, "coolDown").SetValue (Ability_1069, (StatNodeReference)ability_coolDown);
		t = SecondaryAttack_1176.GetType ();
		ReflectionUtility.GetField (t, "tornadoHandle").SetValue (SecondaryAttack_1176, (PrefabHandle)SecondaryAttack_tornadoHandle);
		ReflectionUtility.GetField (t, "remaining_tornado_cooldown_stat_").SetValue (SecondaryAttack_1176, (RemainingCooldownStatAsset)SecondaryAttack_remaining_tornado_cooldown_stat_);
		t = RageForm_1197.GetType ();
		ReflectionUtility.GetField (t, "lucyRageTrailEffects").SetValue (RageForm_1197, (TrailingShadowComponent[])RageForm_lucyRageTrailEffects);
		t = AbilityInRage_1206.GetType ();
		ReflectionUtility.GetField (t, "coolDown").SetValue (AbilityInRage_1206, (StatNodeReference)ability_coolDown);
		t = ArcaneBlast_1181.GetType ();
		ReflectionUtility.GetField (t, "remaining_arcaneBlast_cooldown_stat_").SetValue (ArcaneBlast_1181, (RemainingCooldownStatAsset)ArcaneBlast_remaining_arcaneBlast_cooldown_stat_);
		t = FireRayStart_1191.GetType ();
		// The two PlayerPreAttackState instances differ only by these animation names, RayStart
		// and RayEnd.
		ReflectionUtility.GetField (t, "animationName_").SetValue (FireRayStart_1191, (string)"RayStart");
		t = FireRayEnd_1192.GetType ();
		ReflectionUtility.GetField (t, "animationName_").SetValue (FireRayEnd_1192, (string)"RayEnd");
	}
}
