/*
 * Drives the Lucy player character by tying focus energy, runes, decoys and a protective shield
 * onto the shared player base. Initialize_RunStart fetches and initializes the focus component,
 * subscribes the death and rune handlers and makes sure a profile record exists;
 * Initialize_LevelStart then starts the damage timer and subscribes the hit handler. Filling
 * energy adds the focus stat modifiers and refreshes ability slots 4 and 5, while depletion
 * removes them, refreshes slots 0 and 1 and tells the state machine focus has finished. Update
 * arms a shield once Lucy has gone unhit for the ward duration, and the next damage effect is
 * scaled by that shield, which then disarms itself.
 */
using UnityEngine;
using System.Collections.Generic;
using Valrarel.Data;
using Valrarel.UI;
using Priterix.King;
using Priterix.Animation;
using Priterix.Weapon;
using Priterix.Effect;
using Valrarel.Pool;
using Priterix.Rune;
using Priterix.UI;
using Priterix.Common;
using Priterix.Player;
using Priterix.AI;
using Priterix.Level;
using Valrarel.Handle;
using Valrarel.DB;

namespace Priterix.Player
{
	public class Lucy : PlayerBase, FocusBasedPlayer
	{
		[SerializeField]
		RangeWeaponComponent 				m_pAttackRangeWeapon;
		[SerializeField]
		CircleWeaponComponent 				m_sAttackWeapon;
		[SerializeField]
		FireRay 							m_fireRay;
		[SerializeField]
		LucySpeceficStatSet[] 				lucyStats; 

		public RangeWeaponComponent pPAttackRangeWeapon => m_pAttackRangeWeapon;
		public Priterix.Weapon.CircleWeaponComponent pSAttackWeapon => m_sAttackWeapon;
		public FireRay pFireRay => m_fireRay;
		/// <summary>
		/// Reads the modifier of the second focus modifier entry, so the array needs at least two
		/// entries.
		/// </summary>
		public float GetHealthModiferValue() => focusStatModifiers[1].modifier.pValue;

		FocusComponent mFocusComponent;

		public FocusComponent FocusComponent => mFocusComponent;
		public bool isInFocus() => mFocusComponent.isInFocus;

		[SerializeField]
		FocusModifierSet[] focusStatModifiers;

		[SerializeField] 
		private PrefabHandle DecoyHandle;
		/// <summary>
		/// Only one decoy exists at a time; spawning a new one first returns this one to the pool.
		/// </summary>
		private GameObject m_latestDecoy;

		[SerializeField]
		private List<CombatLayer> 					GoalLayersForArrow;

		private Record record_;
		private DataBase db_;

		public List<CombatLayer> getGoalLayersForArrow()
        {
			return GoalLayersForArrow;
        }



		/// <summary>
		/// Level time of the most recent hit; Update compares it against the ward duration to arm
		/// the shield.
		/// </summary>
		private float lastDamageTime;

        private void OnDeathHandler(MonoBehaviour damagedOwnerComponent, DamageEffect damageEffect, float applyedDamagePoint)
		{
			for (int i = 0; i < focusStatModifiers.Length; i++)
			{
				// Clears all modifiers on each focus stat rather than only the focus modifier, so
				// focus bonuses are dropped on death even if energy never depleted.
				pStatsComponent.FindStat(focusStatModifiers[i].stat).pModification.RemoveAllModifiers();
			}
		}

		[SerializeField]
		Valrarel.Data.StatNodeReference protectiveWardDuration;
		[SerializeField]
		Animator ShieldEffectAnimator;
		bool protectiveShieldIsActive = false;

		private float hpBeforeEnteringRange_;
		public float HPBeforeEnteringRage => hpBeforeEnteringRange_;
		public override void OnEnergyFilled()
		{
			// Health at the moment focus starts, exposed through HPBeforeEnteringRage.
			hpBeforeEnteringRange_ = pHealth.pPoint;
			for (int i = 0; i < focusStatModifiers.Length; i++)
			{
				pStatsComponent.FindStat(focusStatModifiers[i].stat).pModification.AddModifier(focusStatModifiers[i].modifier);
			}
			
			// Slots 4 and 5 are refreshed only when unlocked, whereas depletion refreshes slots 0
			// and 1 without checking.
			if(!pPlayerInputsController.GetAbilityDataPackage(4).IsLocked())
			{
				pPlayerInputsController.RaiseOnAbilityChanged(pPlayerInputsController.GetAbilityDataPackage(4));
			}
			if(!pPlayerInputsController.GetAbilityDataPackage(5).IsLocked())
			{
				pPlayerInputsController.RaiseOnAbilityChanged(pPlayerInputsController.GetAbilityDataPackage(5));
			}
		}

		public override void OnEnergyDepleted()
		{
			for (int i = 0; i < focusStatModifiers.Length; i++)
			{
				pStatsComponent.FindStat(focusStatModifiers[i].stat).pModification.RemoveModifier(focusStatModifiers[i].modifier);
			}

			pPlayerInputsController.RaiseOnAbilityChanged(pPlayerInputsController.GetAbilityDataPackage(0));
			pPlayerInputsController.RaiseOnAbilityChanged(pPlayerInputsController.GetAbilityDataPackage(1));
			// Pushed after the modifiers are gone, so states reacting to FinishFocus see the
			// unboosted stats.
			pHFSM.PushEvent((int)PlayerBehaviorTypeEnum.FinishFocus, this);
		}

		public void OnPrimaryAttackHit()
		{
			// Focus gain needs a Lucy_RageUse upgrade value above zero; the amount comes from the
			// matching Lucy stat.
			if(ppassiveAbilities.GetPassiveAbility(PlayableCharacterUpgradeEnum.Lucy_RageUse).statUpgradeAsset.GetValue() > 0.0f)
			{
				mFocusComponent.FillFocus(getLucySpecificStat(LucyStatsEnum.PrimaryAttFocusGain).GetValue());
			}
		}

		public void OnSecAttackHit()
		{
			if(ppassiveAbilities.GetPassiveAbility(PlayableCharacterUpgradeEnum.Lucy_RageUse).statUpgradeAsset.GetValue() > 0.0f)
			{
				mFocusComponent.FillFocus(getLucySpecificStat(LucyStatsEnum.SecondaryAttFocusGain).GetValue());
			}
		}

		public override void Initialize_LevelStart()
		{
			base.Initialize_LevelStart();
			// Starting the timer here means the shield can arm one ward duration after the level
			// begins, even with no hit.
			lastDamageTime = Time.GetTimeData(TimeType.Level).pTime;
			pHealth.OnHit += OnHitHandler;
		}

		void OnHitHandler(MonoBehaviour damagedOwnerComponent, DamageEffect damageEffect, float applyedDamagePoint)
		{
			lastDamageTime = Time.GetTimeData(TimeType.Level).pTime;
		}

		protected override void Initialize_RunStart()
		{
			base.Initialize_RunStart();

			// Links the primary weapon's animation events to the state machine before the focus
			// component is set up.
			m_pAttackRangeWeapon.GetComponent<AnimationEventToHFSMComponent>().Initialize(pHFSM);

			mFocusComponent = GetComponent<FocusComponent>();
			mFocusComponent.Initialize();

			pHealth.OnDie += OnDeathHandler;

			OnRuneChanged += OnRuneChangedHandler;

			db_ = ProfileDataComponent.sSingleton.pDB;

			// Looks the record up by name and creates it when absent, so record_ is non-null after
			// run start.
			record_ = db_.QueryByName("LucyFirstTimePlayed");
			if (record_ == null)
				record_ = db_.AddRecord("LucyFirstTimePlayed");
		}

		private void OnRuneChangedHandler(RuneSlotEnum slot, RuneComponentBase prev_rune, RuneComponentBase new_rune)
		{
			// The old rune is undone before the new one is applied, so swapping runes never stacks
			// both sets of modifiers.
			if (prev_rune != null)
			{
				RemoveOldRuneChanges(slot, prev_rune);
			}
			if (new_rune != null)
			{
				ApplyNewRuneChanges(slot, new_rune);
			}
		}

		private void ApplyNewRuneChanges(RuneSlotEnum slot, RuneComponentBase newRune)
		{
			var currentRuneData = pRuneDataContainer.GetRuneData(newRune.pRuneEnum);
			if (currentRuneData.modifiers != null && currentRuneData.modifiers.Length > 0)
			{
				ApplyRuneModifier(currentRuneData.modifiers);
			}

			if (currentRuneData.directModifiers != null && currentRuneData.directModifiers.Length > 0)
			{
				ApplyRuneDirectModifier(currentRuneData.directModifiers);
			}

			// Only RuneSlot0 has a slot effect, applying the rune's effect package to the primary
			// range weapon; other slots get modifiers alone.
			switch (slot)
			{
				case RuneSlotEnum.RuneSlot0:
					{
						ApplyRuneEffectPackage(pRuneDataContainer.GetRuneData(newRune.pRuneEnum).effectPackage, pPAttackRangeWeapon);
						break;
					}

				case RuneSlotEnum.RuneSlot1:
					{
						break;
					}

				case RuneSlotEnum.RuneSlot2:
					{
						break;
					}

				case RuneSlotEnum.RuneSlot3:
					{
						break;
					}
			}
		}

		private void RemoveOldRuneChanges(RuneSlotEnum slot, RuneComponentBase oldRune)
        {
			var currentRuneData = pRuneDataContainer.GetRuneData(oldRune.pRuneEnum);
			if (currentRuneData.modifiers != null && currentRuneData.modifiers.Length > 0)
			{
				RemoveRuneModifier(currentRuneData.modifiers);
			}

			if (currentRuneData.directModifiers != null && currentRuneData.directModifiers.Length > 0)
			{
				RemoveRuneDirectModifier(currentRuneData.directModifiers);
			}

			switch (slot)
			{
				case RuneSlotEnum.RuneSlot0:
					{
						// Mirrors the RuneSlot0 case when applying, resetting the primary range
						// weapon's effect package.
						ResetRuneEffectPackage(pPAttackRangeWeapon);
						break;
					}

				case RuneSlotEnum.RuneSlot1:
					{
						break;
					}

				case RuneSlotEnum.RuneSlot2:
					{
						break;
					}

				case RuneSlotEnum.RuneSlot3:
					{
						break;
					}
			}
		}

		public void SpawnDecoy()
		{
			if(m_latestDecoy != null)
			{
				ObjectPool.sSingleton.ReleaseInstance(m_latestDecoy);
			}
			m_latestDecoy = DecoyHandle.AcquireInstance();

			var decoy = m_latestDecoy.GetComponent<LucyDecoy>();

			decoy.SetPlayer(this);

			RuneComponentBase decoyRune = pRuneManager.GetRune(RuneSlotEnum.RuneSlot2);

			// Placed five units along the transform's forward axis from Lucy's position.
			m_latestDecoy.transform.position = pTransform.position + pTransform.transform.forward * 5.0f;
			
		}

		public void SpawnDecoy(Vector2 position)
		{
			if(m_latestDecoy != null)
			{
				ObjectPool.sSingleton.ReleaseInstance(m_latestDecoy);
			}
			m_latestDecoy = DecoyHandle.AcquireInstance();

			RuneComponentBase decoyRune = pRuneManager.GetRune(RuneSlotEnum.RuneSlot2);

			// The Vector2 converts to a Vector3 with z set to 0.
			m_latestDecoy.transform.position = position;
		}
		private void Update()
		{
			// The ward works only when the Lucy_ProtectiveWard upgrade value is at least 1.
			if (ppassiveAbilities.GetPassiveAbility(PlayableCharacterUpgradeEnum.Lucy_ProtectiveWard).statUpgradeAsset.GetValue() < 1.0f)
				return;
			// Example: a duration of 5 and a last hit at level time 12 arm the shield once the
			// time passes 17.
			if (!protectiveShieldIsActive && Time.GetTimeData(TimeType.Level).pTime > lastDamageTime + protectiveWardDuration.GetValue())
				ActivateProtectiveShield();
		}

		void ActivateProtectiveShield()
		{
			protectiveShieldIsActive = true;
			// Registers Shield as a condition that runs when a damage effect is applied to Lucy.
			pMainEffectReceiver.RegisterEffectApplyCondition(typeof(DamageEffect)
				, Shield);
			ShieldEffectAnimator.Play("ShieldEffect-Enabled");
		}

		/// <summary>
		/// Scales only the first damage that arrives, e.g. 20 damage times a consumption stat of
		/// 0.25 becomes 5, then unregisters itself, clears the active flag so Update can re-arm it,
		/// and returns true.
		/// </summary>
		bool Shield(IEffect effect)
		{
			var damageValue = ((DamageEffect)effect).GetDamageValue();
			((DamageEffect)effect).SetDamageValue(damageValue * getLucySpecificStat(LucyStatsEnum.ProtectiveWardDamageConsumption).GetValue());
			pMainEffectReceiver.UnregisterEffectApplyCondition(typeof(DamageEffect)
				, Shield);
			protectiveShieldIsActive = false;
			ShieldEffectAnimator.Play("ShieldEffect-Disabled");
			return true;
		}
		
		public Valrarel.Data.StatNodeReference getLucySpecificStat(LucyStatsEnum enumValue)
		{
			// Linear search over lucyStats, returning null when no entry matches.
			for(int i = 0; i < lucyStats.Length; i++)
			{
				if(lucyStats[i].EnumValue == enumValue)
					return lucyStats[i].StatValue;
			}
			return null;
		}

	}
}
