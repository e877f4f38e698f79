/*
 * Data shapes for player stats: a delegate that computes an effect direction from an effect asset
 * and receiver, a serializable pairing of a stat with a modifier, and serializable pairs that map
 * each Linda- or Lucy-specific stat enum value to a stat node reference.
 */
using System;
using UnityEngine;

using Valrarel.Data;

using Priterix.Stat;
using Priterix.Effect;
using Priterix.UI;
using Priterix.Loot;
using Priterix.Player.AI;
using Priterix.LevelGeneration.Merovingian;
using Priterix.GameManager;
using Priterix.Save;

namespace Priterix.Player {
	public delegate Vector2 DynamicEffectDirectionCalculatorDelegate( EffectAssetBase effect_asset, EffectReceiver effect_receiver );
	[Serializable]
	public struct FocusModifierSet {
		public StatEnum stat;
		public StatModifier modifier;
	}
	[Serializable]
	public struct LindaSpeceficStatSet {
		public LindaStatsEnum EnumValue;
		public StatNodeReference StatValue;
	}
	/// <summary>
	/// Values are implicit, from 0 (FocusDepletion) to 19 (SoulSacrificeFocusFill); Unity
	/// serializes enums as numbers, so inserting a member renumbers stored entries after it.
	/// </summary>
	public enum LindaStatsEnum {
		FocusDepletion,
		AttackMoveSpeed,
		PrimaryAttFocusGain,
		PrimaryAttFocusUse,
		SecondaryAttFocusGain,
		SecondaryAttRadius,
		SecondaryAttCoolDown,
		TrapDuration,
		TrapRadius,
		TrapCooldown,
		TrapFocusUse,
		ROARadius,
		ROADuration,
		ROAFocusUse,
		Secondary01CoolDown,
		Trap01CoolDown,
		ROA01CoolDown,
		SteadyAimDamageGain,
		CullTheWeak,
		SoulSacrificeFocusFill
	}
	[Serializable]
	public struct LucySpeceficStatSet {
		public LucyStatsEnum EnumValue;
		public StatNodeReference StatValue;
	}
	/// <summary>
	/// Values run from 0 to 21; names match Linda's enum only in spelling, so FocusDepletion is 0
	/// in both, but TrapDuration is 7 for Linda and 5 for Lucy.
	/// </summary>
	public enum LucyStatsEnum {
		FocusDepletion,
		PrimaryAttFocusGain,
		SecondaryAttFocusGain,
		SecondaryAttRadius,
		SecondaryAttCoolDown,
		TrapDuration,
		TrapRadius,
		TrapCooldown,
		TrapFocusUse,
		ArcaneBlastRadius,
		ArcaneBlastDamage,
		ArcaneBlastFocusUse,
		SecondaryCoolDown,
		TrapCoolDown,
		ArcaneBlastCoolDown,
		FireRayDamage,
		FireRayFocusUse,
		SoulSacrificeHealAmount,
		TornadoManaUse,
		ProtectiveWardDamageConsumption,
		DecoyHP,
		DecoyManaUse
	}
}
