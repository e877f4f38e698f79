/*
 * Builds the state machine for the Son02 player in code. It creates each state, gives it an id and
 * a name, and nests it under a parent region. It then wires event-coded transitions between
 * states, some guarded by conditions. Last, it installs the root and subscribes a handler. Just
 * before the machine sets its state, that handler uses reflection to copy inspector-assigned
 * assets into private fields of several state objects. The states are created with new rather than
 * placed in the scene, so this handler is the only path by which their animators, curves and
 * effect packages are supplied.
 */
using ZenraRen;
using UnityEngine;
using ZenraRen;
using Valrarel.Utilities;
using Priterix.Weapon;


/// <summary>
/// The serialized fields are grouped by a prefix naming the state that receives them in
/// hfsm_OnBeforeSettingHFSMState. The state fields kept below are the ones that handler needs after
/// Initialization returns.
/// </summary>
public class Son02HFSM : HFSMComponent
{
    [SerializeField] private AnimationCurve Roll_move_curve_;
    [SerializeField] private Priterix.Effect.EffectAssetPackage Roll_effectPackage_;
    [SerializeField] UnityEngine.Animator PrimaryAttack_weapon_animator_;
    [SerializeField] AnimatorTimeApplierComponent primary_attack_weapon_animator_time_applier_;
    [SerializeField] ConeWeaponComponent Execute_execute_melee_weapon_;
    [SerializeField] UnityEngine.Animator Execute_weapon_animator_;
    [SerializeField] Valrarel.Handle.PrefabHandle ShadowDance_shadowEffectHandle;
    [SerializeField] Priterix.Effect.EffectAssetPackage ShadowDance_attack_effect_package;
    PlayerRollState Roll_306;
    Son02PAttack01State PAttack01_313;
    Son02PAttack02State PAttack02_314;
    KevinExecuteState Execute_1132;
    KevinShadowDanceState ShadowDance_1133;
    protected override void Initialization()
    {
        var transform = this.transform;

        // Every state and transition below takes this same hfsm_ instance, so it must exist before
        // any state is built.
        hfsm_ = new ZenraRen.HFSM(transform);

        ZenraRen.EmptyState ROOT_17 = new ZenraRen.EmptyState();
        ROOT_17.InitializeStateBasics(transform, hfsm_, -1, "ROOT");
        // ROOT has one parallel region, index 0. Main, Die, Initial, Dead and Halt all sit in it,
        // so only one of them is active at a time.
        ROOT_17.AddParallel();

        ZenraRen.EmptyState Main_188 = new ZenraRen.EmptyState();
        Main_188.InitializeStateBasics(transform, hfsm_, 188, "Main");
        Main_188.AddParallel();
        // Main has two parallel regions. Region 0 holds movement, roll, attacks and abilities.
        // Region 1 holds Normal, Vanish and Ability_In_Vanish, so the vanish status runs alongside
        // whatever action is in progress.
        Main_188.AddParallel();

        ROOT_17.AddChild(0, Main_188, false);

        PlayerStandMoveParentState StandMoveParent_247 = new PlayerStandMoveParentState();
        StandMoveParent_247.InitializeStateBasics(transform, hfsm_, 247, "Stand Move Parent");
        StandMoveParent_247.AddParallel();

        // In each region, exactly one child is added with the last argument true. Here it is
        // StandMoveParent. The others are StandMoveSelect, AttackWait, Normal and Initial.
        Main_188.AddChild(0, StandMoveParent_247, true);

        PlayerStandState Stand_298 = new PlayerStandState();
        // The id passed here does not always match the number in the variable name. Stand_298 gets
        // 192, Move_299 gets 193 and StandMoveSelect_316 gets 250. Code that looks states up by id
        // must use the passed value.
        Stand_298.InitializeStateBasics(transform, hfsm_, 192, "Stand");

        StandMoveParent_247.AddChild(0, Stand_298, false);

        PlayerMoveState Move_299 = new PlayerMoveState();
        Move_299.InitializeStateBasics(transform, hfsm_, 193, "Move");

        StandMoveParent_247.AddChild(0, Move_299, false);

        PlayerStandMoveSelectState StandMoveSelect_316 = new PlayerStandMoveSelectState();
        StandMoveSelect_316.InitializeStateBasics(transform, hfsm_, 250, "Stand Move Select");

        StandMoveParent_247.AddChild(0, StandMoveSelect_316, true);

        PlayerStandSheathedState Son02_sheathed_stand_566 = new PlayerStandSheathedState();
        Son02_sheathed_stand_566.InitializeStateBasics(transform, hfsm_, 1026, "Player Stand Sheathed");

        StandMoveParent_247.AddChild(0, Son02_sheathed_stand_566, false);

        PlayerMoveSheathedState Son02_sheathed_move_567 = new PlayerMoveSheathedState();
        Son02_sheathed_move_567.InitializeStateBasics(transform, hfsm_, 1027, "Player Move Sheathed");

        StandMoveParent_247.AddChild(0, Son02_sheathed_move_567, false);

        Roll_306 = new PlayerRollState();
        Roll_306.InitializeStateBasics(transform, hfsm_, 306, "Roll");

        Main_188.AddChild(0, Roll_306, false);

        Son02PAttackParentState PAttackParent_315 = new Son02PAttackParentState();
        PAttackParent_315.InitializeStateBasics(transform, hfsm_, 315, "PAttackParent");
        // PAttackParent has its own region, which holds the two attack states, the attack selector
        // and AttackWait.
        PAttackParent_315.AddParallel();

        Main_188.AddChild(0, PAttackParent_315, false);

        PAttack01_313 = new Son02PAttack01State();
        PAttack01_313.InitializeStateBasics(transform, hfsm_, 313, "PAttack01");

        PAttackParent_315.AddChild(0, PAttack01_313, false);

        PAttack02_314 = new Son02PAttack02State();
        PAttack02_314.InitializeStateBasics(transform, hfsm_, 314, "PAttack02");

        PAttackParent_315.AddChild(0, PAttack02_314, false);

        PlayerPrimaryAttackSelectState AttackSelect_302 = new PlayerPrimaryAttackSelectState();
        AttackSelect_302.InitializeStateBasics(transform, hfsm_, 302, "AttackSelect");

        PAttackParent_315.AddChild(0, AttackSelect_302, false);

        KevinPAttackWait AttackWait_1128 = new KevinPAttackWait();
        AttackWait_1128.InitializeStateBasics(transform, hfsm_, 1128, "AttackWait");

        // The attack cycle runs AttackWait, then AttackSelect on event 83, then PAttack01 or
        // PAttack02 on events 80 or 81, then back to AttackWait on event 11.
        PAttackParent_315.AddChild(0, AttackWait_1128, true);

        KevinFanOfKnivesState FanOfKnives_626 = new KevinFanOfKnivesState();
        FanOfKnives_626.InitializeStateBasics(transform, hfsm_, 626, "FanOfKnives");

        Main_188.AddChild(0, FanOfKnives_626, false);

        Execute_1132 = new KevinExecuteState();
        Execute_1132.InitializeStateBasics(transform, hfsm_, 1132, "Execute");

        Main_188.AddChild(0, Execute_1132, false);

        ShadowDance_1133 = new KevinShadowDanceState();
        ShadowDance_1133.InitializeStateBasics(transform, hfsm_, 1133, "ShadowDance");

        Main_188.AddChild(0, ShadowDance_1133, false);

        KevinVanishStartState VanishStart_1135 = new KevinVanishStartState();
        VanishStart_1135.InitializeStateBasics(transform, hfsm_, 1135, "VanishStart");

        Main_188.AddChild(0, VanishStart_1135, false);

        KevinSoulSacrificeState SoulSacrifice_1138 = new KevinSoulSacrificeState();
        SoulSacrifice_1138.InitializeStateBasics(transform, hfsm_, 1138, "SoulSacrifice");

        Main_188.AddChild(0, SoulSacrifice_1138, false);

        PlayerSoulInterationState SoulInteraction_1139 = new PlayerSoulInterationState();
        SoulInteraction_1139.InitializeStateBasics(transform, hfsm_, 1139, "SoulInteraction");

        Main_188.AddChild(0, SoulInteraction_1139, false);

        ZenraRen.EmptyState Normal_1130 = new ZenraRen.EmptyState();
        Normal_1130.InitializeStateBasics(transform, hfsm_, 1130, "Normal");

        // Normal is the resting state of region 1. Vanish and Ability_In_Vanish both return to it
        // on event 120, which KevinVanishState pushes when its time runs out.
        Main_188.AddChild(1, Normal_1130, true);

        KevinVanishState Vanish_1131 = new KevinVanishState();
        Vanish_1131.InitializeStateBasics(transform, hfsm_, 1131, "Vanish");

        Main_188.AddChild(1, Vanish_1131, false);

        KevinAbilityInVanishState Ability_In_Vanish_1136 = new KevinAbilityInVanishState();
        Ability_In_Vanish_1136.InitializeStateBasics(transform, hfsm_, 1136, "Ability_In_Vanish");

        Main_188.AddChild(1, Ability_In_Vanish_1136, false);

        PlayerDieState Die_201 = new PlayerDieState();
        Die_201.InitializeStateBasics(transform, hfsm_, 201, "Die");

        // Die, Initial, Dead and Halt are siblings of Main, not its children. Leaving Main for any
        // of them leaves both of Main's regions.
        ROOT_17.AddChild(0, Die_201, false);

        PlayerInitialState Initial_310 = new PlayerInitialState();
        Initial_310.InitializeStateBasics(transform, hfsm_, 310, "Initial");

        ROOT_17.AddChild(0, Initial_310, true);

        PlayerDeadState Dead_654 = new PlayerDeadState();
        Dead_654.InitializeStateBasics(transform, hfsm_, 654, "Dead");

        ROOT_17.AddChild(0, Dead_654, false);

        HaltState Halt_1137 = new HaltState();
        Halt_1137.InitializeStateBasics(transform, hfsm_, 1137, "Halt State");

        ROOT_17.AddChild(0, Halt_1137, false);

        // Each TransitionComponent takes the machine, the source state, the event code, a null
        // argument, the target state and, optionally, condition objects. Transitions are added to
        // the source state.
        Stand_298.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Stand_298, 1, null, Move_299));
        Move_299.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Move_299, 2, null, Stand_298));
        // Event 17 from Main or Halt leads to Die. Die goes to Dead on event 11, Dead goes to
        // Initial on event 51, and Initial goes back to Main on event -1.
        Main_188.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Main_188, 17, null, Die_201));
        StandMoveSelect_316.AddTransition(new ZenraRen.TransitionComponent(hfsm_, StandMoveSelect_316, 70, null, Stand_298));
        StandMoveSelect_316.AddTransition(new ZenraRen.TransitionComponent(hfsm_, StandMoveSelect_316, 73, null, Move_299));
        StandMoveParent_247.AddTransition(new ZenraRen.TransitionComponent(hfsm_, StandMoveParent_247, 118, null, Roll_306));
        // Roll has two transitions on event 11. One goes to StandMoveParent under
        // PlayerIsPrimaryAttackNotSensedCondition, and the other, added later, goes to
        // PAttackParent under PlayerIsPrimaryAttackInSenseCondition. The conditions decide which
        // one is taken.
        Roll_306.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Roll_306, 11, null, StandMoveParent_247, InitializeConditions(transform, Roll_306, StandMoveParent_247, new PlayerIsPrimaryAttackNotSensedCondition())));
        Initial_310.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Initial_310, -1, null, Main_188));
        Main_188.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Main_188, 75, null, Initial_310));
        AttackSelect_302.AddTransition(new ZenraRen.TransitionComponent(hfsm_, AttackSelect_302, 80, null, PAttack01_313));
        AttackSelect_302.AddTransition(new ZenraRen.TransitionComponent(hfsm_, AttackSelect_302, 81, null, PAttack02_314));
        StandMoveParent_247.AddTransition(new ZenraRen.TransitionComponent(hfsm_, StandMoveParent_247, 3, null, PAttackParent_315));
        PAttackParent_315.AddTransition(new ZenraRen.TransitionComponent(hfsm_, PAttackParent_315, 118, null, Roll_306));
        PAttackParent_315.AddTransition(new ZenraRen.TransitionComponent(hfsm_, PAttackParent_315, 89, null, StandMoveParent_247));
        // Event 92 reaches FanOfKnives from StandMoveParent or PAttackParent, each time guarded by
        // a new ResourceCondition instance. Condition objects are never shared between
        // transitions, because each is initialized with its own source and target.
        StandMoveParent_247.AddTransition(new ZenraRen.TransitionComponent(hfsm_, StandMoveParent_247, 92, null, FanOfKnives_626, InitializeConditions(transform, StandMoveParent_247, FanOfKnives_626, new ResourceCondition())));
        FanOfKnives_626.AddTransition(new ZenraRen.TransitionComponent(hfsm_, FanOfKnives_626, 11, null, StandMoveParent_247));
        Die_201.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Die_201, 11, null, Dead_654));
        FanOfKnives_626.AddTransition(new ZenraRen.TransitionComponent(hfsm_, FanOfKnives_626, 118, null, Roll_306));
        PAttackParent_315.AddTransition(new ZenraRen.TransitionComponent(hfsm_, PAttackParent_315, 92, null, FanOfKnives_626, InitializeConditions(transform, PAttackParent_315, FanOfKnives_626, new ResourceCondition())));
        Son02_sheathed_stand_566.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Son02_sheathed_stand_566, 1, null, Son02_sheathed_move_567));
        Son02_sheathed_move_567.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Son02_sheathed_move_567, 2, null, Son02_sheathed_stand_566));
        // Event 107 switches Stand and Move to their sheathed versions. The sheathed pair then
        // swaps between themselves on events 1 and 2, like the unsheathed pair.
        Stand_298.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Stand_298, 107, null, Son02_sheathed_stand_566));
        Move_299.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Move_299, 107, null, Son02_sheathed_move_567));
        Dead_654.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Dead_654, 51, null, Initial_310));
        AttackWait_1128.AddTransition(new ZenraRen.TransitionComponent(hfsm_, AttackWait_1128, 83, null, AttackSelect_302));
        PAttack01_313.AddTransition(new ZenraRen.TransitionComponent(hfsm_, PAttack01_313, 11, null, AttackWait_1128));
        PAttack02_314.AddTransition(new ZenraRen.TransitionComponent(hfsm_, PAttack02_314, 11, null, AttackWait_1128));
        // Event 120 takes Vanish back to Normal. Event 122 takes Normal to Vanish, and event 123
        // takes Vanish to Ability_In_Vanish.
        Vanish_1131.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Vanish_1131, 120, null, Normal_1130));
        // Execute on event 140 and ShadowDance on event 141 are reachable only from
        // StandMoveParent, and only under KevinIsInVanishCondition. Execute ends in PAttackParent
        // on event 11, and ShadowDance ends in StandMoveParent on event 117.
        StandMoveParent_247.AddTransition(new ZenraRen.TransitionComponent(hfsm_, StandMoveParent_247, 140, null, Execute_1132, InitializeConditions(transform, StandMoveParent_247, Execute_1132, new KevinIsInVanishCondition())));
        Execute_1132.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Execute_1132, 11, null, PAttackParent_315));
        StandMoveParent_247.AddTransition(new ZenraRen.TransitionComponent(hfsm_, StandMoveParent_247, 141, null, ShadowDance_1133, InitializeConditions(transform, StandMoveParent_247, ShadowDance_1133, new KevinIsInVanishCondition())));
        ShadowDance_1133.AddTransition(new ZenraRen.TransitionComponent(hfsm_, ShadowDance_1133, 117, null, StandMoveParent_247));
        // Event 42 opens VanishStart from PAttackParent, StandMoveParent and Roll. Each time it is
        // guarded by a CooldownCondition and a KevinIsNotInVanishCondition.
        PAttackParent_315.AddTransition(new ZenraRen.TransitionComponent(hfsm_, PAttackParent_315, 42, null, VanishStart_1135, InitializeConditions(transform, PAttackParent_315, VanishStart_1135, new CooldownCondition(), new KevinIsNotInVanishCondition())));
        StandMoveParent_247.AddTransition(new ZenraRen.TransitionComponent(hfsm_, StandMoveParent_247, 42, null, VanishStart_1135, InitializeConditions(transform, StandMoveParent_247, VanishStart_1135, new CooldownCondition(), new KevinIsNotInVanishCondition())));
        VanishStart_1135.AddTransition(new ZenraRen.TransitionComponent(hfsm_, VanishStart_1135, 11, null, StandMoveParent_247));
        Normal_1130.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Normal_1130, 122, null, Vanish_1131));
        Roll_306.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Roll_306, 42, null, VanishStart_1135, InitializeConditions(transform, Roll_306, VanishStart_1135, new CooldownCondition(), new KevinIsNotInVanishCondition())));
        Ability_In_Vanish_1136.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Ability_In_Vanish_1136, 120, null, Normal_1130));
        Vanish_1131.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Vanish_1131, 123, null, Ability_In_Vanish_1136));
        Roll_306.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Roll_306, 11, null, PAttackParent_315, InitializeConditions(transform, Roll_306, PAttackParent_315, new PlayerIsPrimaryAttackInSenseCondition())));
        Halt_1137.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Halt_1137, 17, null, Die_201));

        // Event 132 moves Main to Halt, and KevinVanishState checks for this code on exit. Halt
        // returns to Main on event 46.
        Main_188.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Main_188, 132, null, Halt_1137));

        Halt_1137.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Halt_1137, 46, null, Main_188));

        SoulSacrifice_1138.AddTransition(new ZenraRen.TransitionComponent(hfsm_, SoulSacrifice_1138, 11, null, StandMoveParent_247));
        // SoulSacrifice on event 143 requires HasSoulCondition. SoulInteraction on event 145 has
        // no condition. Both return to StandMoveParent on event 11.
        StandMoveParent_247.AddTransition(new ZenraRen.TransitionComponent(hfsm_, StandMoveParent_247, 143, null, SoulSacrifice_1138, InitializeConditions(transform, StandMoveParent_247, SoulSacrifice_1138, new HasSoulCondition())));
        StandMoveParent_247.AddTransition(new ZenraRen.TransitionComponent(hfsm_, StandMoveParent_247, 145, null, SoulInteraction_1139));
        SoulInteraction_1139.AddTransition(new ZenraRen.TransitionComponent(hfsm_, SoulInteraction_1139, 11, null, StandMoveParent_247));

        ROOT_17.SetParentParallelIndex(null, 0);
        // The root is assigned only after every child and transition is attached.
        hfsm_.pRootState = ROOT_17;

        // The handler is subscribed last, once all the state fields it reads have been assigned.
        hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
    }

    /// <summary>
    /// Calls Initialize on each condition with the owning transform and the transition's source and
    /// target states, then returns the same array for the TransitionComponent constructor. With no
    /// conditions, it returns an empty array.
    /// </summary>
    private static ZenraRen.ICondition[] InitializeConditions(Transform transform, ZenraRen.State from, ZenraRen.State to, params ZenraRen.ICondition[] conditions)
    {
        foreach (var condition in conditions)
        {
            condition.Initialize(transform, from, to);
        }
        return conditions;
    }

    /// <summary>
    /// Copies inspector references into private fields of the state objects by name. Each string
    /// must match a field name declared in the state class, so renaming such a field breaks this
    /// copy.
    /// </summary>
    private void hfsm_OnBeforeSettingHFSMState(ZenraRen.HFSM hfsm)
    {
        var _type1 = Roll_306.GetType();
        ReflectionUtility.GetField(_type1, "move_curve_").SetValue(Roll_306, Roll_move_curve_);
        ReflectionUtility.GetField(_type1, "effectPackage_").SetValue(Roll_306, Roll_effectPackage_);
        var _type2 = PAttack01_313.GetType();
        // PAttack01 and PAttack02 receive the same weapon animator and the same time applier, so
        // both attacks drive one shared animator.
        ReflectionUtility.GetField(_type2, "weapon_animator_").SetValue(PAttack01_313, PrimaryAttack_weapon_animator_);
        ReflectionUtility.GetField(_type2, "weapon_animator_time_applier_").SetValue(PAttack01_313, primary_attack_weapon_animator_time_applier_);
        var _type3 = PAttack02_314.GetType();
        ReflectionUtility.GetField(_type3, "weapon_animator_").SetValue(PAttack02_314, PrimaryAttack_weapon_animator_);
        ReflectionUtility.GetField(_type3, "weapon_animator_time_applier_").SetValue(PAttack02_314, primary_attack_weapon_animator_time_applier_);
        var _type4 = Execute_1132.GetType();
        ReflectionUtility.GetField(_type4, "execute_melee_weapon_").SetValue(Execute_1132, Execute_execute_melee_weapon_);
        ReflectionUtility.GetField(_type4, "weapon_animator_").SetValue(Execute_1132, Execute_weapon_animator_);
        var _type5 = ShadowDance_1133.GetType();
        ReflectionUtility.GetField(_type5, "shadowEffectHandle").SetValue(ShadowDance_1133, ShadowDance_shadowEffectHandle);
        ReflectionUtility.GetField(_type5, "attack_effect_package").SetValue(ShadowDance_1133, ShadowDance_attack_effect_package);
    }
}
