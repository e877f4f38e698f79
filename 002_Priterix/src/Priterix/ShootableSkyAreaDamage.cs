/*
 * Handles the area hit of a projectile falling from the sky. Init links it to the projectile,
 * owning player and effect package and plays PreHit. Explode damages every receiver within the
 * Radius stat and shakes the camera, and an animation event then notifies the projectile and
 * returns this object to the pool. Trigger handlers track enemies inside the area; while the
 * player has the magnet rune, Update pulls them toward the centre until the next explosion clears
 * the list. Rune checks on the player add halt time and bonus damage.
 */
namespace Priterix
{
 using UnityEngine;
 using System.Collections.Generic;
 using Valrarel;
 using Valrarel.Handle;
 using Valrarel.Pool;
 using Priterix.Effect;
 using Priterix.Rune;
 using Priterix.Player;
 using Priterix.CameraManager;
 using Priterix.Stat;
 using Priterix.Enemy;

 public class ShootableSkyAreaDamage : MonoBehaviour
 {
  ShootableFromSky shootable_;
  [SerializeField] Valrarel.Data.StatNodeReference Radius;
  PlayerBase playerBase_;
  EffectAssetPackage m_effectPackage;
  Animator mAnim;

  [SerializeField] List<CombatLayer> m_sensibleLayers;
  int m_sensibleLayersMask;

  #region Linda 2nd ability related
  List<EnemyBase> affectedEnemies;
  /// <summary>
  /// Enemies closer than this to the centre are no longer pulled.
  /// </summary>
  float minimum_distance = 0.5f;
  float pull_speed_ = 4f;
  #endregion

  void Awake() {
   mAnim = GetComponent<Animator>();
   UpdateSensibleLayersMask();
  }

  public void Init(ShootableFromSky shootable, PlayerBase player, EffectAssetPackage effect_package){
   shootable_ = shootable;
   playerBase_ = player;
   m_effectPackage = effect_package;
   mAnim.Play("PreHit");

   affectedEnemies = new List<EnemyBase>();
  }

  public void AnimationEvent_ExplosionDone(){
   shootable_.AnimationEvent_ExplosionDone();
   Valrarel.Pool.ObjectPool.sSingleton.ReleaseInstance(gameObject, false);
  }

  public void OnAcquired(object sender, object parameter) {

  }

  /// <summary>
  /// Needs Init to have run first, since it reads playerBase_ and affectedEnemies every frame.
  /// </summary>
  void Update() {
    #region Linda 2nd ability related
    if (playerBase_.pRuneManager.HasRune(RuneTypeEnum.LindaSecondaryMagnet)) {
      for (int i = 0; i < affectedEnemies.Count; i++) {
        Vector2 distance = transform.position - affectedEnemies[i].pTransform.position;
        // The push points from the enemy to the centre at pull_speed_: an enemy offset (3,4) from
        // it gets 4 along (0.6,0.8), i.e. (2.4,3.2).
        if (distance.sqrMagnitude >= minimum_distance * minimum_distance)
          affectedEnemies[i].pMovementComponent.AddSpeed(pull_speed_ * distance.normalized, false);
      }
    }
    #endregion
  }

  #region Linda 2nd ability related
  public void Explosion_OnEnter_EventHandler(object sender, object parameter) {
    var enemy = (parameter as Collider2D).GetComponentInParent<EnemyBase>();
    if (enemy != null) affectedEnemies.Add(enemy);
  }

  public void Trigger_OnExit_EventHandler(object sender, object parameter) {
    var enemy = (parameter as Collider2D).GetComponentInParent<EnemyBase>();
    if (enemy != null) affectedEnemies.Remove(enemy);
  }
  #endregion

  private void ApplyDamage(){
   Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, Radius.GetValue(), m_sensibleLayersMask);

   // The halt rune supplies HaltDuration; without it a zero halt is passed.
   float halt_duration = playerBase_.pRuneManager.HasRune(RuneTypeEnum.LindaSecondaryHalt)
    ? playerBase_.pRuneDataContainer.GetRuneData(RuneTypeEnum.LindaSecondaryHalt).GetParameter("HaltDuration") : 0f;

   Valrarel.Data.IStat ac_bonus_stat = null;
   // Fire rune bonus is DamageMultiplier times the character's BaseDamage, e.g. 0.5 × 20 = 10,
   // wrapped as a constant stat.
   if (playerBase_.pRuneManager.HasRune(RuneTypeEnum.LindaSecondaryFire)) {
     ac_bonus_stat = new Valrarel.Data.ConstStat(playerBase_.pRuneDataContainer.GetRuneData(RuneTypeEnum.LindaSecondaryFire)
       .GetParameter("DamageMultiplier")
       * StatStaticDataContainer.sSingleton.GetPlayerStat(playerBase_.pPlayerDescription.pPlayerCharacterEnum, StatEnum.BaseDamage).GetValue());
   }

   for(int i=0; i<colliders.Length; ++i){
    EffectReceiver receiver = colliders[i].GetComponentInChildren<EffectReceiver>();
    if(receiver != null){
     // The direction passed runs from the explosion centre to the receiver.
     EffectAdapterDelegate adapter
     = playerBase_.GetEffectAdapter(
      new PrePlayerEffectApply(PreDamageCallback),
      delegate(MonoBehaviour damaged_component, DamageEffect damage_effect, float applied_damage, bool is_dead) {
       ((playerBase_ as Linda)).OnSecAttackHit();
      },
      receiver.transform.position - transform.position,
      playerBase_.GetSecondaryAttackDamageStat(),
      ac_bonus_stat,
      playerBase_.GetSecondaryAttackPushSpeed(),
      new Valrarel.Data.ConstStat(halt_duration)
     );

     //Halt is a linda 2nd ability rune effect

     receiver.ApplyEffectPackage(m_effectPackage, adapter);
    }
   }
  }

  /// <summary>
  /// Multiplies damage by the CullTheWeak stat when the target already carries any Slow or Halt
  /// effect, e.g. 30 damage with stat 1.5 becomes 45; other effect types pass unchanged.
  /// </summary>
  protected void PreDamageCallback(IEffect effect, EffectReceiver enemy) {
    if (enemy.GetAppliedEffects(EffectEnum.Slow).Count > 0 || enemy.GetAppliedEffects(EffectEnum.Halt).Count > 0) {
      if (effect.GetEffectType() == EffectEnum.Damage) {
        ((DamageEffect)effect).SetDamageValue(((DamageEffect)effect).GetDamageValue()
          * (playerBase_ as Priterix.Player.Linda).getLindaSpecificStat(LindaStatsEnum.CullTheWeak).GetValue());
      }
    }
  }

  void UpdateSensibleLayersMask() {
   m_sensibleLayersMask = 0;
   for(int i=0;i<m_sensibleLayers.Count;++i){
    m_sensibleLayersMask |= Layers.CombatLayerToInt(m_sensibleLayers[i]);
   }
  }

  /// <summary>
  /// Plays the same Hit animation as Explode, without applying damage.
  /// </summary>
  public void ChangeToFalling(){
   mAnim.Play("Hit");
  }

  public void Explode(){
   ApplyDamage();
   mAnim.Play("Hit");
   CameraShakeComponent.sSingleton.HeavyAttackShake(CameraShakeTypeEnum.Perlin, .4f, .1f, 3f);

   affectedEnemies.Clear();
  }
 }
}
