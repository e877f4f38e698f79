/*
 * Base behaviour for reusable enemies: it gathers sibling and child components once, resets
 * per-spawn state on each Initialize, and routes HealthComponent hit and death events into sound,
 * blink, particles, HUD, XP, loot and HFSM events. A static list tracks enemies currently visible
 * on screen, and becoming visible registers the enemy with the SeekManagerComponent singleton.
 * Release undoes the seek registration, champion powers and modifiers, and slow and poison
 * registration, then raises OnReleaseCallback. Champion status comes from the attached powers and
 * modifiers and drives both the damage owner category and the champion visual.
 */
using Valrarel;
using ZenraRen;
using Valrarel.Data;
using Valrarel.Handle;
using Valrarel.Utilities;
using System;
using System.Collections.Generic;
using UnityEngine;
using Priterix.AI;
using Priterix.Animation;
using Priterix.AI.Pathfinding;
using Priterix.Champion;
using Priterix.Effect;
using Priterix.King;
using Priterix.Loot;
using Priterix.Player;
using Priterix.Stat;
using Priterix.UI;
using Priterix.Utilities;
using Priterix.VFX;
using Priterix.VFX.Blood;

namespace Priterix.Enemy {

	[LightComponent]
	public abstract class EnemyBase : MonoBehaviour, ISeekable, ICharacter, ISeeker, IDamageOwner {

		/// <summary>
		/// Shared by every enemy; filled on becoming visible and emptied on becoming invisible.
		/// GetOnScreenEnemies hands out this same list, so callers see later additions and
		/// removals.
		/// </summary>
		private static List<EnemyBase> sOnScreenEnemies = new List<EnemyBase>();

		[SerializeField] private List<EffectReceiver> effect_receivers_;

		[SerializeField] private EffectReceiver main_effect_receiver_;

		[SerializeField] private Animator animator_;

		private ScreenVisibilityComponent screen_visibility_component_;

		[SerializeField] private List<SpriteRenderer> sprite_renderers_;

		/// <summary>
		/// Static, so one subscription hears every enemy's EnteredDeadState; raised before the
		/// corpse corruption roll.
		/// </summary>
		public static event Action<EnemyBase> OnEnteredDeadState;

		/// <summary>
		/// Raised from OnDie after XP is shared and before loot drops.
		/// </summary>
		public event EnemyDeadDelegate OnEnteredDieState;

		/// <summary>
		/// Raised last during release, after seek, champion and effect cleanup.
		/// </summary>
		public event EnemyDeadDelegate OnReleaseCallback;

		public static List<EnemyBase> GetOnScreenEnemies() { return sOnScreenEnemies; }

		public Transform pTransform { get; private set; }

		public HealthComponent pHealthComponent { get; private set; }

		public StatComponent pStatsComponent { get; private set; }

		public EnemyHudController hudControllerComponent { get; private set; }

		public GameObject pEnemyCorpse { get; set; }

		public EffectReceiver pMainEffectReceiver {
			get { return this.main_effect_receiver_; }
		}

		public Animator pAnimator {
			get { return this.animator_; }
		}

		public MovementComponent pMovementComponent { get; private set; }

		public TankPathfinderWrapper pPathfinder { get; private set; }

		public FaceDirectionComponent pFaceDirectionComponent { get; private set; }
		public PushComponent pPushComponent { get; private set; }

		public Transform pBody { get; private set; }

		[UnityEngine.Serialization.FormerlySerializedAs("m_visual")]
		[SerializeField]
		private SpriteRenderer visual_;
		public SpriteRenderer pVisual {
			get { return this.visual_; }
		}

		LootDropperComponent m_lootDropperComponent;

		[UnityEngine.Serialization.FormerlySerializedAs("m_shadow")]
		[SerializeField]
		private SpriteRenderer shadow_;

		/// <summary>
		/// The shadow renderer is optional; when it is unassigned the call does nothing.
		/// </summary>
		public void SetShadowEnabled(bool value) {
			if (this.shadow_ != null) {
				this.shadow_.enabled = value;
			}
		}

		[SerializeField] private MaterialPropertyBlockSetterComponent material_medium_;

		public MaterialPropertyBlockSetterComponent pMaterialMedium {
			get { return this.material_medium_; }
		}

		public HFSMComponent pHFSM { get; private set; }

		[SerializeField] private EnemiesFMODEventHandler fmod_event_handler_;

		public EnemiesFMODEventHandler pFMODEventHandler {
			get { return this.fmod_event_handler_; }
		}

		private EffectVisualizerComponent effect_visualizer_component_;

		public SlowEffectComponent pSlowEffectComponent { get; private set; }

		public PoisonEffectComponent pPoisonEffectComponent { get; private set; }

		[SerializeField] private EnemyBehaviourSymbolManager behaviour_symbols_;

		public EnemyBehaviourSymbolManager pBehaviourSymbols {
			get { return this.behaviour_symbols_; }
		}

		public List<SpriteRenderer> pSpriteRenderers {
			get { return this.sprite_renderers_; }
		}

		[SerializeField] private bool championable_ = true;


		public bool pChampionable {
			get { return this.championable_; }
		}

		[SerializeField] private EnemyCharacterEnum enemy_character_enum_;

		public EnemyCharacterEnum pEnemyCharacterEnum {
			get { return this.enemy_character_enum_; }
		}

		[SerializeField] private EnemySize enemy_size_;

		public EnemySize pEnemySize {
			get { return this.enemy_size_; }
		}

		[UnityEngine.Serialization.FormerlySerializedAs("m_statDataRow")]
		[SerializeField] private int stat_data_row_;

		public int pStatDataRow {
			get { return this.stat_data_row_; }
		}

		[SerializeField] private BloodColorAsset blood_color_;

		[SerializeField] private bool hit_dark_particle_;

		public bool pHitDarkParticle {
			get { return this.hit_dark_particle_; }
		}

		[SerializeField] private EnemyCorpseThrowHandle corpse_throw_handle_;

		public EnemyCorpseThrowHandle pCorpseThrowHandle {
			get { return this.corpse_throw_handle_; }
			set {
				this.corpse_throw_handle_ = value;
			}
		}

		/// <summary>
		/// Guards AcquireComponentsOnce so lookups and event subscriptions happen a single time
		/// however often Initialize runs.
		/// </summary>
		private bool is_components_acquired_ = false;

		public bool pIsAlive {
			get { return this.pHealthComponent.pIsAlive; }
		}

		public bool pIsSpawned {
			get; set;
		}

		public EnemySenseComponent pEnemySenseComponent {
			get; private set;
		}

		/// <summary>
		/// Reads visibility tracked on the Body child; valid only after component acquisition.
		/// </summary>
		public bool IsInScreen() {
			return this.screen_visibility_component_.pIsVisible;
		}

		public Sprite pColorGradeLUT {
			get; private set;
		}



		private List<ChampionModifier> champion_modifiers_;

		private List<ChampionPowerParent> champion_powers_;

		private Transform champion_indicator_;

		public bool pTargetReachCheckEnabled {
			get; set;
		}

		public bool pIsChampion {
			// True when at least one champion modifier or power is attached; both lists are
			// created in AcquireComponentsOnce.
			get { return this.champion_modifiers_.Count + this.champion_powers_.Count > 0; }
		}

		[SerializeField] private Valrarel.Data.StatNodeReference corrupted_corpse_chance_;

		public Valrarel.Data.StatNodeReference pCorruptedCorpseChance {
			get { return this.corrupted_corpse_chance_; }
		}

		[SerializeField] private PrefabHandle dark_corpse_spawner_;

		public PrefabHandle pDarkCorpseSpawner {
			get { return this.dark_corpse_spawner_; }
			set {
				this.dark_corpse_spawner_ = value;
			}
		}

		private bool is_hit_animation_enabled_;

		public void SetIsHitAnimationEnabled(bool value) {
			this.is_hit_animation_enabled_ = value;
		}

		public bool GetIsHitAnimationEnabled() {
			return this.is_hit_animation_enabled_;
		}

		[UnityEngine.Serialization.FormerlySerializedAs("m_ambushDistPreference")]
		[SerializeField] private RangeValue ambush_distance_preference_;

		public RangeValue pAmbushDistPref {
			get { return this.ambush_distance_preference_; }
		}

		[UnityEngine.Serialization.FormerlySerializedAs("m_reachDistance")]
		[SerializeField] private RangeValue reach_distance_;

		/// <summary>
		/// Zero until GenerateRandomReachDistance draws it from reach_distance_.
		/// </summary>
		private float current_reach_distance_;

		public float pCurrentReachDistance {
			get { return this.current_reach_distance_; }
		}

		public void GenerateRandomReachDistance() {
			this.current_reach_distance_ = this.reach_distance_.GetRandomFloat();
		}

		/// <summary>
		/// Set when the enemy becomes visible, so release calls RemoveSeekable only if AddSeekable
		/// ran.
		/// </summary>
		private bool added_to_seek_manager_ = false;

		[SerializeField] private RangeValue stand_duration_range_;

		public RangeValue pStandDurationRange {
			get { return this.stand_duration_range_; }
		}

		[SerializeField] private ChampionGeneralVisualEffectComponent champion_visual_effect_;

		public ChampionGeneralVisualEffectComponent pChampionVisualEffect {
			get { return this.champion_visual_effect_; }
		}

		[SerializeField] private RangeValue move_duration_range_;

		public RangeValue pMoveDurationRange {
			get { return this.move_duration_range_; }
		}

		private void RaiseOnEnteredDeadState() {
			if (OnEnteredDeadState != null) {
				OnEnteredDeadState(this);
			}
		}

		private void RaiseOnEnteredDieState() {
			if (this.OnEnteredDieState != null) {
				this.OnEnteredDieState(this);
			}
		}

		protected virtual void OnReleasing() {
			if (this.OnReleaseCallback != null) {
				this.OnReleaseCallback(this);
			}
		}

		private IStat m_speedFactorStat;
		private IStat m_primaryAttackDamageStat;
		private IStat m_secondaryAttackDamageStat;
		private IStat m_CritChanceStat;
		private IStat m_moveSpeedStat;
		private float m_storedRandomMoveSpeedFactor;

		/// <summary>
		/// Multiplier for GetMoveAroundSpeed: a move speed of 4 gives 5.2.
		/// </summary>
		private float m_moveAroundSpeedFactor = 1.3f;

		private IStat m_attackSpeedStat;
		private float m_storedRandomAttackSpeedFactor;

		/// <summary>
		/// Each call draws a new value in [0.9, 1.1]; nothing is stored.
		/// </summary>
		public float GetSpeedFactor() {
			return UnityEngine.Random.Range(0.9f, 1.1f);
		}

		/// <summary>
		/// Stat values are truncated by the int cast, so 7.9 becomes 7; the same holds for
		/// secondary damage and crit chance.
		/// </summary>
		public int GetPrimaryAttackDamage() {
			return (int)this.m_primaryAttackDamageStat.GetValue();
		}

		public int GetSecondaryAttackDamage() {
			return (int)this.m_secondaryAttackDamageStat.GetValue();
		}

		public int GetCritChance() {
			return (int)this.m_CritChanceStat.GetValue();
		}

		/// <summary>
		/// Draw in [0, 1] kept so later GetMoveSpeed calls reuse it until this runs again.
		/// </summary>
		public void StoreRandomMoveSpeedFactor() {
			this.m_storedRandomMoveSpeedFactor = UnityEngine.Random.Range(0.0f, 1.0f);
		}

		/// <summary>
		/// Until StoreRandomMoveSpeedFactor runs the stored factor is 0, so the result is the first
		/// stat read.
		/// </summary>
		public float GetMoveSpeed() {
			float minMovementSpeed = this.m_moveSpeedStat.GetValue();
			float maxMovementSpeed = this.m_moveSpeedStat.GetValue();
			float currentMoveSpeed = minMovementSpeed + (this.m_storedRandomMoveSpeedFactor * (maxMovementSpeed - minMovementSpeed));

			return currentMoveSpeed;
		}

		public float GetMoveAroundSpeed() {
			return GetMoveSpeed() * this.m_moveAroundSpeedFactor;
		}

		public void StoreRandomAttackSpeedFactor() {
			this.m_storedRandomAttackSpeedFactor = UnityEngine.Random.Range(0.0f, 1.0f);
		}

		/// <summary>
		/// Uses the factor from StoreRandomAttackSpeedFactor in the same way GetMoveSpeed uses its
		/// own.
		/// </summary>
		public float GetAttackSpeed() {
			float minAttackSpeed = this.m_attackSpeedStat.GetValue();
			float maxAttackSpeed = this.m_attackSpeedStat.GetValue();
			float currentAttackSpeed = minAttackSpeed + (this.m_storedRandomAttackSpeedFactor * (maxAttackSpeed - minAttackSpeed));

			return currentAttackSpeed;
		}

		/// <summary>
		/// Runs AcquireComponentsOnce the first time only; overrides can add lookups that must
		/// repeat on every Initialize.
		/// </summary>
		protected virtual void AcquireComponentsEverytime() {
			if (!this.is_components_acquired_) {
				this.AcquireComponentsOnce();
				this.is_components_acquired_ = true;
			}
		}

		/// <summary>
		/// One-time wiring. Effect receivers are initialized before any component is handed the
		/// receiver list, and the stat handles need the StatComponent found first. Health events
		/// are subscribed only here, since repeating that per spawn would stack handlers.
		/// </summary>
		protected virtual void AcquireComponentsOnce() {
			this.champion_modifiers_ = new List<ChampionModifier>();
			this.champion_powers_ = new List<ChampionPowerParent>();

			this.pTransform = this.GetComponent<Transform>();
			this.pBody = this.pTransform.FindChild("Body");

			for (int i = 0; i < this.effect_receivers_.Count; i++) {
				this.effect_receivers_[i].Initialize();
			}

			this.pHealthComponent = this.GetComponent<HealthComponent>();
			this.hudControllerComponent = this.GetComponentInChildren<EnemyHudController>();

			this.pPushComponent = this.GetComponent<PushComponent>();
			this.pEnemySenseComponent = this.GetComponent<EnemySenseComponent>();
			this.pEnemySenseComponent.Initialize(this);

			this.pMovementComponent = this.GetComponent<MovementComponent>();
			this.pPathfinder = this.GetComponent<TankPathfinderWrapper>();
			this.pFaceDirectionComponent = this.GetComponent<FaceDirectionComponent>();
			this.pStatsComponent = this.GetComponentInChildren<StatComponent>();

			// Cached IStat handles back the damage, crit and speed getters so FindStat is not
			// repeated per call.
			this.m_speedFactorStat = this.pStatsComponent.FindStat(StatEnum.SpeedFactor);
			this.m_primaryAttackDamageStat = this.pStatsComponent.FindStat(StatEnum.PrimaryAttackDamage);
			this.m_secondaryAttackDamageStat = this.pStatsComponent.FindStat(StatEnum.SecondaryAttackDamage);
			this.m_CritChanceStat = this.pStatsComponent.FindStat(StatEnum.CritChance);
			this.m_moveSpeedStat = this.pStatsComponent.FindStat(StatEnum.MoveSpeed);
			this.m_attackSpeedStat = this.pStatsComponent.FindStat(StatEnum.PrimaryAttackSpeed);

			this.m_lootDropperComponent = this.gameObject.GetComponent<LootDropperComponent>();

			this.pSlowEffectComponent = this.GetComponent<SlowEffectComponent>();
			this.pPoisonEffectComponent = this.GetComponent<PoisonEffectComponent>();

			this.pHFSM = this.GetComponent<HFSMComponent>();

			this.GetComponent<PushComponent>().InitializeOnCreated(this.effect_receivers_, this.pMovementComponent, this.pStatsComponent);
			this.GetComponent<StatModifierEffectHandlerComponent>().InitializeOnCreated(this.effect_receivers_, this.pStatsComponent);

			// Halt effects are optional on a prefab, unlike the push and stat modifier handlers
			// above, which are called without a null check.
			HaltEffectComponent halt_effect_component = this.GetComponent<HaltEffectComponent>();
			if (halt_effect_component != null) {
				halt_effect_component.InitializeOnCreated(this.effect_receivers_, this.pStatsComponent);
			}

			this.fmod_event_handler_ = this.pTransform.FindChild("Body").GetComponent<EnemiesFMODEventHandler>();

			this.pHealthComponent.Initialize_OnCreated(this, this.pStatsComponent, this.effect_receivers_, this.pHFSM);
			// Subscription order means OnHitAndDie's shared feedback runs before OnHit or OnDie
			// for the same event.
			this.pHealthComponent.OnHit += this.OnHitAndDie;
			this.pHealthComponent.OnDie += this.OnHitAndDie;
			this.pHealthComponent.OnHit += this.OnHit;
			this.pHealthComponent.OnDie += this.OnDie;

			this.pBody.GetComponent<AnimationEventToHFSMComponent>().Initialize(this.pHFSM);

			// Visibility callbacks drive the on-screen list and seek manager registration.
			this.screen_visibility_component_ = this.pBody.GetComponent<ScreenVisibilityComponent>();
			this.screen_visibility_component_.OnBecameVisibleEvent += this.EnemyOnBecameVisible;
			this.screen_visibility_component_.OnBecameInvisibleEvent += this.EnemyOnBecameInvisible;

			this.effect_visualizer_component_ = this.GetComponent<EffectVisualizerComponent>();
			this.effect_visualizer_component_.Initialize_OnCreated();
			this.effect_visualizer_component_.Initialize_OnAcquired();

			// Started last, after everything that pushes into or forwards to the HFSM has been
			// wired.
			this.pHFSM.InitializeHFSM();
		}

		/// <summary>
		/// Per-spawn reset run on every Initialize after the one-time acquisition: restores
		/// visuals, shadow and hit animation, reinitializes health, re-registers the slow and
		/// poison effects that release unregisters, rebuilds the HUD and tells the HFSM to
		/// initialize.
		/// </summary>
		protected virtual void InitializeComponentsEverytime() {
			this.pEnemySenseComponent.InitializeOnCreated();

			this.visual_.enabled = true;
			this.SetShadowEnabled(true);
			this.is_hit_animation_enabled_ = true;

			this.pTargetReachCheckEnabled = true;
			this.pHealthComponent.Initialize(1.0f);
			this.pSlowEffectComponent.InitializeOnCreated(this.effect_receivers_, this.pStatsComponent);
			this.pPoisonEffectComponent.InitializeOnCreated(this.effect_receivers_, this.pStatsComponent);

			if (this.hudControllerComponent != null) {
				this.hudControllerComponent.CreateHUD(this);
			}

			this.pHFSM.PushEvent(EnemyHFSMEventId.INITIALIZE_ENEMY, null);

			// Cleared so a previous life's corpse is not reused; OnDie and CorruptCorpse read it
			// after death.
			this.pEnemyCorpse = null;
		}

		/// <summary>
		/// Call before first use and on each reuse; only the first call also acquires components.
		/// </summary>
		public void Initialize() {
			this.AcquireComponentsEverytime();
			this.InitializeComponentsEverytime();
		}

		/// <summary>
		/// Adapter with a (sender, parameter) handler signature; both arguments are ignored.
		/// </summary>
		public void Initialize_EventHandler(object sender, object parameter) {
			this.Initialize();
		}

		/// <summary>
		/// Runs on every visibility gain; AddSeekable is called each time, while the Contains check
		/// keeps the static list free of duplicates. Becoming invisible leaves the seek
		/// registration in place, and GetIsSeekableNow filters by visibility instead.
		/// </summary>
		protected virtual void EnemyOnBecameVisible() {
			this.pHFSM.PushEvent(EnemyHFSMEventId.SCREEN_VISIBILITY, null);

			SeekManagerComponent.sSingleton.AddSeekable(this);
			this.added_to_seek_manager_ = true;

			if (!sOnScreenEnemies.Contains(this)) {
				sOnScreenEnemies.Add(this);
			}
		}

		protected virtual void EnemyOnBecameInvisible() {
			if (sOnScreenEnemies.Contains(this)) {
				sOnScreenEnemies.Remove(this);
			}
		}

		/// <summary>
		/// CorruptCorpse reads pEnemyCorpse when its roll succeeds, so the corpse has to be
		/// assigned before this runs.
		/// </summary>
		public virtual void EnteredDeadState() {
			this.RaiseOnEnteredDeadState();
			this.CorruptCorpse();
		}

		public override string ToString() {
			return this.enemy_character_enum_.ToString();
		}

		/// <summary>
		/// Second handler for HealthComponent.OnHit: updates the HUD bar from the health ratio,
		/// forwards the hit with its damage effect to the HFSM, and spawns blood and dark particles
		/// at the enemy position when configured.
		/// </summary>
		protected virtual void OnHit(MonoBehaviour damagedComponent, DamageEffect damage_effect, float applyedDamagePoint) {
			if (this.hudControllerComponent != null) {
				this.hudControllerComponent.SetHealthPoint(this.pHealthComponent.GetHealthRatio());
			}

			this.pHFSM.PushEvent(EnemyHFSMEventId.ON_HIT, null, damage_effect);

			if (this.blood_color_ != null) {
				PriterixUtility.HitBloodParticle(this.transform.position, damage_effect.GetDirection(),
											   this.blood_color_.pSplashColor, this.blood_color_.pParticleColor, this.blood_color_.pDropColor,
											   damage_effect.GetDamageValue(), damage_effect.GetIsCritical(),
											   this.effect_visualizer_component_.pBloodVFXPos);
			}

			if (this.hit_dark_particle_) {
				PriterixUtility.HitDarkParticle(this.transform.position, damage_effect.GetDirection(),
					damage_effect.GetDamageValue(), damage_effect.GetIsCritical(),
					this.effect_visualizer_component_.pBloodVFXPos);
			}
		}

		/// <summary>
		/// Death handling in a fixed order: disable hit animation and shadow, count the kill, play
		/// the champion skull effect, share XP, raise OnEnteredDieState, drop loot using the damage
		/// owner and direction, remove the HUD, push ENTER_DEAD_STATE, then spawn particles on the
		/// corpse.
		/// </summary>
		protected virtual void OnDie(MonoBehaviour damaged_component, DamageEffect damage_effect, float applyed_damage_point) {
			this.SetIsHitAnimationEnabled(false);
			this.SetShadowEnabled(false);

			ProfileDataComponent.sSingleton.pStats.EnemyKilled(this.enemy_character_enum_);
			if (this.pChampionVisualEffect != null && this.pChampionVisualEffect.pIsActive) {
				SpriteRenderer skull_effect = this.pChampionVisualEffect.pSkullDestroyEffect.AcquireInstance(false).GetComponent<SpriteRenderer>();
				skull_effect.color = this.pChampionVisualEffect.pColor;
				skull_effect.transform.position = this.pChampionVisualEffect.pSkull.gameObject.transform.position;
			}

			// XP is rounded up before sharing, so a reward of 12.2 gives 13; a missing stat logs a
			// warning and grants none.
			StatComponentEntry stat_component_entry = this.pStatsComponent.FindStat(StatEnum.DeathXPReward);
			if (stat_component_entry != null) {
				ProfileDataComponent.sSingleton.ShareXPBetweenCurrentPlayers(Mathf.CeilToInt(stat_component_entry.GetValue()));
			} else {
				LogUtility.Log(this.enemy_character_enum_.ToString(), "Death XP reward stat doesn't exist", LogTypeEnum.Warning);
			}

			this.RaiseOnEnteredDieState();

			if (this.m_lootDropperComponent != null) {
				this.m_lootDropperComponent.Drop(damage_effect.GetOwner().GetMainComponent(), damage_effect.GetDirection());
			}

			if (this.hudControllerComponent != null) {
				this.hudControllerComponent.RemoveHUD();
			}

			// The particle calls below are positioned at pEnemyCorpse and come after this push.
			this.pHFSM.PushEvent(EnemyHFSMEventId.ENTER_DEAD_STATE, null, damage_effect);

			if (this.blood_color_ != null) {
				PriterixUtility.HitBloodParticle(this.pEnemyCorpse.transform.position, damage_effect.GetDirection(),
											   this.blood_color_.pSplashColor, this.blood_color_.pParticleColor, this.blood_color_.pDropColor,
											   damage_effect.GetDamageValue(), damage_effect.GetIsCritical(), this.pEnemyCorpse.transform);
			}

			if (this.hit_dark_particle_) {
				if (this.pEnemyCorpse == null) {
					Debug.LogError("Trying to start hit dark particle but enemy corpse is null!");
				} else {
					PriterixUtility.HitDarkParticle(this.pEnemyCorpse.transform.position, damage_effect.GetDirection(),
						damage_effect.GetDamageValue(), damage_effect.GetIsCritical(), this.pEnemyCorpse.transform);
				}
			}
		}

		/// <summary>
		/// First handler on both hit and death: plays the hit sound, blinks the material, shows
		/// sparks for physical damage dealt by a player, and shows the damage number.
		/// </summary>
		protected virtual void OnHitAndDie(MonoBehaviour damagedComponent, DamageEffect damage_effect, float applyedDamagePoint) {
			this.pFMODEventHandler.CommonHit(damage_effect);
			PriterixUtility.Blink(VFXStaticDataContainer.sSingleton.pEnemyBlinkerPrefab, this.pMaterialMedium);

			if (damage_effect.GetOwner() is PlayerBase && damage_effect.GetDamageType() ==  DamageTypesEnum.Physical) {
				if (this.effect_visualizer_component_.pHitVFXPos != null) {
					PlayerBase player = (PlayerBase)damage_effect.GetOwner();
					// The DAUGHTER_01 character gets a spark only on critical hits, via
					// CriticalSparkEffect; every other player character gets HitSparkEffect on
					// each physical hit.
					if (player.pPlayerDescription.pPlayerCharacterEnum != PlayerCharacterEnum.DAUGHTER_01) {
						PriterixUtility.HitSparkEffect(this.effect_visualizer_component_.pHitVFXPos, damage_effect.GetDirection(), damage_effect.GetIsCritical(), new Color(0.2f, 0.7f, 0.7f));
					} else if (damage_effect.GetIsCritical()) {
						PriterixUtility.CriticalSparkEffect(this.effect_visualizer_component_.pHitVFXPos, damage_effect.GetDirection(), new Color(0.2f, 0.7f, 0.7f));
					}
				} else {
					Debug.LogWarning("The " + this.GetType().Name + " HitVFXPos is null");
				}
			}

			UIStaticDataContainer.sSingleton.ShowEnemyDamageNotificationText(applyedDamagePoint, damage_effect, this.pTransform);
		}

		/// <summary>
		/// Release cleanup. UpdateChampionVisual runs after both champion lists are emptied, so it
		/// turns the champion visual off or releases the indicator. OnReleasing runs last so its
		/// callback sees the cleared state.
		/// </summary>
		protected void EnemyBase_OnReleasing(object sender, object parameter) {
			if (this.added_to_seek_manager_) {
				this.added_to_seek_manager_ = false;
				SeekManagerComponent.sSingleton.RemoveSeekable(this);
			}

			this.ClearChampionModifiers();
			this.ClearChampionPowers();
			this.UpdateChampionVisual();

			this.pSlowEffectComponent.OnReleaseUnregister(this.effect_receivers_, this.pStatsComponent);
			this.pPoisonEffectComponent.OnReleaseUnregister(this.effect_receivers_, this.pStatsComponent);
			this.pIsSpawned = false;
			this.OnReleasing();
		}

		/// <summary>
		/// The chance is rolled before the spawner null check, so the roll happens even without a
		/// spawner. On success a spawner is placed at the corpse and given the corpse and the enemy
		/// size.
		/// </summary>
		private void CorruptCorpse() {
			if (RandomUtility.TryChance(this.corrupted_corpse_chance_.GetValue()) && (this.dark_corpse_spawner_ != null)) {
				GameObject spawner = this.dark_corpse_spawner_.AcquireInstance(false);
				spawner.transform.position = this.pEnemyCorpse.transform.position;
				spawner.GetComponent<DarkCorpseSpawner>().RegisterCorpse(this.pEnemyCorpse, this.pEnemySize);
			}
		}

		/// <summary>
		/// A null LUT turns color grading off; any other sprite enables it with that LUT.
		/// </summary>
		public void SetColorGradeLUT(Sprite color_grade_lut) {
			this.pColorGradeLUT = color_grade_lut;

			if (this.pColorGradeLUT == null) {
				this.pMaterialMedium.DisableColorGrade();
			} else {
				this.pMaterialMedium.EnableColorGrade(this.pColorGradeLUT);
			}
		}

		/// <summary>
		/// Champion when any power or modifier is attached, otherwise a normal enemy.
		/// </summary>
		public virtual DamageOwnerCategoryEnum GetOwnerType() { return (this.pIsChampion) ? DamageOwnerCategoryEnum.Champion : DamageOwnerCategoryEnum.NormalEnemy; }

		public MonoBehaviour GetMainComponent() { return this; }

		/// <summary>
		/// Attaches a prefab instance under the enemy root at its origin and counts it toward
		/// pIsChampion; the champion visual changes only when UpdateChampionVisual is called.
		/// </summary>
		public void AddChampionPower(PrefabHandle power_prefab) {
			ChampionPowerParent power = power_prefab.AcquireInstance(false).GetComponent<ChampionPowerParent>();
			power.transform.SetParent(pTransform);
			power.transform.localPosition = Vector2.zero;
			power.Initialize(this);
			this.champion_powers_.Add(power);
		}

		public void AddChampionModifier(PrefabHandle modifier_prefab) {
			ChampionModifier modifier = modifier_prefab.AcquireInstance(false).GetComponent<ChampionModifier>();
			modifier.transform.SetParent(pTransform);
			modifier.transform.localPosition = Vector2.zero;
			modifier.Initialize(this);
			this.champion_modifiers_.Add(modifier);
		}

		/// <summary>
		/// Nullifies and removes from the front until empty, leaving the list ready for reuse.
		/// </summary>
		private void ClearChampionPowers() {
			while (this.champion_powers_.Count > 0) {
				var power = this.champion_powers_[0];
				power.Nullify();
				this.champion_powers_.RemoveAt(0);
			}
		}

		private void ClearChampionModifiers() {
			while (this.champion_modifiers_.Count > 0) {
				var modifier = this.champion_modifiers_[0];
				modifier.Nullify();
				this.champion_modifiers_.RemoveAt(0);
			}
		}

		/// <summary>
		/// Uses the champion visual effect component when the prefab has one, toggling it only on a
		/// change; otherwise a shared indicator prefab is acquired on becoming champion and
		/// released on losing that status.
		/// </summary>
		public void UpdateChampionVisual() {
			bool is_champion_now = this.pIsChampion;

			if (this.pChampionVisualEffect != null) {
				if (pChampionVisualEffect.pIsActive != is_champion_now) {
					this.pChampionVisualEffect.Activate(is_champion_now);
				}
			} else {
				if (is_champion_now) {
					if (this.champion_indicator_ == null) {
						this.champion_indicator_ = ChampionStaticDataContainer.sSingleton.pChampionIndicator.AcquireInstance(false).transform;
						this.champion_indicator_.SetParent(pTransform);
						this.champion_indicator_.localPosition = Vector3.zero;
					}
				} else {
					if (this.champion_indicator_ != null) {
						GameObjectUtility.Release(champion_indicator_.gameObject);
						this.champion_indicator_ = null;
					}
				}
			}
		}

		public SeekableType GetSeekableType() { return SeekableType.Enemy; }

		/// <summary>
		/// Requires the object to be active and enabled and currently visible, which excludes
		/// enemies that went off screen but remain registered with the seek manager.
		/// </summary>
		public virtual bool GetIsSeekableNow() {
			return this.isActiveAndEnabled && this.screen_visibility_component_.pIsVisible;
		}

		public Transform GetMoveTransform() { return this.pTransform; }

		/// <summary>
		/// Hits aim at the Body child, while movement uses the root transform.
		/// </summary>
		public Transform GetHitTransform() { return this.pBody.transform; }

		public float GetAgroModifier() { return 1.0f; }

		/// <summary>
		/// No-op by default; subclasses may react to being targeted.
		/// </summary>
		public virtual void NotifyBeingTargeted(bool state) { }
	}

	/// <summary>
	/// Closes BehaviourSymbolManager over EnemyBehaviourSymbolEnum for the behaviour_symbols_
	/// field.
	/// </summary>
	public class EnemyBehaviourSymbolManager : BehaviourSymbolManager<EnemyBehaviourSymbolEnum> { }
}
