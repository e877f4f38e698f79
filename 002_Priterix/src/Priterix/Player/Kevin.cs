/*
 * Kevin is a player character built on PlayerBase that adds a vanish state, poison-scaled primary
 * attack damage, a hit-triggered dodge bonus and a frenzy component. Initialize_RunStart must run
 * before any hit or attack, because it looks up the frenzy component and the three stats that
 * OnHitConcentration and KevinPrimaryAttackAdaptEffect read. The attack states request an effect
 * adapter from GetKevinPrimaryAttackEffectAdapter, and the weapon calls it for each receiver it
 * hits. SetKevinState flips damage, push and seekability together and tells the input controller
 * which abilities to show.
 */
using Valrarel;
using ZenraRen;
using Priterix.Effect;
using Priterix.Level;
using Priterix.Utilities;
using UnityEngine;
using Priterix.Stat;
using Priterix.Weapon;

namespace Priterix.Player
{
	public class Kevin : PlayerBase
	{
		public Valrarel.Handle.PrefabHandle vanishEffectHandle;
		public Animator vanishEffectAnimator;
		/// <summary>
		/// Set from the children at run start; the attack states find their own instance in the
		/// same way.
		/// </summary>
		public KevinFrenzyComponent frenzyComponent;
		public Valrarel.Data.IStat PoisonAttackDamageStat;
		public Valrarel.Data.IStat ConcenterationDodgeBonusStat;
		public Valrarel.Data.IStat ConcenterationTimeBonusStat;

		[SerializeField]
		public CircleWeaponComponent m_primaryAttackMeleeWeapon;

		public CircleWeaponComponent pPrimaryAttackMeleeWeapon			{ get { return m_primaryAttackMeleeWeapon; } }
		[SerializeField]
		private RangeWeaponComponent m_secondaryAttackRangeWeapon;
		public RangeWeaponComponent pSecondaryAttackRangeWeapon				{ get { return m_secondaryAttackRangeWeapon; } }

		[SerializeField]
		private float m_rollStartSpeed;
		public float pRollStartSpeed				{ get { return m_rollStartSpeed; } }
		[SerializeField]
		private float m_rollStopAcceleration;
		public float pRollStopAcceleration			{ get { return m_rollStopAcceleration; } }

		// Tracks whether Kevin is in the evade or not.
		private bool _kevinIsInVanish = false;

		/// <summary>
		/// Holds the player time at which vanish last ended; -100 is written at run and level start
		/// as the value before any vanish has ended.
		/// </summary>
		public float pLastVanishTime				{ get; set; }

		/// <summary>
		/// Scales cumulatively and is not reset here: calling it twice with 1.2 leaves the roll
		/// speed at 1.44 times the serialized value.
		/// </summary>
		public void ChangeRollStartSpeed( float factor )
		{
			m_rollStartSpeed *= factor;
		}

		protected override void Initialize_RunStart()
		{
			base.Initialize_RunStart();

			frenzyComponent = GetComponentInChildren<KevinFrenzyComponent>();
			frenzyComponent.Initialize( this, pStatsComponent );

			PoisonAttackDamageStat = pStatsComponent.FindStat( Priterix.Stat.StatEnum.KevinPoisonStrikeDamageMultiplier );
			ConcenterationDodgeBonusStat = pStatsComponent.FindStat( Priterix.Stat.StatEnum.KevinConcenterationDodgeBonus );
			ConcenterationTimeBonusStat = pStatsComponent.FindStat( Priterix.Stat.StatEnum.KevinConcenterationTimeBonus );

			// Registers the dodge bonus so it runs whenever the player is hit.
			AddOnHitMethod( OnHitConcentration );
			_kevinIsInVanish = false;
			pLastVanishTime = -100.0f;
		}

		public override void Initialize_LevelStart()
		{
			base.Initialize_LevelStart();

			// SetKevinState(false) writes the current time into pLastVanishTime, so the -100 below
			// must come after it to restore the start value.
			SetKevinState( false );
			SetPlayerTransparency( 1.0f );
			pLastVanishTime = -100.0f;
		}

		/// <summary>
		/// Does nothing while the time bonus stat is 0 or negative. Otherwise it applies an
		/// additive DodgeChance modifier equal to the dodge bonus stat, passing the time bonus as
		/// the effect's first argument.
		/// </summary>
		public void OnHitConcentration( PlayerBase player )
		{
			if( ConcenterationTimeBonusStat.GetValue() > 0 )
			{
				StatModifierEffect effect = new StatModifierEffect( ConcenterationTimeBonusStat.GetValue(), new Valrarel.Data.StatModifier( Valrarel.Data.StatModifierType.Additive, ConcenterationDodgeBonusStat.GetValue(), 1 ), Priterix.Stat.StatEnum.DodgeChance );
				pMainEffectReceiver.ApplyEffect( effect, false );
			}
		}

		public EffectAdapterDelegate GetKevinPrimaryAttackEffectAdapter( PrePlayerEffectApply pre_apply, DamageDoneDelegate on_damage_done, Vector2 direction, Valrarel.Data.IStat normal_damage_stat, Valrarel.Data.IStat over_time_damage_stat, float push_speed, Valrarel.Data.IStat halt_duration_stat )
		{
			// The critical chance is read each time the weapon invokes the delegate, not when the
			// adapter is created, so crit changes made after EnableWeapon still apply.
			return delegate(EffectAssetBase effect_asset, EffectReceiver effect_reciever)
			{
				return KevinPrimaryAttackAdaptEffect( effect_asset, effect_reciever, pre_apply, on_damage_done, direction, normal_damage_stat, over_time_damage_stat, push_speed, halt_duration_stat, GetCriticalChance() );
			};
		}

		private IEffect KevinPrimaryAttackAdaptEffect( EffectAssetBase effect_asset, EffectReceiver effect_reciever, PrePlayerEffectApply pre_apply, DamageDoneDelegate on_damage_done, Vector2 direction, Valrarel.Data.IStat normal_damage_stat, Valrarel.Data.IStat over_time_damage_stat, float push_speed, Valrarel.Data.IStat halt_duration_stat, float critical_chance )
		{
			IEffect effect = AdaptEffect( effect_asset, effect_reciever, pre_apply, on_damage_done, direction, normal_damage_stat, over_time_damage_stat, push_speed, halt_duration_stat, critical_chance );

			// Damage is scaled only when both checks hold: the receiver already carries Poison and
			// the asset is a Damage effect. For example, 20 damage with a multiplier stat of 1.5
			// becomes 30.
			if( PriterixUtility.CheckForEffect( effect_reciever, EffectEnum.Poison ) == true
			 	&& effect_asset.GetEffectType() == EffectEnum.Damage )
			{
				(effect as DamageEffect).SetDamageValue( PoisonAttackDamageStat.GetValue() * (effect as DamageEffect).GetDamageValue() );
			}

			// pre_apply runs after the poison scaling, so it sees the final damage value.
			if( pre_apply != null )
			{
				pre_apply( effect, effect_reciever );
			}

			return effect;
		}

		public void SetKevinState( bool is_in_vanish )
		{
			_kevinIsInVanish = is_in_vanish;
			// All three flags are the inverse of the vanish flag, so entering vanish turns off
			// physical damage, pushing and being targeted, and leaving it restores them.
			pHealth.SetPhysicalDamageEnabled( !is_in_vanish );
			pPushComponent.pIsPushEnabled = !is_in_vanish;
			SetIsPlayerSeekable( !is_in_vanish );

			if( is_in_vanish == true )
			{
				pPlayerInputsController.RaiseOnAbilityChanged( pPlayerInputsController.GetAbilityDataPackage( (int)PlayerAbilityEnum.Kevin_ShadowDance ) );
				pPlayerInputsController.RaiseOnAbilityChanged( pPlayerInputsController.GetAbilityDataPackage( (int)PlayerAbilityEnum.Kevin_Execute) );
			}
			else
			{
				// Leaving vanish stamps the end time and restarts the roll ability timer before
				// the primary and fan-of-knives abilities are announced.
				pLastVanishTime = global::Time.pPlayer.pTime;
				pPlayerInputsController.GetAbilityDataPackage( (int)PlayerAbilityEnum.Kevin_Roll ).ResetStartTime();
				pPlayerInputsController.RaiseOnAbilityChanged( pPlayerInputsController.GetAbilityDataPackage( (int)PlayerAbilityEnum.Kevin_Primary ) );
				pPlayerInputsController.RaiseOnAbilityChanged( pPlayerInputsController.GetAbilityDataPackage( (int)PlayerAbilityEnum.Kevin_FanOfKnives) );
			}
		}

		public bool GetKevinState()
		{
			return _kevinIsInVanish;
		}
	}
}
