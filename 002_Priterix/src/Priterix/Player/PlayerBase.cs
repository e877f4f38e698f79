/*
 * The base of every playable character (Father, Kevin, Linda, Lucy, Mark, Cousin), as EnemyBase is
 * for the enemies. Initialize_RunStart gathers the character's components (effect receivers,
 * health, stats, movement, push, face direction, input, energy, runes, divine relics, shrines) and
 * starts its HFSM; Initialize_LevelStart readies it for each level. The attacks read their stats
 * here and build their effects through GetEffectAdapter, which adapts an effect asset to this
 * player's damage, push, halt and critical values. Hits and death become HFSM events and reach the
 * methods registered through AddOnHitMethod and AddOnDeathMethod. The schematics the character has
 * equipped (the character select's two slots) are worn through the run, at their level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Data;
using Valrarel.Pool;
using ZenraRen;
using Priterix.AI;
using Priterix.Animation;
using Priterix.DivineRelic;
using Priterix.Effect;
using Priterix.King;
using Priterix.Player.Input;
using Priterix.Rune;
using Priterix.Shrines;
using Priterix.Stat;
using Priterix.UI;
using Priterix.Utilities;
using Priterix.Weapon;
using Priterix.Workshop;

namespace Priterix.Player
{
	/// <summary>
	/// Each run calls Initialize_RunStart once, then Initialize_LevelStart once per level, and ends
	/// with CleanAndRelease. That last call returns the object to the pool, so a later run can
	/// reuse the same instance. Subclasses extend the protected Initialize_RunStart and may
	/// override the energy hooks.
	/// </summary>
	public abstract class PlayerBase : MonoBehaviour, ISeekable, ICharacter, IDamageOwner, ILuck
	{
		#region <HFSM events>

		// Event codes of the generated player HFSMs.
		public enum Behaviours
		{
			// MainParallel (and the halt state) to Die; Destructible pushes the same code on death.
			Die = 17,
			// Father's PrimaryAttack to PrimaryAttackTransition, carrying the next attack number.
			AbilityAnimationEnd = 133,
			// Stand Move to SoulInteraction, carrying the interactible and the interaction owner.
			CutSceneInteraction = 145,
		}

		#endregion </HFSM events>

		#region <serialized>

		/// <summary>
		/// Initialize_RunStart(PlayerDescription) replaces this before anything reads it. Its
		/// pPlayerCharacterEnum then keys the profile equipment, the level stat, the profile
		/// statistics and the direct rune modifiers.
		/// </summary>
		[SerializeField] private PlayerDescription player_description_ = new PlayerDescription();

		/// <summary>
		/// Each receiver is initialized at run start. The same list is then handed to push, stat
		/// modifier, halt, slow and poison handling and to the health component.
		/// </summary>
		[SerializeField] private List<EffectReceiver> effect_receivers_ = new List<EffectReceiver>();

		[SerializeField] private EffectReceiver main_effect_receiver_;

		[SerializeField] private SpriteRenderer visual_;

		/// <summary>
		/// SetPlayerTransparency sets the alpha of these. visual_ is handled separately only when
		/// it is not in this list, so it is never written twice.
		/// </summary>
		[SerializeField] private List<SpriteRenderer> sprite_renderers_ = new List<SpriteRenderer>();

		public SpriteRenderer shadowSpriteRenderer_;

		[SerializeField] private Transform vfx_;

		[SerializeField] private Transform camera_follow_point_;

		[SerializeField] private GameObject point_light_;

		[SerializeField] private RuneDataContainer rune_data_container_;

		[SerializeField] private PlayerPassiveAbilities passive_abilities_ = new PlayerPassiveAbilities();

		// The circle the level-up burst (LevelUpDamage) hits.
		[SerializeField] private CircleWeaponComponent level_up_weapon_;

		// Sprint speed is the move speed times this factor.
		[SerializeField] private float sprint_speed_factor_ = 1.5f;

		// Share of the move speed kept while attacking.
		public float primaryAttackMoveSpeedFactor;

		public float secondaryAttackMoveSpeedFactor;

		/// <summary>
		/// The target of the three SetFaceDirectionTo methods, which feed it the aim, input-aim or
		/// input-move direction from the input controller.
		/// </summary>
		public FaceDirectionComponent mFaceFourDirectionComponent;

		public FaceDirectionComponent mPlayerGroundCursorArrow;

		// The player's centre, where followers such as relic visuals hang.
		public Transform centerRoot;

		#endregion </serialized>

		#region <components>

		/// <summary>
		/// Set by Initialize_RunStart, like all the component properties here, so they are null
		/// until that call. GetMoveTransform and the distance calculators read it.
		/// </summary>
		public Transform pTransform { get; private set; }

		/// <summary>
		/// Only a direct child named "Body". It may be null, in which case GetHitTransform falls
		/// back to pTransform and no animation event relay is hooked.
		/// </summary>
		public Transform pBody { get; private set; }

		// Where the character's effects play (the player itself when no point is set).
		public Transform pVFX
		{
			get { return this.vfx_ != null ? this.vfx_ : this.transform; }
		}

		// What the level camera follows (the player itself when no point is set).
		public Transform pCameraFollowPointTransform
		{
			get { return this.camera_follow_point_ != null ? this.camera_follow_point_ : this.transform; }
		}

		public SpriteRenderer pSpriteRenderer
		{
			get { return this.visual_; }
		}

		public EffectReceiver pMainEffectReceiver
		{
			get { return this.main_effect_receiver_; }
		}

		public HealthComponent pHealth { get; private set; }

		public StatComponent pStatsComponent { get; private set; }

		public MovementComponent pMovementComponent { get; private set; }

		public PushComponent pPushComponent { get; private set; }

		public HFSMComponent pHFSM { get; private set; }

		public DirectionalAnimationComponent pAnimation { get; private set; }

		public PlayerInputControllerManager pPlayerInputsController { get; private set; }

		// The energy the abilities spend (stamina, or Lucy's mana); a focus sits beside it on Linda and Lucy.
		public StaminaComponent pPlayerEnergyComponent { get; private set; }

		/// <summary>
		/// Initialized with this player at run start.
		/// </summary>
		public RuneManagerComponent pRuneManager { get; private set; }

		public RuneDataContainer pRuneDataContainer
		{
			get { return this.rune_data_container_; }
		}

		public PlayerPassiveAbilities ppassiveAbilities
		{
			get { return this.passive_abilities_; }
		}

		/// <summary>
		/// Initialized with pTransform at run start and pre-released in CleanAndRelease before the
		/// equipped items are removed.
		/// </summary>
		public DivineRelicContainerComponent pDivineRelicContainer { get; private set; }

		public ShrineEffectController pShrineEffectController { get; private set; }

		public InGameInteractionManager pInteractionManager { get; private set; }

		public Priterix.Player.AI.AIPlayerInputControllerComponent pAIComponent { get; private set; }

		public PlayerFMODEventHandler pFMODEventHandler { get; private set; }

		public PlayerDescription pPlayerDescription
		{
			get { return this.player_description_; }
		}

		#endregion </components>

		#region <state>

		/// <summary>
		/// This and the two start times below are reset to -100 by every Initialize_RunStart, so
		/// values from a previous run on a pooled instance do not carry over.
		/// </summary>
		public float pLatestPrimaryAttackStartTime { get; set; }

		public float pLatestSecondaryAttackStartTime { get; set; }

		public float pLatestAbilityStartTime { get; set; }

		/// <summary>
		/// Reset to 1 at run start.
		/// </summary>
		public int pNextAttackNumber { get; set; }

		/// <summary>
		/// False at each run start and changed only through SetSprintEnabled.
		/// </summary>
		public bool pSprintEnabled { get; private set; }

		public bool pHUDStaminaGlow { get; set; }

		/// <summary>
		/// Set true at run start. GetIsSeekableNow also requires the object to be active and the
		/// health to be alive.
		/// </summary>
		private bool is_seekable_;

		// The seek manager this player was added to (it belongs to the level).
		private SeekManagerComponent seek_manager_;

		/// <summary>
		/// The level value last seen. LevelStat_OnInvalidate compares the new value against it to
		/// detect a rise.
		/// </summary>
		private float last_level_;

		/// <summary>
		/// Looked up with inactive children included, so a disabled visualizer is still found.
		/// </summary>
		private LevelUpVisualizer level_up_visualizer_;

		// The item instances of the equipped schematics, worn from the run's start to its end.
		private readonly List<EquippableItemBase> equipped_items_ = new List<EquippableItemBase>();

		#endregion </state>

		#region <stats>

		/// <summary>
		/// These are looked up once per run by FindStat. The getters below call GetValue on every
		/// use, so they reflect the modifiers in place at that moment.
		/// </summary>
		private IStat move_speed_stat_;
		private IStat primary_attack_speed_stat_;
		private IStat secondary_attack_speed_stat_;
		private IStat primary_attack_damage_stat_;
		private IStat secondary_attack_damage_stat_;
		private IStat primary_attack_push_speed_stat_;
		private IStat secondary_attack_push_speed_stat_;
		private IStat primary_attack_range_factor_stat_;
		private IStat secondary_attack_range_factor_stat_;
		private IStat energy_point_max_stat_;
		private IStat energy_regen_speed_factor_stat_;
		private IStat energy_use_speed_factor_stat_;
		private IStat critical_chance_stat_;
		private IStat critical_damage_stat_;
		private IStat roll_start_speed_stat_;
		/// <summary>
		/// Null when StatStaticDataContainer is absent or its Level stat for this character is not
		/// a PlayerLevelStat. In that case no level-up callback is registered.
		/// </summary>
		private PlayerLevelStat level_stat_;

		public float GetMoveSpeed() { return this.move_speed_stat_.GetValue(); }

		/// <summary>
		/// For example, a move speed of 4 and the default factor 1.5 give a sprint speed of 6.
		/// </summary>
		public float GetSprintSpeed() { return this.GetMoveSpeed() * this.sprint_speed_factor_; }

		// The attack speed stats count attacks per second.
		public float GetDelayBetweenPrimaryAttacks() { return 1f / this.primary_attack_speed_stat_.GetValue(); }

		/// <summary>
		/// For example, 2 attacks per second give 0.5 seconds between attacks. A stat of 0 gives
		/// positive infinity.
		/// </summary>
		public float GetDelayBetweenSecondaryAttacks() { return 1f / this.secondary_attack_speed_stat_.GetValue(); }

		public IStat GetPrimaryAttackDamageStat() { return this.primary_attack_damage_stat_; }

		public IStat GetSecondaryAttackDamageStat() { return this.secondary_attack_damage_stat_; }

		public float GetPrimaryAttackPushSpeed() { return this.primary_attack_push_speed_stat_.GetValue(); }

		public float GetSecondaryAttackPushSpeed() { return this.secondary_attack_push_speed_stat_.GetValue(); }

		public float GetPrimaryAttackRangeFactor() { return this.primary_attack_range_factor_stat_.GetValue(); }

		public float GetSecondaryAttackRangeFactor() { return this.secondary_attack_range_factor_stat_.GetValue(); }

		public float GetEnergyPointMax() { return this.energy_point_max_stat_.GetValue(); }

		public float GetEnergyRegenSpeedFactor() { return this.energy_regen_speed_factor_stat_.GetValue(); }

		public float GetEnergyUseSpeedFactor() { return this.energy_use_speed_factor_stat_.GetValue(); }

		// In percent: 100 always hits critically.
		public float GetCriticalChance() { return this.critical_chance_stat_.GetValue(); }

		public float GetRollStartSpeed() { return this.roll_start_speed_stat_.GetValue(); }

		/// <summary>
		/// May be null (see level_stat_).
		/// </summary>
		public PlayerLevelStat GetPlayerLevel() { return this.level_stat_; }

		// The loot his kills drop reads it (LootDropperComponent): a drop's chance is multiplied by it.
		public IStat GetLuckStat() { return this.pStatsComponent.FindStat(StatEnum.Luck); }

		#endregion </stats>

		#region <events>

		/// <summary>
		/// Raised through RaiseOnRuneChanged with the slot, the previous rune and the new rune.
		/// </summary>
		public event Action<RuneSlotEnum, RuneComponentBase, RuneComponentBase> OnRuneChanged;

		public event PlayerMovementEventDelegate OnStartedMoving;

		public event PlayerMovementEventDelegate OnStoppedMoving;

		/// <summary>
		/// These three are private, so outside code reaches them only through the Add and Remove
		/// methods below.
		/// </summary>
		private event PlayerMovementEventDelegate on_hit_methods_;

		/// <summary>
		/// Invoked by the damage callback that AdaptEffect builds, after the attack's own callback.
		/// The is_dead flag is not passed on to these.
		/// </summary>
		private event DamageNotificationDelegate on_damage_done_methods_;

		/// <summary>
		/// Invoked at the end of every Initialize_LevelStart, after the seek manager has been
		/// joined.
		/// </summary>
		private event Action on_new_level_start_methods_;

		// Index 0: called when the player enters the dead state; index 1: on its first update.
		private readonly List<Action>[] on_death_methods_ = { new List<Action>(), new List<Action>() };

		public void RaiseOnRuneChanged(RuneSlotEnum slot, RuneComponentBase prev_rune, RuneComponentBase new_rune)
		{
			// The null check lets these raise methods run with no subscribers.
			if (this.OnRuneChanged != null)
			{
				this.OnRuneChanged(slot, prev_rune, new_rune);
			}
		}

		public void RaiseOnStartedMoving()
		{
			if (this.OnStartedMoving != null)
			{
				this.OnStartedMoving(this);
			}
		}

		public void RaiseOnStoppedMoving()
		{
			if (this.OnStoppedMoving != null)
			{
				this.OnStoppedMoving(this);
			}
		}

		/// <summary>
		/// The methods added here are called from OnHit with this player as the argument.
		/// </summary>
		public void AddOnHitMethod(PlayerMovementEventDelegate method)
		{
			this.on_hit_methods_ += method;
		}

		public void RemoveOnHitMethod(PlayerMovementEventDelegate method)
		{
			this.on_hit_methods_ -= method;
		}

		public void AddDamageDoneMethod(DamageNotificationDelegate method)
		{
			this.on_damage_done_methods_ += method;
		}

		public void RemoveDamageDoneMethod(DamageNotificationDelegate method)
		{
			this.on_damage_done_methods_ -= method;
		}

		public void AddOnNewLevelStartMethod(Action method)
		{
			this.on_new_level_start_methods_ += method;
		}

		public void RemoveOnNewLevelStartMethod(Action method)
		{
			this.on_new_level_start_methods_ -= method;
		}

		/// <summary>
		/// A list, unlike the delegate events, so the same method added twice runs twice, and
		/// Remove takes out only its first occurrence.
		/// </summary>
		public void AddOnDeathMethod(Action method, bool on_dead_state_update)
		{
			this.on_death_methods_[on_dead_state_update ? 1 : 0].Add(method);
		}

		public void RemoveOnDeathMethod(Action method, bool on_dead_state_update)
		{
			this.on_death_methods_[on_dead_state_update ? 1 : 0].Remove(method);
		}

		/// <summary>
		/// Count is read on every pass, so a method added while the loop runs is also called in
		/// this same call.
		/// </summary>
		public void RaiseOnDeathMethods(bool on_dead_state_update)
		{
			List<Action> methods = this.on_death_methods_[on_dead_state_update ? 1 : 0];
			for (int i = 0; i < methods.Count; i++)
			{
				methods[i]();
			}
		}

		#endregion </events>

		#region <initialization>

		/// <summary>
		/// The description is stored first because Initialize_RunStart reads its character. Items
		/// are equipped once the components exist. The HFSM is initialized last, when everything it
		/// may use is in place.
		/// </summary>
		public void Initialize_RunStart(PlayerDescription player_description)
		{
			this.player_description_ = player_description;

			this.Initialize_RunStart();
			this.EquipItems();

			this.pHFSM.InitializeHFSM();
		}

		/// <summary>
		/// Equips nothing when there is no profile or no equipment for this character. Each of the
		/// two slots is equipped independently, and an empty slot is skipped.
		/// </summary>
		private void EquipItems()
		{
			ProfileDataComponent profile = ProfileDataComponent.sSingleton;
			CharacterEquipementData equipment = profile != null ? profile.GetCharacterEquipment(this.player_description_.pPlayerCharacterEnum) : null;
			if (equipment == null)
			{
				return;
			}

			foreach (SchematicInventoryItemAsset schematic in new[] { equipment.ItemSlot1, equipment.ItemSlot2 })
			{
				if (schematic != null)
				{
					// A child of the player, so that it stays with him from level to level.
					EquippableItemBase item = schematic.AcquireItemInstance(false).GetComponent<EquippableItemBase>();
					// With worldPositionStays false, the instance keeps its local position,
					// rotation and scale relative to the player.
					item.transform.SetParent(this.transform, false);
					// Equipped at the schematic's item level. The instance is recorded so that
					// CleanAndRelease can unequip it.
					item.Equip(this, schematic.pItemLevel);
					this.equipped_items_.Add(item);
				}
			}
		}

		// The characters add their own parts after calling this.
		protected virtual void Initialize_RunStart()
		{
			this.pTransform = this.GetComponent<Transform>();
			this.pBody = this.pTransform.FindChild("Body");

			for (int i = 0; i < this.effect_receivers_.Count; i++)
			{
				// The receivers are initialized before any component that is handed the list
				// below.
				this.effect_receivers_[i].Initialize();
			}

			// StatComponent and the animation component come from children; most other parts are
			// taken from this object itself.
			this.pStatsComponent = this.GetComponentInChildren<StatComponent>();
			this.pHealth = this.GetComponent<HealthComponent>();
			this.pMovementComponent = this.GetComponent<MovementComponent>();
			this.pPushComponent = this.GetComponent<PushComponent>();
			this.pHFSM = this.GetComponent<HFSMComponent>();
			this.pAnimation = this.GetComponentInChildren<DirectionalAnimationComponent>();
			this.pPlayerInputsController = this.GetComponent<PlayerInputControllerManager>();
			this.pPlayerEnergyComponent = this.GetComponent<StaminaComponent>();
			this.pRuneManager = this.GetComponent<RuneManagerComponent>();
			this.pDivineRelicContainer = this.GetComponent<DivineRelicContainerComponent>();
			this.pShrineEffectController = this.GetComponentInChildren<ShrineEffectController>();
			this.pInteractionManager = this.GetComponent<InGameInteractionManager>();
			this.pAIComponent = this.GetComponentInChildren<Priterix.Player.AI.AIPlayerInputControllerComponent>();
			this.pFMODEventHandler = this.GetComponentInChildren<PlayerFMODEventHandler>();
			this.level_up_visualizer_ = this.GetComponentInChildren<LevelUpVisualizer>(true);

			this.move_speed_stat_ = this.pStatsComponent.FindStat(StatEnum.MoveSpeed);
			this.primary_attack_speed_stat_ = this.pStatsComponent.FindStat(StatEnum.PrimaryAttackSpeed);
			this.secondary_attack_speed_stat_ = this.pStatsComponent.FindStat(StatEnum.SecondaryAttackSpeed);
			this.primary_attack_damage_stat_ = this.pStatsComponent.FindStat(StatEnum.PrimaryAttackDamage);
			this.secondary_attack_damage_stat_ = this.pStatsComponent.FindStat(StatEnum.SecondaryAttackDamage);
			this.primary_attack_push_speed_stat_ = this.pStatsComponent.FindStat(StatEnum.PrimaryAttackPushSpeed);
			this.secondary_attack_push_speed_stat_ = this.pStatsComponent.FindStat(StatEnum.SecondaryAttackPushSpeed);
			this.primary_attack_range_factor_stat_ = this.pStatsComponent.FindStat(StatEnum.PrimaryAttackRangeFactor);
			this.secondary_attack_range_factor_stat_ = this.pStatsComponent.FindStat(StatEnum.SecondaryAttackRangeFactor);
			this.energy_point_max_stat_ = this.pStatsComponent.FindStat(StatEnum.EnergyPointMax);
			this.energy_regen_speed_factor_stat_ = this.pStatsComponent.FindStat(StatEnum.EnergyRegenSpeedFactor);
			this.energy_use_speed_factor_stat_ = this.pStatsComponent.FindStat(StatEnum.EnergyUseSpeedFactor);
			this.critical_chance_stat_ = this.pStatsComponent.FindStat(StatEnum.CritChance);
			this.critical_damage_stat_ = this.pStatsComponent.FindStat(StatEnum.CritDamage);
			this.roll_start_speed_stat_ = this.pStatsComponent.FindStat(StatEnum.RollStartSpeed);

			StatStaticDataContainer stat_container = StatStaticDataContainer.sSingleton;
			if (stat_container != null)
			{
				this.level_stat_ = stat_container.GetPlayerStat(this.player_description_.pPlayerCharacterEnum, StatEnum.Level) as PlayerLevelStat;
			}
			if (this.level_stat_ != null)
			{
				this.last_level_ = this.level_stat_.GetValue();
				// Unregistering before registering keeps a single callback when a pooled instance
				// starts another run. The health OnHit and OnDie subscriptions below use the same
				// pattern.
				this.level_stat_.UnregisterOnInvalidateCallBack(this.LevelStat_OnInvalidate);
				this.level_stat_.RegisterOnInvalidateCallback(this.LevelStat_OnInvalidate, false);
			}

			// Push and stat-modifier handling are used without a null check. Halt, slow and poison
			// are initialized only when their component exists.
			this.pPushComponent.InitializeOnCreated(this.effect_receivers_, this.pMovementComponent, this.pStatsComponent);
			this.GetComponent<StatModifierEffectHandlerComponent>().InitializeOnCreated(this.effect_receivers_, this.pStatsComponent);

			HaltEffectComponent halt_effect_component = this.GetComponent<HaltEffectComponent>();
			if (halt_effect_component != null)
			{
				halt_effect_component.InitializeOnCreated(this.effect_receivers_, this.pStatsComponent);
			}

			SlowEffectComponent slow_effect_component = this.GetComponent<SlowEffectComponent>();
			if (slow_effect_component != null)
			{
				slow_effect_component.InitializeOnCreated(this.effect_receivers_, this.pStatsComponent);
			}

			PoisonEffectComponent poison_effect_component = this.GetComponent<PoisonEffectComponent>();
			if (poison_effect_component != null)
			{
				poison_effect_component.InitializeOnCreated(this.effect_receivers_, this.pStatsComponent);
			}

			this.pHealth.Initialize_OnCreated(this, this.pStatsComponent, this.effect_receivers_, this.pHFSM);
			this.pHealth.OnHit -= this.OnHit;
			this.pHealth.OnHit += this.OnHit;
			this.pHealth.OnDie -= this.OnDie;
			this.pHealth.OnDie += this.OnDie;

			if (this.pBody != null)
			{
				AnimationEventToHFSMComponent animation_event_relay = this.pBody.GetComponent<AnimationEventToHFSMComponent>();
				if (animation_event_relay != null)
				{
					animation_event_relay.Initialize(this.pHFSM);
				}
			}

			// Every PlayerEnergyComponent on the object is initialized, for example a stamina and
			// a focus side by side.
			PlayerEnergyComponent[] energy_components = this.GetComponents<PlayerEnergyComponent>();
			for (int i = 0; i < energy_components.Length; i++)
			{
				energy_components[i].Initialize();
			}

			this.pRuneManager.Initialize(this);
			this.pDivineRelicContainer.InitializeOnCreated(this.pTransform);
			// The HUD listens for the abilities the input controller announces as it starts.
			UIParliament.sSingleton.InitializePlayerHUD(this);
			this.pPlayerInputsController.Initialize(this);

			// The AI input (cutscenes) hands control back to the normal input while its HFSM is idle.
			if (this.pAIComponent != null)
			{
				this.pAIComponent.Initialize();
			}

			// These run-state values are reset here because a pooled instance keeps whatever its
			// last run left.
			this.is_seekable_ = true;
			this.pSprintEnabled = false;
			this.pNextAttackNumber = 1;
			this.pLatestPrimaryAttackStartTime = -100f;
			this.pLatestSecondaryAttackStartTime = -100f;
			this.pLatestAbilityStartTime = -100f;
		}

		/// <summary>
		/// Resets the input and zeroes the movement speed, so no velocity carries into the new
		/// level. It then joins the level's seek manager and finally calls the new-level
		/// subscribers.
		/// </summary>
		public virtual void Initialize_LevelStart()
		{
			this.pPlayerInputsController.NewLevelInitialization();
			this.pMovementComponent.SetSpeed(Vector2.zero);

			// The seek manager belongs to the level, so the player joins each new one (once).
			if (SeekManagerComponent.sSingleton != null && this.seek_manager_ != SeekManagerComponent.sSingleton)
			{
				// The reference is kept so that a second call within the same level finds the same
				// manager and does not add the player twice.
				SeekManagerComponent.sSingleton.AddSeekable(this);
				this.seek_manager_ = SeekManagerComponent.sSingleton;
			}

			if (this.on_new_level_start_methods_ != null)
			{
				this.on_new_level_start_methods_();
			}
		}

		// Gives up the run's relics and returns the player to the pool (the game manager replaces it).
		public void CleanAndRelease()
		{
			// Teardown runs in reverse of setup, before the object goes back to the pool. It
			// leaves seeking, drops the level callback and releases the relics. It then unequips
			// the items, removes the HUD and clears the stat modifiers.
			if (this.seek_manager_ != null)
			{
				this.seek_manager_.RemoveSeekable(this);
			}
			// Cleared so that the next run's Initialize_LevelStart joins the seek manager again.
			this.seek_manager_ = null;

			if (this.level_stat_ != null)
			{
				this.level_stat_.UnregisterOnInvalidateCallBack(this.LevelStat_OnInvalidate);
			}

			this.pDivineRelicContainer.PreRelease();
			// Each item takes its effect back and returns to the pool.
			for (int i = 0; i < this.equipped_items_.Count; i++)
			{
				this.equipped_items_[i].UnEquip();
			}
			this.equipped_items_.Clear();
			UIParliament.sSingleton.FinalizePlayerHUD(this);
			this.pStatsComponent.RemoveAllStatsModifiers();

			ObjectPool.sSingleton.ReleaseInstance(this.gameObject, false);
		}

		#endregion </initialization>

		#region <health>

		private void OnHit(MonoBehaviour damaged_component, DamageEffect damage_effect, float applied_damage_point)
		{
			// Counted in the profile's statistics, by the damage's owner; the health's change is negative.
			if (ProfileDataComponent.sSingleton != null && damage_effect != null && damage_effect.GetOwner() != null)
			{
				// Negating the value records a positive amount: for example, an applied change of
				// -12 is counted as 12 for that owner type.
				ProfileDataComponent.sSingleton.pStats.AvatarReceivedDamage(this.player_description_.pPlayerCharacterEnum, damage_effect.GetOwner().GetOwnerType(), -applied_damage_point);
			}
			if (this.on_hit_methods_ != null)
			{
				this.on_hit_methods_(this);
			}
		}

		/// <summary>
		/// Death only pushes the HFSM Die event carrying the damage effect. The death methods are
		/// run separately, through RaiseOnDeathMethods.
		/// </summary>
		private void OnDie(MonoBehaviour damaged_component, DamageEffect damage_effect, float applied_damage_point)
		{
			if (this.pFMODEventHandler != null)
			{
				this.pFMODEventHandler.FMODEvent_Death();
			}

			this.pHFSM.PushEvent((int)Behaviours.Die, null, damage_effect);
		}

		public void SetPlayerHitable(bool value)
		{
			this.pHealth.SetPhysicalDamageEnabled(value);
		}

		// A health globe heals by a factor of the maximum health and gives back an amount of energy,
		// each scaled by the character's health-globe stat where it has one.
		public void HealthGlobeAcquired(float heal_factor, float energy_amount)
		{
			StatComponentEntry heal_factor_stat = this.pStatsComponent.FindStat(StatEnum.HG_HealFactor);
			StatComponentEntry energy_factor_stat = this.pStatsComponent.FindStat(StatEnum.HG_ManaFactor);

			// For example, a factor of 0.25 and a heal stat of 1.2 give 0.3. A character without
			// the stat uses 1.
			float heal = heal_factor * (heal_factor_stat == null ? 1f : heal_factor_stat.GetValue());
			float energy = energy_amount * (energy_factor_stat == null ? 1f : energy_factor_stat.GetValue());

			if (heal > 0f)
			{
				float point = this.pHealth.pPoint;
				this.pHealth.ChangePointByFactor(heal);
				// Counted in the profile's statistics (the session end's healed value).
				if (ProfileDataComponent.sSingleton != null)
				{
					// Records the real change in points, measured before and after, rather than
					// the requested factor.
					ProfileDataComponent.sSingleton.pStats.AvatarHealed(this.player_description_.pPlayerCharacterEnum, this.pHealth.pPoint - point);
				}
			}
			if (energy > 0f && this.pPlayerEnergyComponent != null)
			{
				this.pPlayerEnergyComponent.ChangePlayerEnergy(energy);
			}

			// Raised on every pickup, even when neither health nor energy changed.
			this.pHealth.RaiseOnHealthGlobeAcquired();
		}

		public void NotEnoughMana()
		{
			if (this.pFMODEventHandler != null)
			{
				this.pFMODEventHandler.FMODEvent_LowMana();
			}
		}

		// A stamina character has no use for these; the focus characters (Linda, Lucy) override them.
		public virtual void OnEnergyFilled() { }

		public virtual void OnEnergyDepleted() { }

		#endregion </health>

		#region <level>

		private void LevelStat_OnInvalidate(IStat stat)
		{
			float level = stat.GetValue();
			// For example, a level going from 3 to 4 plays the visualizer, while 4 to 4 does not.
			// last_level_ is updated in every case, so a drop followed by a rise shows again.
			if (level > this.last_level_ && this.level_up_visualizer_ != null && this.isActiveAndEnabled)
			{
				this.level_up_visualizer_.Visualize();
			}
			this.last_level_ = level;
		}

		// Called by the level-up animation: the burst hits the enemies around the player.
		public void LevelUpDamage()
		{
			if (this.level_up_weapon_ != null)
			{
				// The burst uses a zero direction and the primary attack's damage stat and push
				// speed, through the simplest adapter.
				this.level_up_weapon_.InstantDamage(this.GetEffectAdapter(Vector2.zero, this.GetPrimaryAttackDamageStat(), this.GetPrimaryAttackPushSpeed()));
			}
		}

		#endregion </level>

		#region <movement and look>

		public void SetSprintEnabled(bool value)
		{
			this.pSprintEnabled = value;
		}

		public void SetFaceDirectionToAimDirection()
		{
			this.mFaceFourDirectionComponent.SetDirection(this.pPlayerInputsController.pFaceAimDirection);
		}

		public void SetFaceDirectionToInputAimDirection()
		{
			this.mFaceFourDirectionComponent.SetDirection(this.pPlayerInputsController.pInputFaceAimDirection);
		}

		public void SetFaceDirectionToInputMoveDirection()
		{
			this.mFaceFourDirectionComponent.SetDirection(this.pPlayerInputsController.pInputMoveDirection);
		}

		public void SetPlayerTransparency(float alpha)
		{
			for (int i = 0; i < this.sprite_renderers_.Count; i++)
			{
				Color color = this.sprite_renderers_[i].color;
				color.a = alpha;
				this.sprite_renderers_[i].color = color;
			}

			if (this.visual_ != null && !this.sprite_renderers_.Contains(this.visual_))
			{
				Color color = this.visual_.color;
				color.a = alpha;
				this.visual_.color = color;
			}
		}

		public void SetPointLightState(bool state)
		{
			if (this.point_light_ != null)
			{
				this.point_light_.SetActive(state);
			}
		}

		public void SetIsPlayerSeekable(bool value)
		{
			this.is_seekable_ = value;
		}

		#endregion </movement and look>

		#region <abilities and runes>

		public void AbilityUsed(PlayerAbilityEnum ability)
		{
			// Counted in the profile's statistics (absent in a bare test scene).
			if (ProfileDataComponent.sSingleton != null)
			{
				ProfileDataComponent.sSingleton.pStats.AvatarAbilityUsed(this.player_description_.pPlayerCharacterEnum, ability);
			}
		}

		// Rune modifiers change this player's own stats.
		public void ApplyRuneModifier(StatEnumModifier[] modifiers)
		{
			for (int i = 0; i < modifiers.Length; i++)
			{
				this.pStatsComponent.AddModifier(modifiers[i]);
			}
		}

		public void RemoveRuneModifier(StatEnumModifier[] modifiers)
		{
			for (int i = 0; i < modifiers.Length; i++)
			{
				this.pStatsComponent.RemoveModifier(modifiers[i]);
			}
		}

		// Direct modifiers go straight to the character's stat assets, as the workshop rings do.
		public void ApplyRuneDirectModifier(StatEnumModifier[] modifiers)
		{
			for (int i = 0; i < modifiers.Length; i++)
			{
				// Each modifier goes to the stat that StatStaticDataContainer holds for this
				// character and that stat kind, not to pStatsComponent.
				StatStaticDataContainer.sSingleton.GetPlayerStat(this.player_description_.pPlayerCharacterEnum, modifiers[i].pStatEnum).pModification.AddModifier(modifiers[i].pStatModifier);
			}
		}

		public void RemoveRuneDirectModifier(StatEnumModifier[] modifiers)
		{
			for (int i = 0; i < modifiers.Length; i++)
			{
				StatStaticDataContainer.sSingleton.GetPlayerStat(this.player_description_.pPlayerCharacterEnum, modifiers[i].pStatEnum).pModification.RemoveModifier(modifiers[i].pStatModifier);
			}
		}

		public void ApplyRuneEffectPackage(EffectAssetPackage effect_package, IEffectPackageAcceptor acceptor)
		{
			// The acceptor keeps the rune's package until ResetRuneEffectPackage returns it to its
			// default.
			acceptor.SetEffectPackage(effect_package);
		}

		public void ResetRuneEffectPackage(IEffectPackageAcceptor acceptor)
		{
			acceptor.ChangeToDefaultEffectPackage();
		}

		#endregion </abilities and runes>

		#region <effects>

		public EffectAdapterDelegate GetEffectAdapter(Vector2 direction, IStat normal_damage_stat, float push_speed)
		{
			// All overloads end in AdaptAndPreApply. Parameters not given default to null, or to 0
			// for the push speed.
			return this.GetEffectAdapter(null, null, direction, normal_damage_stat, null, push_speed, null);
		}

		public EffectAdapterDelegate GetEffectAdapter(PrePlayerEffectApply pre_apply, DamageDoneDelegate on_damage_done, Vector2 direction, IStat normal_damage_stat, float push_speed = 0f)
		{
			return this.GetEffectAdapter(pre_apply, on_damage_done, direction, normal_damage_stat, null, push_speed, null);
		}

		public EffectAdapterDelegate GetEffectAdapter(PrePlayerEffectApply pre_apply, DamageDoneDelegate on_damage_done, Vector2 direction, IStat normal_damage_stat, IStat over_time_damage_stat, float push_speed, IStat halt_duration_stat = null)
		{
			return delegate (EffectAssetBase effect_asset, EffectReceiver effect_receiver)
			{
				// The critical chance is read when the delegate runs, once per receiver, so it
				// follows the stat at hit time. The next overload instead fixes the chance the
				// caller passes.
				return this.AdaptAndPreApply(effect_asset, effect_receiver, pre_apply, on_damage_done, direction, normal_damage_stat, over_time_damage_stat, push_speed, halt_duration_stat, this.GetCriticalChance());
			};
		}

		public EffectAdapterDelegate GetEffectAdapter(PrePlayerEffectApply pre_apply, DamageDoneDelegate on_damage_done, Vector2 direction, IStat normal_damage_stat, IStat over_time_damage_stat, float push_speed, IStat halt_duration_stat, float critical_chance)
		{
			return delegate (EffectAssetBase effect_asset, EffectReceiver effect_receiver)
			{
				return this.AdaptAndPreApply(effect_asset, effect_receiver, pre_apply, on_damage_done, direction, normal_damage_stat, over_time_damage_stat, push_speed, halt_duration_stat, critical_chance);
			};
		}

		// As GetEffectAdapter, with the direction worked out per receiver.
		public EffectAdapterDelegate GetDynamicDirectionEffectAdapter(PrePlayerEffectApply pre_apply, DamageDoneDelegate on_damage_done, DynamicEffectDirectionCalculatorDelegate direction_calculator, IStat normal_damage_stat, IStat over_time_damage_stat, float push_speed, IStat halt_duration_stat)
		{
			return delegate (EffectAssetBase effect_asset, EffectReceiver effect_receiver)
			{
				Vector2 direction = direction_calculator(effect_asset, effect_receiver);
				return this.AdaptAndPreApply(effect_asset, effect_receiver, pre_apply, on_damage_done, direction, normal_damage_stat, over_time_damage_stat, push_speed, halt_duration_stat, this.GetCriticalChance());
			};
		}

		// From the player towards the receiver.
		public DynamicEffectDirectionCalculatorDelegate GetSimplePlayerToEnemyDirectionCalculator()
		{
			return delegate (EffectAssetBase effect_asset, EffectReceiver effect_receiver)
			{
				// The Vector3 difference converts to Vector2, dropping z. If the receiver sits on
				// the player, the normalized result is the zero vector.
				Vector2 direction = effect_receiver.transform.position - this.pTransform.position;
				return direction.normalized;
			};
		}

		// Away from the line through line_point along line_direction, on the receiver's side.
		public DynamicEffectDirectionCalculatorDelegate GetLinePerpendicularDirectionCalculator(Vector2 line_point, Vector2 line_direction)
		{
			// The line direction turned 90 degrees counterclockwise: for example, (1,0) gives
			// (0,1).
			Vector2 perpendicular = new Vector2(-line_direction.y, line_direction.x).normalized;

			return delegate (EffectAssetBase effect_asset, EffectReceiver effect_receiver)
			{
				Vector2 to_receiver = (Vector2)effect_receiver.transform.position - line_point;
				// With line direction (1,0), a receiver at y = -2 from line_point gives a negative
				// dot product and so (0,-1). A receiver exactly on the line gets +perpendicular.
				return Vector2.Dot(to_receiver, perpendicular) >= 0f ? perpendicular : -perpendicular;
			};
		}

		private IEffect AdaptAndPreApply(EffectAssetBase effect_asset, EffectReceiver effect_receiver, PrePlayerEffectApply pre_apply, DamageDoneDelegate on_damage_done, Vector2 direction, IStat normal_damage_stat, IStat over_time_damage_stat, float push_speed, IStat halt_duration_stat, float critical_chance)
		{
			IEffect effect = this.AdaptEffect(effect_asset, effect_receiver, pre_apply, on_damage_done, direction, normal_damage_stat, over_time_damage_stat, push_speed, halt_duration_stat, critical_chance);

			if (pre_apply != null)
			{
				// pre_apply receives the finished effect and its receiver, so it can change the
				// effect before it is returned.
				pre_apply(effect, effect_receiver);
			}

			return effect;
		}

		// Builds one effect of an attack's package from this player's values; pre_apply is left to
		// the caller. Damage over time takes the over-time stat when one is given.
		protected IEffect AdaptEffect(EffectAssetBase effect_asset, EffectReceiver effect_receiver, PrePlayerEffectApply pre_apply, DamageDoneDelegate on_damage_done, Vector2 direction, IStat normal_damage_stat, IStat over_time_damage_stat, float push_speed, IStat halt_duration_stat, float critical_chance)
		{
			switch (effect_asset.GetEffectType())
			{
				case EffectEnum.Damage:
				{
					float damage = normal_damage_stat == null ? 0f : normal_damage_stat.GetValue();
					// A spread of ±20%: for example, a stat of 10 gives a uniform value between 8
					// and 12. A missing stat gives 0.
					damage = UnityEngine.Random.Range(damage * 0.8f, damage * 1.2f);

					// For example, a chance of 25 makes about one hit in four critical. Without a
					// critical damage stat, the factor is 1.
					bool is_critical = UnityEngine.Random.Range(0f, 100f) < critical_chance;
					float critical_factor = this.critical_damage_stat_ == null ? 1f : this.critical_damage_stat_.GetValue();

					// The attack's own callback runs first, then the player-wide damage-done
					// subscribers.
					DamageDoneDelegate damage_done = delegate (MonoBehaviour damaged_component, DamageEffect damage_effect, float applied_damage, bool is_dead)
					{
						if (on_damage_done != null)
						{
							on_damage_done(damaged_component, damage_effect, applied_damage, is_dead);
						}
						if (this.on_damage_done_methods_ != null)
						{
							this.on_damage_done_methods_(damaged_component, damage_effect, applied_damage);
						}
					};

					DamageEffect effect = ((DamageEffectAsset)effect_asset).CreateEffect(this, damage, damage_done, direction, 0f, -1, is_critical, critical_factor);

					if (effect.GetIsDOT() && over_time_damage_stat != null)
					{
						// A damage-over-time effect with an over-time stat takes that stat's plain
						// value, replacing the randomized damage.
						effect.SetDamageValue(over_time_damage_stat.GetValue());
					}

					return effect;
				}
				case EffectEnum.Push:
					return ((PushEffectAsset)effect_asset).CreateEffect(direction, push_speed);
				case EffectEnum.Halt:
					// Without a halt duration stat, the halt lasts 0.
					return ((HaltEffectAsset)effect_asset).CreateEffect(halt_duration_stat == null ? 0f : halt_duration_stat.GetValue());
				case EffectEnum.ModifyStat:
					return ((StatModifierEffectAsset)effect_asset).CreateEffect();
				case EffectEnum.Slow:
					return ((SlowEffectAsset)effect_asset).CreateEffect();
				case EffectEnum.Poison:
					return ((PoisonEffectAsset)effect_asset).CreateEffect();
			}

			// Reached by any effect type without a case above.
			throw new NotSupportedException();
		}

		#endregion </effects>

		#region <IDamageOwner>

		public DamageOwnerCategoryEnum GetOwnerType() { return DamageOwnerCategoryEnum.Player; }

		public MonoBehaviour GetMainComponent() { return this; }

		#endregion </IDamageOwner>

		#region <ISeekable>

		public SeekableType GetSeekableType() { return SeekableType.Player; }

		public bool GetIsSeekableNow()
		{
			// A player is seekable only while all three hold: active and enabled, not switched off
			// by SetIsPlayerSeekable, and alive.
			return this.isActiveAndEnabled && this.is_seekable_ && this.pHealth.pIsAlive;
		}

		public Transform GetMoveTransform() { return this.pTransform; }

		public Transform GetHitTransform() { return this.pBody != null ? this.pBody : this.pTransform; }

		/// <summary>
		/// A fixed agro modifier of 1. Being targeted changes nothing on the player.
		/// </summary>
		public float GetAgroModifier() { return 1.0f; }

		public void NotifyBeingTargeted(bool state) { }

		#endregion </ISeekable>

		public override string ToString()
		{
			// The character's name, or the class name while no description is set.
			return this.player_description_ == null ? this.GetType().Name : this.player_description_.pPlayerCharacterEnum.ToString();
		}
	}
}
