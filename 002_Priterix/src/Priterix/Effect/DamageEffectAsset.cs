/*
 * Holds the designer-set settings of a damage effect as a ScriptableObject and turns them into
 * runtime DamageEffect instances. CreateEffectAsset builds an asset from code by filling the same
 * serialized fields the inspector would. The CreateEffect overloads then combine those stored
 * settings with per-hit values such as the damage amount, direction and owner. The short overload
 * forwards to the full one with no owner-ignore time, owner id -1 and no critical hit.
 */
using UnityEngine;
using System;
using Valrarel.Utilities;

namespace Priterix.Effect
{
	[Serializable]
	public class DamageEffectAsset : EffectAssetBase
	{
		[SerializeField]
		private float duration_;
		[SerializeField]
		private float step_time_;
		[SerializeField]
		private DamageTypesEnum damage_type_;
		[SerializeField]
		private DamageRangeEnum damage_range_;

		//Cancel conditions
		[SerializeField]
		private int attack_hit_cancel_power_;
		[SerializeField]
		private bool can_shield_cancel_effect_;
		[SerializeField]
		private bool can_roll_cancel_effect_;

		public DamageTypesEnum pDamageType
		{
			get
			{
				return damage_type_;
			}
		}

		public DamageRangeEnum pDamageRange
		{
			get 
			{
				return damage_range_;
			}
		}

		/// <summary>
		/// The asset must come from ScriptableObject.CreateInstance rather than new, because the
		/// class derives from ScriptableObject through EffectAssetBase.
		/// </summary>
		public static DamageEffectAsset CreateEffectAsset (float duration, float step_time, DamageTypesEnum damage_type, int attack_cancel_power, bool is_melee_attack_ignorable, bool is_shield_ignorable, bool is_roll_ignorable, DamageRangeEnum damage_range)
		{
			DamageEffectAsset damage_effect_asset = ScriptableObject.CreateInstance<DamageEffectAsset> ();

			damage_effect_asset.duration_ = duration;
			damage_effect_asset.step_time_ = step_time;
			damage_effect_asset.damage_type_ = damage_type;
			damage_effect_asset.attack_hit_cancel_power_ = attack_cancel_power;
			damage_effect_asset.can_shield_cancel_effect_ = is_shield_ignorable;
			damage_effect_asset.can_roll_cancel_effect_ = is_roll_ignorable;
			damage_effect_asset.damage_range_ = damage_range;

			return damage_effect_asset;
		}

		/// <summary>
		/// Type, duration, step time, cancel flags and range come from this asset, and everything
		/// else is supplied per call. One asset can therefore produce many independent effects.
		/// </summary>
		public DamageEffect CreateEffect (IDamageOwner damage_owner, float damage_value, DamageDoneDelegate on_damage_done, Vector2 direction, float owner_ignore_duration, int owner_id, bool is_critical, float critical_factor)
		{
			DamageEffect effect = new DamageEffect (damage_owner, damage_type_, damage_value, on_damage_done, direction, duration_, step_time_, is_critical, critical_factor, attack_hit_cancel_power_, can_shield_cancel_effect_, can_roll_cancel_effect_, damage_range_, owner_ignore_duration, owner_id);

			return effect;
		}

		public DamageEffect CreateEffect (IDamageOwner damage_owner, float damage_value, DamageDoneDelegate on_damage_done, Vector2 direction, float loot_drop_factor)
		{
			return this.CreateEffect (damage_owner, damage_value, on_damage_done, direction, 0f, -1, false, 0f);
		}

		public override EffectEnum GetEffectType ()
		{
			return EffectEnum.Damage;
		}
	}
}
