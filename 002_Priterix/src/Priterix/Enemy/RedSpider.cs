/*
 * Defines the red spider component and the spider's spawn state. The component holds the range
 * used for circling time and adds a hit sound. The spawn state drifts the spider in a random
 * direction until spawning ends.
 */
namespace Priterix.Enemy {
public class RedSpider : EnemyBase {
[UnityEngine.SerializeField]
private Valrarel.RangeValue move_around_duration_;
public Valrarel.RangeValue pMoveAroundDuration {
get {
return move_around_duration_;
}
}
protected override void EnemyOnBecameInvisible() {
base.EnemyOnBecameInvisible();
}
protected override void OnHit (UnityEngine.MonoBehaviour damagedComponent, Priterix.Effect.DamageEffect damageEffect, float applyedDamagePoint) {
base.OnHit(damagedComponent, damageEffect, applyedDamagePoint);
// Base hit handling runs first, then the shared hit sound for this damage effect.
pFMODEventHandler.CommonHit(damageEffect);
}
}
public class RedSpiderSpawn : ZenraRen.State {
private RedSpider enemy_;
private UnityEngine.Vector2 direction_;
public override void InitializeState() {
base.InitializeState();
enemy_ = pGameObjectTransform.GetComponent<RedSpider>();
direction_ = UnityEngine.Vector2.zero;
}
public override void CheckNotification(object sender, params object[] notification_parameters) {
}
protected override void BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters) {
enemy_.pAnimator.Play(EnemyAnimationStates.sSpawn);
// Each component lies in -1..1 before normalizing. If the vector is zero it stays zero, and the
// spider does not drift.
direction_.Set(UnityEngine.Random.Range(-1f,1f), UnityEngine.Random.Range(-1f,1f));
direction_.Normalize();
enemy_.pFaceDirectionComponent.SetDirection(direction_);
}
protected override void Enter (int event_code, object sender, params object[] event_parameters) {
}
protected override void Exit (int event_code, object sender, params object[] event_parameters) {
}
protected override void LateUpdate() {
}
protected override void Update() {
// While pIsSpawned is true, the spider drifts at speed 3 along direction_. Once it is false, 46 is
// pushed every Update, and RedSpiderHFSM maps that code to Hitable.
if(enemy_.pIsSpawned) {
const float kMoveShpeedWhileSpawning = 3.0f;
enemy_.pMovementComponent.AddSpeed(kMoveShpeedWhileSpawning*direction_, false);
return;
}
PushEvent(46, null, null);
}
}
}
