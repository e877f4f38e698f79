/// <summary>
/// Builds the goblin king's hierarchical state machine in code and feeds its attack states their
/// settings. Initialization creates every state, nests them under ROOT, Main and Behavior, wires
/// the event-driven transitions and installs ROOT as the root. The serialized fields are inspector
/// values that hfsm_OnBeforeSettingHFSMState writes by reflection into fields of the three attack
/// states, so those field names must match the strings used there. The attack states are kept in
/// fields because the handler needs them after Initialization returns.
/// </summary>
public class GoblinKingHFSM : ZenraRen.HFSMComponent
{
    [UnityEngine.SerializeField] private Priterix.Weapon.CircleWeaponComponent Attack_01_pMeleeWeapon;
    [UnityEngine.SerializeField] private float Attack_01_pMoveStartSpeed;
    [UnityEngine.SerializeField] private float Attack_01_pMoveStopAcceleration;
    [UnityEngine.SerializeField] private Priterix.Weapon.CircleWeaponComponent Attack_01_pExtraMeleeWeapon;
    [UnityEngine.SerializeField] private Priterix.Weapon.CircleWeaponComponent Jump_Attack_pMeleeWeapon;
    [UnityEngine.SerializeField] private Valrarel.Handle.PrefabHandle Jump_Attack_Jump_Attack_VFX_;
    [UnityEngine.SerializeField] private Valrarel.Handle.PrefabHandle Jump_Attack_Jump_Attack_Ground_VFX_;
    [UnityEngine.SerializeField] private Priterix.Weapon.CircleWeaponComponent Attack_02_pMeleeWeapon;
    [UnityEngine.SerializeField] private float Attack_02_pMoveStartSpeed;
    [UnityEngine.SerializeField] private float Attack_02_pMoveStopAcceleration;
    [UnityEngine.SerializeField] private Priterix.Weapon.CircleWeaponComponent Attack_02_pExtraMeleeWeapon;

    private GoblinKingAttack01State Attack_01_503;
    private GoblinKingJumpAttackState Jump_Attack_507;
    private GoblinKingAttack02State Attack_02_808;

    protected override void Initialization()
    {
        UnityEngine.Transform t = transform;
        // Creates a fresh machine on each call, bound to this object's transform, which every
        // state also receives.
        hfsm_ = new ZenraRen.HFSM(t);

        ZenraRen.EmptyState root = new ZenraRen.EmptyState();
        // ROOT takes id -1 and every other state a fixed id. Exactly one child of each parent is
        // added with true: Initial under ROOT, Behavior under Main, Out of Reach under Behavior,
        // Should Attack under In Reach and the second Stand under Out of Reach.
        root.InitializeStateBasics(t, hfsm_, -1, "ROOT");
        root.AddParallel();

        ZenraRen.EmptyState main = new ZenraRen.EmptyState();
        main.InitializeStateBasics(t, hfsm_, 552, "Main");
        main.AddParallel();
        root.AddChild(0, main, false);

        ZenraRen.EmptyState behavior = new ZenraRen.EmptyState();
        behavior.InitializeStateBasics(t, hfsm_, 429, "Behavior");
        behavior.AddParallel();
        main.AddChild(0, behavior, true);

        // In Reach and Out of Reach are the two chase branches under Behavior. In Reach holds
        // Stand and Should Attack.
        EnemyInReachState in_reach = new EnemyInReachState();
        in_reach.InitializeStateBasics(t, hfsm_, 433, "In Reach");
        in_reach.AddParallel();
        behavior.AddChild(0, in_reach, false);

        EnemyStandState stand = new EnemyStandState();
        stand.InitializeStateBasics(t, hfsm_, 436, "Stand");
        in_reach.AddChild(0, stand, false);

        ZenraRen.EmptyState should_attack = new ZenraRen.EmptyState();
        should_attack.InitializeStateBasics(t, hfsm_, 438, "Should  Attack");
        // Should Attack leaves on event -1 straight into Attack 01, the same event Initial uses to
        // move into Main.
        in_reach.AddChild(0, should_attack, true);

        GoblinKingOutOfReachState out_of_reach = new GoblinKingOutOfReachState();
        out_of_reach.InitializeStateBasics(t, hfsm_, 432, "Out of Reach");
        out_of_reach.AddParallel();
        behavior.AddChild(0, out_of_reach, true);

        EnemyMoveToTargetState move_to_target = new EnemyMoveToTargetState();
        move_to_target.InitializeStateBasics(t, hfsm_, 434, "Move to Target");
        out_of_reach.AddChild(0, move_to_target, false);

        // This Stand is a separate instance from the one under In Reach. The two therefore move to
        // different states on event 46: Move to Target here, Should Attack there.
        EnemyStandState _stand = new EnemyStandState();
        _stand.InitializeStateBasics(t, hfsm_, 435, "Stand");
        out_of_reach.AddChild(0, _stand, true);

        // The attack and jump states sit directly under Behavior rather than under either reach
        // branch, and are reached through the transitions below.
        Attack_01_503 = new GoblinKingAttack01State();
        Attack_01_503.InitializeStateBasics(t, hfsm_, 503, "Attack 01");
        behavior.AddChild(0, Attack_01_503, false);

        GoblinKingJumpStartState jump_start = new GoblinKingJumpStartState();
        jump_start.InitializeStateBasics(t, hfsm_, 505, "Jump Start");
        behavior.AddChild(0, jump_start, false);

        GoblinKingJumpState jump = new GoblinKingJumpState();
        jump.InitializeStateBasics(t, hfsm_, 506, "Jump");
        behavior.AddChild(0, jump, false);

        Jump_Attack_507 = new GoblinKingJumpAttackState();
        Jump_Attack_507.InitializeStateBasics(t, hfsm_, 507, "Jump Attack");
        behavior.AddChild(0, Jump_Attack_507, false);

        Attack_02_808 = new GoblinKingAttack02State();
        Attack_02_808.InitializeStateBasics(t, hfsm_, 808, "Attack 02");
        behavior.AddChild(0, Attack_02_808, false);

        // Die, Dead and Halt State sit under Main beside Behavior, so transitions declared on
        // Behavior can move out of the whole behaviour subtree into them.
        EnemyDieState die = new EnemyDieState();
        die.InitializeStateBasics(t, hfsm_, 566, "Die");
        main.AddChild(0, die, false);

        EnemyDeadState dead = new EnemyDeadState();
        dead.InitializeStateBasics(t, hfsm_, 707, "Dead");
        main.AddChild(0, dead, false);

        ZenraRen.EmptyState halt_state = new ZenraRen.EmptyState();
        halt_state.InitializeStateBasics(t, hfsm_, 809, "Halt State");
        main.AddChild(0, halt_state, false);

        ZenraRen.EmptyState initial = new ZenraRen.EmptyState();
        initial.InitializeStateBasics(t, hfsm_, 553, "Initial");
        root.AddChild(0, initial, true);

        // The combat loop wired below runs like this. Out of Reach pushes 83 into Jump Start, 11
        // leads to Jump, 46 to Jump Attack and 11 back to Out of Reach. In reach, Stand goes on 46
        // to Should Attack, which chains into Attack 01, then Attack 02 on 11, then Stand on 11.
        _stand.AddTransition(new ZenraRen.TransitionComponent(hfsm_, _stand, 46, null, move_to_target));
        move_to_target.AddTransition(new ZenraRen.TransitionComponent(hfsm_, move_to_target, 46, null, _stand));
        in_reach.AddTransition(new ZenraRen.TransitionComponent(hfsm_, in_reach, 87, null, out_of_reach));
        stand.AddTransition(new ZenraRen.TransitionComponent(hfsm_, stand, 46, null, should_attack));
        out_of_reach.AddTransition(new ZenraRen.TransitionComponent(hfsm_, out_of_reach, 83, null, jump_start));
        jump_start.AddTransition(new ZenraRen.TransitionComponent(hfsm_, jump_start, 11, null, jump));
        jump.AddTransition(new ZenraRen.TransitionComponent(hfsm_, jump, 46, null, Jump_Attack_507));
        Jump_Attack_507.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Jump_Attack_507, 11, null, out_of_reach));
        initial.AddTransition(new ZenraRen.TransitionComponent(hfsm_, initial, -1, null, main));
        // Event 17 leads from Behavior to Die, and Halt State also goes to Die on 17, so the Die
        // transition is still available while halted.
        behavior.AddTransition(new ZenraRen.TransitionComponent(hfsm_, behavior, 17, null, die));
        out_of_reach.AddTransition(new ZenraRen.TransitionComponent(hfsm_, out_of_reach, 39, null, in_reach));
        die.AddTransition(new ZenraRen.TransitionComponent(hfsm_, die, 11, null, dead));
        // Main returns to Initial on event 75, and Initial leads back into Main on -1.
        main.AddTransition(new ZenraRen.TransitionComponent(hfsm_, main, 75, null, initial));
        should_attack.AddTransition(new ZenraRen.TransitionComponent(hfsm_, should_attack, -1, null, Attack_01_503));
        Attack_01_503.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Attack_01_503, 11, null, Attack_02_808));
        Attack_02_808.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Attack_02_808, 11, null, stand));
        // Event 132 sends Behavior or Initial to Halt State, and event 46 on Halt State returns to
        // Behavior.
        behavior.AddTransition(new ZenraRen.TransitionComponent(hfsm_, behavior, 132, null, halt_state));
        halt_state.AddTransition(new ZenraRen.TransitionComponent(hfsm_, halt_state, 17, null, die));
        halt_state.AddTransition(new ZenraRen.TransitionComponent(hfsm_, halt_state, 46, null, behavior));
        initial.AddTransition(new ZenraRen.TransitionComponent(hfsm_, initial, 132, null, halt_state));

        root.SetParentParallelIndex(null, 0);
        hfsm_.pRootState = root;

        #region OnBeforeSettingHFSMState
        // Subscribed on every Initialization, so each new hfsm_ gets the handler.
        hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
        #endregion
    }

    #region OnBeforeSettingHFSMState
    void hfsm_OnBeforeSettingHFSMState(ZenraRen.HFSM hfsm)
    {
        System.Type state_type;

        // Fields are looked up by name string on the runtime type of each state. A rename in a
        // state class still compiles but fails here at run time, and each value must fit the
        // field's type, such as floats for the two move values.
        state_type = Attack_01_503.GetType();
        Valrarel.Utilities.ReflectionUtility.GetField(state_type, "pMeleeWeapon").SetValue(Attack_01_503, Attack_01_pMeleeWeapon);
        Valrarel.Utilities.ReflectionUtility.GetField(state_type, "pDisableHit").SetValue(Attack_01_503, false);
        Valrarel.Utilities.ReflectionUtility.GetField(state_type, "pMoveStartSpeed").SetValue(Attack_01_503, Attack_01_pMoveStartSpeed);
        Valrarel.Utilities.ReflectionUtility.GetField(state_type, "pMoveStopAcceleration").SetValue(Attack_01_503, Attack_01_pMoveStopAcceleration);
        Valrarel.Utilities.ReflectionUtility.GetField(state_type, "pExtraMeleeWeapon").SetValue(Attack_01_503, Attack_01_pExtraMeleeWeapon);


        state_type = Jump_Attack_507.GetType();
        Valrarel.Utilities.ReflectionUtility.GetField(state_type, "pMeleeWeapon").SetValue(Jump_Attack_507, Jump_Attack_pMeleeWeapon);
        Valrarel.Utilities.ReflectionUtility.GetField(state_type, "pDisableHit").SetValue(Jump_Attack_507, false);
        // The jump attack gets zero start speed and zero stop acceleration rather than inspector
        // values. Its two effect handles go into fields declared private in that state.
        Valrarel.Utilities.ReflectionUtility.GetField(state_type, "pMoveStartSpeed").SetValue(Jump_Attack_507, 0f);
        Valrarel.Utilities.ReflectionUtility.GetField(state_type, "pMoveStopAcceleration").SetValue(Jump_Attack_507, 0f);
        Valrarel.Utilities.ReflectionUtility.GetField(state_type, "Jump_Attack_VFX_").SetValue(Jump_Attack_507, Jump_Attack_Jump_Attack_VFX_);
        Valrarel.Utilities.ReflectionUtility.GetField(state_type, "Jump_Attack_Ground_VFX_").SetValue(Jump_Attack_507, Jump_Attack_Jump_Attack_Ground_VFX_);


        state_type = Attack_02_808.GetType();
        Valrarel.Utilities.ReflectionUtility.GetField(state_type, "pMeleeWeapon").SetValue(Attack_02_808, Attack_02_pMeleeWeapon);
        Valrarel.Utilities.ReflectionUtility.GetField(state_type, "pDisableHit").SetValue(Attack_02_808, false);
        Valrarel.Utilities.ReflectionUtility.GetField(state_type, "pMoveStartSpeed").SetValue(Attack_02_808, Attack_02_pMoveStartSpeed);
        Valrarel.Utilities.ReflectionUtility.GetField(state_type, "pMoveStopAcceleration").SetValue(Attack_02_808, Attack_02_pMoveStopAcceleration);
        Valrarel.Utilities.ReflectionUtility.GetField(state_type, "pExtraMeleeWeapon").SetValue(Attack_02_808, Attack_02_pExtraMeleeWeapon);
    }
    #endregion
}
