/*
 * Builds the queen's whole state tree in code, wires its event-driven transitions and feeds
 * inspector-tuned values into the custom states. Initialization creates each state with
 * InitializeStateBasics, nests the states with AddChild, adds TransitionComponent edges keyed by
 * event codes and installs the tree as the HFSM root. The serialized fields here hold the tunings.
 * hfsm_OnBeforeSettingHFSMState copies each one into the matching field of a state instance by its
 * string name, so those instances are kept as fields.
 */
using UnityEngine;
using ZenraRen;
using Valrarel;
using Valrarel.Utilities;
using System;
using Priterix.MiniBoss;
using Priterix.Weapon;

public class GoblinQueenHFSM : HFSMComponent {
  /// <summary>
  /// Each serialized field is named after a target state and a field inside it.
  /// Attack_Delay_attack_delay_ ends up in Attack Delay's attack_delay_, and Chasing_chasing_time_
  /// ends up in Chasing's chasing_time_. The values reach the states only through the reflection
  /// handler below.
  /// </summary>
  [SerializeField] private float Behavior_Choose_charge_probality_;
  [SerializeField] private CircleWeaponComponent Melee_Attack_pMeleeWeapon;
  [SerializeField] private bool Melee_Attack_pDisableHit;
  [SerializeField] private float Melee_Attack_pMoveStartSpeed;
  [SerializeField] private float Melee_Attack_pMoveStopAcceleration;
  [SerializeField] private float Should_Charge_charge_offset_;
  [SerializeField] private float Attack_Delay_attack_delay_;
  [SerializeField] private RangeValue Chasing_chasing_time_;
  [SerializeField] private AnimationCurve Charge_Attack_End_charge_start_move_curve_;
  /// <summary>
  /// The charge gets its own weapon, hit flag and movement values, separate from the Melee_Attack_
  /// set, so the two attacks can be tuned independently.
  /// </summary>
  [SerializeField] private CircleWeaponComponent Charge_Attack_pMeleeWeapon;
  [SerializeField] private bool Charge_Attack_pDisableHit;
  [SerializeField] private float Charge_Attack_pMoveStartSpeed;
  [SerializeField] private float Charge_Attack_pMoveStopAcceleration;
  [SerializeField] private AnimationCurve Charge_Attack_Start_charge_start_move_curve_;

  GoblinQueenBehaviorChooseState Behavior_Choose_1227;
  GoblinQueenAttackState Melee_Attack_1235;
  GoblinQueenShouldChargeState Should_Charge_1237;
  GoblinQueenAttackDelayState Attack_Delay_1239;
  GoblinQueenChasingState Chasing_1241;
  GoblinQueenMoveToPlayerState Go_to_Player_1229;
  GoblinQueenChargeAttackEndState Charge_Attack_End_1222;
  GoblinQueenChargeAttackState Charge_Attack_1221;
  GoblinQueenChargeAttackStartState Charge_Attack_Start_1220;
  EnemyCorpseThrowState Die_562;

  protected override void Initialization() {
    Transform pGameObjectTransform = transform;
    // Every state below is created against this hfsm_ and the same transform, so all of them share
    // one machine and one GameObject.
    hfsm_ = new HFSM(pGameObjectTransform);

    // ROOT has three sequential children: Wait Out of Screen, Main and Initial. Only Initial is
    // added with the last flag set. The -1 id passed here differs from the numeric ids every other
    // state gets.
    EmptyState ROOT_0 = new EmptyState();
    ROOT_0.InitializeStateBasics(pGameObjectTransform, hfsm_, -1, "ROOT");
    ROOT_0.AddParallel();

    EmptyState Wait_Out_of_Screen_224 = new EmptyState();
    Wait_Out_of_Screen_224.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)224, "Wait Out of Screen");
    ROOT_0.AddChild(StateType.SEQUENCIAL, Wait_Out_of_Screen_224, false);

    // Main nests Behavior with Hit, Die, Hit Redo and Halt State as its siblings. This is what
    // lets the Behavior-level transitions to Die and Halt State leave whichever behaviour is
    // running.
    EnemyInScreenState Main_340 = new EnemyInScreenState();
    Main_340.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)340, "Main");
    Main_340.AddParallel();
    ROOT_0.AddChild(StateType.SEQUENCIAL, Main_340, false);

    // Behavior groups the three modes Out of Sense, In Sense and Charge. It carries the
    // HEALTH_DEPLETED and HALT transitions to Die and Halt State.
    EmptyState Behavior_535 = new EmptyState();
    Behavior_535.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)535, "Behavior");
    Behavior_535.AddParallel();
    Main_340.AddChild(StateType.SEQUENCIAL, Behavior_535, true);

    // While the target is out of sense, Stand and Random Move hand over to each other on every
    // ANIMATION_END.
    EnemyOutOfSenseState Out_of_Sense_428 = new EnemyOutOfSenseState();
    Out_of_Sense_428.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)428, "Out of Sense");
    Out_of_Sense_428.AddParallel();
    Behavior_535.AddChild(StateType.SEQUENCIAL, Out_of_Sense_428, true);

    EnemyStandState Stand_430 = new EnemyStandState();
    Stand_430.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)430, "Stand");
    Out_of_Sense_428.AddChild(StateType.SEQUENCIAL, Stand_430, false);

    EnemyRandomMoveState Random_Move_431 = new EnemyRandomMoveState();
    Random_Move_431.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)431, "Random Move");
    Out_of_Sense_428.AddChild(StateType.SEQUENCIAL, Random_Move_431, true);

    // In Sense splits into Out of Reach and In Reach. Out of Reach alternates Move to Target and
    // Stand on ANIMATION_END, and In Reach runs the attack cycle.
    EnemyInSenseState In_Sense_429 = new EnemyInSenseState();
    In_Sense_429.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)429, "In Sense");
    In_Sense_429.AddParallel();
    Behavior_535.AddChild(StateType.SEQUENCIAL, In_Sense_429, false);

    EnemyOutOfReachState Out_of_Reach_1223 = new EnemyOutOfReachState();
    Out_of_Reach_1223.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1223, "Out of Reach");
    Out_of_Reach_1223.AddParallel();
    In_Sense_429.AddChild(StateType.SEQUENCIAL, Out_of_Reach_1223, true);

    EnemyMoveToTargetState Move_to_Target_1224 = new EnemyMoveToTargetState();
    Move_to_Target_1224.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1224, "Move to Target");
    Out_of_Reach_1223.AddChild(StateType.SEQUENCIAL, Move_to_Target_1224, true);

    EnemyStandState Stand_1225 = new EnemyStandState();
    Stand_1225.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1225, "Stand");
    Out_of_Reach_1223.AddChild(StateType.SEQUENCIAL, Stand_1225, false);

    // In Reach holds the whole melee-versus-charge loop. OUT_OF_MELEE_RANGE on In Reach sends it
    // back to Out of Reach.
    EnemyInReachState In_Reach_1226 = new EnemyInReachState();
    In_Reach_1226.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1226, "In Reach");
    In_Reach_1226.AddParallel();
    In_Sense_429.AddChild(StateType.SEQUENCIAL, In_Reach_1226, false);

    Behavior_Choose_1227 = new GoblinQueenBehaviorChooseState();
    Behavior_Choose_1227.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1227, "Behavior Choose");
    In_Reach_1226.AddChild(StateType.SEQUENCIAL, Behavior_Choose_1227, true);

    GoblinQueenAttackStartState Melee_Attack_Start_1234 = new GoblinQueenAttackStartState();
    Melee_Attack_Start_1234.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1234, "Melee Attack Start");
    In_Reach_1226.AddChild(StateType.SEQUENCIAL, Melee_Attack_Start_1234, false);

    Melee_Attack_1235 = new GoblinQueenAttackState();
    Melee_Attack_1235.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1235, "Melee Attack");
    In_Reach_1226.AddChild(StateType.SEQUENCIAL, Melee_Attack_1235, false);

    Should_Charge_1237 = new GoblinQueenShouldChargeState();
    Should_Charge_1237.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1237, "Should Charge");
    In_Reach_1226.AddChild(StateType.SEQUENCIAL, Should_Charge_1237, false);

    Attack_Delay_1239 = new GoblinQueenAttackDelayState();
    Attack_Delay_1239.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1239, "Attack Delay");
    In_Reach_1226.AddChild(StateType.SEQUENCIAL, Attack_Delay_1239, false);

    // Chasing runs its own timer while Out of Minimum and In Minimum beneath it move the queen
    // toward the player and lead into melee. When the timer raises CHARGE, the chase gives way to
    // Should Charge.
    Chasing_1241 = new GoblinQueenChasingState();
    Chasing_1241.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1241, "Chasing");
    Chasing_1241.AddParallel();
    In_Reach_1226.AddChild(StateType.SEQUENCIAL, Chasing_1241, false);

    EmptyState Out_of_Minimum_1228 = new EmptyState();
    Out_of_Minimum_1228.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1228, "Out of Minimum");
    Out_of_Minimum_1228.AddParallel();
    Chasing_1241.AddChild(StateType.SEQUENCIAL, Out_of_Minimum_1228, false);

    Go_to_Player_1229 = new GoblinQueenMoveToPlayerState();
    Go_to_Player_1229.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1229, "Go to Player");
    Out_of_Minimum_1228.AddChild(StateType.SEQUENCIAL, Go_to_Player_1229, true);

    GoblinQueenInMinimumState In_Minimum_1231 = new GoblinQueenInMinimumState();
    In_Minimum_1231.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1231, "In Minimum");
    In_Minimum_1231.AddParallel();
    Chasing_1241.AddChild(StateType.SEQUENCIAL, In_Minimum_1231, false);

    GoblinQueenShouldMeleeState Should_Melee_Attack_1232 = new GoblinQueenShouldMeleeState();
    Should_Melee_Attack_1232.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1232, "Should Melee Attack");
    In_Minimum_1231.AddChild(StateType.SEQUENCIAL, Should_Melee_Attack_1232, true);

    // Charge sits under Behavior, not under In Reach. Entering Charge Attack Start from Should
    // Charge therefore leaves the In Reach branch, and the sequence comes back through Charge
    // Cooldown to Out of Reach.
    EmptyState Charge_1244 = new EmptyState();
    Charge_1244.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1244, "Charge");
    Charge_1244.AddParallel();
    Behavior_535.AddChild(StateType.SEQUENCIAL, Charge_1244, false);

    EnemyStandState Charge_Cooldown_1238 = new EnemyStandState();
    Charge_Cooldown_1238.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1238, "Charge Cooldown");
    Charge_1244.AddChild(StateType.SEQUENCIAL, Charge_Cooldown_1238, false);

    Charge_Attack_End_1222 = new GoblinQueenChargeAttackEndState();
    Charge_Attack_End_1222.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1222, "Charge Attack End");
    Charge_1244.AddChild(StateType.SEQUENCIAL, Charge_Attack_End_1222, false);

    Charge_Attack_1221 = new GoblinQueenChargeAttackState();
    Charge_Attack_1221.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1221, "Charge Attack");
    Charge_1244.AddChild(StateType.SEQUENCIAL, Charge_Attack_1221, false);

    Charge_Attack_Start_1220 = new GoblinQueenChargeAttackStartState();
    Charge_Attack_Start_1220.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1220, "Charge Attack Start");
    Charge_1244.AddChild(StateType.SEQUENCIAL, Charge_Attack_Start_1220, false);

    EnemyHitState Hit_536 = new EnemyHitState();
    Hit_536.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)536, "Hit");
    Main_340.AddChild(StateType.SEQUENCIAL, Hit_536, false);

    Die_562 = new EnemyCorpseThrowState();
    Die_562.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)562, "Die");
    Main_340.AddChild(StateType.SEQUENCIAL, Die_562, false);

    RedoState Hit_Redo_563 = new RedoState();
    Hit_Redo_563.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)563, "Hit Redo");
    Main_340.AddChild(StateType.SEQUENCIAL, Hit_Redo_563, false);

    HaltState Halt_State_1243 = new HaltState();
    Halt_State_1243.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1243, "Halt State");
    Main_340.AddChild(StateType.SEQUENCIAL, Halt_State_1243, false);

    // Initial is added last but is the only ROOT child flagged true. Its -1 transition sends it on
    // to Wait Out of Screen. FINISH_LEVEL from Main or from Wait Out of Screen routes back here,
    // which repeats that path.
    EmptyState Initial_1075 = new EmptyState();
    Initial_1075.InitializeStateBasics(pGameObjectTransform, hfsm_, (int)1075, "Initial");
    ROOT_0.AddChild(StateType.SEQUENCIAL, Initial_1075, true);

    // Each TransitionComponent names the state it leaves, the event code that triggers it and the
    // state it enters.
    Stand_430.AddTransition(new TransitionComponent(hfsm_, Stand_430, (int)EventCode.ANIMATION_END, null, Random_Move_431));

    Random_Move_431.AddTransition(new TransitionComponent(hfsm_, Random_Move_431, (int)EventCode.ANIMATION_END, null, Stand_430));

    // IN_SENSE moves the queen from idle wandering into the approach-and-attack branch.
    // OUT_OF_ENTIRE_SENSE on In Sense reverses this.
    Out_of_Sense_428.AddTransition(new TransitionComponent(hfsm_, Out_of_Sense_428, (int)EventCode.IN_SENSE, null, In_Sense_429));

    Out_of_Reach_1223.AddTransition(new TransitionComponent(hfsm_, Out_of_Reach_1223, (int)EventCode.IN_MELEE_RANGE, null, In_Reach_1226));

    In_Reach_1226.AddTransition(new TransitionComponent(hfsm_, In_Reach_1226, (int)EventCode.OUT_OF_MELEE_RANGE, null, Out_of_Reach_1223));

    Move_to_Target_1224.AddTransition(new TransitionComponent(hfsm_, Move_to_Target_1224, (int)EventCode.ANIMATION_END, null, Stand_1225));

    Stand_1225.AddTransition(new TransitionComponent(hfsm_, Stand_1225, (int)EventCode.ANIMATION_END, null, Move_to_Target_1224));

    // Death is wired from Behavior, Hit, Halt State and Charge, each pointing to the same Die
    // state.
    Behavior_535.AddTransition(new TransitionComponent(hfsm_, Behavior_535, (int)EventCode.HEALTH_DEPLETED, null, Die_562));
    Hit_536.AddTransition(new TransitionComponent(hfsm_, Hit_536, (int)EventCode.HEALTH_DEPLETED, null, Die_562));

    Main_340.AddTransition(new TransitionComponent(hfsm_, Main_340, (int)EventCode.FINISH_LEVEL, null, Initial_1075));

    Wait_Out_of_Screen_224.AddTransition(new TransitionComponent(hfsm_, Wait_Out_of_Screen_224, (int)EventCode.FINISH_LEVEL, null, Initial_1075));

    Wait_Out_of_Screen_224.AddTransition(new TransitionComponent(hfsm_, Wait_Out_of_Screen_224, (int)EventCode.OUT_OF_SCREEN, null, Main_340));

    // Hit and Hit Redo point at each other on TAKE_DAMAGE. A new hit while one is already playing
    // leaves one state and enters the other, so the reaction restarts.
    Hit_536.AddTransition(new TransitionComponent(hfsm_, Hit_536, (int)EventCode.TAKE_DAMAGE, null, Hit_Redo_563));
    Hit_Redo_563.AddTransition(new TransitionComponent(hfsm_, Hit_Redo_563, (int)EventCode.TAKE_DAMAGE, null, Hit_536));

    Initial_1075.AddTransition(new TransitionComponent(hfsm_, Initial_1075, -1, null, Wait_Out_of_Screen_224));

    // HALT from Behavior or from Hit goes to Halt State, and its ANIMATION_END returns to
    // Behavior.
    Behavior_535.AddTransition(new TransitionComponent(hfsm_, Behavior_535, (int)GoblinQueen.EventCode.HALT, null, Halt_State_1243));

    Hit_536.AddTransition(new TransitionComponent(hfsm_, Hit_536, (int)GoblinQueen.EventCode.HALT, null, Halt_State_1243));

    Halt_State_1243.AddTransition(new TransitionComponent(hfsm_, Halt_State_1243, (int)EventCode.ANIMATION_END, null, Behavior_535));
    // Melee loop, traced: Melee Attack Start moves on ATTACK_END to Melee Attack. Melee Attack
    // moves on ATTACK_END to Attack Delay, which moves on ANIMATION_END back to Behavior Choose.
    Melee_Attack_1235.AddTransition(new TransitionComponent(hfsm_, Melee_Attack_1235, (int)EventCode.ATTACK_END, null, Attack_Delay_1239));

    Attack_Delay_1239.AddTransition(new TransitionComponent(hfsm_, Attack_Delay_1239, (int)EventCode.ANIMATION_END, null, Behavior_Choose_1227));

    // The CHARGE code is used twice. On Chasing it leads to Should Charge, and on Should Charge it
    // leads on to Charge Attack Start, so starting a charge from a chase takes two CHARGE events.
    Chasing_1241.AddTransition(new TransitionComponent(hfsm_, Chasing_1241, (int)GoblinQueen.EventCode.CHARGE, null, Should_Charge_1237));

    Out_of_Minimum_1228.AddTransition(new TransitionComponent(hfsm_, Out_of_Minimum_1228, (int)EventCode.ANIMATION_END, null, In_Minimum_1231));

    // The roll in Behavior Choose splits here. SHOULD_NOT_CHARGE starts the chase in Out of
    // Minimum, and SHOULD_CHARGE jumps straight to Should Charge without chasing.
    Behavior_Choose_1227.AddTransition(new TransitionComponent(hfsm_, Behavior_Choose_1227, (int)GoblinQueen.EventCode.SHOULD_NOT_CHARGE, null, Out_of_Minimum_1228));

    Behavior_Choose_1227.AddTransition(new TransitionComponent(hfsm_, Behavior_Choose_1227, (int)GoblinQueen.EventCode.SHOULD_CHARGE, null, Should_Charge_1237));

    // Like Initial's edge, this one uses code -1 rather than a named event. GO_TO_CHOOSE_BEHAVIOR
    // is the other way out of Should Melee Attack, back to Behavior Choose.
    Should_Melee_Attack_1232.AddTransition(new TransitionComponent(hfsm_, Should_Melee_Attack_1232, -1, null, Melee_Attack_Start_1234));

    Melee_Attack_Start_1234.AddTransition(new TransitionComponent(hfsm_, Melee_Attack_Start_1234, (int)EventCode.ATTACK_END, null, Melee_Attack_1235));

    Should_Charge_1237.AddTransition(new TransitionComponent(hfsm_, Should_Charge_1237, (int)GoblinQueen.EventCode.CHARGE, null, Charge_Attack_Start_1220));

    // Two edges send the queen back inside the chase: SHOULD_NOT_CHARGE_IN_MINIMUM moves In
    // Minimum to Out of Minimum, and TO_MINIMAL moves Should Charge to In Minimum.
    In_Minimum_1231.AddTransition(new TransitionComponent(hfsm_, In_Minimum_1231, (int)GoblinQueen.EventCode.SHOULD_NOT_CHARGE_IN_MINIMUM, null, Out_of_Minimum_1228));

    Should_Charge_1237.AddTransition(new TransitionComponent(hfsm_, Should_Charge_1237, (int)GoblinQueen.EventCode.TO_MINIMAL, null, In_Minimum_1231));

    Should_Melee_Attack_1232.AddTransition(new TransitionComponent(hfsm_, Should_Melee_Attack_1232, (int)GoblinQueen.EventCode.GO_TO_CHOOSE_BEHAVIOR, null, Behavior_Choose_1227));

    // Charge sequence, traced: Charge Attack Start ends on ATTACK_END, then Charge Attack ends on
    // ANIMATION_END after its rolled duration. Charge Attack End ends on ATTACK_END, and Charge
    // Cooldown ends on ANIMATION_END by returning to Out of Reach.
    Charge_Attack_Start_1220.AddTransition(new TransitionComponent(hfsm_, Charge_Attack_Start_1220, (int)EventCode.ATTACK_END, null, Charge_Attack_1221));

    Charge_Attack_1221.AddTransition(new TransitionComponent(hfsm_, Charge_Attack_1221, (int)EventCode.ANIMATION_END, null, Charge_Attack_End_1222));

    Charge_Attack_End_1222.AddTransition(new TransitionComponent(hfsm_, Charge_Attack_End_1222, (int)EventCode.ATTACK_END, null, Charge_Cooldown_1238));

    Charge_Cooldown_1238.AddTransition(new TransitionComponent(hfsm_, Charge_Cooldown_1238, (int)EventCode.ANIMATION_END, null, Out_of_Reach_1223));

    In_Sense_429.AddTransition(new TransitionComponent(hfsm_, In_Sense_429, (int)EventCode.OUT_OF_ENTIRE_SENSE, null, Out_of_Sense_428));

    Halt_State_1243.AddTransition(new TransitionComponent(hfsm_, Halt_State_1243, (int)EventCode.HEALTH_DEPLETED, null, Die_562));
    Charge_1244.AddTransition(new TransitionComponent(hfsm_, Charge_1244, (int)EventCode.HEALTH_DEPLETED, null, Die_562));

    ROOT_0.SetParentParallelIndex(null, 0);

    // The root is assigned only once the tree and all its transitions are complete.
    hfsm_.pRootState = ROOT_0;

    // The handler is registered last. It copies inspector values into the state instances created
    // above, so those instances must already exist when it runs.
    hfsm_.OnBeforeSettingHFSMState += new HFSMDelegate(hfsm_OnBeforeSettingHFSMState);
  }

  /// <summary>
  /// Fields are looked up by string name, including private ones such as charge_probality_ and
  /// attack_delay_. Renaming a field in a state class means changing its string here too, because
  /// the compiler does not check these lookups.
  /// </summary>
  void hfsm_OnBeforeSettingHFSMState(HFSM hfsm) {
Type type;

    type = Behavior_Choose_1227.GetType();
    // Example: Behavior_Choose_charge_probality_ set to 0.25 becomes Behavior Choose's
    // charge_probality_, so a roll of 0.75 or more charges.
    ReflectionUtility.GetField(type, "charge_probality_").SetValue(Behavior_Choose_1227, Behavior_Choose_charge_probality_);

    type = Melee_Attack_1235.GetType();
    // Melee Attack and Charge Attack receive the same four fields, each from its own serialized
    // set.
    ReflectionUtility.GetField(type, "pMeleeWeapon").SetValue(Melee_Attack_1235, Melee_Attack_pMeleeWeapon);
    ReflectionUtility.GetField(type, "pDisableHit").SetValue(Melee_Attack_1235, Melee_Attack_pDisableHit);
    ReflectionUtility.GetField(type, "pMoveStartSpeed").SetValue(Melee_Attack_1235, Melee_Attack_pMoveStartSpeed);
    ReflectionUtility.GetField(type, "pMoveStopAcceleration").SetValue(Melee_Attack_1235, Melee_Attack_pMoveStopAcceleration);

    type = Should_Charge_1237.GetType();
    ReflectionUtility.GetField(type, "charge_offset_").SetValue(Should_Charge_1237, Should_Charge_charge_offset_);

    type = Attack_Delay_1239.GetType();
    ReflectionUtility.GetField(type, "attack_delay_").SetValue(Attack_Delay_1239, Attack_Delay_attack_delay_);

    type = Chasing_1241.GetType();
    ReflectionUtility.GetField(type, "chasing_time_").SetValue(Chasing_1241, Chasing_chasing_time_);

    type = Go_to_Player_1229.GetType();

    type = Charge_Attack_End_1222.GetType();
    // The end and start states each get their own curve, even though both fields share the name
    // charge_start_move_curve_.
    ReflectionUtility.GetField(type, "charge_start_move_curve_").SetValue(Charge_Attack_End_1222, Charge_Attack_End_charge_start_move_curve_);

    type = Charge_Attack_1221.GetType();
    ReflectionUtility.GetField(type, "pMeleeWeapon").SetValue(Charge_Attack_1221, Charge_Attack_pMeleeWeapon);
    ReflectionUtility.GetField(type, "pDisableHit").SetValue(Charge_Attack_1221, Charge_Attack_pDisableHit);
    ReflectionUtility.GetField(type, "pMoveStartSpeed").SetValue(Charge_Attack_1221, Charge_Attack_pMoveStartSpeed);
    ReflectionUtility.GetField(type, "pMoveStopAcceleration").SetValue(Charge_Attack_1221, Charge_Attack_pMoveStopAcceleration);

    type = Charge_Attack_Start_1220.GetType();
    ReflectionUtility.GetField(type, "charge_start_move_curve_").SetValue(Charge_Attack_Start_1220, Charge_Attack_Start_charge_start_move_curve_);

    type = Die_562.GetType();

  }
}
