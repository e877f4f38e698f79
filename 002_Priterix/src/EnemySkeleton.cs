/// <summary>
/// Provides a skeleton attack wind-up that lunges along an animation curve, and a cooldown that
/// stands for a random time. The lunge keeps the facing direction captured at the first update and
/// adds each frame's rise in the curve as speed. The cooldown plays the stand animation and pushes
/// code 46 once a random duration from Skeleton.pCoolDown has passed.
/// </summary>
public class SkeletonAttackStartState : EnemyAttackStartState {
[ZenraRen.ExposeField()]
private UnityEngine.AnimationCurve move_curve_;
private UnityEngine.Vector2 direction_;
private float time_;
public SkeletonAttackStartState() : base() {
}
protected override void Enter(int event_code, object sender, params object[] event_parameters) {
base.Enter(event_code, sender, event_parameters);
time_ = 0.0f;
}
protected override bool pDisableHit {
get {
return false;
}
}
protected override bool pSetFaceDirectionInUpdate {
get {
return true;
}
}
protected override void BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters) {
base.BeforeFirstUpdate(event_code, sender, event_parameters);
direction_ = pEnemy.pFaceDirectionComponent.pDirectionVector;
}
protected override void Update() {
base.Update();
// The curve is read as a running total. If it is 0 at time 0 and 0.2 at 0.05, a 0.05 frame adds
// 0.2 × direction_. A falling curve adds speed backwards.
float kDuration = move_curve_.Evaluate(time_);
time_ += Time.pEnemy.pDeltaTime;
float kDetla_Duration = move_curve_.Evaluate(time_);
pEnemy.pMovementComponent.AddSpeed((kDetla_Duration-kDuration)*direction_, false);
}
}
internal class SkeletonCooldownState : EnemyStandState {
private Priterix.Enemy.Skeleton enemy_;
private float duration_;
private float pEnteringTime {
get;
set;
}
public override void InitializeState() {
base.InitializeState();
enemy_ = pGameObjectTransform.GetComponent<Priterix.Enemy.Skeleton>();
}
public override void CheckNotification(object sender, params object[] notification_parameters) {
}
protected override void Enter(int event_code, object sender, params object[] event_parameters) {
pEnteringTime = Time.pEnemy.pTime;
}
protected override void Exit(int event_code, object sender, params object[] event_parameters) {
}
protected override void BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters) {
pEnemy.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.sStand, 0, 0.0f);
// Drawn once per visit. Enter resets the start time.
duration_ = enemy_.pCoolDown.GetRandomFloat();
}
protected override void Update() {
if (Time.pEnemy.pTime - pEnteringTime >= duration_) {
PushEvent(46, null);
}
}
protected override void LateUpdate() {
}
}
