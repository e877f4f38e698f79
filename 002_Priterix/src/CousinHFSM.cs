/*
 * Builds the hierarchical state machine for the Cousin character and hands weapon Animators to its
 * attack states. Initialization creates every state, links each one under its parent and adds the
 * transitions and their conditions. It then installs ROOT as the machine's root state. The three
 * attack states are kept in fields so that a handler on OnBeforeSettingHFSMState can later write
 * the serialized Animators into them. Each condition is initialized with its source and target
 * states before the transition that carries it is added.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Player;
using Valrarel.Utilities;
using System.Reflection;

public class CousinHFSM : HFSMComponent
{
    /// <summary>
    /// Animator given to the secondary attack state. The two primary combo states share the primary
    /// Animator below.
    /// </summary>
    [SerializeField]
    Animator secondary_weapon_animator_;

    [SerializeField]
    Animator primary_weapon_animator_;

    /// <summary>
    /// These attack states are fields rather than locals because the OnBeforeSettingHFSMState
    /// handler runs after Initialization returns and still needs them.
    /// </summary>
    CousinSecondaryAttackMeleeState Secondary_Attack_520;
    CousinPrimaryAttackMelee01State PrimaryAttack01_313;
    CousinPrimaryAttackMelee02State PrimaryAttack02_314;

    protected override void Initialization()
    {
        // The transform is cached once and passed to every state and condition below.
        Transform transform = this.transform;

        hfsm_ = new HFSM(transform);
        {
            EmptyState ROOT = new EmptyState();
            ROOT.InitializeStateBasics(transform, hfsm_, -1, "ROOT");
            // Each composite state calls AddParallel once before it takes children, and every
            // AddChild call here uses index 0.
            ROOT.AddParallel();
            {
                EmptyState Main = new EmptyState();
                Main.InitializeStateBasics(transform, hfsm_, 188, "Main");
                Main.AddParallel();
                // The boolean in AddChild is true for exactly one child per parent:
                // StandMoveParent under Main, StandMoveInitial under StandMoveParent,
                // PrimaryAttackSelect under State702 and Initial under ROOT.
                ROOT.AddChild(0, Main, false);

                EmptyState StandMoveParent = new EmptyState();
                StandMoveParent.InitializeStateBasics(transform, hfsm_, 247, "StandMoveParent");
                StandMoveParent.AddParallel();
                Main.AddChild(0, StandMoveParent, true);

                PlayerStandState Stand = new PlayerStandState();
                Stand.InitializeStateBasics(transform, hfsm_, 192, "Stand");
                StandMoveParent.AddChild(0, Stand, false);

                PlayerMoveState Move = new PlayerMoveState();
                Move.InitializeStateBasics(transform, hfsm_, 193, "Move");
                StandMoveParent.AddChild(0, Move, false);

                PlayerStandMoveSelectState StandMoveInitial = new PlayerStandMoveSelectState();
                StandMoveInitial.InitializeStateBasics(transform, hfsm_, 250, "StandMoveInitial");
                StandMoveParent.AddChild(0, StandMoveInitial, true);

                // The secondary attack sits beside StandMoveParent under Main. It is entered from
                // StandMoveParent and returns there.
                Secondary_Attack_520 = new CousinSecondaryAttackMeleeState();
                Secondary_Attack_520.InitializeStateBasics(transform, hfsm_, 520, "Secondary Attack");
                Main.AddChild(0, Secondary_Attack_520, false);

                // State702 groups the primary combo. Its child PrimaryAttackSelect branches to
                // PrimaryAttack01 or PrimaryAttack02 through two separate transitions.
                CousinPrimaryAttackParentState State702 = new CousinPrimaryAttackParentState();
                State702.InitializeStateBasics(transform, hfsm_, 702, "State702");
                State702.AddParallel();
                Main.AddChild(0, State702, false);

                PlayerPrimaryAttackSelectState PrimaryAttackSelect = new PlayerPrimaryAttackSelectState();
                PrimaryAttackSelect.InitializeStateBasics(transform, hfsm_, 302, "PrimaryAttackSelect");
                State702.AddChild(0, PrimaryAttackSelect, true);

                PrimaryAttack01_313 = new CousinPrimaryAttackMelee01State();
                PrimaryAttack01_313.InitializeStateBasics(transform, hfsm_, 313, "PrimaryAttack01");
                State702.AddChild(0, PrimaryAttack01_313, false);

                PrimaryAttack02_314 = new CousinPrimaryAttackMelee02State();
                PrimaryAttack02_314.InitializeStateBasics(transform, hfsm_, 314, "PrimaryAttack02");
                State702.AddChild(0, PrimaryAttack02_314, false);

                // RedoState lets the machine leave State702 and come straight back to it, with
                // both transitions using the same event code.
                RedoState RedoState = new RedoState();
                RedoState.InitializeStateBasics(transform, hfsm_, 703, "Primary Attack Redo");
                Main.AddChild(0, RedoState, false);

                // Die, Initial and Dead hang off ROOT rather than Main, so the cycle Main, Die,
                // Dead, Initial and back to Main runs at the top level.
                PlayerDieState Die = new PlayerDieState();
                Die.InitializeStateBasics(transform, hfsm_, 201, "Die");
                ROOT.AddChild(0, Die, false);

                PlayerInitialState Initial = new PlayerInitialState();
                Initial.InitializeStateBasics(transform, hfsm_, 521, "Initial");
                ROOT.AddChild(0, Initial, true);

                PlayerDeadState Dead = new PlayerDeadState();
                Dead.InitializeStateBasics(transform, hfsm_, 640, "Dead");
                ROOT.AddChild(0, Dead, false);

                //                                                                  LOCAL TRANSITIONS
                //                                                                                                                              ICondition[]       
                //                                                    TRANSITION UID,               Transition Action           To Child                  Conditions              
                Stand.AddTransition(new TransitionComponent(hfsm_, Stand, 1, null, Move));
                Move.AddTransition(new TransitionComponent(hfsm_, Move, 2, null, Stand));
                // Main itself owns the transition to Die, so it is declared once for all of Main's
                // children.
                Main.AddTransition(new TransitionComponent(hfsm_, Main, 17, null, Die));
                StandMoveInitial.AddTransition(new TransitionComponent(hfsm_, StandMoveInitial, 70, null, Stand));
                StandMoveInitial.AddTransition(new TransitionComponent(hfsm_, StandMoveInitial, 73, null, Move));
                PrimaryAttackSelect.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackSelect, 80, null, PrimaryAttack01_313));
                PrimaryAttackSelect.AddTransition(new TransitionComponent(hfsm_, PrimaryAttackSelect, 81, null, PrimaryAttack02_314));
                // The secondary attack can only be reached from the stand and move group, never
                // from inside the primary combo.
                StandMoveParent.AddTransition(new TransitionComponent(hfsm_, StandMoveParent, 92, null, Secondary_Attack_520));
                Secondary_Attack_520.AddTransition(new TransitionComponent(hfsm_, Secondary_Attack_520, 11, null, StandMoveParent));
                Initial.AddTransition(new TransitionComponent(hfsm_, Initial, -1, null, Main));
                Main.AddTransition(new TransitionComponent(hfsm_, Main, 75, null, Initial));
                Die.AddTransition(new TransitionComponent(hfsm_, Die, 11, null, Dead));

                // Entering the combo requires PlayerPrimaryAttackCondition to pass. The condition
                // is initialized with the same source and target as the transition that carries
                // it.
                ICondition[] stand_move_attack_conditions = new ICondition[1];
                stand_move_attack_conditions[0] = new PlayerPrimaryAttackCondition();
                stand_move_attack_conditions[0].Initialize(transform, StandMoveParent, State702);
                StandMoveParent.AddTransition(new TransitionComponent(hfsm_, StandMoveParent, 3, null, State702, stand_move_attack_conditions));
                State702.AddTransition(new TransitionComponent(hfsm_, State702, 11, null, StandMoveParent));

                // A separate condition instance is built for the redo transition, because each
                // instance is initialized for a single source and target pair.
                ICondition[] redo_attack_conditions = new ICondition[1];
                redo_attack_conditions[0] = new PlayerPrimaryAttackCondition();
                redo_attack_conditions[0].Initialize(transform, State702, RedoState);
                State702.AddTransition(new TransitionComponent(hfsm_, State702, 3, null, RedoState, redo_attack_conditions));
                // Unlike the transition into RedoState, the return to State702 carries no
                // condition.
                RedoState.AddTransition(new TransitionComponent(hfsm_, RedoState, 3, null, State702));
                Dead.AddTransition(new TransitionComponent(hfsm_, Dead, 51, null, Initial));
            }

            // ROOT is given no parent (null, index 0) before it is installed as the machine's root
            // state.
            ROOT.SetParentParallelIndex(null, 0);
            hfsm_.pRootState = ROOT;

            // The handler is attached only after the attack state fields have been assigned, so it
            // always finds them populated.
            hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeGoingToInitialState;
        }
    }

    /// <summary>
    /// Writes the serialized Animators into each attack state's weapon_animator_ field by name
    /// through ReflectionUtility, because that field is protected in PlayerAttackMeleeState.
    /// Renaming the field breaks this string lookup.
    /// </summary>
    private void hfsm_OnBeforeGoingToInitialState(HFSM hfsm)
    {
        System.Type type;
        type = Secondary_Attack_520.GetType();
        ReflectionUtility.GetField(type, "weapon_animator_").SetValue(Secondary_Attack_520, secondary_weapon_animator_);

        type = PrimaryAttack01_313.GetType();
        // Both primary combo states receive the same primary Animator.
        ReflectionUtility.GetField(type, "weapon_animator_").SetValue(PrimaryAttack01_313, primary_weapon_animator_);

        type = PrimaryAttack02_314.GetType();
        ReflectionUtility.GetField(type, "weapon_animator_").SetValue(PrimaryAttack02_314, primary_weapon_animator_);

    }

}
