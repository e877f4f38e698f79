/*
 * A focus-based player character. Its two range weapons report animation events to the HFSM. Runes
 * swap the weapons' shootables and the slow-area prefab by slot. The slow area and the slow trap
 * are each kept as a single pooled instance. Focus stat modifiers are added when energy fills and
 * removed when it depletes. Steady Aim is one additive modifier on PrimaryAttackDamage, attached
 * once in FirstUpdate unless locked. ProgressSteadyAim grows its value for up to six shots and
 * ResetSteadyAim zeroes it. FirstUpdate must run before ProgressSteadyAim, because it sets
 * LindaSteadyAimStat.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Valrarel.Pool;
using Priterix.Character;
using Priterix.Rune;
using Priterix.Stat;
using Priterix.Animation;
using Priterix.Effect;
using Priterix.TimeScale;
using Priterix.GameManager;
using Priterix.CameraManager;
using Priterix.Character.Daughter01.AbilitySlowArea;
using Valrarel.Handle;
using Valrarel.Data;

namespace Priterix.Player
{
    public class Linda : PlayerBase, FocusBasedPlayer {

        /// <summary>
        /// The cap on Steady Aim stacks. Calls to ProgressSteadyAim beyond this count add nothing.
        /// </summary>
        const int maxSteadyAimShots = 6;

        [SerializeField] RangeWeaponComponent m_pAttackRangeWeapon;
        public RangeWeaponComponent pPAttackRangeWeapon                     { get { return m_pAttackRangeWeapon; } }

        [SerializeField] private SpriteRenderer secondary_ability_target_marker_;
        public SpriteRenderer pSecondaryAbilityTargetMarker                 { get { return secondary_ability_target_marker_; } }

        /// <summary>
        /// A table of Linda-only stats, searched linearly by getLindaSpecificStat.
        /// </summary>
        [SerializeField] LindaSpeceficStatSet[] lindaStats;

        /// <summary>
        /// Each entry pairs a stat with a modifier. OnEnergyFilled adds the modifier,
        /// OnEnergyDepleted removes it, and OnDeathHandler clears those stats completely.
        /// </summary>
        [SerializeField] FocusModifierSet[] focusStatModifiers;

        [SerializeField] RangeWeaponComponent m_sAttackRangeWeapon;
        public RangeWeaponComponent pSAttackRangeWeapon                     { get { return m_sAttackRangeWeapon; } }

        FocusComponent mFocusComponent;

        [SerializeField] PrefabHandle defaultAbilitySlowAreaPrefabHandleAsset;
        /// <summary>
        /// The slow-area prefab in use. It holds the default unless a rune in slot 2 has replaced
        /// it.
        /// </summary>
        PrefabHandle m_abilitySlowAreaPrefabHandleAsset;
        /// <summary>
        /// Only one slow area exists at a time; spawning a new one releases the previous one to the
        /// pool.
        /// </summary>
        GameObject m_latestSpawnedAbilitySlowArea;

        [SerializeField] PrefabHandle slowTrapHandle;
        GameObject m_latestSlowArea;

        [SerializeField] List<CombatLayer> GoalLayersForArrow;

        bool steadyAimIsLocked_;
        public bool SteadyAimIsLocked { get { return steadyAimIsLocked_; } }
        int steadyAimProgress = 0;
        Valrarel.Data.StatNodeReference LindaSteadyAimStat;
        /// <summary>
        /// One modifier instance is kept for the whole run. Once it is attached, changing its
        /// pValue changes PrimaryAttackDamage directly.
        /// </summary>
        Valrarel.Data.StatModifier steadyAimModifier = new Valrarel.Data.StatModifier();

        [SerializeField] RemainingCooldownStatAsset ExplosiveCoolDown;
        [SerializeField] RemainingCooldownStatAsset RainOfArrowCoolDown;

        protected override void Initialize_RunStart() {
            base.Initialize_RunStart();

            m_pAttackRangeWeapon.GetComponent<AnimationEventToHFSMComponent>().Initialize(pHFSM);
            m_sAttackRangeWeapon.GetComponent<AnimationEventToHFSMComponent>().Initialize(pHFSM);

            mFocusComponent = GetComponent<FocusComponent>();

            // Every run starts with the default slow-area prefab, whatever a previous run's runes
            // set.
            m_abilitySlowAreaPrefabHandleAsset = defaultAbilitySlowAreaPrefabHandleAsset;

            // UnRegisterEvents removes this subscription.
            pHealth.OnDie += OnDeathHandler;
        }

        public void RegisterEvents(System.Object sender, System.Object parameter) {
            OnRuneChanged += OnRuneChangedHandler;
        }

        public void UnRegisterEvents(System.Object sender, System.Object parameter) {
            pHealth.OnDie -= OnDeathHandler;
            OnRuneChanged -= OnRuneChangedHandler;
        }

        public void FirstUpdate(System.Object sender, System.Object parameter) {
            // The lock state is read once. If Steady Aim is locked, the modifier is never
            // attached, so ProgressSteadyAim changes a value that affects no stat.
            steadyAimIsLocked_ = ppassiveAbilities.IsLocked(PlayableCharacterUpgradeEnum.Linda_SteadyAim);
            LindaSteadyAimStat = getLindaSpecificStat(LindaStatsEnum.SteadyAimDamageGain);
            steadyAimModifier.pType = StatModifierType.Additive;
            // Keeping the modifier when the owner is disabled stops the stacks from being dropped
            // by a disable.
            steadyAimModifier.pRemoveOnOwnerDisable = false;
            if (!steadyAimIsLocked_) 
                pStatsComponent.FindStat(StatEnum.PrimaryAttackDamage).pModification.AddModifier(steadyAimModifier);
        }

        /// <summary>
        /// The old rune is undone before the new one is applied, so a slot is reset to its default
        /// and then overridden. Null on either side means the slot was or becomes empty.
        /// </summary>
        private void OnRuneChangedHandler(RuneSlotEnum slot, RuneComponentBase prev_rune, RuneComponentBase new_rune) {
            if (prev_rune != null)
                RemoveOldRuneChanges(slot, prev_rune);
            if (new_rune != null)
                ApplyNewRuneChanges(slot, new_rune);
        }

        private void ApplyNewRuneChanges(RuneSlotEnum slot, RuneComponentBase newRune) {

            RuneData newRuneData = this.pRuneDataContainer.GetRuneData(newRune.pRuneEnum);

            // Apply Modifiers
            if (newRuneData.modifiers != null && newRuneData.modifiers.Length > 0) ApplyRuneModifier(newRuneData.modifiers);

            // Apply Direct Modifiers
            if (newRuneData.directModifiers != null && newRuneData.directModifiers.Length > 0) ApplyRuneDirectModifier(newRuneData.directModifiers);

            // Slot 0 drives the primary weapon, slot 1 the secondary weapon and slot 2 the
            // slow-area prefab. Slot 3 only contributes the stat modifiers above.
            switch (slot) {
                case RuneSlotEnum.RuneSlot0:
                    ApplyRuneEffectPackage(this.pRuneDataContainer.GetRuneData(newRune.pRuneEnum).effectPackage, this.pPAttackRangeWeapon);
                    this.pPAttackRangeWeapon.SetShootable(this.pRuneDataContainer.GetRuneData(newRune.pRuneEnum).GetEffectPrefabHandle(RuneEffectTypes.Shootable));
                    break;
                case RuneSlotEnum.RuneSlot1:
                    ApplyRuneEffectPackage(this.pRuneDataContainer.GetRuneData(newRune.pRuneEnum).effectPackage, this.pSAttackRangeWeapon);
                    this.pSAttackRangeWeapon.SetShootable(this.pRuneDataContainer.GetRuneData(newRune.pRuneEnum).GetEffectPrefabHandle(RuneEffectTypes.Shootable));
                    break;
                case RuneSlotEnum.RuneSlot2:
                    m_abilitySlowAreaPrefabHandleAsset = this.pRuneDataContainer.GetRuneData(newRune.pRuneEnum).GetEffectPrefabHandle(RuneEffectTypes.ExplosionObject);
                    break;
                case RuneSlotEnum.RuneSlot3:
                    break;
            }
        }

        private void RemoveOldRuneChanges(RuneSlotEnum slot, RuneComponentBase oldRune) {

            RuneData oldRuneData = this.pRuneDataContainer.GetRuneData(oldRune.pRuneEnum);

            // Remove old rune modifiers
            if (oldRuneData.modifiers != null && oldRuneData.modifiers.Length > 0) RemoveRuneModifier(oldRuneData.modifiers);

            // Remove old rune direct modifiers
            if (oldRuneData.directModifiers != null && oldRuneData.directModifiers.Length > 0) RemoveRuneDirectModifier(oldRuneData.directModifiers);

            // This mirrors ApplyNewRuneChanges slot by slot, restoring the weapon defaults or the
            // default slow-area prefab.
            switch (slot) {
                case RuneSlotEnum.RuneSlot0:
                    ResetRuneEffectPackage(this.pPAttackRangeWeapon);
                    this.pPAttackRangeWeapon.ResetShootable();
                    break;
                case RuneSlotEnum.RuneSlot1:
                    ResetRuneEffectPackage(this.pSAttackRangeWeapon);
                    this.pSAttackRangeWeapon.ResetShootable();
                    break;
                case RuneSlotEnum.RuneSlot2:
                    m_abilitySlowAreaPrefabHandleAsset = defaultAbilitySlowAreaPrefabHandleAsset;
                    break;
                case RuneSlotEnum.RuneSlot3:
                    break;
            }
        }

        /// <summary>
        /// RemoveAllModifiers clears every modifier on each listed stat, including ones that did
        /// not come from focusStatModifiers.
        /// </summary>
        void OnDeathHandler(MonoBehaviour damagedOwnerComponent, DamageEffect damageEffect, float applyedDamagePoint) {
            for (int i = 0; i < focusStatModifiers.Length; ++i)
                pStatsComponent.FindStat(focusStatModifiers[i].stat).pModification.RemoveAllModifiers();
        }

        /// <summary>
        /// Spawns at the player's position. The overload below takes an explicit position and
        /// otherwise works the same.
        /// </summary>
        public void SpawnAbilitySlowArea() {
            if (m_latestSpawnedAbilitySlowArea != null) ObjectPool.sSingleton.ReleaseInstance(m_latestSpawnedAbilitySlowArea);
            m_latestSpawnedAbilitySlowArea = m_abilitySlowAreaPrefabHandleAsset.AcquireInstance();

            // Apply rune effect if the rune exist
            var secRune = pRuneManager.GetRune(RuneSlotEnum.RuneSlot2);
            // With no rune in slot 2 the area uses its default package; otherwise the rune's
            // effect package is applied to the new area.
            if (secRune == null) {
                m_latestSpawnedAbilitySlowArea.GetComponent<LindaAbilitySlowAreaComponent>().ChangeToDefaultEffectPackage();
            }
            else {
                ApplyRuneEffectPackage(this.pRuneDataContainer.GetRuneData(pRuneManager.GetRune(RuneSlotEnum.RuneSlot2).pRuneEnum).effectPackage, m_latestSpawnedAbilitySlowArea.GetComponent<LindaAbilitySlowAreaComponent>());
                // The blood-magic rune makes each spawn cost 10% of max health as physical damage
                // to Linda. A max health of 200 costs 20. This happens only when slot 2 holds a
                // rune.
                if (pRuneManager.HasRune(RuneTypeEnum.LindaAbilityBloodMagic))
                    pMainEffectReceiver.ApplyEffect(new DamageEffect(this, DamageTypesEnum.Physical, pHealth.GetMaxHealthValue() * 0.10f, null, Vector2.zero, false, 1.0f, 0, false, false, DamageRangeEnum.Melee));
            }

            m_latestSpawnedAbilitySlowArea.transform.position = pTransform.position;

            // With the recharge rune, every spawn makes both secondary cooldowns available at
            // once.
            if (pRuneManager.HasRune(RuneTypeEnum.LindaAbilitySecondaryRecharge)) {
                ExplosiveCoolDown.ForceMakeAvailable();
                RainOfArrowCoolDown.ForceMakeAvailable();
            }
        }

        public bool isInFocus()
        {
           return mFocusComponent.isInFocus;
        }


        public bool rainOfArrowIsLocked()
        {
            // Rain of arrows is bound to ability package 3.
            return pPlayerInputsController.GetAbilityDataPackage(3).IsLocked();
        }

        public void SpawnAbilitySlowArea(Vector2 position) {
            if (m_latestSpawnedAbilitySlowArea != null) ObjectPool.sSingleton.ReleaseInstance(m_latestSpawnedAbilitySlowArea);
            m_latestSpawnedAbilitySlowArea = m_abilitySlowAreaPrefabHandleAsset.AcquireInstance();

            // Apply rune effect if the rune exist
            var secRune = pRuneManager.GetRune(RuneSlotEnum.RuneSlot2);
            if (secRune == null) {
                m_latestSpawnedAbilitySlowArea.GetComponent<LindaAbilitySlowAreaComponent>().ChangeToDefaultEffectPackage();
            }
            else {
                ApplyRuneEffectPackage(this.pRuneDataContainer.GetRuneData(pRuneManager.GetRune(RuneSlotEnum.RuneSlot2).pRuneEnum).effectPackage, m_latestSpawnedAbilitySlowArea.GetComponent<LindaAbilitySlowAreaComponent>());
                if (pRuneManager.HasRune(RuneTypeEnum.LindaAbilityBloodMagic))
                    pMainEffectReceiver.ApplyEffect(new DamageEffect(this, DamageTypesEnum.Physical, pHealth.GetMaxHealthValue() * 0.10f, null, Vector2.zero, false, 1.0f, 0, false, false, DamageRangeEnum.Melee));
            }

            m_latestSpawnedAbilitySlowArea.transform.position = position;

            if (pRuneManager.HasRune(RuneTypeEnum.LindaAbilitySecondaryRecharge)) {
                ExplosiveCoolDown.ForceMakeAvailable();
                RainOfArrowCoolDown.ForceMakeAvailable();
            }
        }

        /// <summary>
        /// Like the slow area, only the latest trap is kept; the previous one is released before a
        /// new one is acquired.
        /// </summary>
        public void SpwanSlowTrap()
        {
            if (m_latestSlowArea != null) ObjectPool.sSingleton.ReleaseInstance(m_latestSlowArea);
            m_latestSlowArea = slowTrapHandle.AcquireInstance();

            m_latestSlowArea.transform.position = pTransform.position;
        }

        /// <summary>
        /// Each focus modifier is added once per fill. OnEnergyDepleted removes the same instances.
        /// </summary>
        public override void OnEnergyFilled() {
            for (int i = 0; i < focusStatModifiers.Length; ++i)
                pStatsComponent.FindStat(focusStatModifiers[i].stat).pModification.AddModifier(focusStatModifiers[i].modifier);

            // Package 4 is announced only if it is unlocked. Depletion always announces package 1,
            // as shown below.
            if (!pPlayerInputsController.GetAbilityDataPackage(4).IsLocked())
                pPlayerInputsController.RaiseOnAbilityChanged(pPlayerInputsController.GetAbilityDataPackage(4));
        }

        public override void OnEnergyDepleted() {
            for (int i = 0; i < focusStatModifiers.Length; ++i)
                pStatsComponent.FindStat(focusStatModifiers[i].stat).pModification.RemoveModifier(focusStatModifiers[i].modifier);

            pPlayerInputsController.RaiseOnAbilityChanged(pPlayerInputsController.GetAbilityDataPackage(1));
        }

        /// <summary>
        /// Returns the first entry matching the enum, or null when none matches. Callers here call
        /// GetValue straight away, so a missing entry throws.
        /// </summary>
        public Valrarel.Data.StatNodeReference getLindaSpecificStat(LindaStatsEnum enumValue) {
            for (int i = 0; i < lindaStats.Length; ++i)
                if (lindaStats[i].EnumValue == enumValue)
                    return lindaStats[i].StatValue;

            return null;
        }//get linda specific stat

        public List<CombatLayer> getGoalLayersForArrow() { return GoalLayersForArrow; }

        public void OnPrimaryAttackHit() {
            // Each primary hit adds the configured amount of focus.
            mFocusComponent.FillFocus(getLindaSpecificStat(LindaStatsEnum.PrimaryAttFocusGain).GetValue());
        }

        public void OnSecAttackHit() {
            mFocusComponent.FillFocus(getLindaSpecificStat(LindaStatsEnum.SecondaryAttFocusGain).GetValue()); 
        }

        /// <summary>
        /// Each stack adds the current primary damage times the gain stat. With damage 10 and a
        /// gain of 0.1, each stack adds 1.0, for at most six stacks.
        /// </summary>
        public void ProgressSteadyAim() {
            if (steadyAimProgress < maxSteadyAimShots) {
                steadyAimProgress++;
                steadyAimModifier.pValue += GetPrimaryAttackDamageStat().GetValue() * LindaSteadyAimStat.GetValue();
            }
        }

        public void ResetSteadyAim() {
            // Setting the value to zero drops the bonus, but the modifier stays attached to the
            // stat.
            steadyAimProgress = 0;
            steadyAimModifier.pValue = 0.0f;
        }

        void Start() {

            // Only in editor mode does Start run FirstUpdate itself; in other modes this Start
            // does nothing.
            if (GameManagerComponent.sSingleton.pMode == GameModeEnum.EditorMode) {
                FirstUpdate(this, null);
            }
        }
    }
}
