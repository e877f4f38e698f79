/*
 * Tracks Kevin's frenzy stacks and turns them into attack bonuses and visuals. Stack changes are
 * written into a stat asset, and the stat's change callback caches the count and updates the
 * shadow objects and a weapon-trail color fade. Update clears the stacks once the frenzy duration
 * passes without a new stack. Reaching the maximum starts rune-driven extras that
 * MaxStackEffectEnd removes. Initialize must run before Update or the bonus getters, and
 * OnRelease_EventHandler undoes its subscriptions.
 */
using UnityEngine;
using Priterix;
using Priterix.GameManager;
using Priterix.VFX;
using Priterix.Stat;
using Priterix.Rune;
using Priterix.Effect;
using Priterix.Enemy;
using Valrarel.Pool;
using Valrarel.Data;

namespace Priterix.Player
{
	public class KevinFrenzyComponent : MonoBehaviour
	{
		[SerializeField]
		private int maxStackCount;
		private PlayerBase pOwner;

		public StatNodeReference frenzyLevel;
		[SerializeField]
		private SerializableStatAsset kevinFrenzyCount;
		/// <summary>
		/// Writes go to the stat asset only. Reads return current_stack_count_, which only
		/// OnStatChanged_EventHandler assigns, so a new count becomes visible once the stat reports
		/// the change.
		/// </summary>
		private int pCurrentStackCount
		{
			get { return current_stack_count_; }
			set { kevinFrenzyCount.SetValue(value); }
		}
		public float attackSpeedFactor;

		private IStat frenzyBonusUpgrade;
		private IStat frenzyDuration;
		[SerializeField]
		private int[] visual_effect_indices_;
		[SerializeField]
		private FlickeringShadowComponent[] visual_effects_;
		[SerializeField]
		private SpriteRenderer trail_;
		[SerializeField]
		private Color[] trail_colors_;
		[SerializeField]
		private float trail_color_change_duration_;
		private float weapon_lerp_start_time_;
		private bool visual_enable_;

		private float lastFrenzyAttackTime;

		private StatComponentEntry primaryAttackStat;

		private bool weapon_trail_color_transitioning_;
		private int frenzy_level_;
		/// <summary>
		/// True while the max-stack rune effects are active; it guards against starting or ending
		/// them twice.
		/// </summary>
		private bool maxStackEffectEnabled;
		private int current_stack_count_;
		private StatModifier hpRegenModifier;
		private StatModifier manaRegenModifier;

		[SerializeField]
		private Animator effect_animator_;

		private void OnStatChanged_EventHandler(IStat frenzy_stat)
		{
			// The previous count is kept so VisualizeEffects can tell whether the shadow level
			// rose.
			int prev = current_stack_count_; 
			current_stack_count_ = (int)frenzy_stat.GetValue();
			VisualizeEffects(prev, current_stack_count_);
		}

		/// <summary>
		/// Returns the multiplier 1 + upgrade × stacks × factor. The critical chance rune's factor
		/// wins over the damage rune's; otherwise attackSpeedFactor is used. For example, upgrade
		/// 1, 4 stacks and factor 0.05 give 1.2.
		/// </summary>
		public float GetCurrentAttackSpeedFrenzyBonus()
		{
			float _attSpdFactor = attackSpeedFactor;

			if (pOwner.pRuneManager.HasRune(RuneTypeEnum.KevinFrenzyStackCriticalChance))
			{
				_attSpdFactor = pOwner.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFrenzyStackCriticalChance).GetParameter("AttSpdFactor");
			}

			else if(pOwner.pRuneManager.HasRune(RuneTypeEnum.KevinFrenzyStackDamage))
			{
				_attSpdFactor = pOwner.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFrenzyStackDamage).GetParameter("AttSpdFactor");
			}

			return 1.0f + frenzyBonusUpgrade.GetValue() * pCurrentStackCount * _attSpdFactor;
		}
		/// <summary>
		/// Additive bonus, zero unless the critical chance rune is held; e.g. upgrade 1, 5 stacks
		/// and CritFactor 0.02 give 0.1.
		/// </summary>
		public float GetCurrentCritChanceFrenzyBonus()
		{
			float _critFactor = 0f;

			if (pOwner.pRuneManager.HasRune(RuneTypeEnum.KevinFrenzyStackCriticalChance))
			    {
				_critFactor = pOwner.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFrenzyStackCriticalChance).GetParameter("CritFactor");
			}
			else
				_critFactor = 0f;

			return frenzyBonusUpgrade.GetValue() * pCurrentStackCount * _critFactor;
		}

		/// <summary>
		/// Multiplier that stays at 1.0 without the damage rune; e.g. upgrade 1, 3 stacks and
		/// DmgFactor 0.1 give 1.3.
		/// </summary>
		public float GetCurrentDamageFrenzyBonus()
		{
			float _dmgFactor = 0f;

			if (pOwner.pRuneManager.HasRune(RuneTypeEnum.KevinFrenzyStackDamage))
			{
				_dmgFactor = pOwner.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFrenzyStackDamage).GetParameter("DmgFactor");
			}
			return 1.0f + frenzyBonusUpgrade.GetValue() * pCurrentStackCount * _dmgFactor;
		}

		public void Initialize(PlayerBase owner, StatComponent statComponent)
		{
			pOwner = owner;
			pCurrentStackCount = 0;

			maxStackEffectEnabled = false;
			visual_enable_ = true;

			kevinFrenzyCount.RegisterOnInvalidateCallback(OnStatChanged_EventHandler, false);
			frenzyBonusUpgrade = statComponent.FindStat(StatEnum.KevinFrenzyBonusUpgrade);
			frenzyDuration = statComponent.FindStat(StatEnum.KevinFrenzyDurationUpgrade);

			trail_colors_[0] = trail_.color;
			InitializeRunes();
		}

		public void UpdateTrailBaseColor(Color maxFrenzyColor)
		{
			trail_colors_[0] = trail_.color;
			trail_colors_[1] = maxFrenzyColor;
		}

		/// <summary>
		/// Pool release removes both the stat callback and the rune subscription; OnDestroy removes
		/// only the stat callback.
		/// </summary>
		public void OnRelease_EventHandler(object sender, object parameters)
		{
			kevinFrenzyCount.UnregisterOnInvalidateCallBack(OnStatChanged_EventHandler);
			pOwner.OnRuneChanged -= OnRunesChange;
		}

		void OnDestroy()
		{
			kevinFrenzyCount.UnregisterOnInvalidateCallBack(OnStatChanged_EventHandler);
		}

		public void AddFrenzyEffect()
		{
			// The count is clamped to maxStackCount. Every call refreshes the decay timer, but the
			// max-stack effects start only on the first arrival at the maximum.
			pCurrentStackCount = Mathf.Clamp(pCurrentStackCount + 1, 0, maxStackCount);
			lastFrenzyAttackTime = Time.pPlayer.pTime;
			if (pCurrentStackCount == maxStackCount && maxStackEffectEnabled == false)
			{
				maxStackEffectEnabled = true;
				MaxStackEffectStart();
			}
		}
		public void SetFrenzyToMax()
		{
			pCurrentStackCount = maxStackCount;
			lastFrenzyAttackTime = Time.pPlayer.pTime;
			if (pCurrentStackCount == maxStackCount && maxStackEffectEnabled == false)
			{
				maxStackEffectEnabled = true;
				MaxStackEffectStart();
			}
		}

		/// <summary>
		/// Decay example: with duration 3 and the last stack gained at time 10, the stacks clear
		/// after time 13. At max with the stay-until-hit rune, the stacks are kept until
		/// OnHitStackRemain clears them.
		/// </summary>
		void Update()
		{
			//Frenzy Stacking Effect Reset
			if (pCurrentStackCount != 0 && Time.pPlayer.pTime - lastFrenzyAttackTime > frenzyDuration.GetValue())
			{
				if(!maxStackEffectEnabled || !pOwner.pRuneManager.HasRune(RuneTypeEnum.KevinMaxFrenzyStayUntilHit))
				{
					pCurrentStackCount = 0;
					trail_.color = trail_colors_[0];
					if (maxStackEffectEnabled)
					{
						maxStackEffectEnabled = false;
						MaxStackEffectEnd();
					}
				}
			}

			if (weapon_trail_color_transitioning_)
			{
				UpdateWeaponTrailVisual();
			}

			if (maxStackEffectEnabled)
			{
				MaxStackEffectUpdate();
			}
		}

		public void SetFrenzyVisual(bool state)
		{
			visual_enable_ = state;
			VisualizeEffects(pCurrentStackCount, pCurrentStackCount);
		}

		private void SetShadowCount(int count)
		{
			for (int i = 0; i < visual_effects_.Length; ++i)
			{
				bool _active = (i < visual_effect_indices_.Length && i < count);
				visual_effects_[i].gameObject.SetActive(_active && visual_enable_);
			}
		}

		/// <summary>
		/// Counts the thresholds that are met. With indices {2,4,6}, prev 3 gives 1 and stack 4
		/// gives 2, so two shadows show and a trail fade begins; a drop only hides shadows.
		/// </summary>
		private void VisualizeEffects(int prev_stack, int stack)
		{
			int _count = 0, _prev_count = 0;
			for (int i = 0; i < visual_effects_.Length; ++i)
			{
				if (stack >= visual_effect_indices_[i])
					++_count;
				if (prev_stack >= visual_effect_indices_[i])
					++_prev_count;
			}

			SetShadowCount(_count);

			if (_prev_count < _count)
			{
				// Change weapon trail color
				ChangeWeaponTrailColor(_count);
			}
		}

		private void ChangeWeaponTrailColor(int frenzy_level)
		{
			weapon_trail_color_transitioning_ = true;
			frenzy_level_ = frenzy_level;
			weapon_lerp_start_time_ = Time.pPlayer.pTime;
		}

		private void UpdateWeaponTrailVisual()
		{
			// The target color is the base-to-max lerp at stacks/max, so 5 of 10 gives the
			// midpoint. Each frame moves the trail toward it by elapsed/duration, then snaps to it
			// once the duration passes; maxStackCount must be nonzero.
			float _trans_duration = Time.pPlayer.pTime - weapon_lerp_start_time_;
			if (_trans_duration < trail_color_change_duration_)
			{
				trail_.color = Color.Lerp(trail_.color, Color.Lerp(trail_colors_[0], trail_colors_[1], (float)current_stack_count_ / (float)maxStackCount), _trans_duration / trail_color_change_duration_);
			}
			else
			{
				trail_.color = Color.Lerp(trail_colors_[0], trail_colors_[1], (float)current_stack_count_ / (float)maxStackCount);
				weapon_trail_color_transitioning_ = false;
			}
		}

		public void InitializeRunes()
		{
			pOwner.OnRuneChanged += OnRunesChange;
			// Modifiers are fetched whether or not the runes are held, so they can be added and
			// removed later.
			hpRegenModifier = pOwner.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinMaxFrenzyHPRegen).GetModifier(StatEnum.HealthRegeneration);
			manaRegenModifier = pOwner.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinMaxFrenzyManaRegen).GetModifier(StatEnum.EnergyRegenSpeedFactor);
		}

		/// <summary>
		/// Only the removed rune is handled: its regen modifier or on-hit reset is stripped so it
		/// does not outlive the swap. A newly equipped rune takes effect at the next max-stack
		/// start.
		/// </summary>
		public void OnRunesChange(RuneSlotEnum slot, RuneComponentBase old_rune, RuneComponentBase rune)
		{
			if (old_rune != null)
			{
				if (old_rune.pRuneEnum == RuneTypeEnum.KevinMaxFrenzyHPRegen)
				{
					pOwner.pStatsComponent.FindStat(StatEnum.HealthRegeneration).pModification.RemoveModifier(hpRegenModifier);
				}

				if (old_rune.pRuneEnum == RuneTypeEnum.KevinMaxFrenzyManaRegen)
				{
					pOwner.pStatsComponent.FindStat(StatEnum.EnergyRegenSpeedFactor).pModification.RemoveModifier(manaRegenModifier);
				}

				if (old_rune.pRuneEnum == RuneTypeEnum.KevinMaxFrenzyStayUntilHit)
				{
					pOwner.RemoveOnHitMethod(OnHitStackRemain);
				}
			}
		}
		public bool CheckIsInMaxStack()
		{
			return this.maxStackEffectEnabled;
		}

		private void MaxStackEffectStart()
		{
			if (pOwner.pRuneManager.HasRune(RuneTypeEnum.KevinMaxFrenzyHPRegen))
			{
				pOwner.pStatsComponent.FindStat(StatEnum.HealthRegeneration).pModification.AddModifier(hpRegenModifier);
				effect_animator_.Play("HPRegenRune");
			}
			if (pOwner.pRuneManager.HasRune(RuneTypeEnum.KevinMaxFrenzyManaRegen))
			{
				pOwner.pStatsComponent.FindStat(StatEnum.EnergyRegenSpeedFactor).pModification.AddModifier(manaRegenModifier);
				effect_animator_.Play("ManaRegenRune");
			}
			if (pOwner.pRuneManager.HasRune(RuneTypeEnum.KevinMaxFrenzyStayUntilHit))
			{
				pOwner.AddOnHitMethod(OnHitStackRemain);
			}
		}

		private void MaxStackEffectUpdate()
		{
		}

		/// <summary>
		/// Resets the effect animation and removes whatever the currently held runes would have
		/// added.
		/// </summary>
		private void MaxStackEffectEnd()
		{
			effect_animator_.Play("Idle");
			if (pOwner.pRuneManager.HasRune(RuneTypeEnum.KevinMaxFrenzyHPRegen))
			{
				pOwner.pStatsComponent.FindStat(StatEnum.HealthRegeneration).pModification.RemoveModifier(hpRegenModifier);
			}
			if (pOwner.pRuneManager.HasRune(RuneTypeEnum.KevinMaxFrenzyManaRegen))
			{
				pOwner.pStatsComponent.FindStat(StatEnum.EnergyRegenSpeedFactor).pModification.RemoveModifier(manaRegenModifier);
			}
			if (pOwner.pRuneManager.HasRune(RuneTypeEnum.KevinMaxFrenzyStayUntilHit))
			{
				pOwner.RemoveOnHitMethod(OnHitStackRemain);
			}
		}

		/// <summary>
		/// Registered through AddOnHitMethod at max stack. It clears the stacks and ends the
		/// max-stack effects, which also unregisters it.
		/// </summary>
		private void OnHitStackRemain(PlayerBase player_)
		{
			pCurrentStackCount = 0;
			trail_.color = trail_colors_[0];
			maxStackEffectEnabled = false;
			MaxStackEffectEnd();
		}

	}
}
