/// <summary>
/// Builds the red spider's hierarchical state machine in code and passes inspector values into its
/// melee state. Initialization creates every state with the same transform and HFSM, nests them
/// under ROOT, wires transitions keyed by event codes, installs ROOT and then subscribes a handler.
/// Under Main, Spawn leads to Hitable, whose sense and reach branches choose between standing,
/// wandering, closing in and the Move Around, Attack Start and Melee Attack loop. Hit, Halt State
/// and Corpse Throw sit beside Hitable and are reached by event codes. The handler copies the
/// serialized Melee_Attack_ fields into the melee state by reflection.
/// </summary>
public class RedSpiderHFSM : ZenraRen.HFSMComponent {
/// <summary>
/// The OnBeforeSettingHFSMState handler copies this into the melee state's field damage_stat_. The
/// other Melee_Attack_ fields below are copied the same way, each into the field named after the
/// prefix.
/// </summary>
[UnityEngine.SerializeField]
private Valrarel.Data.IStat Melee_Attack_damage_stat_;
[UnityEngine.SerializeField]
private Priterix.Weapon.CircleWeaponComponent Melee_Attack_pMeleeWeapon;
[UnityEngine.SerializeField]
private float Melee_Attack_pMoveStartSpeed;
[UnityEngine.SerializeField]
private float Melee_Attack_pMoveStopAcceleration;
/// <summary>
/// These states are kept as fields, unlike the others, because the handler needs them after
/// Initialization returns. The number in each name is the ID passed to InitializeStateBasics.
/// </summary>
private EnemyAttackMeleeState Melee_Attack_373;
private RedSpiderMoveAroundPlayerState Move_Around_1187;
private EnemyCorpseThrowState Corpse_Throw_598;
protected override void Initialization() {
// Cached once and handed to the HFSM and to every state's InitializeStateBasics.
UnityEngine.Transform unity_engine_transform_transform_cache = base.transform;
hfsm_ = new ZenraRen.HFSM(unity_engine_transform_transform_cache);
// === Initial state ROOT
{
// ROOT gets ID -1. Every state that receives children calls AddParallel first, and every child
// here goes into index 0. Under each parent exactly one child is added with the final flag true:
// Initial under ROOT, Spawn under Main, Out of Sense under Hitable, Out of Reach under In Sense,
// Move To Target under Out of Reach, Attack Start under In Reach, and the Stand with ID 363 under
// Out of Sense.
ZenraRen.EmptyState ROOT = new ZenraRen.EmptyState();
((ZenraRen.State)ROOT).InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, -1, "ROOT");
((ZenraRen.State)ROOT).AddParallel();
// - State Out of Screen
ZenraRen.EmptyState _Out_of_Screen = new ZenraRen.EmptyState();
((ZenraRen.State)_Out_of_Screen).InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 355, "Out of Screen");
((ZenraRen.State)ROOT).AddChild(0, (ZenraRen.State)_Out_of_Screen, false);
// - State Main
EnemyInScreenState _Main = new EnemyInScreenState();
// Out of Screen moves to Main on code 33, and both return to Initial on code 75. Initial moves to
// Out of Screen on code -1.
_Main.InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 356, "Main");
_Main.AddParallel();
((ZenraRen.State)ROOT).AddChild(0, (ZenraRen.State)_Main, false);
// -- State Hitable
ZenraRen.EmptyState _Hitable = new ZenraRen.EmptyState();
((ZenraRen.State)_Hitable).InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 382, "Hitable");
((ZenraRen.State)_Hitable).AddParallel();
// Hitable moves to Hit on 94, to Corpse Throw on 17 and to Halt State on 132. Hit, Spawn and Halt
// State all lead back here, so Hitable is where the other Main children return.
_Main.AddChild(0, (ZenraRen.State)_Hitable, false);
// --- State In Sense
EnemyInSenseState _In_Sense = new EnemyInSenseState();
_In_Sense.InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 358, "In Sense");
_In_Sense.AddParallel();
((ZenraRen.State)_Hitable).AddChild(0, (ZenraRen.State)_In_Sense, false);
// ---- State Out of Reach
EnemyOutOfReachState _Out_of_Reach = new EnemyOutOfReachState();
_Out_of_Reach.InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 359, "Out of Reach");
_Out_of_Reach.AddParallel();
// Out of Reach switches to In Reach on code 39 and back on 87. Out of Sense and In Sense switch
// the same way on 35 and 36.
_In_Sense.AddChild(0, (ZenraRen.State)_Out_of_Reach, true);
// ----- State Move To Target
EnemyMoveToTargetState _Move_To_Target = new EnemyMoveToTargetState();
_Move_To_Target.InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 370, "Move To Target");
// Move To Target and the Stand with ID 371 hand over to each other on code 46.
_Out_of_Reach.AddChild(0, (ZenraRen.State)_Move_To_Target, true);
// ----- State Stand
EnemyStandState _Stand = new EnemyStandState();
_Stand.InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 371, "Stand");
_Out_of_Reach.AddChild(0, (ZenraRen.State)_Stand, false);
// ---- State In Reach
EnemyInReachState _In_Reach = new EnemyInReachState();
_In_Reach.InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 360, "In Reach");
_In_Reach.AddParallel();
_In_Sense.AddChild(0, (ZenraRen.State)_In_Reach, false);
// ----- State Melee Attack
Melee_Attack_373 = new EnemyAttackMeleeState();
Melee_Attack_373.InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 373, "Melee Attack");
_In_Reach.AddChild(0, (ZenraRen.State)Melee_Attack_373, false);
// ----- State Attack Start
RedSpiderAttackStartState _Attack_Start = new RedSpiderAttackStartState();
_Attack_Start.InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 477, "Attack Start");
// The children of In Reach form a loop. Attack Start goes to Melee Attack on 11, Melee Attack goes
// to Move Around on 11, and Move Around returns to Attack Start on 46.
// RedSpiderMoveAroundPlayerState pushes 46 once its random duration has passed.
_In_Reach.AddChild(0, (ZenraRen.State)_Attack_Start, true);
// ----- State Move Around
Move_Around_1187 = new RedSpiderMoveAroundPlayerState();
Move_Around_1187.InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 1187, "Move Around");
_In_Reach.AddChild(0, (ZenraRen.State)Move_Around_1187, false);
// ---- State Out of Sense
EnemyOutOfSenseState _Out_of_Sense = new EnemyOutOfSenseState();
_Out_of_Sense.InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 357, "Out of Sense");
_Out_of_Sense.AddParallel();
((ZenraRen.State)_Hitable).AddChild(0, (ZenraRen.State)_Out_of_Sense, true);
// ----- State Stand
EnemyStandState _Stand_ = new EnemyStandState();
_Stand_.InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 363, "Stand");
// This Stand (ID 363) and Move alternate on code 46. The two Stand objects are separate instances
// with different IDs, so each transition must point at the right one.
_Out_of_Sense.AddChild(0, (ZenraRen.State)_Stand_, true);
// ----- State Move
EnemyRandomMoveState _Move = new EnemyRandomMoveState();
_Move.InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 364, "Move");
_Out_of_Sense.AddChild(0, (ZenraRen.State)_Move, false);
// -- State Redo
RedoState _Redo = new RedoState();
// Hit moves to Redo on 94 and Redo moves back to Hit on 94, so repeated 94 codes alternate between
// the two. Hit also returns to Hitable on 11 and goes to Halt State on 132.
_Redo.InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 596, "Redo");
_Main.AddChild(0, (ZenraRen.State)_Redo, false);
// -- State Hit
EnemyHitState _Hit = new EnemyHitState();
_Hit.InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 597, "Hit");
_Main.AddChild(0, (ZenraRen.State)_Hit, false);
// -- State Corpse Throw
Corpse_Throw_598 = new EnemyCorpseThrowState();
// Code 17 leads here from Hitable, Hit, Spawn, Halt State and Out of Screen.
Corpse_Throw_598.InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 598, "Corpse Throw");
_Main.AddChild(0, (ZenraRen.State)Corpse_Throw_598, false);
// -- State Dead
EnemyDeadState _Dead = new EnemyDeadState();
_Dead.InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 660, "Dead");
_Main.AddChild(0, (ZenraRen.State)_Dead, false);
// -- State Spawn
Priterix.Enemy.RedSpiderSpawn _Spawn = new Priterix.Enemy.RedSpiderSpawn();
_Spawn.InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 1191, "Spawn");
// Spawn leaves for Hitable on 11 or 46, for Corpse Throw on 17 and for Halt State on 132.
// RedSpiderSpawn is the one that pushes 46.
_Main.AddChild(0, (ZenraRen.State)_Spawn, true);
// -- State Halt State
HaltState _Halt_State = new HaltState();
_Halt_State.InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 1192, "Halt State");
// Halt State is reached on 132 from Out of Screen, Spawn, Hit and Hitable. It returns to Hitable
// on 46 or goes to Corpse Throw on 17.
_Main.AddChild(0, (ZenraRen.State)_Halt_State, false);
// - State Initial
ZenraRen.EmptyState _Initial = new ZenraRen.EmptyState();
((ZenraRen.State)_Initial).InitializeStateBasics(unity_engine_transform_transform_cache, hfsm_, 1086, "Initial");
((ZenraRen.State)ROOT).AddChild(0, (ZenraRen.State)_Initial, true);
// -- Transition Transition
((ZenraRen.State)_Out_of_Screen).AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Out_of_Screen, 33, null, (ZenraRen.State)_Main));
// --- Transition Transition
_Out_of_Sense.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Out_of_Sense, 35, null, (ZenraRen.State)_In_Sense));
// ---- Transition Transition
_In_Sense.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_In_Sense, 36, null, (ZenraRen.State)_Out_of_Sense));
// ----- Transition Transition
_Out_of_Reach.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Out_of_Reach, 39, null, (ZenraRen.State)_In_Reach));
// ----- Transition Transition
_In_Reach.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_In_Reach, 87, null, (ZenraRen.State)_Out_of_Reach));
// ------ Transition Transition
_Stand_.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Stand_, 46, null, (ZenraRen.State)_Move));
// ------ Transition Transition
_Move.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Move, 46, null, (ZenraRen.State)_Stand_));
// ------ Transition Transition
_Move_To_Target.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Move_To_Target, 46, null, (ZenraRen.State)_Stand));
// ------ Transition Transition
_Stand.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Stand, 46, null, (ZenraRen.State)_Move_To_Target));
// ---- Transition Melee Attack End
_Attack_Start.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Attack_Start, 11, null, (ZenraRen.State)Melee_Attack_373));
// --- Transition Transition
_Hitable.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Hitable, 94, null, (ZenraRen.State)_Hit));
// -- Transition Transition
_Hit.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Hit, 94, null, (ZenraRen.State)_Redo));
// - Transition Transition
_Redo.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Redo, 94, null, (ZenraRen.State)_Hit));
// -- Transition DeathFX
_Hit.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Hit, 17, null, (ZenraRen.State)Corpse_Throw_598));
// -- Transition DeathFX Request Corpse
_Hitable.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Hitable, 17, null, (ZenraRen.State)Corpse_Throw_598));
// -- Transition Hit Start
_Hit.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Hit, 11, null, (ZenraRen.State)_Hitable));
// - Transition Transition
_Initial.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Initial, -1, null, (ZenraRen.State)_Out_of_Screen));
// -- Transition Initial
_Out_of_Screen.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Out_of_Screen, 75, null, (ZenraRen.State)_Initial));
// -- Transition Initial
_Main.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Main, 75, null, (ZenraRen.State)_Initial));
// - Transition Melee Attack End
Move_Around_1187.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)Move_Around_1187, 46, null, (ZenraRen.State)_Attack_Start));
// - Transition Melee Attack End
Melee_Attack_373.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)Melee_Attack_373, 11, null, (ZenraRen.State)Move_Around_1187));
// - Transition Transition
_Spawn.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Spawn, 11, null, (ZenraRen.State)_Hitable));
// -- Transition Transition
_Spawn.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Spawn, 46, null, (ZenraRen.State)_Hitable));
// -- Transition DeathFX. Request Corpse
_Spawn.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Spawn, 17, null, (ZenraRen.State)Corpse_Throw_598));
// -- Transition DeathFX
_Out_of_Screen.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Out_of_Screen, 17, null, (ZenraRen.State)Corpse_Throw_598));
// -- Transition To_Halt_State
_Out_of_Screen.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Out_of_Screen, 132, null, (ZenraRen.State)_Halt_State));
// -- Transition To_Halt_State
_Spawn.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Spawn, 132, null, (ZenraRen.State)_Halt_State));
// --- Transition Transition
_Halt_State.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Halt_State, 46, null, (ZenraRen.State)_Hitable));
// -- Transition To_Halt_State
_Hit.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Hit, 132, null, (ZenraRen.State)_Halt_State));
// -- Transition DeathFX
_Halt_State.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Halt_State, 17, null, (ZenraRen.State)Corpse_Throw_598));
// - Transition To_Halt_State
_Hitable.AddTransition(new ZenraRen.TransitionComponent(hfsm_, (ZenraRen.State)_Hitable, 132, null, (ZenraRen.State)_Halt_State));
((ZenraRen.State)ROOT).SetParentParallelIndex(null, 0);
// ROOT is installed only after every state and transition exists, and the handler is subscribed
// after that.
hfsm_.pRootState = (ZenraRen.State)ROOT;
}
hfsm_.OnBeforeSettingHFSMState += new ZenraRen.HFSMDelegate(hfsm_OnBeforeSettingHFSMState);
}
/// <summary>
/// Runs on each OnBeforeSettingHFSMState raised by hfsm_ and overwrites the melee state's fields
/// each time. ReflectionUtility.GetField looks up each field by its name string, so renaming
/// damage_stat_, pMeleeWeapon, pDisableHit, pMoveStartSpeed or pMoveStopAcceleration in
/// EnemyAttackMeleeState breaks this lookup. Melee_Attack_373 is created before the subscription in
/// Initialization.
/// </summary>
void hfsm_OnBeforeSettingHFSMState (ZenraRen.HFSM hfsm) {
System.Type type_Melee_Attack_373 = Melee_Attack_373.GetType();
Valrarel.Utilities.ReflectionUtility.GetField(type_Melee_Attack_373, "damage_stat_").SetValue(Melee_Attack_373, this.Melee_Attack_damage_stat_);
Valrarel.Utilities.ReflectionUtility.GetField(type_Melee_Attack_373, "pMeleeWeapon").SetValue(Melee_Attack_373, this.Melee_Attack_pMeleeWeapon);
// pDisableHit is always set to false and is not taken from the inspector.
Valrarel.Utilities.ReflectionUtility.GetField(type_Melee_Attack_373, "pDisableHit").SetValue(Melee_Attack_373, false);
Valrarel.Utilities.ReflectionUtility.GetField(type_Melee_Attack_373, "pMoveStartSpeed").SetValue(Melee_Attack_373, this.Melee_Attack_pMoveStartSpeed);
Valrarel.Utilities.ReflectionUtility.GetField(type_Melee_Attack_373, "pMoveStopAcceleration").SetValue(Melee_Attack_373, this.Melee_Attack_pMoveStopAcceleration);
System.Type type_Move_Around_1187 = Move_Around_1187.GetType();
System.Type type_Corpse_Throw_598 = Corpse_Throw_598.GetType();
}
}
/// <summary>
/// Moves the enemy sideways to the selected target each frame, turning to the same side for the
/// whole visit. It pushes code 46 once a random time drawn from RedSpider.pMoveAroundDuration has
/// passed.
/// </summary>
public class RedSpiderMoveAroundPlayerState : ZenraRen.State {
/// <summary>
/// Degrees added to or subtracted from the target direction. At 90 the move is perpendicular to the
/// line to the target, so the spider travels around it instead of toward or away from it.
/// </summary>
private const float kErrorAngle = 90.0f;
protected Priterix.Enemy.RedSpider enemy_;
private float duration_;
/// <summary>
/// Either -1 or +1, chosen once per visit in BeforeFirstUpdate. It selects which side the 90
/// degrees are turned to.
/// </summary>
private int left_or_right_;
private float pEnteringTime {
get;
set;
}
public RedSpiderMoveAroundPlayerState() : base() {
}
public override void InitializeState() {
base.InitializeState();
enemy_ = pGameObjectTransform.GetComponent<Priterix.Enemy.RedSpider>();
}
protected override void Enter(int event_code, object sender, params object[] event_parameters) {
// Read from the same Time.pEnemy clock that Update compares against.
pEnteringTime = Time.pEnemy.pTime;
}
protected override void Exit(int event_code, object sender, params object[] event_parameters) {
}
protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.sMove, 0, 0.0f);
enemy_.StoreRandomMoveSpeedFactor();
// The duration is drawn once per visit, after the move animation restarts from normalized time 0
// on layer 0.
duration_ = enemy_.pMoveAroundDuration.GetRandomFloat();
// Random.Range with int bounds excludes the upper bound, so this returns 0 or 1 with equal odds.
if (UnityEngine.Random.Range(0, 2) == 0) {
left_or_right_ = -1;
}
else {
left_or_right_ = 1;
}
}
protected override void Update() {
UnityEngine.Vector2 vector2_direction = enemy_.pEnemySenseComponent.GetSelectedTargetVector();
// For a target straight to the right, (1, 0), Atan2 returns 0. With left_or_right_ = 1 the new
// angle is π/2, giving the move direction (0, 1).
float direction_angle = UnityEngine.Mathf.Atan2(vector2_direction.y, vector2_direction.x);
// Converts degrees to radians: 90 × π/180 ≈ 1.5708.
float error_angle = (float)((double)kErrorAngle*0.017453292519943295);
float new_angle = direction_angle + left_or_right_ * error_angle;
vector2_direction.Set(UnityEngine.Mathf.Cos(new_angle), UnityEngine.Mathf.Sin(new_angle));
vector2_direction.Normalize();
enemy_.pFaceDirectionComponent.SetDirection(vector2_direction);
// Speed is added every frame, scaled by the enemy's GetMoveSpeed.
enemy_.pMovementComponent.AddSpeed(enemy_.GetMoveSpeed()*vector2_direction, false);
// Once the duration has passed, 46 is pushed on every Update until a transition leaves this state.
// In RedSpiderHFSM that transition goes to Attack Start.
if (Time.pEnemy.pTime - pEnteringTime >= duration_) {
PushEvent(46, null);
}
}
protected override void LateUpdate() {
}
public override void CheckNotification(object sender, params object[] notification_parameters) {
}
}
