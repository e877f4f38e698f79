/*
 * Builds the behavior state machine for an enemy and feeds values set on this component into its
 * states. Initialization creates the state tree from the top down: the screen, sense, reach and
 * minimum-range layers nest inside one another, and the ray and stun sequences hang off the
 * Behavior layer. It then wires transitions keyed by integer codes, sets the root and subscribes a
 * handler. That handler, hfsm_OnBeforeSettingHFSMState, uses reflection to copy the serialized
 * fields into private fields of nine state instances that Initialization keeps in members, so the
 * handler needs Initialization to have run first.
 */
using UnityEngine;


using System;

using System.Reflection;

using Valrarel;

using ZenraRen; 

using Valrarel.Utilities; 


using Valrarel.Data;



using Priterix.Weapon;



/// <summary>
/// The class is not partial and never declares hfsm_, so hfsm_ is inherited from HFSMComponent,
/// which also calls the overridden Initialization.
/// </summary>
public class NoharHFSM : HFSMComponent

{
    /// <summary>
    /// Every serialized field follows one pattern. The leading words name the state it configures,
    /// and the trailing part (here ray_probality_) is the exact private field name the handler
    /// looks up by string on that state, so renaming either side breaks the lookup.
    /// </summary>
    [SerializeField]
    private float                                  Stun_or_Ray_Behavior_Choose_ray_probality_;
    /// <summary>
    /// Written into ray_probality_ of Melee_or_Ray_Behavior_Choose_1227, the chooser that is the
    /// first child of In Reach; the one above goes to the chooser under Out of Reach.
    /// </summary>
    [SerializeField]
    private float                                  Melee_or_Ray_Behavior_Choose_ray_probality_;
    /// <summary>
    /// Handed as pMeleeWeapon to AOE_Attack_1235; Stun_Attack_pMeleeWeapon below feeds the same
    /// field name on the stun state.
    /// </summary>
    [SerializeField]
    private CircleWeaponComponent                  AOE_Attack_pMeleeWeapon;
    [SerializeField]
    private bool                                   AOE_Attack_pDisableHit;
    [SerializeField]
    private float                                  AOE_Attack_pMoveStartSpeed;
    [SerializeField]
    private float                                  AOE_Attack_pMoveStopAcceleration;
    /// <summary>
    /// Goes to Should_Ray_1237, the NoharShouldRayState under In Reach, not to the EmptyState that
    /// is also labeled Should Ray under Out of Reach.
    /// </summary>
    [SerializeField]
    private float                                  Should_Ray_charge_offset_;
    /// <summary>
    /// Copied into attack_delay_ of AOE_Attack_Delay_1239, whose label is AOE Attack Delay, though
    /// this field's prefix leaves out AOE.
    /// </summary>
    [SerializeField]
    private float                                  Attack_Delay_attack_delay_;
    /// <summary>
    /// Assigned unchanged to chasing_time_ of Chasing_1241, the state that holds the In Minimum and
    /// Out of Minimum layers.
    /// </summary>
    [SerializeField]
    private RangeValue                             Chasing_chasing_time_;
    /// <summary>
    /// This field and the next three all go to Ray_Attack_1221, under the names ray_count_,
    /// attack_count_, move_around_speed_ and move_around_duration_.
    /// </summary>
    [SerializeField]
    private RangeValue                             Ray_Attack_ray_count_;
    [SerializeField]
    private RangeValue                             Ray_Attack_attack_count_;
    [SerializeField]
    private float                                  Ray_Attack_move_around_speed_;
    [SerializeField]
    private float                                  Ray_Attack_move_around_duration_;
    /// <summary>
    /// This field and the ones through weapon_move_curve_ all go to Stun_Attack_1249, nine fields
    /// in total.
    /// </summary>
    [SerializeField]
    private float                                  Stun_Attack_stun_move_speed_;
    [SerializeField]
    private CircleWeaponComponent                  Stun_Attack_pMeleeWeapon;
    [SerializeField]
    private bool                                   Stun_Attack_pDisableHit;
    [SerializeField]
    private float                                  Stun_Attack_pMoveStartSpeed;
    [SerializeField]
    private float                                  Stun_Attack_pMoveStopAcceleration;
    [SerializeField]
    private StatNodeReference                      Stun_Attack_halt_duration_stat_;
    /// <summary>
    /// SetValue stores this array reference itself, so the stun state and this component share one
    /// array, and a change to an element is seen by both.
    /// </summary>
    [SerializeField]
    private Transform[]                            Stun_Attack_ground_effect_;
    [SerializeField]
    private StatNodeReference                      Stun_Attack_stun_push_speed_;
    [SerializeField]
    private float                                  Stun_Attack_circle_thickness_;
    [SerializeField]
    private AnimationCurve                         Stun_Attack_weapon_move_curve_;
    /// <summary>
    /// Written into ray_cooldown_duration_ of Ray_Cooldown_1253, the last value the handler copies.
    /// </summary>
    [SerializeField]
    private RangeValue                             Ray_Cooldown_ray_cooldown_duration_;


    /// <summary>
    /// These nine states are members rather than locals because hfsm_OnBeforeSettingHFSMState must
    /// reach them after Initialization returns. Every other state is a local and can be reached
    /// afterwards only through the tree and its transitions.
    /// </summary>
    private NoharBehaviorChooseState               Stun_or_Ray_Behavior_Choose_1256;
    private NoharBehaviorChooseState               Melee_or_Ray_Behavior_Choose_1227;
    private NoharAOEAttackState                    AOE_Attack_1235;
    private NoharShouldRayState                    Should_Ray_1237;
    private NoharAOEAttackDelayState               AOE_Attack_Delay_1239;
    private NoharChassingState                     Chasing_1241;
    private NoharRayAttackState                    Ray_Attack_1221;
    private NoharStunAttackState                   Stun_Attack_1249;
    private NoharRayAttackCoolDownState            Ray_Cooldown_1253;


    public NoharHFSM()
    {

    }

    /// <summary>
    /// Runs in three passes. Each state is created, given its basics and attached with AddChild
    /// under its parent. Then transitions are added. Last, the root is set and the handler hooked.
    /// Every state must exist before the transition pass, because each TransitionComponent is
    /// handed its source and target objects directly.
    /// </summary>
    protected override void Initialization()
    {
        // One Transform and one HFSM go to every state and transition, so all of them act on this
        // GameObject and this machine.
        Transform transform = base.transform;
        // A new machine is built each time Initialization runs; the states below belong to it
        // alone.
        hfsm_                                          = new HFSM(transform);
        EmptyState ROOT_                               = new EmptyState();
                   // The root takes id -1. Every other state passes its own integer id, and all of
                   // those ids differ. The display labels do not: Stand and Should Ray each appear
                   // twice, so only the ids tell those states apart.
                   ROOT_.InitializeStateBasics(transform, hfsm_, -1, "ROOT");
                   // Each parent calls AddParallel once before its children are added, and every
                   // AddChild passes 0 as its first argument. In each parent except Chasing,
                   // exactly one child is added with true as the third argument.
                   ROOT_.AddParallel();


        // WaitOutOf_Screen and In_Screen are the two working top-level branches. Initial, attached
        // last under ROOT, is the child added with true and leads into WaitOutOf_Screen.
        EmptyState WaitOutOf_Screen_75                 = new EmptyState();
                   WaitOutOf_Screen_75.InitializeStateBasics(transform, hfsm_, 224, "Wait Out of Screen");
        ROOT_.AddChild(0, WaitOutOf_Screen_75, false);

        // The variable name and the label differ here: the label is Main. Behavior and the Hit,
        // Corpse, Hit Redo and Dead states are its children.
        EnemyInScreenState In_Screen_76                = new EnemyInScreenState();
                   In_Screen_76.InitializeStateBasics(transform, hfsm_, 340, "Main");
                   In_Screen_76.AddParallel();
        ROOT_.AddChild(0, In_Screen_76, false);

        // Holds the Out of Sense and In Sense layers side by side with the ray and stun attack
        // states, so an attack sequence is not a child of either sense layer.
        EmptyState Behavior_536                        = new EmptyState();
                   Behavior_536.InitializeStateBasics(transform, hfsm_, 535, "Behavior");
                   Behavior_536.AddParallel();
        In_Screen_76.AddChild(0, Behavior_536, true);

        EnemyOutOfSenseState Out_of_Sense_430          = new EnemyOutOfSenseState();
                   Out_of_Sense_430.InitializeStateBasics(transform, hfsm_, 428, "Out of Sense");
                   Out_of_Sense_430.AddParallel();
        Behavior_536.AddChild(0, Out_of_Sense_430, true);

        // This Stand and Random Move alternate on code 46 in both directions.
        EnemyStandState Stand_432                      = new EnemyStandState();
                   Stand_432.InitializeStateBasics(transform, hfsm_, 430, "Stand");
        Out_of_Sense_430.AddChild(0, Stand_432, false);

        EnemyRandomMoveState Random_Move_433           = new EnemyRandomMoveState();
                   Random_Move_433.InitializeStateBasics(transform, hfsm_, 431, "Random Move");
        Out_of_Sense_430.AddChild(0, Random_Move_433, true);

        EnemyInSenseState In_Sense_431                 = new EnemyInSenseState();
                   In_Sense_431.InitializeStateBasics(transform, hfsm_, 429, "In Sense");
                   In_Sense_431.AddParallel();
        Behavior_536.AddChild(0, In_Sense_431, false);

        // The ranged side: Stand_1228 is the child added with true, and its transition starts the
        // choice between a stun sequence and a shot.
        EnemyOutOfReachState Out_of_Reach_1225         = new EnemyOutOfReachState();
                   Out_of_Reach_1225.InitializeStateBasics(transform, hfsm_, 1223, "Out of Reach");
                   Out_of_Reach_1225.AddParallel();
        In_Sense_431.AddChild(0, Out_of_Reach_1225, true);

        EnemyMoveToTargetState Move_to_Target_1226     = new EnemyMoveToTargetState();
                   Move_to_Target_1226.InitializeStateBasics(transform, hfsm_, 1224, "Move to Target");
        Out_of_Reach_1225.AddChild(0, Move_to_Target_1226, false);

        EnemyStandState Stand_1228                     = new EnemyStandState();
                   Stand_1228.InitializeStateBasics(transform, hfsm_, 1225, "Stand");
        Out_of_Reach_1225.AddChild(0, Stand_1228, true);

        // Should Stun and the Should Ray below are plain EmptyState steps; each leaves at once
        // through a transition with code -1.
        EmptyState Should_Stun_1247                    = new EmptyState();
                   Should_Stun_1247.InitializeStateBasics(transform, hfsm_, 1244, "Should Stun");
        Out_of_Reach_1225.AddChild(0, Should_Stun_1247, false);

        EmptyState Should_Ray_1258                     = new EmptyState();
                   Should_Ray_1258.InitializeStateBasics(transform, hfsm_, 1255, "Should Ray");
        Out_of_Reach_1225.AddChild(0, Should_Ray_1258, false);

        Stun_or_Ray_Behavior_Choose_1256               = new NoharBehaviorChooseState();
        Stun_or_Ray_Behavior_Choose_1256.InitializeStateBasics(transform, hfsm_, 1256, "Stun or Ray Behavior Choose");
        Out_of_Reach_1225.AddChild(0, Stun_or_Ray_Behavior_Choose_1256, false);

        // Shoot_Start_1260 and Stun_Range_Start_1259 are separate instances of the same
        // NoharStunRangeStartState type, used in different sequences.
        NoharStunRangeStartState Shoot_Start_1260      = new NoharStunRangeStartState();
                   Shoot_Start_1260.InitializeStateBasics(transform, hfsm_, 1257, "Shoot Start");
        Out_of_Reach_1225.AddChild(0, Shoot_Start_1260, false);

        NoharRangeAttackState Shoot_1261               = new NoharRangeAttackState();
                   Shoot_1261.InitializeStateBasics(transform, hfsm_, 1258, "Shoot");
        Out_of_Reach_1225.AddChild(0, Shoot_1261, false);

        // The close-range side: the Melee or Ray chooser is the child added with true, and AOE
        // attack, Should Ray and Chasing are its siblings.
        EnemyInReachState In_Reach_1227                = new EnemyInReachState();
                   In_Reach_1227.InitializeStateBasics(transform, hfsm_, 1226, "In Reach");
                   In_Reach_1227.AddParallel();
        In_Sense_431.AddChild(0, In_Reach_1227, false);

        Melee_or_Ray_Behavior_Choose_1227              = new NoharBehaviorChooseState();
        Melee_or_Ray_Behavior_Choose_1227.InitializeStateBasics(transform, hfsm_, 1227, "Melee or Ray Behavior Choose");
        In_Reach_1227.AddChild(0, Melee_or_Ray_Behavior_Choose_1227, true);

        NoharAOEAttackStartState AOE_Attack_Start_1238 = new NoharAOEAttackStartState();
                   AOE_Attack_Start_1238.InitializeStateBasics(transform, hfsm_, 1234, "AOE Attack Start");
        In_Reach_1227.AddChild(0, AOE_Attack_Start_1238, false);

        AOE_Attack_1235                                = new NoharAOEAttackState();
        AOE_Attack_1235.InitializeStateBasics(transform, hfsm_, 1235, "AOE Attack");
        In_Reach_1227.AddChild(0, AOE_Attack_1235, false);

        Should_Ray_1237                                = new NoharShouldRayState();
        Should_Ray_1237.InitializeStateBasics(transform, hfsm_, 1237, "Should Ray");
        In_Reach_1227.AddChild(0, Should_Ray_1237, false);

        AOE_Attack_Delay_1239                          = new NoharAOEAttackDelayState();
        AOE_Attack_Delay_1239.InitializeStateBasics(transform, hfsm_, 1239, "AOE Attack Delay");
        In_Reach_1227.AddChild(0, AOE_Attack_Delay_1239, false);

        // Chasing is a parent too, holding Out_of_Minimum and In_Minimum; neither is added with
        // true.
        Chasing_1241                                   = new NoharChassingState();
        Chasing_1241.InitializeStateBasics(transform, hfsm_, 1241, "Chasing");
        Chasing_1241.AddParallel();
        In_Reach_1227.AddChild(0, Chasing_1241, false);

        EmptyState Out_of_Minimum_1228                 = new EmptyState();
                   Out_of_Minimum_1228.InitializeStateBasics(transform, hfsm_, 1228, "Out of Minimum");
                   Out_of_Minimum_1228.AddParallel();
        Chasing_1241.AddChild(0, Out_of_Minimum_1228, false);

        NoharMoveToPlayerState Go_to_Player_1229       = new NoharMoveToPlayerState();
                   Go_to_Player_1229.InitializeStateBasics(transform, hfsm_, 1229, "Go to Player");
        Out_of_Minimum_1228.AddChild(0, Go_to_Player_1229, true);

        NoharInMinimumState In_Minimum_1231            = new NoharInMinimumState();
                   In_Minimum_1231.InitializeStateBasics(transform, hfsm_, 1231, "In Minimum");
                   In_Minimum_1231.AddParallel();
        Chasing_1241.AddChild(0, In_Minimum_1231, false);

        NoharShouldMeleeState Should_Melee_Attack_1232 = new NoharShouldMeleeState();
                   Should_Melee_Attack_1232.InitializeStateBasics(transform, hfsm_, 1232, "Should Melee Attack");
        In_Minimum_1231.AddChild(0, Should_Melee_Attack_1232, true);

        // The ray and stun sequences are children of Behavior, so transitions from inside In_Reach
        // and Out_of_Reach jump up to them, and their final steps jump back down to Out_of_Reach
        // or Move_to_Target.
        NoharRayAttackStartState Ray_Attack_Start_1220 = new NoharRayAttackStartState();
                   Ray_Attack_Start_1220.InitializeStateBasics(transform, hfsm_, 1220, "Ray Attack Start");
        Behavior_536.AddChild(0, Ray_Attack_Start_1220, false);

        Ray_Attack_1221                                = new NoharRayAttackState();
        Ray_Attack_1221.InitializeStateBasics(transform, hfsm_, 1221, "Ray Attack");
        Behavior_536.AddChild(0, Ray_Attack_1221, false);

        NoharRayAttackEndState Ray_Attack_End_1222     = new NoharRayAttackEndState();
                   Ray_Attack_End_1222.InitializeStateBasics(transform, hfsm_, 1222, "Ray Attack End");
        Behavior_536.AddChild(0, Ray_Attack_End_1222, false);

        NoharRayToStandState Ray_to_Stand_1240         = new NoharRayToStandState();
                   Ray_to_Stand_1240.InitializeStateBasics(transform, hfsm_, 1238, "Ray to Stand");
        Behavior_536.AddChild(0, Ray_to_Stand_1240, false);

        NoharStunAttackStartState Stun_Attack_Start_1249 = new NoharStunAttackStartState();
                   Stun_Attack_Start_1249.InitializeStateBasics(transform, hfsm_, 1247, "Stun Attack Start");
        Behavior_536.AddChild(0, Stun_Attack_Start_1249, false);

        Stun_Attack_1249                               = new NoharStunAttackState();
        Stun_Attack_1249.InitializeStateBasics(transform, hfsm_, 1249, "Stun Attack");
        Behavior_536.AddChild(0, Stun_Attack_1249, false);

        NoharStunRangeStartState Stun_Range_Start_1259 = new NoharStunRangeStartState();
                   Stun_Range_Start_1259.InitializeStateBasics(transform, hfsm_, 1251, "Stun Range Start");
        Behavior_536.AddChild(0, Stun_Range_Start_1259, false);

        NoharStunRangeAttackState Stun_Range_Shoot_1263= new NoharStunRangeAttackState();
                   Stun_Range_Shoot_1263.InitializeStateBasics(transform, hfsm_, 1252, "Stun Range Shoot");
        Behavior_536.AddChild(0, Stun_Range_Shoot_1263, false);

        Ray_Cooldown_1253                              = new NoharRayAttackCoolDownState();
        Ray_Cooldown_1253.InitializeStateBasics(transform, hfsm_, 1253, "Ray Cooldown");
        Behavior_536.AddChild(0, Ray_Cooldown_1253, false);

        NoharRayAttackEndCoolDownState Ray_End_CoolDown_1254 = new NoharRayAttackEndCoolDownState();
                   Ray_End_CoolDown_1254.InitializeStateBasics(transform, hfsm_, 1254, "Ray End CoolDown");
        Behavior_536.AddChild(0, Ray_End_CoolDown_1254, false);

        // Hit, Corpse, Hit Redo and Dead are siblings of Behavior under In_Screen, outside the
        // sensing layers.
        EnemyHitState Hit_560                          = new EnemyHitState();
                   Hit_560.InitializeStateBasics(transform, hfsm_, 536, "Hit");
        In_Screen_76.AddChild(0, Hit_560, false);

        EnemyCorpseThrowState Corpse_586               = new EnemyCorpseThrowState();
                   Corpse_586.InitializeStateBasics(transform, hfsm_, 562, "Corpse");
        In_Screen_76.AddChild(0, Corpse_586, false);

        // Hit and Hit Redo pass control back and forth, each leaving for the other on code 94.
        RedoState Hit_Redo_612                         = new RedoState();
                   Hit_Redo_612.InitializeStateBasics(transform, hfsm_, 563, "Hit Redo");
        In_Screen_76.AddChild(0, Hit_Redo_612, false);

        // No transition added in this method has Dead as its source.
        EnemyDeadState Dead_694                        = new EnemyDeadState();
                   Dead_694.InitializeStateBasics(transform, hfsm_, 655, "Dead");
        In_Screen_76.AddChild(0, Dead_694, false);

        EmptyState Initial_1075                        = new EmptyState();
                   Initial_1075.InitializeStateBasics(transform, hfsm_, 1075, "Initial");
        ROOT_.AddChild(0, Initial_1075, true);


        // Every transition gets this machine, its source, an integer code, null, its target and an
        // empty condition array, and is registered on its source. Two exits from one state differ
        // only by code: Ray_Attack_1221 goes to Ray_Attack_End on 46 and to Ray_End_CoolDown on
        // 110.
        Stand_432.AddTransition(new TransitionComponent(hfsm_, Stand_432, 46, null, Random_Move_433, new ICondition[]{}));
        Random_Move_433.AddTransition(new TransitionComponent(hfsm_, Random_Move_433, 46, null, Stand_432, new ICondition[]{}));
        Out_of_Sense_430.AddTransition(new TransitionComponent(hfsm_, Out_of_Sense_430, 35, null, In_Sense_431, new ICondition[]{}));
        In_Sense_431.AddTransition(new TransitionComponent(hfsm_, In_Sense_431, 36, null, Out_of_Sense_430, new ICondition[]{}));
        // Behavior and Hit both go to Corpse on the same code, 17.
        Behavior_536.AddTransition(new TransitionComponent(hfsm_, Behavior_536, 17, null, Corpse_586, new ICondition[]{}));
        Hit_560.AddTransition(new TransitionComponent(hfsm_, Hit_560, 17, null, Corpse_586, new ICondition[]{}));
        Hit_560.AddTransition(new TransitionComponent(hfsm_, Hit_560, 94, null, Hit_Redo_612, new ICondition[]{}));
        Hit_Redo_612.AddTransition(new TransitionComponent(hfsm_, Hit_Redo_612, 94, null, Hit_560, new ICondition[]{}));
        // Initial goes to WaitOutOf_Screen on -1, and code 75 returns to Initial from both
        // WaitOutOf_Screen and In_Screen.
        Initial_1075.AddTransition(new TransitionComponent(hfsm_, Initial_1075, -1, null, WaitOutOf_Screen_75, new ICondition[]{}));
        WaitOutOf_Screen_75.AddTransition(new TransitionComponent(hfsm_, WaitOutOf_Screen_75, 75, null, Initial_1075, new ICondition[]{}));
        In_Screen_76.AddTransition(new TransitionComponent(hfsm_, In_Screen_76, 75, null, Initial_1075, new ICondition[]{}));
        // The ray path: Start goes on 11 to Ray Attack. From there 46 leads to Ray Attack End and
        // then on 11 to Out_of_Reach. Code 110 instead leads to Ray End CoolDown, then on 11 to
        // Ray Cooldown, on 46 to Ray to Stand, and on 11 back to Out_of_Reach.
        Ray_Attack_Start_1220.AddTransition(new TransitionComponent(hfsm_, Ray_Attack_Start_1220, 11, null, Ray_Attack_1221, new ICondition[]{}));
        Ray_Attack_1221.AddTransition(new TransitionComponent(hfsm_, Ray_Attack_1221, 46, null, Ray_Attack_End_1222, new ICondition[]{}));
        // Out_of_Reach and In_Reach swap on codes 39 and 87.
        Out_of_Reach_1225.AddTransition(new TransitionComponent(hfsm_, Out_of_Reach_1225, 39, null, In_Reach_1227, new ICondition[]{}));
        In_Reach_1227.AddTransition(new TransitionComponent(hfsm_, In_Reach_1227, 87, null, Out_of_Reach_1225, new ICondition[]{}));
        // The melee path: the chooser's 102 leads to Out_of_Minimum, which moves on 46 to
        // In_Minimum. Its Should Melee step goes on -1 to AOE Start, on 11 to AOE Attack, on 11 to
        // AOE Delay, and on 46 back to the chooser.
        Melee_or_Ray_Behavior_Choose_1227.AddTransition(new TransitionComponent(hfsm_, Melee_or_Ray_Behavior_Choose_1227, 102, null, Out_of_Minimum_1228, new ICondition[]{}));
        Out_of_Minimum_1228.AddTransition(new TransitionComponent(hfsm_, Out_of_Minimum_1228, 46, null, In_Minimum_1231, new ICondition[]{}));
        Should_Melee_Attack_1232.AddTransition(new TransitionComponent(hfsm_, Should_Melee_Attack_1232, -1, null, AOE_Attack_Start_1238, new ICondition[]{}));
        AOE_Attack_Start_1238.AddTransition(new TransitionComponent(hfsm_, AOE_Attack_Start_1238, 11, null, AOE_Attack_1235, new ICondition[]{}));
        In_Minimum_1231.AddTransition(new TransitionComponent(hfsm_, In_Minimum_1231, 124, null, Out_of_Minimum_1228, new ICondition[]{}));
        // The chooser's 101 leads to Should_Ray_1237, which goes on 83 to Ray_Attack_Start or on
        // 88 to In_Minimum; Chasing also reaches Should_Ray_1237 on 83.
        Melee_or_Ray_Behavior_Choose_1227.AddTransition(new TransitionComponent(hfsm_, Melee_or_Ray_Behavior_Choose_1227, 101, null, Should_Ray_1237, new ICondition[]{}));
        Should_Ray_1237.AddTransition(new TransitionComponent(hfsm_, Should_Ray_1237, 83, null, Ray_Attack_Start_1220, new ICondition[]{}));
        Ray_to_Stand_1240.AddTransition(new TransitionComponent(hfsm_, Ray_to_Stand_1240, 11, null, Out_of_Reach_1225, new ICondition[]{}));
        Should_Ray_1237.AddTransition(new TransitionComponent(hfsm_, Should_Ray_1237, 88, null, In_Minimum_1231, new ICondition[]{}));
        Should_Melee_Attack_1232.AddTransition(new TransitionComponent(hfsm_, Should_Melee_Attack_1232, 125, null, Melee_or_Ray_Behavior_Choose_1227, new ICondition[]{}));
        AOE_Attack_1235.AddTransition(new TransitionComponent(hfsm_, AOE_Attack_1235, 11, null, AOE_Attack_Delay_1239, new ICondition[]{}));
        AOE_Attack_Delay_1239.AddTransition(new TransitionComponent(hfsm_, AOE_Attack_Delay_1239, 46, null, Melee_or_Ray_Behavior_Choose_1227, new ICondition[]{}));
        Chasing_1241.AddTransition(new TransitionComponent(hfsm_, Chasing_1241, 83, null, Should_Ray_1237, new ICondition[]{}));
        // The only transition into In_Screen, on code 33.
        WaitOutOf_Screen_75.AddTransition(new TransitionComponent(hfsm_, WaitOutOf_Screen_75, 33, null, In_Screen_76, new ICondition[]{}));
        // The stun path: Should Stun goes on -1 to Stun Attack Start, then on 11 each to Stun
        // Attack, Stun Range Start and Stun Range Shoot, and finally on 11 to Move_to_Target.
        Should_Stun_1247.AddTransition(new TransitionComponent(hfsm_, Should_Stun_1247, -1, null, Stun_Attack_Start_1249, new ICondition[]{}));
        Stun_Attack_Start_1249.AddTransition(new TransitionComponent(hfsm_, Stun_Attack_Start_1249, 11, null, Stun_Attack_1249, new ICondition[]{}));
        Move_to_Target_1226.AddTransition(new TransitionComponent(hfsm_, Move_to_Target_1226, 46, null, Stand_1228, new ICondition[]{}));
        Stun_Range_Start_1259.AddTransition(new TransitionComponent(hfsm_, Stun_Range_Start_1259, 11, null, Stun_Range_Shoot_1263, new ICondition[]{}));
        Stun_Range_Shoot_1263.AddTransition(new TransitionComponent(hfsm_, Stun_Range_Shoot_1263, 11, null, Move_to_Target_1226, new ICondition[]{}));
        Ray_Cooldown_1253.AddTransition(new TransitionComponent(hfsm_, Ray_Cooldown_1253, 46, null, Ray_to_Stand_1240, new ICondition[]{}));
        Ray_End_CoolDown_1254.AddTransition(new TransitionComponent(hfsm_, Ray_End_CoolDown_1254, 11, null, Ray_Cooldown_1253, new ICondition[]{}));
        Ray_Attack_End_1222.AddTransition(new TransitionComponent(hfsm_, Ray_Attack_End_1222, 11, null, Out_of_Reach_1225, new ICondition[]{}));
        Ray_Attack_1221.AddTransition(new TransitionComponent(hfsm_, Ray_Attack_1221, 110, null, Ray_End_CoolDown_1254, new ICondition[]{}));
        Stun_Attack_1249.AddTransition(new TransitionComponent(hfsm_, Stun_Attack_1249, 11, null, Stun_Range_Start_1259, new ICondition[]{}));
        // Stand_1228 goes on -1 to the Stun or Ray chooser. As with the melee chooser, code 102
        // picks the stun side (Should_Stun_1247) and 101 picks the Should Ray side
        // (Should_Ray_1258).
        Stand_1228.AddTransition(new TransitionComponent(hfsm_, Stand_1228, -1, null, Stun_or_Ray_Behavior_Choose_1256, new ICondition[]{}));
        Stun_or_Ray_Behavior_Choose_1256.AddTransition(new TransitionComponent(hfsm_, Stun_or_Ray_Behavior_Choose_1256, 102, null, Should_Stun_1247, new ICondition[]{}));
        Stun_or_Ray_Behavior_Choose_1256.AddTransition(new TransitionComponent(hfsm_, Stun_or_Ray_Behavior_Choose_1256, 101, null, Should_Ray_1258, new ICondition[]{}));
        // Should_Ray_1258, Shoot Start, Shoot and then Move_to_Target, which moves on 46 back to
        // Stand_1228, so the ranged side loops.
        Should_Ray_1258.AddTransition(new TransitionComponent(hfsm_, Should_Ray_1258, -1, null, Shoot_Start_1260, new ICondition[]{}));
        Shoot_Start_1260.AddTransition(new TransitionComponent(hfsm_, Shoot_Start_1260, 11, null, Shoot_1261, new ICondition[]{}));
        Shoot_1261.AddTransition(new TransitionComponent(hfsm_, Shoot_1261, 11, null, Move_to_Target_1226, new ICondition[]{}));
        // Stun Range Shoot's second exit uses 36, the same code on which In_Sense goes to
        // Out_of_Sense.
        Stun_Range_Shoot_1263.AddTransition(new TransitionComponent(hfsm_, Stun_Range_Shoot_1263, 36, null, Out_of_Sense_430, new ICondition[]{}));
        // Passes null because ROOT_ has no parent state above it.
        ROOT_.SetParentParallelIndex(null,  0);
        // The machine gets its root only once the full tree and every transition exist.
        hfsm_.pRootState                               = ROOT_;
        
        // Subscribed last, so by the time the handler can run, all nine member states it writes
        // into have been created.
        hfsm_.OnBeforeSettingHFSMState                 += hfsm_OnBeforeSettingHFSMState;
    }

    /// <summary>
    /// Each time the event is raised, this copies the serialized values into the states. It looks
    /// up each field by its string name on the state's runtime type through
    /// ReflectionUtility.GetField and writes it with FieldInfo.SetValue, so an edit to a serialized
    /// field reaches the state the next time the event fires.
    /// </summary>
    private void hfsm_OnBeforeSettingHFSMState(HFSM hfsm) 
    {
        FieldInfo fieldInfo;
        Type type;
        // type is fetched once per state and reused for all the lookups on that same state that
        // follow it.
        type = Stun_or_Ray_Behavior_Choose_1256.GetType();
        fieldInfo = ReflectionUtility.GetField(type, "ray_probality_");
        fieldInfo.SetValue(Stun_or_Ray_Behavior_Choose_1256, Stun_or_Ray_Behavior_Choose_ray_probality_);

        // The same field name as above but a different instance and value, so the two choosers can
        // use different ray_probality_ values.
        type = Melee_or_Ray_Behavior_Choose_1227.GetType();
        fieldInfo = ReflectionUtility.GetField(type, "ray_probality_");
        fieldInfo.SetValue(Melee_or_Ray_Behavior_Choose_1227, Melee_or_Ray_Behavior_Choose_ray_probality_);

        // The same four field names are written later on Stun_Attack_1249, each from that state's
        // own serialized field.
        type = AOE_Attack_1235.GetType();
        fieldInfo = ReflectionUtility.GetField(type, "pMeleeWeapon");
        fieldInfo.SetValue(AOE_Attack_1235, AOE_Attack_pMeleeWeapon);

        fieldInfo = ReflectionUtility.GetField(type, "pDisableHit");
        fieldInfo.SetValue(AOE_Attack_1235, AOE_Attack_pDisableHit);

        fieldInfo = ReflectionUtility.GetField(type, "pMoveStartSpeed");
        fieldInfo.SetValue(AOE_Attack_1235, AOE_Attack_pMoveStartSpeed);

        fieldInfo = ReflectionUtility.GetField(type, "pMoveStopAcceleration");
        fieldInfo.SetValue(AOE_Attack_1235, AOE_Attack_pMoveStopAcceleration);

        // Targets the NoharShouldRayState member, the only Should Ray state this component keeps a
        // reference to.
        type = Should_Ray_1237.GetType();
        fieldInfo = ReflectionUtility.GetField(type, "charge_offset_");
        fieldInfo.SetValue(Should_Ray_1237, Should_Ray_charge_offset_);

        type = AOE_Attack_Delay_1239.GetType();
        fieldInfo = ReflectionUtility.GetField(type, "attack_delay_");
        fieldInfo.SetValue(AOE_Attack_Delay_1239, Attack_Delay_attack_delay_);

        type = Chasing_1241.GetType();
        fieldInfo = ReflectionUtility.GetField(type, "chasing_time_");
        fieldInfo.SetValue(Chasing_1241, Chasing_chasing_time_);

        // Four values go to the ray attack state, all through this one type.
        type = Ray_Attack_1221.GetType();
        fieldInfo = ReflectionUtility.GetField(type, "ray_count_");
        fieldInfo.SetValue(Ray_Attack_1221, Ray_Attack_ray_count_);

        fieldInfo = ReflectionUtility.GetField(type, "attack_count_");
        fieldInfo.SetValue(Ray_Attack_1221, Ray_Attack_attack_count_);

        fieldInfo = ReflectionUtility.GetField(type, "move_around_speed_");
        fieldInfo.SetValue(Ray_Attack_1221, Ray_Attack_move_around_speed_);

        fieldInfo = ReflectionUtility.GetField(type, "move_around_duration_");
        fieldInfo.SetValue(Ray_Attack_1221, Ray_Attack_move_around_duration_);

        // Nine values go to the stun attack state, the most of any single state.
        type = Stun_Attack_1249.GetType();
        fieldInfo = ReflectionUtility.GetField(type, "stun_move_speed_");
        fieldInfo.SetValue(Stun_Attack_1249, Stun_Attack_stun_move_speed_);

        fieldInfo = ReflectionUtility.GetField(type, "pMeleeWeapon");
        fieldInfo.SetValue(Stun_Attack_1249, Stun_Attack_pMeleeWeapon);

        fieldInfo = ReflectionUtility.GetField(type, "pDisableHit");
        fieldInfo.SetValue(Stun_Attack_1249, Stun_Attack_pDisableHit);

        fieldInfo = ReflectionUtility.GetField(type, "pMoveStartSpeed");
        fieldInfo.SetValue(Stun_Attack_1249, Stun_Attack_pMoveStartSpeed);

        fieldInfo = ReflectionUtility.GetField(type, "pMoveStopAcceleration");
        fieldInfo.SetValue(Stun_Attack_1249, Stun_Attack_pMoveStopAcceleration);

        fieldInfo = ReflectionUtility.GetField(type, "halt_duration_stat_");
        fieldInfo.SetValue(Stun_Attack_1249, Stun_Attack_halt_duration_stat_);

        // Assigns the shared array reference, not a copy of its elements.
        fieldInfo = ReflectionUtility.GetField(type, "ground_effect_");
        fieldInfo.SetValue(Stun_Attack_1249, Stun_Attack_ground_effect_);

        fieldInfo = ReflectionUtility.GetField(type, "stun_push_speed_");
        fieldInfo.SetValue(Stun_Attack_1249, Stun_Attack_stun_push_speed_);

        fieldInfo = ReflectionUtility.GetField(type, "circle_thickness_");
        fieldInfo.SetValue(Stun_Attack_1249, Stun_Attack_circle_thickness_);

        fieldInfo = ReflectionUtility.GetField(type, "weapon_move_curve_");
        fieldInfo.SetValue(Stun_Attack_1249, Stun_Attack_weapon_move_curve_);

        // Writes one value into the ray cooldown state.
        type = Ray_Cooldown_1253.GetType();
        fieldInfo = ReflectionUtility.GetField(type, "ray_cooldown_duration_");
        fieldInfo.SetValue(Ray_Cooldown_1253, Ray_Cooldown_ray_cooldown_duration_);

    }
}
