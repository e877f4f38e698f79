/*
 * Builds a hierarchical state machine for an enemy in code, then pushes tuning values from this
 * component's serialized fields into the state objects. Initialization creates every state, hangs
 * each under one parent to form a fixed tree below a root, wires the transitions between states,
 * sets the root and subscribes hfsm_OnBeforeSettingHFSMState. That handler writes the serialized
 * values into private fields of the state objects, found by name through reflection. States that
 * need no tuning stay as locals of Initialization; the ones the handler writes to are kept in
 * fields so it can reach them later.
 */
using UnityEngine;
using UnityEngine.UI;
using Valrarel;
using ZenraRen;
using Valrarel.Data;
using Valrarel.Utilities;
using Assets.Character.Boss.Scorpion_King;
using Priterix.Weapon;

/// <summary>
/// Each serialized field's prefix names the state that receives it. Several fields feed two states,
/// one in the first-phase branch and its copy in the second-phase branch, so one inspector edit
/// changes both phases.
/// </summary>
public class ScorpionKingHFSM : HFSMComponent {
    /// <summary>
    /// Written only into the phase_health_ratio_ field of Behavior_Phase_1_535; no state of the
    /// second phase receives it.
    /// </summary>
    [SerializeField]
    private float Behavior_Phase_1_phase_health_ratio_;
    /// <summary>
    /// Written into minimum_egg_ of two states: Check_for_Eggs_1272 and the first-phase
    /// Should_Digg_1244. The second-phase Should_Digg_1282 does not read this field; the handler
    /// gives it a literal 0.
    /// </summary>
    [SerializeField]
    private int Check_for_Eggs_minimum_egg_;
    /// <summary>
    /// Written into dig_probability_ of Shoot_or_Digg_Behavior_Choose_1256 only; its second-phase
    /// counterpart reads Sting_or_Digg_Behavior_Choose_dig_probability_ instead.
    /// </summary>
    [SerializeField]
    private float Shoot_or_Digg_Behavior_Choose_dig_probability_;
    /// <summary>
    /// Written into spawn_babies_chance_ of Check_for_Eggs_1272 only.
    /// </summary>
    [SerializeField]
    private float Check_for_Eggs_spawn_babies_chance_;
    /// <summary>
    /// Written into poison_shot_probality_ of Melee_or_Poison_Behavior_Choose_1227; the
    /// second-phase chooser reads Melee_or_Sting_Behavior_Choose_poison_shot_probality_ instead.
    /// </summary>
    [SerializeField]
    private float Melee_or_Ray_Behavior_Choose_poison_shot_probality_;
    /// <summary>
    /// Shared: written into charge_offset_ of both Should_Shoot_1237 and Should_Shoot_Clone__1288.
    /// </summary>
    [SerializeField]
    private float Should_Shoot_charge_offset_;
    /// <summary>
    /// Shared: written into chasing_time_ of both Chasing_1241 and Chasing_Clone__1289.
    /// </summary>
    [SerializeField]
    private RangeValue Chasing_chasing_time_;
    /// <summary>
    /// The same weapon reference is written into pMeleeWeapon of both AOE_Attack_1235 and
    /// AOE_Attack_Clone__1295, so both states point at one weapon object.
    /// </summary>
    [SerializeField]
    private CircleWeaponComponent AOE_Attack_pMeleeWeapon;
    /// <summary>
    /// Like the two movement values below, copied unchanged into both AOE attack states.
    /// </summary>
    [SerializeField]
    private bool AOE_Attack_pDisableHit;
    [SerializeField]
    private float AOE_Attack_pMoveStartSpeed;
    [SerializeField]
    private float AOE_Attack_pMoveStopAcceleration;
    /// <summary>
    /// Shared: written into attack_delay_ of AOE_Attack_Delay_1239 and
    /// AOE_Attack_Delay_Clone__1296.
    /// </summary>
    [SerializeField]
    private float AOE_Attack_Delay_attack_delay_;
    /// <summary>
    /// This and the next four Underground_Move_ fields are copied into both underground move states
    /// (Underground_Move_1264 and Underground_Move_Clone__1301), field by field under the same
    /// names.
    /// </summary>
    [SerializeField]
    private float Underground_Move_underground_duration_;
    [SerializeField]
    private RangeValue Underground_Move_underground_change_direction_time_;
    [SerializeField]
    private StatModifier Underground_Move_ground_speed_modifier;
    [SerializeField]
    private float Underground_Move_follow_player_chance_;
    [SerializeField]
    private LayerMask Underground_Move_raycast_mask_;
    /// <summary>
    /// Feeds only Sand_Hole_Spawn_1266; the second phase spawns poison pools instead, counted by
    /// Poison_Pool_Spawn_poison_pool_counts_.
    /// </summary>
    [SerializeField]
    private int Sand_Hole_Spawn_sandhole_counts_;
    /// <summary>
    /// This and the next three Underground_Attack_ fields go into both Underground_Attack_1268 and
    /// Underground_Attack_Clone__1305, including the same weapon reference.
    /// </summary>
    [SerializeField]
    private CircleWeaponComponent Underground_Attack_pMeleeWeapon;
    [SerializeField]
    private bool Underground_Attack_pDisableHit;
    [SerializeField]
    private float Underground_Attack_pMoveStartSpeed;
    [SerializeField]
    private float Underground_Attack_pMoveStopAcceleration;
    /// <summary>
    /// Shared: written into attack_delay_ of Appearing_Cooldown_1310 and of the second-phase
    /// Apear_Cooldown_1319.
    /// </summary>
    [SerializeField]
    private float Appearing_Cooldown_attack_delay_;
    /// <summary>
    /// Shared: written into attack_delay_ of Ground_Atc_Delay_1316 and of the second-phase
    /// Ground_Attack_Cooldown_1320.
    /// </summary>
    [SerializeField]
    private float Ground_Atc_Delay_attack_delay_;
    /// <summary>
    /// Feeds only Shott_Cooldown_1317, the pause after the second poison orb attack.
    /// </summary>
    [SerializeField]
    private float Shott_Cooldown_attack_delay_;
    /// <summary>
    /// Feeds egg_count_ of Egg_Throw_1271, the one state under the Egg throw branch of Main.
    /// </summary>
    [SerializeField]
    private int Egg_Throw_egg_count_;
    /// <summary>
    /// Second-phase counterpart of Shoot_or_Digg_Behavior_Choose_dig_probability_; written into
    /// dig_probability_ of Sting_or_Digg_Behavior_Choose_1284.
    /// </summary>
    [SerializeField]
    private float Sting_or_Digg_Behavior_Choose_dig_probability_;
    /// <summary>
    /// This and the next field are both written into Check_for_Babies_1307, the second-phase state
    /// that stands where Check for Eggs stands in the first phase.
    /// </summary>
    [SerializeField]
    private int Check_for_Babies_minimum_babies_count_;
    [SerializeField]
    private float Check_for_Babies_spawn_babies_probability_;
    /// <summary>
    /// Written into poison_shot_probality_ of Melee_or_Sting_Behavior_Choose_1287.
    /// </summary>
    [SerializeField]
    private float Melee_or_Sting_Behavior_Choose_poison_shot_probality_;
    /// <summary>
    /// This and stinger_attack_count_ below are the only tuning values of Stinger_Attack_1298.
    /// </summary>
    [SerializeField]
    private float Stinger_Attack_stinger_interval_;
    [SerializeField]
    private RangeValue Stinger_Attack_stinger_attack_count_;
    /// <summary>
    /// Feeds poison_pool_counts_ of Poison_Pool_Spawn_1303, reached in the second phase where the
    /// first phase spawns sand holes.
    /// </summary>
    [SerializeField]
    private int Poison_Pool_Spawn_poison_pool_counts_;
    /// <summary>
    /// Feeds babies_spawn_count_ of Phase_02_Spawn_Babies_1308.
    /// </summary>
    [SerializeField]
    private RangeValue Phase_02_Spawn_Babies_babies_spawn_count_;
    /// <summary>
    /// Feeds only Stinger_Cooldown_1318, the pause after Stinger Attack End before returning to
    /// Move to Target(Clone).
    /// </summary>
    [SerializeField]
    private float Stinger_Cooldown_attack_delay_;

    /// <summary>
    /// The states below are kept as fields because the handler writes tuning values into them; the
    /// numeric suffix matches the number each one is given in InitializeStateBasics.
    /// </summary>
    private ScorpionKingPhaseOneState Behavior_Phase_1_535;
	private ScorpionKingShouldDiggState Should_Digg_1244;
	private ScorpionKingShootOrDiggBehaviorChooseState Shoot_or_Digg_Behavior_Choose_1256;
	private ScorpionKingCheckForEggsState Check_for_Eggs_1272;
	private ScorpionKingBehaviorChooseState Melee_or_Poison_Behavior_Choose_1227;
	private ScorpionKingShoulShootPoisonState Should_Shoot_1237;
	private ScorpionKingChassingState Chasing_1241;
	private ScorpionKingAOEAttackState AOE_Attack_1235;
	private ScorpionKingAOEAttackDelayState AOE_Attack_Delay_1239;
	private ScorpionKingUndergroundRandomMoveState Underground_Move_1264;
	private ScorpionKingSandholeSpawnState Sand_Hole_Spawn_1266;
	private ScorpionKingGroundAttackState Underground_Attack_1268;
	/// <summary>
	/// Three more ScorpionKingAOEAttackDelayState instances serve as cooldowns; each has its own
	/// attack_delay_, set from a different serialized field.
	/// </summary>
	private ScorpionKingAOEAttackDelayState Appearing_Cooldown_1310;
	private ScorpionKingAOEAttackDelayState Ground_Atc_Delay_1316;
	private ScorpionKingAOEAttackDelayState Shott_Cooldown_1317;
	private ScorpionKingEggThrowState Egg_Throw_1271;
	/// <summary>
	/// A second ShouldDigg instance for the second phase; its minimum_egg_ is set to a literal 0,
	/// not to a serialized field.
	/// </summary>
	private ScorpionKingShouldDiggState Should_Digg_1282;
	/// <summary>
	/// Same chooser type as Shoot_or_Digg_Behavior_Choose_1256; here key 102 leads to the Should
	/// Sting state, not Should Shoot.
	/// </summary>
	private ScorpionKingShootOrDiggBehaviorChooseState Sting_or_Digg_Behavior_Choose_1284;
	/// <summary>
	/// Takes the place of Check for Eggs in the second phase, with its own minimum-count and
	/// probability fields.
	/// </summary>
	private ScorpionKingCheckToSpawnState Check_for_Babies_1307;
	private ScorpionKingBehaviorChooseState Melee_or_Sting_Behavior_Choose_1287;
	/// <summary>
	/// The "Clone" fields mirror first-phase states one for one and receive mostly the same
	/// serialized values.
	/// </summary>
	private ScorpionKingShoulShootPoisonState Should_Shoot_Clone__1288;
	private ScorpionKingChassingState Chasing_Clone__1289;
	private ScorpionKingAOEAttackState AOE_Attack_Clone__1295;
	private ScorpionKingAOEAttackDelayState AOE_Attack_Delay_Clone__1296;
	private ScorpionKingStingerAttack Stinger_Attack_1298;
	private ScorpionKingUndergroundRandomMoveState Underground_Move_Clone__1301;
	private ScorpionKingPoisonPoolSpawnState Poison_Pool_Spawn_1303;
	private ScorpionKingGroundAttackState Underground_Attack_Clone__1305;
	private ScorpionKingSpawnBabiesState Phase_02_Spawn_Babies_1308;
	private ScorpionKingAOEAttackDelayState Stinger_Cooldown_1318;
	/// <summary>
	/// The second-phase cooldowns after Appear(Clone) and Underground Attack(Clone) both lead back
	/// to Out of Reach(Clone), not to Move to Target.
	/// </summary>
	private ScorpionKingAOEAttackDelayState Apear_Cooldown_1319;
	private ScorpionKingAOEAttackDelayState Ground_Attack_Cooldown_1320;

    /// <summary>
    /// Builds the tree in three passes: create each state and attach it to its parent, add every
    /// transition, then set the root and subscribe the handler. No tuning values are set here; they
    /// arrive later through hfsm_OnBeforeSettingHFSMState.
    /// </summary>
    protected override void Initialization(){
        Transform kTransform = this.transform;
        // hfsm_ is not declared in this class; every state below receives this same HFSM and
        // transform in InitializeStateBasics.
        hfsm_ = new HFSM ( kTransform );

        //ROOT
        EmptyState enum_1_s = new EmptyState ();
        // The number passed here is unique across the tree, while display names repeat (two
        // "Stand", two "Should Digg", two "Should Shoot"), so the number is what tells states
        // apart.
        enum_1_s.InitializeStateBasics ( kTransform, hfsm_, -1, "ROOT" );
        // Every state that gets children calls AddParallel once before its first AddChild, and
        // every child in this method is added at index 0.
        enum_1_s.AddParallel();
        
        //Wait Out of Screen
        EmptyState enum_224_s = new EmptyState ();
        enum_224_s.InitializeStateBasics ( kTransform, hfsm_, 224, "Wait Out of Screen" );
        // Wait Out of Screen leaves on key 33 to Main and on key 75 back to Initial; it has no
        // children.
        enum_1_s.AddChild ( 0, enum_224_s, false );

        //Main
        EnemyInScreenState enum_340_s = new EnemyInScreenState ();
        // Main is the parent of Behavior Phase 1, Corpse, Egg throw, Behavior Phase 2 and Halt;
        // key 75 from here returns to Initial.
        enum_340_s.InitializeStateBasics ( kTransform, hfsm_, 340, "Main" );
        enum_340_s.AddParallel();
        enum_1_s.AddChild ( 0, enum_340_s, false );

        //Behavior Phase 1
        Behavior_Phase_1_535 = new ScorpionKingPhaseOneState ();
        Behavior_Phase_1_535.InitializeStateBasics ( kTransform, hfsm_, 535, "Behavior Phase 1" );
        Behavior_Phase_1_535.AddParallel();
        // Of Main's five children only this one is added with the flag set to true; the same holds
        // one child per parent in most of the tree.
        enum_340_s.AddChild ( 0, Behavior_Phase_1_535, true );

        //Out of Sense
        EnemyOutOfSenseState enum_428_s = new EnemyOutOfSenseState ();
        enum_428_s.InitializeStateBasics ( kTransform, hfsm_, 428, "Out of Sense" );
        enum_428_s.AddParallel();
        // Out of Sense is the flagged child of Phase 1; it and In Sense swap in both directions,
        // on key 35 outward and key 36 back.
        Behavior_Phase_1_535.AddChild ( 0, enum_428_s, true );

        //Stand
        EnemyStandState enum_430_s = new EnemyStandState ();
        enum_430_s.InitializeStateBasics ( kTransform, hfsm_, 430, "Stand" );
        // Stand and Random Move swap on key 46 in both directions, so inside Out of Sense the
        // state alternates between them.
        enum_428_s.AddChild ( 0, enum_430_s, false );

        //Random Move
        EnemyRandomMoveState enum_431_s = new EnemyRandomMoveState ();
        enum_431_s.InitializeStateBasics ( kTransform, hfsm_, 431, "Random Move" );
        // Random Move, not Stand, carries the flag among Out of Sense's children.
        enum_428_s.AddChild ( 0, enum_431_s, true );

        //In Sense
        EnemyInSenseState enum_429_s = new EnemyInSenseState ();
        enum_429_s.InitializeStateBasics ( kTransform, hfsm_, 429, "In Sense" );
        enum_429_s.AddParallel();
        // In Sense parents the reach states and the AOE attack chain; the attack chain therefore
        // sits beside Out of Reach and In Reach, not inside In Reach.
        Behavior_Phase_1_535.AddChild ( 0, enum_429_s, false );

        //Out of Reach
        EnemyOutOfReachState enum_1223_s = new EnemyOutOfReachState ();
        enum_1223_s.InitializeStateBasics ( kTransform, hfsm_, 1223, "Out of Reach" );
        enum_1223_s.AddParallel();
        // Out of Reach is the flagged child of In Sense; key 39 moves to In Reach and key 87 moves
        // back.
        enum_429_s.AddChild ( 0, enum_1223_s, true );

        //Move to Target
        EnemyMoveToTargetState enum_1224_s = new EnemyMoveToTargetState ();
        enum_1224_s.InitializeStateBasics ( kTransform, hfsm_, 1224, "Move to Target" );
        // Move to Target leaves on key 46 to Check for Eggs, so every return here (from Appearing
        // Cooldown or Shott Cooldown) passes through the egg check next.
        enum_1223_s.AddChild ( 0, enum_1224_s, false );

        //Stand
        EnemyStandState enum_1225_s = new EnemyStandState ();
        enum_1225_s.InitializeStateBasics ( kTransform, hfsm_, 1225, "Stand" );
        // Stand leaves on key -1 to Shoot or Digg Behavior Choose. Example cycle: Move to Target
        // -> 46 -> Check for Eggs -> 46 -> Stand -> -1 -> Shoot or Digg.
        enum_1223_s.AddChild ( 0, enum_1225_s, false );

        //Should Digg
        Should_Digg_1244 = new ScorpionKingShouldDiggState ();
        Should_Digg_1244.InitializeStateBasics ( kTransform, hfsm_, 1244, "Should Digg" );
        // Should Digg leaves on key 83 to Digging, which is a child of Phase 1 two levels up, or
        // on key 125 back to Check for Eggs.
        enum_1223_s.AddChild ( 0, Should_Digg_1244, false );

        //Should Shoot
        EmptyState enum_1255_s = new EmptyState ();
        enum_1255_s.InitializeStateBasics ( kTransform, hfsm_, 1255, "Should Shoot" );
        // Unlike the Should Shoot under In Reach, this one is a plain EmptyState with a single
        // transition, key -1, to Poison Orb Start.
        enum_1223_s.AddChild ( 0, enum_1255_s, false );

        //Shoot or Digg Behavior Choose
        Shoot_or_Digg_Behavior_Choose_1256 = new ScorpionKingShootOrDiggBehaviorChooseState ();
        Shoot_or_Digg_Behavior_Choose_1256.InitializeStateBasics ( kTransform, hfsm_, 1256, "Shoot or Digg Behavior Choose" );
        // Key 101 leads to Should Digg and key 102 to the Should Shoot EmptyState; these two keys
        // pick the branch here.
        enum_1223_s.AddChild ( 0, Shoot_or_Digg_Behavior_Choose_1256, false );

        //Check for Eggs
        Check_for_Eggs_1272 = new ScorpionKingCheckForEggsState ();
        Check_for_Eggs_1272.InitializeStateBasics ( kTransform, hfsm_, 1272, "Check for Eggs" );
        // Check for Eggs is the flagged child of Out of Reach. Key 46 goes to Stand, key 127 to
        // Spawn Babies, and key 106 to Egg throw, a child of Main, which leaves the whole
        // first-phase branch.
        enum_1223_s.AddChild ( 0, Check_for_Eggs_1272, true );

        //In Reach
        EnemyInReachState enum_1226_s = new EnemyInReachState ();
        enum_1226_s.InitializeStateBasics ( kTransform, hfsm_, 1226, "In Reach" );
        enum_1226_s.AddParallel();
        // In Reach returns to Out of Reach on key 87; Out of Reach and the Out Of Reach under
        // Phase 1 both enter it on key 39.
        enum_429_s.AddChild ( 0, enum_1226_s, false );

        //Melee or Poison Behavior Choose
        Melee_or_Poison_Behavior_Choose_1227 = new ScorpionKingBehaviorChooseState ();
        Melee_or_Poison_Behavior_Choose_1227.InitializeStateBasics ( kTransform, hfsm_, 1227, "Melee or Poison Behavior Choose" );
        // Flagged child of In Reach; key 101 leads to Should Shoot and key 102 to Out of Minimum
        // inside Chasing.
        enum_1226_s.AddChild ( 0, Melee_or_Poison_Behavior_Choose_1227, true );

        //Should Shoot
        Should_Shoot_1237 = new ScorpionKingShoulShootPoisonState ();
        Should_Shoot_1237.InitializeStateBasics ( kTransform, hfsm_, 1237, "Should Shoot" );
        // Should Shoot leaves on key 83 to Poison Orb Start under Phase 1, or on key 88 to In
        // Minimum inside Chasing.
        enum_1226_s.AddChild ( 0, Should_Shoot_1237, false );

        //Chasing
        Chasing_1241 = new ScorpionKingChassingState ();
        Chasing_1241.InitializeStateBasics ( kTransform, hfsm_, 1241, "Chasing" );
        Chasing_1241.AddParallel();
        // Chasing itself has transitions: key 101 to Should Shoot and key 102 to Underground Move
        // under Phase 1, whichever child of Chasing is current.
        enum_1226_s.AddChild ( 0, Chasing_1241, false );

        //Out of Minimum
        EmptyState enum_1228_s = new EmptyState ();
        enum_1228_s.InitializeStateBasics ( kTransform, hfsm_, 1228, "Out of Minimum" );
        enum_1228_s.AddParallel();
        // Out of Minimum and In Minimum swap: key 46 from Out of Minimum to In Minimum, key 124
        // back.
        Chasing_1241.AddChild ( 0, enum_1228_s, false );

        //Go to Player
        ScorpionKingMoveToPlayerState enum_1229_s = new ScorpionKingMoveToPlayerState ();
        enum_1229_s.InitializeStateBasics ( kTransform, hfsm_, 1229, "Go to Player" );
        // Go to Player is the only child of Out of Minimum and has no transitions of its own.
        enum_1228_s.AddChild ( 0, enum_1229_s, true );

        //In Minimum
        ScorpionKingInMinimumState enum_1231_s = new ScorpionKingInMinimumState ();
        enum_1231_s.InitializeStateBasics ( kTransform, hfsm_, 1231, "In Minimum" );
        enum_1231_s.AddParallel();
        Chasing_1241.AddChild ( 0, enum_1231_s, false );

        //Should Melee Attack
        ScorpionKingShouldMeleeState enum_1232_s = new ScorpionKingShouldMeleeState ();
        enum_1232_s.InitializeStateBasics ( kTransform, hfsm_, 1232, "Should Melee Attack" );
        // Should Melee Attack leaves on key -1 to AOE Attack Start, or on key 125 back to Melee or
        // Poison Behavior Choose.
        enum_1231_s.AddChild ( 0, enum_1232_s, true );

        //AOE Attack Start
        ScorpionKingAOEAttackStartState enum_1234_s = new ScorpionKingAOEAttackStartState ();
        enum_1234_s.InitializeStateBasics ( kTransform, hfsm_, 1234, "AOE Attack Start" );
        // AOE chain: Start -> 11 -> AOE Attack -> 11 -> AOE Attack Delay -> 46 -> Melee or Poison
        // Behavior Choose, which puts control back inside In Reach.
        enum_429_s.AddChild ( 0, enum_1234_s, false );

        //AOE Attack
        AOE_Attack_1235 = new ScorpionKingAOEAttackState ();
        AOE_Attack_1235.InitializeStateBasics ( kTransform, hfsm_, 1235, "AOE Attack" );
        enum_429_s.AddChild ( 0, AOE_Attack_1235, false );

        //AOE Attack Delay
        AOE_Attack_Delay_1239 = new ScorpionKingAOEAttackDelayState ();
        AOE_Attack_Delay_1239.InitializeStateBasics ( kTransform, hfsm_, 1239, "AOE Attack Delay" );
        enum_429_s.AddChild ( 0, AOE_Attack_Delay_1239, false );

        //Poison Orb Start
        ScorpionKingPoisonShotStartState enum_1220_s = new ScorpionKingPoisonShotStartState ();
        enum_1220_s.InitializeStateBasics ( kTransform, hfsm_, 1220, "Poison Orb Start" );
        // Poison orb chain directly under Phase 1: Start leaves on 11 to First or on 83 to Second.
        // First -> 11 -> Out Of Reach; its Random Move -> 46 -> Second; Second -> 11 -> Shott
        // Cooldown -> 46 -> Move to Target.
        Behavior_Phase_1_535.AddChild ( 0, enum_1220_s, false );

        //First Poison Orb Attack
        ScorpionKingFirstPoisonShotState enum_1221_s = new ScorpionKingFirstPoisonShotState ();
        enum_1221_s.InitializeStateBasics ( kTransform, hfsm_, 1221, "First Poison Orb Attack" );
        Behavior_Phase_1_535.AddChild ( 0, enum_1221_s, false );

        //Second Poison Orb Attack
        ScorpionKingSecondPoisonShotState enum_1222_s = new ScorpionKingSecondPoisonShotState ();
        enum_1222_s.InitializeStateBasics ( kTransform, hfsm_, 1222, "Second Poison Orb Attack" );
        Behavior_Phase_1_535.AddChild ( 0, enum_1222_s, false );

        //Digging
        ScorpionKingDiggingState enum_1263_s = new ScorpionKingDiggingState ();
        enum_1263_s.InitializeStateBasics ( kTransform, hfsm_, 1263, "Digging" );
        // Digging -> 11 -> Underground Move, which branches: key 101 to Underground Attack Start
        // -> 11 -> Underground Attack -> 11 -> Ground Atc Delay -> 46 -> Out of Reach; key 102 to
        // Sand Hole Spawn.
        Behavior_Phase_1_535.AddChild ( 0, enum_1263_s, false );

        //Underground Move
        Underground_Move_1264 = new ScorpionKingUndergroundRandomMoveState ();
        Underground_Move_1264.InitializeStateBasics ( kTransform, hfsm_, 1264, "Underground Move" );
        Behavior_Phase_1_535.AddChild ( 0, Underground_Move_1264, false );

        //Underground Attack Start
        ScorpionKingGroundAttackStartState enum_1265_s = new ScorpionKingGroundAttackStartState ();
        enum_1265_s.InitializeStateBasics ( kTransform, hfsm_, 1265, "Underground Attack Start" );
        Behavior_Phase_1_535.AddChild ( 0, enum_1265_s, false );

        //Sand Hole Spawn
        Sand_Hole_Spawn_1266 = new ScorpionKingSandholeSpawnState ();
        Sand_Hole_Spawn_1266.InitializeStateBasics ( kTransform, hfsm_, 1266, "Sand Hole Spawn" );
        // Sand Hole Spawn -> 46 -> Appear -> 11 -> Appearing Cooldown -> 46 -> Move to Target.
        Behavior_Phase_1_535.AddChild ( 0, Sand_Hole_Spawn_1266, false );

        //Appear
        ScorpionKingAppearState enum_1267_s = new ScorpionKingAppearState ();
        enum_1267_s.InitializeStateBasics ( kTransform, hfsm_, 1267, "Appear" );
        Behavior_Phase_1_535.AddChild ( 0, enum_1267_s, false );

        //Underground Attack
        Underground_Attack_1268 = new ScorpionKingGroundAttackState ();
        Underground_Attack_1268.InitializeStateBasics ( kTransform, hfsm_, 1268, "Underground Attack" );
        Behavior_Phase_1_535.AddChild ( 0, Underground_Attack_1268, false );

        //Spawn Babies
        ScorpionKingForceEggSpawnState enum_1273_s = new ScorpionKingForceEggSpawnState ();
        enum_1273_s.InitializeStateBasics ( kTransform, hfsm_, 1273, "Spawn Babies" );
        // Despite the comment above, this is a ScorpionKingForceEggSpawnState; it leaves on key 11
        // to In Sense.
        Behavior_Phase_1_535.AddChild ( 0, enum_1273_s, false );

        //Appearing Cooldown
        Appearing_Cooldown_1310 = new ScorpionKingAOEAttackDelayState ();
        Appearing_Cooldown_1310.InitializeStateBasics ( kTransform, hfsm_, 1310, "Appearing Cooldown" );
        Behavior_Phase_1_535.AddChild ( 0, Appearing_Cooldown_1310, false );

        //Out Of Reach
        EnemyOutOfReachState enum_1312_s = new EnemyOutOfReachState ();
        enum_1312_s.InitializeStateBasics ( kTransform, hfsm_, 1312, "Out Of Reach" );
        enum_1312_s.AddParallel();
        // A second EnemyOutOfReachState, separate from the one under In Sense. It is entered after
        // First Poison Orb Attack and leaves on key 39 to In Reach.
        Behavior_Phase_1_535.AddChild ( 0, enum_1312_s, false );

        //Random Move
        EnemyRandomMoveState enum_1313_s = new EnemyRandomMoveState ();
        enum_1313_s.InitializeStateBasics ( kTransform, hfsm_, 1313, "Random Move" );
        // Its only child, Random Move, leaves on key 46 to Second Poison Orb Attack.
        enum_1312_s.AddChild ( 0, enum_1313_s, true );

        //Ground Atc Delay
        Ground_Atc_Delay_1316 = new ScorpionKingAOEAttackDelayState ();
        Ground_Atc_Delay_1316.InitializeStateBasics ( kTransform, hfsm_, 1316, "Ground Atc Delay" );
        // Ground Atc Delay returns to Out of Reach rather than Move to Target, so it skips the egg
        // check that Move to Target leads into.
        Behavior_Phase_1_535.AddChild ( 0, Ground_Atc_Delay_1316, false );

        //Shott Cooldown
        Shott_Cooldown_1317 = new ScorpionKingAOEAttackDelayState ();
        Shott_Cooldown_1317.InitializeStateBasics ( kTransform, hfsm_, 1317, "Shott Cooldown" );
        Behavior_Phase_1_535.AddChild ( 0, Shott_Cooldown_1317, false );

        //Corpse
        EnemyCorpseThrowState enum_562_s = new EnemyCorpseThrowState ();
        enum_562_s.InitializeStateBasics ( kTransform, hfsm_, 562, "Corpse" );
        // Corpse is entered on key 17 from Behavior Phase 1, Behavior Phase 2 and Egg throw; this
        // method gives it no outgoing transition.
        enum_340_s.AddChild ( 0, enum_562_s, false );

        //Egg throw
        EmptyState enum_1270_s = new EmptyState ();
        enum_1270_s.InitializeStateBasics ( kTransform, hfsm_, 1270, "Egg throw" );
        enum_1270_s.AddParallel();
        // Egg throw leaves on key 11 back to Behavior Phase 1 or on key 17 to Corpse; it never
        // leads to Phase 2 directly.
        enum_340_s.AddChild ( 0, enum_1270_s, false );

        //Egg Throw
        Egg_Throw_1271 = new ScorpionKingEggThrowState ();
        Egg_Throw_1271.InitializeStateBasics ( kTransform, hfsm_, 1271, "Egg Throw" );
        enum_1270_s.AddChild ( 0, Egg_Throw_1271, true );

        //Behavior Phase 2
        EmptyState enum_1274_s = new EmptyState ();
        enum_1274_s.InitializeStateBasics ( kTransform, hfsm_, 1274, "Behavior Phase 2" );
        enum_1274_s.AddParallel();
        // Unlike Phase 1, Behavior Phase 2 is a plain EmptyState with no phase_health_ratio_; its
        // only entry is key 99 from Phase 1.
        enum_340_s.AddChild ( 0, enum_1274_s, false );

        //Out of Sense(Clone)
        EnemyOutOfSenseState enum_1275_s = new EnemyOutOfSenseState ();
        enum_1275_s.InitializeStateBasics ( kTransform, hfsm_, 1275, "Out of Sense(Clone)" );
        enum_1275_s.AddParallel();
        // The second-phase subtree mirrors the first with "(Clone)" names. Check for Babies
        // replaces Check for Eggs, the stinger chain replaces the poison orbs, and poison pools
        // replace sand holes.
        enum_1274_s.AddChild ( 0, enum_1275_s, true );

        //Stand(Clone)
        EnemyStandState enum_1276_s = new EnemyStandState ();
        enum_1276_s.InitializeStateBasics ( kTransform, hfsm_, 1276, "Stand(Clone)" );
        // Stand(Clone) and Random Move(Clone) swap on key 46 as in the first phase; Out of
        // Sense(Clone) and In Sense(Clone) swap on keys 35 and 36.
        enum_1275_s.AddChild ( 0, enum_1276_s, false );

        //Random Move(Clone)
        EnemyRandomMoveState enum_1277_s = new EnemyRandomMoveState ();
        enum_1277_s.InitializeStateBasics ( kTransform, hfsm_, 1277, "Random Move(Clone)" );
        enum_1275_s.AddChild ( 0, enum_1277_s, true );

        //In Sense(Clone)
        EnemyInSenseState enum_1278_s = new EnemyInSenseState ();
        enum_1278_s.InitializeStateBasics ( kTransform, hfsm_, 1278, "In Sense(Clone)" );
        enum_1278_s.AddParallel();
        enum_1274_s.AddChild ( 0, enum_1278_s, false );

        //Out of Reach(Clone)
        EnemyOutOfReachState enum_1279_s = new EnemyOutOfReachState ();
        enum_1279_s.InitializeStateBasics ( kTransform, hfsm_, 1279, "Out of Reach(Clone)" );
        enum_1279_s.AddParallel();
        // Flagged child of In Sense(Clone); it swaps with In Reach(Clone) on keys 39 and 87.
        enum_1278_s.AddChild ( 0, enum_1279_s, true );

        //Move to Target(Clone)
        EnemyMoveToTargetState enum_1280_s = new EnemyMoveToTargetState ();
        enum_1280_s.InitializeStateBasics ( kTransform, hfsm_, 1280, "Move to Target(Clone)" );
        // Move to Target(Clone) leaves on key 46 to Check for Babies.
        enum_1279_s.AddChild ( 0, enum_1280_s, false );

        //Stand(Clone)
        EnemyStandState enum_1281_s = new EnemyStandState ();
        enum_1281_s.InitializeStateBasics ( kTransform, hfsm_, 1281, "Stand(Clone)" );
        // Stand(Clone) leaves on key 46 to Sting or Digg Behavior Choose, where the first-phase
        // Stand uses key -1.
        enum_1279_s.AddChild ( 0, enum_1281_s, false );

        //Should Digg
        Should_Digg_1282 = new ScorpionKingShouldDiggState ();
        Should_Digg_1282.InitializeStateBasics ( kTransform, hfsm_, 1282, "Should Digg" );
        // Its only transition is key 83 to Digging(Clone); it has no key-125 route back to the
        // spawn check as Should_Digg_1244 has.
        enum_1279_s.AddChild ( 0, Should_Digg_1282, false );

        //Should Sting
        EmptyState enum_1283_s = new EmptyState ();
        enum_1283_s.InitializeStateBasics ( kTransform, hfsm_, 1283, "Should Sting" );
        // Should Sting leaves on key -1 to Stinger Attack Start.
        enum_1279_s.AddChild ( 0, enum_1283_s, false );

        //Sting or Digg Behavior Choose
        Sting_or_Digg_Behavior_Choose_1284 = new ScorpionKingShootOrDiggBehaviorChooseState ();
        Sting_or_Digg_Behavior_Choose_1284.InitializeStateBasics ( kTransform, hfsm_, 1284, "Sting or Digg Behavior Choose" );
        enum_1279_s.AddChild ( 0, Sting_or_Digg_Behavior_Choose_1284, false );

        //Check for Babies
        Check_for_Babies_1307 = new ScorpionKingCheckToSpawnState ();
        Check_for_Babies_1307.InitializeStateBasics ( kTransform, hfsm_, 1307, "Check for Babies" );
        // Flagged child; key 46 goes to Stand(Clone) and key 127 to Phase 02 Spawn Babies, which
        // returns on key 11 to In Sense(Clone). There is no route to Egg throw from here.
        enum_1279_s.AddChild ( 0, Check_for_Babies_1307, true );

        //In Reach(Clone)
        EnemyInReachState enum_1286_s = new EnemyInReachState ();
        enum_1286_s.InitializeStateBasics ( kTransform, hfsm_, 1286, "In Reach(Clone)" );
        enum_1286_s.AddParallel();
        enum_1278_s.AddChild ( 0, enum_1286_s, false );

        //Melee or Sting Behavior Choose
        Melee_or_Sting_Behavior_Choose_1287 = new ScorpionKingBehaviorChooseState ();
        Melee_or_Sting_Behavior_Choose_1287.InitializeStateBasics ( kTransform, hfsm_, 1287, "Melee or Sting Behavior Choose" );
        // Wired like the first-phase chooser: key 101 to Should Shoot(Clone) and key 102 to Out of
        // Minimum(Clone).
        enum_1286_s.AddChild ( 0, Melee_or_Sting_Behavior_Choose_1287, true );

        //Should Shoot(Clone)
        Should_Shoot_Clone__1288 = new ScorpionKingShoulShootPoisonState ();
        Should_Shoot_Clone__1288.InitializeStateBasics ( kTransform, hfsm_, 1288, "Should Shoot(Clone)" );
        // Key 83 leads to Stinger Attack Start instead of Poison Orb Start; key 88 goes to In
        // Minimum(Clone).
        enum_1286_s.AddChild ( 0, Should_Shoot_Clone__1288, false );

        //Chasing(Clone)
        Chasing_Clone__1289 = new ScorpionKingChassingState ();
        Chasing_Clone__1289.InitializeStateBasics ( kTransform, hfsm_, 1289, "Chasing(Clone)" );
        Chasing_Clone__1289.AddParallel();
        // Chasing(Clone) leaves on key 101 to Should Shoot(Clone) or on key 102 to Underground
        // Move(Clone).
        enum_1286_s.AddChild ( 0, Chasing_Clone__1289, false );

        //Out of Minimum(Clone)
        EmptyState enum_1290_s = new EmptyState ();
        enum_1290_s.InitializeStateBasics ( kTransform, hfsm_, 1290, "Out of Minimum(Clone)" );
        enum_1290_s.AddParallel();
        Chasing_Clone__1289.AddChild ( 0, enum_1290_s, false );

        //Go to Player(Clone)
        ScorpionKingMoveToPlayerState enum_1291_s = new ScorpionKingMoveToPlayerState ();
        enum_1291_s.InitializeStateBasics ( kTransform, hfsm_, 1291, "Go to Player(Clone)" );
        enum_1290_s.AddChild ( 0, enum_1291_s, true );

        //In Minimum(Clone)
        ScorpionKingInMinimumState enum_1292_s = new ScorpionKingInMinimumState ();
        enum_1292_s.InitializeStateBasics ( kTransform, hfsm_, 1292, "In Minimum(Clone)" );
        enum_1292_s.AddParallel();
        Chasing_Clone__1289.AddChild ( 0, enum_1292_s, false );

        //Should Melee Attack(Clone)
        ScorpionKingShouldMeleeState enum_1293_s = new ScorpionKingShouldMeleeState ();
        enum_1293_s.InitializeStateBasics ( kTransform, hfsm_, 1293, "Should Melee Attack(Clone)" );
        enum_1292_s.AddChild ( 0, enum_1293_s, true );

        //AOE Attack Start(Clone)
        ScorpionKingAOEAttackStartState enum_1294_s = new ScorpionKingAOEAttackStartState ();
        enum_1294_s.InitializeStateBasics ( kTransform, hfsm_, 1294, "AOE Attack Start(Clone)" );
        // Same AOE chain as the first phase, ending in AOE Attack Delay(Clone) -> 46 -> Melee or
        // Sting Behavior Choose.
        enum_1278_s.AddChild ( 0, enum_1294_s, false );

        //AOE Attack(Clone)
        AOE_Attack_Clone__1295 = new ScorpionKingAOEAttackState ();
        AOE_Attack_Clone__1295.InitializeStateBasics ( kTransform, hfsm_, 1295, "AOE Attack(Clone)" );
        enum_1278_s.AddChild ( 0, AOE_Attack_Clone__1295, false );

        //AOE Attack Delay(Clone)
        AOE_Attack_Delay_Clone__1296 = new ScorpionKingAOEAttackDelayState ();
        AOE_Attack_Delay_Clone__1296.InitializeStateBasics ( kTransform, hfsm_, 1296, "AOE Attack Delay(Clone)" );
        enum_1278_s.AddChild ( 0, AOE_Attack_Delay_Clone__1296, false );

        //Stinger Attack Start
        ScorpionKingStingerAttackStart enum_1297_s = new ScorpionKingStingerAttackStart ();
        enum_1297_s.InitializeStateBasics ( kTransform, hfsm_, 1297, "Stinger Attack Start" );
        // Stinger chain under Phase 2: Start -> 11 -> Stinger Attack -> 46 -> Stinger Attack End
        // -> 11 -> Stinger Cooldown -> 46 -> Move to Target(Clone).
        enum_1274_s.AddChild ( 0, enum_1297_s, false );

        //Stinger Attack
        Stinger_Attack_1298 = new ScorpionKingStingerAttack ();
        Stinger_Attack_1298.InitializeStateBasics ( kTransform, hfsm_, 1298, "Stinger Attack" );
        enum_1274_s.AddChild ( 0, Stinger_Attack_1298, false );

        //Digging(Clone)
        ScorpionKingDiggingState enum_1300_s = new ScorpionKingDiggingState ();
        enum_1300_s.InitializeStateBasics ( kTransform, hfsm_, 1300, "Digging(Clone)" );
        enum_1274_s.AddChild ( 0, enum_1300_s, false );

        //Underground Move(Clone)
        Underground_Move_Clone__1301 = new ScorpionKingUndergroundRandomMoveState ();
        Underground_Move_Clone__1301.InitializeStateBasics ( kTransform, hfsm_, 1301, "Underground Move(Clone)" );
        // Underground Move(Clone) branches on key 101 to Underground Attack Start(Clone) and on
        // key 102 to Poison Pool Spawn.
        enum_1274_s.AddChild ( 0, Underground_Move_Clone__1301, false );

        //Underground Attack Start(Clone)
        ScorpionKingGroundAttackStartState enum_1302_s = new ScorpionKingGroundAttackStartState ();
        enum_1302_s.InitializeStateBasics ( kTransform, hfsm_, 1302, "Underground Attack Start(Clone)" );
        enum_1274_s.AddChild ( 0, enum_1302_s, false );

        //Poison Pool Spawn
        Poison_Pool_Spawn_1303 = new ScorpionKingPoisonPoolSpawnState ();
        Poison_Pool_Spawn_1303.InitializeStateBasics ( kTransform, hfsm_, 1303, "Poison Pool Spawn" );
        // Poison Pool Spawn -> 46 -> Appear(Clone) -> -1 -> Apear Cooldown -> 46 -> Out of
        // Reach(Clone).
        enum_1274_s.AddChild ( 0, Poison_Pool_Spawn_1303, false );

        //Appear(Clone)
        ScorpionKingAppearState enum_1304_s = new ScorpionKingAppearState ();
        enum_1304_s.InitializeStateBasics ( kTransform, hfsm_, 1304, "Appear(Clone)" );
        enum_1274_s.AddChild ( 0, enum_1304_s, false );

        //Underground Attack(Clone)
        Underground_Attack_Clone__1305 = new ScorpionKingGroundAttackState ();
        Underground_Attack_Clone__1305.InitializeStateBasics ( kTransform, hfsm_, 1305, "Underground Attack(Clone)" );
        // Underground Attack(Clone) -> 11 -> Ground Attack Cooldown -> 46 -> Out of Reach(Clone).
        enum_1274_s.AddChild ( 0, Underground_Attack_Clone__1305, false );

        //Phase 02 Spawn Babies
        Phase_02_Spawn_Babies_1308 = new ScorpionKingSpawnBabiesState ();
        Phase_02_Spawn_Babies_1308.InitializeStateBasics ( kTransform, hfsm_, 1308, "Phase 02 Spawn Babies" );
        enum_1274_s.AddChild ( 0, Phase_02_Spawn_Babies_1308, false );

        //Stinger Attack End
        ScorpionKingStingerEnd enum_1311_s = new ScorpionKingStingerEnd ();
        enum_1311_s.InitializeStateBasics ( kTransform, hfsm_, 1311, "Stinger Attack End" );
        enum_1274_s.AddChild ( 0, enum_1311_s, false );

        //Stinger Cooldown
        Stinger_Cooldown_1318 = new ScorpionKingAOEAttackDelayState ();
        Stinger_Cooldown_1318.InitializeStateBasics ( kTransform, hfsm_, 1318, "Stinger Cooldown" );
        enum_1274_s.AddChild ( 0, Stinger_Cooldown_1318, false );

        //Apear Cooldown
        Apear_Cooldown_1319 = new ScorpionKingAOEAttackDelayState ();
        Apear_Cooldown_1319.InitializeStateBasics ( kTransform, hfsm_, 1319, "Apear Cooldown" );
        enum_1274_s.AddChild ( 0, Apear_Cooldown_1319, false );

        //Ground Attack Cooldown
        Ground_Attack_Cooldown_1320 = new ScorpionKingAOEAttackDelayState ();
        Ground_Attack_Cooldown_1320.InitializeStateBasics ( kTransform, hfsm_, 1320, "Ground Attack Cooldown" );
        enum_1274_s.AddChild ( 0, Ground_Attack_Cooldown_1320, false );

        //Halt
        HaltState enum_1309_s = new HaltState ();
        enum_1309_s.InitializeStateBasics ( kTransform, hfsm_, 1309, "Halt" );
        // Halt is entered on key 132 from either phase, but its only transition, key 46, leads to
        // Behavior Phase 1.
        enum_340_s.AddChild ( 0, enum_1309_s, false );

        //Initial
        EmptyState enum_1075_s = new EmptyState ();
        enum_1075_s.InitializeStateBasics ( kTransform, hfsm_, 1075, "Initial" );
        // Initial is the flagged child of the root. It leaves on key -1 to Wait Out of Screen, and
        // both Wait Out of Screen and Main return to it on key 75.
        enum_1_s.AddChild ( 0, enum_1075_s, true );

        //Transition 46
        enum_430_s.AddTransition ( new TransitionComponent ( hfsm_, enum_430_s, 46, null, enum_431_s, new ICondition[0] ) );

        //Transition 46
        enum_431_s.AddTransition ( new TransitionComponent ( hfsm_, enum_431_s, 46, null, enum_430_s, new ICondition[0] ) );

        //Transition 35
        enum_428_s.AddTransition ( new TransitionComponent ( hfsm_, enum_428_s, 35, null, enum_429_s, new ICondition[0] ) );

        //Transition 36
        enum_429_s.AddTransition ( new TransitionComponent ( hfsm_, enum_429_s, 36, null, enum_428_s, new ICondition[0] ) );

        //Transition 17
        Behavior_Phase_1_535.AddTransition ( new TransitionComponent ( hfsm_, Behavior_Phase_1_535, 17, null, enum_562_s, new ICondition[0] ) );

        //Transition -1
        enum_1075_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1075_s, -1, null, enum_224_s, new ICondition[0] ) );

        //Transition 75
        enum_224_s.AddTransition ( new TransitionComponent ( hfsm_, enum_224_s, 75, null, enum_1075_s, new ICondition[0] ) );

        //Transition 75
        enum_340_s.AddTransition ( new TransitionComponent ( hfsm_, enum_340_s, 75, null, enum_1075_s, new ICondition[0] ) );

        //Transition 11
        enum_1220_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1220_s, 11, null, enum_1221_s, new ICondition[0] ) );

        //Transition 39
        enum_1223_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1223_s, 39, null, enum_1226_s, new ICondition[0] ) );

        //Transition 87
        enum_1226_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1226_s, 87, null, enum_1223_s, new ICondition[0] ) );

        //Transition 102
        Melee_or_Poison_Behavior_Choose_1227.AddTransition ( new TransitionComponent ( hfsm_, Melee_or_Poison_Behavior_Choose_1227, 102, null, enum_1228_s, new ICondition[0] ) );

        //Transition 46
        enum_1228_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1228_s, 46, null, enum_1231_s, new ICondition[0] ) );

        //Transition -1
        enum_1232_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1232_s, -1, null, enum_1234_s, new ICondition[0] ) );

        //Transition 11
        enum_1234_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1234_s, 11, null, AOE_Attack_1235, new ICondition[0] ) );

        //Transition 124
        enum_1231_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1231_s, 124, null, enum_1228_s, new ICondition[0] ) );

        //Transition 101
        Melee_or_Poison_Behavior_Choose_1227.AddTransition ( new TransitionComponent ( hfsm_, Melee_or_Poison_Behavior_Choose_1227, 101, null, Should_Shoot_1237, new ICondition[0] ) );

        //Transition 83
        Should_Shoot_1237.AddTransition ( new TransitionComponent ( hfsm_, Should_Shoot_1237, 83, null, enum_1220_s, new ICondition[0] ) );

        //Transition 88
        Should_Shoot_1237.AddTransition ( new TransitionComponent ( hfsm_, Should_Shoot_1237, 88, null, enum_1231_s, new ICondition[0] ) );

        //Transition 125
        enum_1232_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1232_s, 125, null, Melee_or_Poison_Behavior_Choose_1227, new ICondition[0] ) );

        //Transition 11
        AOE_Attack_1235.AddTransition ( new TransitionComponent ( hfsm_, AOE_Attack_1235, 11, null, AOE_Attack_Delay_1239, new ICondition[0] ) );

        //Transition 46
        AOE_Attack_Delay_1239.AddTransition ( new TransitionComponent ( hfsm_, AOE_Attack_Delay_1239, 46, null, Melee_or_Poison_Behavior_Choose_1227, new ICondition[0] ) );

        //Transition 101
        Chasing_1241.AddTransition ( new TransitionComponent ( hfsm_, Chasing_1241, 101, null, Should_Shoot_1237, new ICondition[0] ) );

        //Transition 33
        enum_224_s.AddTransition ( new TransitionComponent ( hfsm_, enum_224_s, 33, null, enum_340_s, new ICondition[0] ) );

        //Transition -1
        enum_1225_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1225_s, -1, null, Shoot_or_Digg_Behavior_Choose_1256, new ICondition[0] ) );

        //Transition 101
        Shoot_or_Digg_Behavior_Choose_1256.AddTransition ( new TransitionComponent ( hfsm_, Shoot_or_Digg_Behavior_Choose_1256, 101, null, Should_Digg_1244, new ICondition[0] ) );

        //Transition 102
        Shoot_or_Digg_Behavior_Choose_1256.AddTransition ( new TransitionComponent ( hfsm_, Shoot_or_Digg_Behavior_Choose_1256, 102, null, enum_1255_s, new ICondition[0] ) );

        //Transition 83
        Should_Digg_1244.AddTransition ( new TransitionComponent ( hfsm_, Should_Digg_1244, 83, null, enum_1263_s, new ICondition[0] ) );

        //Transition 11
        enum_1263_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1263_s, 11, null, Underground_Move_1264, new ICondition[0] ) );

        //Transition 101
        Underground_Move_1264.AddTransition ( new TransitionComponent ( hfsm_, Underground_Move_1264, 101, null, enum_1265_s, new ICondition[0] ) );

        //Transition 102
        Underground_Move_1264.AddTransition ( new TransitionComponent ( hfsm_, Underground_Move_1264, 102, null, Sand_Hole_Spawn_1266, new ICondition[0] ) );

        //Transition 11
        enum_1265_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1265_s, 11, null, Underground_Attack_1268, new ICondition[0] ) );

        //Transition 46
        Sand_Hole_Spawn_1266.AddTransition ( new TransitionComponent ( hfsm_, Sand_Hole_Spawn_1266, 46, null, enum_1267_s, new ICondition[0] ) );

        //Transition -1
        enum_1255_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1255_s, -1, null, enum_1220_s, new ICondition[0] ) );

        //Transition 102
        Chasing_1241.AddTransition ( new TransitionComponent ( hfsm_, Chasing_1241, 102, null, Underground_Move_1264, new ICondition[0] ) );

        //Transition 11
        enum_1270_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1270_s, 11, null, Behavior_Phase_1_535, new ICondition[0] ) );

        //Transition 17
        enum_1270_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1270_s, 17, null, enum_562_s, new ICondition[0] ) );

        //Transition 46
        Check_for_Eggs_1272.AddTransition ( new TransitionComponent ( hfsm_, Check_for_Eggs_1272, 46, null, enum_1225_s, new ICondition[0] ) );

        //Transition 46
        enum_1224_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1224_s, 46, null, Check_for_Eggs_1272, new ICondition[0] ) );

        //Transition 106
        Check_for_Eggs_1272.AddTransition ( new TransitionComponent ( hfsm_, Check_for_Eggs_1272, 106, null, enum_1270_s, new ICondition[0] ) );

        //Transition 127
        Check_for_Eggs_1272.AddTransition ( new TransitionComponent ( hfsm_, Check_for_Eggs_1272, 127, null, enum_1273_s, new ICondition[0] ) );

        //Transition 11
        enum_1273_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1273_s, 11, null, enum_429_s, new ICondition[0] ) );

        //Transition 125
        Should_Digg_1244.AddTransition ( new TransitionComponent ( hfsm_, Should_Digg_1244, 125, null, Check_for_Eggs_1272, new ICondition[0] ) );

        //Transition 46
        enum_1276_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1276_s, 46, null, enum_1277_s, new ICondition[0] ) );

        //Transition 46
        enum_1277_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1277_s, 46, null, enum_1276_s, new ICondition[0] ) );

        //Transition 35
        enum_1275_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1275_s, 35, null, enum_1278_s, new ICondition[0] ) );

        //Transition 36
        enum_1278_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1278_s, 36, null, enum_1275_s, new ICondition[0] ) );

        //Transition 17
        enum_1274_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1274_s, 17, null, enum_562_s, new ICondition[0] ) );

        //Transition 11
        enum_1297_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1297_s, 11, null, Stinger_Attack_1298, new ICondition[0] ) );

        //Transition 39
        enum_1279_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1279_s, 39, null, enum_1286_s, new ICondition[0] ) );

        //Transition 87
        enum_1286_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1286_s, 87, null, enum_1279_s, new ICondition[0] ) );

        //Transition 102
        Melee_or_Sting_Behavior_Choose_1287.AddTransition ( new TransitionComponent ( hfsm_, Melee_or_Sting_Behavior_Choose_1287, 102, null, enum_1290_s, new ICondition[0] ) );

        //Transition 46
        enum_1290_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1290_s, 46, null, enum_1292_s, new ICondition[0] ) );

        //Transition -1
        enum_1293_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1293_s, -1, null, enum_1294_s, new ICondition[0] ) );

        //Transition 11
        enum_1294_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1294_s, 11, null, AOE_Attack_Clone__1295, new ICondition[0] ) );

        //Transition 124
        enum_1292_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1292_s, 124, null, enum_1290_s, new ICondition[0] ) );

        //Transition 101
        Melee_or_Sting_Behavior_Choose_1287.AddTransition ( new TransitionComponent ( hfsm_, Melee_or_Sting_Behavior_Choose_1287, 101, null, Should_Shoot_Clone__1288, new ICondition[0] ) );

        //Transition 83
        Should_Shoot_Clone__1288.AddTransition ( new TransitionComponent ( hfsm_, Should_Shoot_Clone__1288, 83, null, enum_1297_s, new ICondition[0] ) );

        //Transition 88
        Should_Shoot_Clone__1288.AddTransition ( new TransitionComponent ( hfsm_, Should_Shoot_Clone__1288, 88, null, enum_1292_s, new ICondition[0] ) );

        //Transition 125
        enum_1293_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1293_s, 125, null, Melee_or_Sting_Behavior_Choose_1287, new ICondition[0] ) );

        //Transition 11
        AOE_Attack_Clone__1295.AddTransition ( new TransitionComponent ( hfsm_, AOE_Attack_Clone__1295, 11, null, AOE_Attack_Delay_Clone__1296, new ICondition[0] ) );

        //Transition 46
        AOE_Attack_Delay_Clone__1296.AddTransition ( new TransitionComponent ( hfsm_, AOE_Attack_Delay_Clone__1296, 46, null, Melee_or_Sting_Behavior_Choose_1287, new ICondition[0] ) );

        //Transition 101
        Chasing_Clone__1289.AddTransition ( new TransitionComponent ( hfsm_, Chasing_Clone__1289, 101, null, Should_Shoot_Clone__1288, new ICondition[0] ) );

        //Transition 46
        enum_1281_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1281_s, 46, null, Sting_or_Digg_Behavior_Choose_1284, new ICondition[0] ) );

        //Transition 101
        Sting_or_Digg_Behavior_Choose_1284.AddTransition ( new TransitionComponent ( hfsm_, Sting_or_Digg_Behavior_Choose_1284, 101, null, Should_Digg_1282, new ICondition[0] ) );

        //Transition 102
        Sting_or_Digg_Behavior_Choose_1284.AddTransition ( new TransitionComponent ( hfsm_, Sting_or_Digg_Behavior_Choose_1284, 102, null, enum_1283_s, new ICondition[0] ) );

        //Transition 83
        Should_Digg_1282.AddTransition ( new TransitionComponent ( hfsm_, Should_Digg_1282, 83, null, enum_1300_s, new ICondition[0] ) );

        //Transition 11
        enum_1300_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1300_s, 11, null, Underground_Move_Clone__1301, new ICondition[0] ) );

        //Transition 101
        Underground_Move_Clone__1301.AddTransition ( new TransitionComponent ( hfsm_, Underground_Move_Clone__1301, 101, null, enum_1302_s, new ICondition[0] ) );

        //Transition 102
        Underground_Move_Clone__1301.AddTransition ( new TransitionComponent ( hfsm_, Underground_Move_Clone__1301, 102, null, Poison_Pool_Spawn_1303, new ICondition[0] ) );

        //Transition 11
        enum_1302_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1302_s, 11, null, Underground_Attack_Clone__1305, new ICondition[0] ) );

        //Transition 46
        Poison_Pool_Spawn_1303.AddTransition ( new TransitionComponent ( hfsm_, Poison_Pool_Spawn_1303, 46, null, enum_1304_s, new ICondition[0] ) );

        //Transition -1
        enum_1283_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1283_s, -1, null, enum_1297_s, new ICondition[0] ) );

        //Transition 102
        Chasing_Clone__1289.AddTransition ( new TransitionComponent ( hfsm_, Chasing_Clone__1289, 102, null, Underground_Move_Clone__1301, new ICondition[0] ) );

        //Transition 99
        Behavior_Phase_1_535.AddTransition ( new TransitionComponent ( hfsm_, Behavior_Phase_1_535, 99, null, enum_1274_s, new ICondition[0] ) );

        //Transition 46
        enum_1280_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1280_s, 46, null, Check_for_Babies_1307, new ICondition[0] ) );

        //Transition 46
        Check_for_Babies_1307.AddTransition ( new TransitionComponent ( hfsm_, Check_for_Babies_1307, 46, null, enum_1281_s, new ICondition[0] ) );

        //Transition 127
        Check_for_Babies_1307.AddTransition ( new TransitionComponent ( hfsm_, Check_for_Babies_1307, 127, null, Phase_02_Spawn_Babies_1308, new ICondition[0] ) );

        //Transition 11
        Phase_02_Spawn_Babies_1308.AddTransition ( new TransitionComponent ( hfsm_, Phase_02_Spawn_Babies_1308, 11, null, enum_1278_s, new ICondition[0] ) );

        //Transition 132
        Behavior_Phase_1_535.AddTransition ( new TransitionComponent ( hfsm_, Behavior_Phase_1_535, 132, null, enum_1309_s, new ICondition[0] ) );

        //Transition 132
        enum_1274_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1274_s, 132, null, enum_1309_s, new ICondition[0] ) );

        //Transition 46
        enum_1309_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1309_s, 46, null, Behavior_Phase_1_535, new ICondition[0] ) );

        //Transition 11
        enum_1267_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1267_s, 11, null, Appearing_Cooldown_1310, new ICondition[0] ) );

        //Transition 46
        Appearing_Cooldown_1310.AddTransition ( new TransitionComponent ( hfsm_, Appearing_Cooldown_1310, 46, null, enum_1224_s, new ICondition[0] ) );

        //Transition 46
        Stinger_Attack_1298.AddTransition ( new TransitionComponent ( hfsm_, Stinger_Attack_1298, 46, null, enum_1311_s, new ICondition[0] ) );

        //Transition 11
        enum_1221_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1221_s, 11, null, enum_1312_s, new ICondition[0] ) );

        //Transition 46
        enum_1313_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1313_s, 46, null, enum_1222_s, new ICondition[0] ) );

        //Transition 39
        enum_1312_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1312_s, 39, null, enum_1226_s, new ICondition[0] ) );

        //Transition 83
        enum_1220_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1220_s, 83, null, enum_1222_s, new ICondition[0] ) );

        //Transition 11
        Underground_Attack_1268.AddTransition ( new TransitionComponent ( hfsm_, Underground_Attack_1268, 11, null, Ground_Atc_Delay_1316, new ICondition[0] ) );

        //Transition 46
        Ground_Atc_Delay_1316.AddTransition ( new TransitionComponent ( hfsm_, Ground_Atc_Delay_1316, 46, null, enum_1223_s, new ICondition[0] ) );

        //Transition 11
        enum_1222_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1222_s, 11, null, Shott_Cooldown_1317, new ICondition[0] ) );

        //Transition 46
        Shott_Cooldown_1317.AddTransition ( new TransitionComponent ( hfsm_, Shott_Cooldown_1317, 46, null, enum_1224_s, new ICondition[0] ) );

        //Transition 11
        enum_1311_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1311_s, 11, null, Stinger_Cooldown_1318, new ICondition[0] ) );

        //Transition 46
        Stinger_Cooldown_1318.AddTransition ( new TransitionComponent ( hfsm_, Stinger_Cooldown_1318, 46, null, enum_1280_s, new ICondition[0] ) );

        //Transition -1
        enum_1304_s.AddTransition ( new TransitionComponent ( hfsm_, enum_1304_s, -1, null, Apear_Cooldown_1319, new ICondition[0] ) );

        //Transition 46
        Apear_Cooldown_1319.AddTransition ( new TransitionComponent ( hfsm_, Apear_Cooldown_1319, 46, null, enum_1279_s, new ICondition[0] ) );

        //Transition 11
        Underground_Attack_Clone__1305.AddTransition ( new TransitionComponent ( hfsm_, Underground_Attack_Clone__1305, 11, null, Ground_Attack_Cooldown_1320, new ICondition[0] ) );

        //Transition 46
        Ground_Attack_Cooldown_1320.AddTransition ( new TransitionComponent ( hfsm_, Ground_Attack_Cooldown_1320, 46, null, enum_1279_s, new ICondition[0] ) );

        // Every transition above has a null fourth argument and an empty condition array, so each
        // is told apart only by its numeric key, and keys repeat across states (46, 11, 101, 102).
        // The root has no parent, hence the null, and index 0.
        enum_1_s.SetParentParallelIndex(null, 0);
        // The root is set only after the whole tree and all transitions exist.
        hfsm_.pRootState = enum_1_s;

        // Subscribed last, after every kept state field has been assigned, so the handler finds no
        // state field that this method left null.
        hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
    }

    /// <summary>
    /// Runs whenever the HFSM raises OnBeforeSettingHFSMState and rewrites every tuned field each
    /// time, so serialized values changed before a later event are copied again then. Each block
    /// gets the state's runtime type, finds a private field by its string name and writes the
    /// value. The strings are not checked at compile time, so renaming a field in a state class
    /// means changing the matching string here.
    /// </summary>
    void hfsm_OnBeforeSettingHFSMState ( HFSM hfsm )
    {
        var kType_535 = Behavior_Phase_1_535.GetType();
		// GetType returns the runtime type, so the lookup targets the concrete
		// ScorpionKingPhaseOneState class.
		var kField_535 = ReflectionUtility.GetField ( kType_535, "phase_health_ratio_" );
		kField_535.SetValue ( Behavior_Phase_1_535, Behavior_Phase_1_phase_health_ratio_ );

        var kType_1244 = Should_Digg_1244.GetType();
		// Should_Digg_1244 receives the same serialized value as Check_for_Eggs_1272 further down,
		// both into a field named minimum_egg_.
		var kField_1244 = ReflectionUtility.GetField ( kType_1244, "minimum_egg_" );
		kField_1244.SetValue ( Should_Digg_1244, Check_for_Eggs_minimum_egg_ );

        var kType_1256 = Shoot_or_Digg_Behavior_Choose_1256.GetType();
		var kField_1256 = ReflectionUtility.GetField ( kType_1256, "dig_probability_" );
		// The Sting or Digg chooser later gets its own serialized probability, so the two phases
		// can dig at different rates.
		kField_1256.SetValue ( Shoot_or_Digg_Behavior_Choose_1256, Shoot_or_Digg_Behavior_Choose_dig_probability_ );

        var kType_1272 = Check_for_Eggs_1272.GetType();
		var kField_1272 = ReflectionUtility.GetField ( kType_1272, "minimum_egg_" );
		kField_1272.SetValue ( Check_for_Eggs_1272, Check_for_Eggs_minimum_egg_ );

        // A second field on the same state reuses kType_1272; blocks with several fields follow
        // this pattern, adding _1, _2 and so on to the variable name.
        var kField_1272_1 = ReflectionUtility.GetField ( kType_1272, "spawn_babies_chance_" );
		kField_1272_1.SetValue ( Check_for_Eggs_1272, Check_for_Eggs_spawn_babies_chance_ );

        var kType_1227 = Melee_or_Poison_Behavior_Choose_1227.GetType();
		var kField_1227 = ReflectionUtility.GetField ( kType_1227, "poison_shot_probality_" );
		// The Melee_or_Ray_ serialized value is the one that reaches the Melee or Poison chooser.
		kField_1227.SetValue ( Melee_or_Poison_Behavior_Choose_1227, Melee_or_Ray_Behavior_Choose_poison_shot_probality_ );

        var kType_1237 = Should_Shoot_1237.GetType();
		var kField_1237 = ReflectionUtility.GetField ( kType_1237, "charge_offset_" );
		// The same charge offset is written again into Should_Shoot_Clone__1288 further down.
		kField_1237.SetValue ( Should_Shoot_1237, Should_Shoot_charge_offset_ );

        var kType_1241 = Chasing_1241.GetType();
		var kField_1241 = ReflectionUtility.GetField ( kType_1241, "chasing_time_" );
		// The same chasing_time_ value is written again into Chasing_Clone__1289 further down.
		kField_1241.SetValue ( Chasing_1241, Chasing_chasing_time_ );

        var kType_1235 = AOE_Attack_1235.GetType();
		var kField_1235 = ReflectionUtility.GetField ( kType_1235, "pMeleeWeapon" );
		// Assigns the serialized weapon reference itself; AOE_Attack_Clone__1295 receives the same
		// reference further down.
		kField_1235.SetValue ( AOE_Attack_1235, AOE_Attack_pMeleeWeapon );

        var kField_1235_1 = ReflectionUtility.GetField ( kType_1235, "pDisableHit" );
		kField_1235_1.SetValue ( AOE_Attack_1235, AOE_Attack_pDisableHit );

        var kField_1235_2 = ReflectionUtility.GetField ( kType_1235, "pMoveStartSpeed" );
		kField_1235_2.SetValue ( AOE_Attack_1235, AOE_Attack_pMoveStartSpeed );

        var kField_1235_3 = ReflectionUtility.GetField ( kType_1235, "pMoveStopAcceleration" );
		kField_1235_3.SetValue ( AOE_Attack_1235, AOE_Attack_pMoveStopAcceleration );

        var kType_1239 = AOE_Attack_Delay_1239.GetType();
		var kField_1239 = ReflectionUtility.GetField ( kType_1239, "attack_delay_" );
		// This delay also reaches AOE_Attack_Delay_Clone__1296 further down.
		kField_1239.SetValue ( AOE_Attack_Delay_1239, AOE_Attack_Delay_attack_delay_ );

        var kType_1264 = Underground_Move_1264.GetType();
		var kField_1264 = ReflectionUtility.GetField ( kType_1264, "underground_duration_" );
		// The five underground move values are written here and again, unchanged, into
		// Underground_Move_Clone__1301.
		kField_1264.SetValue ( Underground_Move_1264, Underground_Move_underground_duration_ );

        var kField_1264_1 = ReflectionUtility.GetField ( kType_1264, "underground_change_direction_time_" );
		kField_1264_1.SetValue ( Underground_Move_1264, Underground_Move_underground_change_direction_time_ );

        var kField_1264_2 = ReflectionUtility.GetField ( kType_1264, "ground_speed_modifier" );
		kField_1264_2.SetValue ( Underground_Move_1264, Underground_Move_ground_speed_modifier );

        var kField_1264_3 = ReflectionUtility.GetField ( kType_1264, "follow_player_chance_" );
		kField_1264_3.SetValue ( Underground_Move_1264, Underground_Move_follow_player_chance_ );

        var kField_1264_4 = ReflectionUtility.GetField ( kType_1264, "raycast_mask_" );
		// The mask is written into both underground move states; the second-phase copy gets it at
		// the end of its block further down.
		kField_1264_4.SetValue ( Underground_Move_1264, Underground_Move_raycast_mask_ );

        var kType_1266 = Sand_Hole_Spawn_1266.GetType();
		var kField_1266 = ReflectionUtility.GetField ( kType_1266, "sandhole_counts_" );
		// Only the first-phase spawn state has a count here; the poison pool count is written
		// later.
		kField_1266.SetValue ( Sand_Hole_Spawn_1266, Sand_Hole_Spawn_sandhole_counts_ );

        var kType_1268 = Underground_Attack_1268.GetType();
		var kField_1268 = ReflectionUtility.GetField ( kType_1268, "pMeleeWeapon" );
		// Underground_Attack_Clone__1305 receives this same weapon reference and the three values
		// that follow.
		kField_1268.SetValue ( Underground_Attack_1268, Underground_Attack_pMeleeWeapon );

        var kField_1268_1 = ReflectionUtility.GetField ( kType_1268, "pDisableHit" );
		kField_1268_1.SetValue ( Underground_Attack_1268, Underground_Attack_pDisableHit );

        var kField_1268_2 = ReflectionUtility.GetField ( kType_1268, "pMoveStartSpeed" );
		kField_1268_2.SetValue ( Underground_Attack_1268, Underground_Attack_pMoveStartSpeed );

        var kField_1268_3 = ReflectionUtility.GetField ( kType_1268, "pMoveStopAcceleration" );
		kField_1268_3.SetValue ( Underground_Attack_1268, Underground_Attack_pMoveStopAcceleration );

        var kType_1310 = Appearing_Cooldown_1310.GetType();
		var kField_1310 = ReflectionUtility.GetField ( kType_1310, "attack_delay_" );
		// Apear_Cooldown_1319 later receives this same delay.
		kField_1310.SetValue ( Appearing_Cooldown_1310, Appearing_Cooldown_attack_delay_ );

        var kType_1316 = Ground_Atc_Delay_1316.GetType();
		var kField_1316 = ReflectionUtility.GetField ( kType_1316, "attack_delay_" );
		// Ground_Attack_Cooldown_1320 later receives this same delay.
		kField_1316.SetValue ( Ground_Atc_Delay_1316, Ground_Atc_Delay_attack_delay_ );

        var kType_1317 = Shott_Cooldown_1317.GetType();
		var kField_1317 = ReflectionUtility.GetField ( kType_1317, "attack_delay_" );
		// Shott_Cooldown_1317 is the only state written from Shott_Cooldown_attack_delay_.
		kField_1317.SetValue ( Shott_Cooldown_1317, Shott_Cooldown_attack_delay_ );

        var kType_1271 = Egg_Throw_1271.GetType();
		var kField_1271 = ReflectionUtility.GetField ( kType_1271, "egg_count_" );
		// Egg_Throw_1271 has one tuning value; nothing else reads Egg_Throw_egg_count_.
		kField_1271.SetValue ( Egg_Throw_1271, Egg_Throw_egg_count_ );

        var kType_1282 = Should_Digg_1282.GetType();
		var kField_1282 = ReflectionUtility.GetField ( kType_1282, "minimum_egg_" );
		// A literal, not a serialized field: the second-phase Should Digg always receives 0, and
		// changing that means editing this line.
		int value_1282 = 0;
		kField_1282.SetValue ( Should_Digg_1282, value_1282 );

        var kType_1284 = Sting_or_Digg_Behavior_Choose_1284.GetType();
		var kField_1284 = ReflectionUtility.GetField ( kType_1284, "dig_probability_" );
		// Second-phase dig chance, independent of Shoot_or_Digg_Behavior_Choose_dig_probability_.
		kField_1284.SetValue ( Sting_or_Digg_Behavior_Choose_1284, Sting_or_Digg_Behavior_Choose_dig_probability_ );

        var kType_1307 = Check_for_Babies_1307.GetType();
		var kField_1307 = ReflectionUtility.GetField ( kType_1307, "minimum_babies_count_" );
		// Both Check for Babies values come from their own serialized fields, not from the
		// egg-check fields.
		kField_1307.SetValue ( Check_for_Babies_1307, Check_for_Babies_minimum_babies_count_ );

        var kField_1307_1 = ReflectionUtility.GetField ( kType_1307, "spawn_babies_probability_" );
		kField_1307_1.SetValue ( Check_for_Babies_1307, Check_for_Babies_spawn_babies_probability_ );

        var kType_1287 = Melee_or_Sting_Behavior_Choose_1287.GetType();
		var kField_1287 = ReflectionUtility.GetField ( kType_1287, "poison_shot_probality_" );
		// The second-phase chooser has its own poison_shot_probality_ value.
		kField_1287.SetValue ( Melee_or_Sting_Behavior_Choose_1287, Melee_or_Sting_Behavior_Choose_poison_shot_probality_ );

        var kType_1288 = Should_Shoot_Clone__1288.GetType();
		var kField_1288 = ReflectionUtility.GetField ( kType_1288, "charge_offset_" );
		// Same offset as the first-phase Should Shoot; the two cannot be tuned apart without a new
		// serialized field.
		kField_1288.SetValue ( Should_Shoot_Clone__1288, Should_Shoot_charge_offset_ );

        var kType_1289 = Chasing_Clone__1289.GetType();
		var kField_1289 = ReflectionUtility.GetField ( kType_1289, "chasing_time_" );
		// Same chasing time as Chasing_1241.
		kField_1289.SetValue ( Chasing_Clone__1289, Chasing_chasing_time_ );

        var kType_1295 = AOE_Attack_Clone__1295.GetType();
		var kField_1295 = ReflectionUtility.GetField ( kType_1295, "pMeleeWeapon" );
		// Both AOE attack states now hold the same weapon reference, so any state kept on that
		// weapon object is shared between phases.
		kField_1295.SetValue ( AOE_Attack_Clone__1295, AOE_Attack_pMeleeWeapon );

        var kField_1295_1 = ReflectionUtility.GetField ( kType_1295, "pDisableHit" );
		kField_1295_1.SetValue ( AOE_Attack_Clone__1295, AOE_Attack_pDisableHit );

        var kField_1295_2 = ReflectionUtility.GetField ( kType_1295, "pMoveStartSpeed" );
		kField_1295_2.SetValue ( AOE_Attack_Clone__1295, AOE_Attack_pMoveStartSpeed );

        var kField_1295_3 = ReflectionUtility.GetField ( kType_1295, "pMoveStopAcceleration" );
		kField_1295_3.SetValue ( AOE_Attack_Clone__1295, AOE_Attack_pMoveStopAcceleration );

        var kType_1296 = AOE_Attack_Delay_Clone__1296.GetType();
		var kField_1296 = ReflectionUtility.GetField ( kType_1296, "attack_delay_" );
		// Same delay as AOE_Attack_Delay_1239.
		kField_1296.SetValue ( AOE_Attack_Delay_Clone__1296, AOE_Attack_Delay_attack_delay_ );

        var kType_1298 = Stinger_Attack_1298.GetType();
		var kField_1298 = ReflectionUtility.GetField ( kType_1298, "stinger_interval_" );
		// Stinger_Attack_1298 is the only state whose interval and attack count are set, in this
		// and the next block.
		kField_1298.SetValue ( Stinger_Attack_1298, Stinger_Attack_stinger_interval_ );

        var kField_1298_1 = ReflectionUtility.GetField ( kType_1298, "stinger_attack_count_" );
		kField_1298_1.SetValue ( Stinger_Attack_1298, Stinger_Attack_stinger_attack_count_ );

        var kType_1301 = Underground_Move_Clone__1301.GetType();
		var kField_1301 = ReflectionUtility.GetField ( kType_1301, "underground_duration_" );
		// All five values in this group repeat the first-phase underground move settings.
		kField_1301.SetValue ( Underground_Move_Clone__1301, Underground_Move_underground_duration_ );

        var kField_1301_1 = ReflectionUtility.GetField ( kType_1301, "underground_change_direction_time_" );
		kField_1301_1.SetValue ( Underground_Move_Clone__1301, Underground_Move_underground_change_direction_time_ );

        var kField_1301_2 = ReflectionUtility.GetField ( kType_1301, "ground_speed_modifier" );
		kField_1301_2.SetValue ( Underground_Move_Clone__1301, Underground_Move_ground_speed_modifier );

        var kField_1301_3 = ReflectionUtility.GetField ( kType_1301, "follow_player_chance_" );
		kField_1301_3.SetValue ( Underground_Move_Clone__1301, Underground_Move_follow_player_chance_ );

        var kField_1301_4 = ReflectionUtility.GetField ( kType_1301, "raycast_mask_" );
		kField_1301_4.SetValue ( Underground_Move_Clone__1301, Underground_Move_raycast_mask_ );

        var kType_1303 = Poison_Pool_Spawn_1303.GetType();
		var kField_1303 = ReflectionUtility.GetField ( kType_1303, "poison_pool_counts_" );
		// Poison_Pool_Spawn_1303 receives the only value of Poison_Pool_Spawn_poison_pool_counts_.
		kField_1303.SetValue ( Poison_Pool_Spawn_1303, Poison_Pool_Spawn_poison_pool_counts_ );

        var kType_1305 = Underground_Attack_Clone__1305.GetType();
		var kField_1305 = ReflectionUtility.GetField ( kType_1305, "pMeleeWeapon" );
		// The second-phase underground attack gets the same weapon reference and settings as
		// Underground_Attack_1268.
		kField_1305.SetValue ( Underground_Attack_Clone__1305, Underground_Attack_pMeleeWeapon );

        var kField_1305_1 = ReflectionUtility.GetField ( kType_1305, "pDisableHit" );
		kField_1305_1.SetValue ( Underground_Attack_Clone__1305, Underground_Attack_pDisableHit );

        var kField_1305_2 = ReflectionUtility.GetField ( kType_1305, "pMoveStartSpeed" );
		kField_1305_2.SetValue ( Underground_Attack_Clone__1305, Underground_Attack_pMoveStartSpeed );

        var kField_1305_3 = ReflectionUtility.GetField ( kType_1305, "pMoveStopAcceleration" );
		kField_1305_3.SetValue ( Underground_Attack_Clone__1305, Underground_Attack_pMoveStopAcceleration );

        var kType_1308 = Phase_02_Spawn_Babies_1308.GetType();
		var kField_1308 = ReflectionUtility.GetField ( kType_1308, "babies_spawn_count_" );
		// Phase_02_Spawn_Babies_1308 is the only state that reads
		// Phase_02_Spawn_Babies_babies_spawn_count_.
		kField_1308.SetValue ( Phase_02_Spawn_Babies_1308, Phase_02_Spawn_Babies_babies_spawn_count_ );

        var kType_1318 = Stinger_Cooldown_1318.GetType();
		var kField_1318 = ReflectionUtility.GetField ( kType_1318, "attack_delay_" );
		// Stinger_Cooldown_1318 is the one second-phase cooldown with its own serialized delay.
		kField_1318.SetValue ( Stinger_Cooldown_1318, Stinger_Cooldown_attack_delay_ );

        var kType_1319 = Apear_Cooldown_1319.GetType();
		var kField_1319 = ReflectionUtility.GetField ( kType_1319, "attack_delay_" );
		// Apear_Cooldown_1319 reads Appearing_Cooldown_attack_delay_, so both appear cooldowns
		// last the same.
		kField_1319.SetValue ( Apear_Cooldown_1319, Appearing_Cooldown_attack_delay_ );

        var kType_1320 = Ground_Attack_Cooldown_1320.GetType();
		var kField_1320 = ReflectionUtility.GetField ( kType_1320, "attack_delay_" );
		// Ground_Attack_Cooldown_1320 reads Ground_Atc_Delay_attack_delay_, matching the
		// first-phase Ground Atc Delay.
		kField_1320.SetValue ( Ground_Attack_Cooldown_1320, Ground_Atc_Delay_attack_delay_ );
    }
}
