/*
 * Player type with a shield, melee and ranged weapons, status effects and a falling-sword attack.
 * States read its weapon components, shield speed factor and dash trails through read-only
 * properties. Initialize_RunStart runs base setup, caches the sword stats and wires the status
 * effect handler to the symbol manager. SwordFall then uses those cached stats and symbols to
 * spawn and arm a falling sword.
 */
using UnityEngine;
using Valrarel;
using Valrarel.Handle;
using Priterix.Weapon;
using Priterix.Player.Input;
using Priterix.GameManager;
using Priterix.Rune;
using Priterix.Effect;
using Priterix.Sound;
using Priterix.Stat;
using Priterix.VFX;
using Priterix.UI;
using Valrarel.Data;

namespace Priterix {
	namespace Player {
		public class Father : PlayerBase {

			#region <public>
			/// <summary>
			/// Shield flag stored in a serialized field; the getter and setter do no other work.
			/// </summary>
			public bool pIsShieldActive
			{
				get { return is_shield_active_; }
				set { is_shield_active_ = value; }
			}

			public Color pShieldStrokeColor
			{
				get { return shield_stroke_color_; }
				set { shield_stroke_color_ = value; }
			}

			public CircleWeaponComponent pPrimaryAttackMeleeWeapon
			{
				get { return m_primaryAttackMeleeWeapon; }
			}

			public CircleWeaponComponent pShieldSlamMeleeWeapon
			{
				get { return m_shieldSlamMeleeWeapon; }
			}

			public CircleWeaponComponent pShieldDashMeleeWeapon
			{
				get { return m_shieldDashMeleeWeapon; }
			}

			public RangeWeaponComponent pSecondaryAttackRangeWeapon
			{
				get { return m_secondaryAttackRangeWeapon; }
			}

			/// <summary>
			/// Multiplied with the move speed by the shield-in-move state each update.
			/// </summary>
			public float pShieldMoveSpeedFactor
			{
				get { return m_shieldMoveSpeedFactor;}
			}

			/// <summary>
			/// Takes a pooled or new instance from the prefab handle and places it at the VFX
			/// anchor plus a per-direction offset. Casting through Vector2 drops the anchor's z, so
			/// the effect always sits at z = 0.
			/// </summary>
			public void PlayShieldBlockVFX(DirectionEnum direction)
			{
				GameObject fx_object = m_shieldBlockVFXPrefabHandle.AcquireInstance(pool_only_: false);
				fx_object.transform.position = (Vector3)((Vector2)pVFX.position + m_shieldBlockVFXDirectionalOffset.GetOffset(direction));
			}

			/// <summary>
			/// Same placement as the other overload, but uses the prefab handle passed in instead
			/// of the default block effect.
			/// </summary>
			public void PlayShieldBlockVFX(DirectionEnum direction, PrefabHandle runeEffect)
			{
				GameObject fx_object = runeEffect.AcquireInstance(pool_only_: false);
                fx_object.transform.position = (Vector3)((Vector2)pVFX.position + m_shieldBlockVFXDirectionalOffset.GetOffset(direction));
            }

			public TrailingShadowComponent[] pShieldDashTrails
			{
				get { return shield_dash_trails_; }
			}

			public TrailingShadowComponent[] pShieldDashEffectTrails
			{
				get { return shield_dash_effect_trails_; }
			}

			public StatusEffectHandlerComponent pStatusEffectHandler
			{
				get { return status_effect_handler_; }
			}

			public StatusEffectSymbolManager pStatusEffectManager
			{
				get { return status_effect_manager_; }
			}

			#endregion </public>

			#region <protected>
			[SerializeField]
			private bool is_shield_active_;

			[SerializeField]
			private Color shield_stroke_color_;
			
			[SerializeField]
			public StatModifier shieldStatModifier;
			
			[SerializeField]
			public CircleWeaponComponent m_primaryAttackMeleeWeapon;

			[SerializeField]
			public CircleWeaponComponent m_shieldSlamMeleeWeapon;

			[SerializeField]
			public CircleWeaponComponent m_shieldDashMeleeWeapon;

			[SerializeField]
			public RangeWeaponComponent m_secondaryAttackRangeWeapon;

			[SerializeField]
			private float m_shieldMoveSpeedFactor;

			[SerializeField]
			private PrefabHandle m_shieldBlockVFXPrefabHandle;

			[SerializeField]
			private DirectionalOffset m_shieldBlockVFXDirectionalOffset;

			[SerializeField]
			private TrailingShadowComponent[] shield_dash_trails_;

			[SerializeField]
			private TrailingShadowComponent[] shield_dash_effect_trails_;

			/// <summary>
			/// Not serialized; found on the same GameObject in Initialize_RunStart, and used there
			/// and in SwordFall.
			/// </summary>
			private StatusEffectHandlerComponent status_effect_handler_;
			private StatusEffectSymbolManager status_effect_manager_;

			#endregion </protected>

			#region <private>
			protected override void Initialize_RunStart()
			{	
				// Base setup runs first, before the stat lookups that follow.
				base.Initialize_RunStart();
				InitializeSwordFall();

				status_effect_manager_ = GetComponent<StatusEffectSymbolManager>();
				status_effect_handler_ = GetComponent<StatusEffectHandlerComponent>();

				// The symbol manager is fetched just before this call, so the handler gets a set
				// reference.
				status_effect_handler_.InitializeOnCreated(pMainEffectReceiver, status_effect_manager_);
			}
			#endregion </private>

			#region <JohnSwordFall>
			/// <summary>
			/// Cached once by InitializeSwordFall, so SwordFall does no stat search per cast.
			/// </summary>
			private IStat johnSwordWaveDamage;
			private IStat johnSwordWaveRadius;
			private IStat johnSwordWaveRange;
			[SerializeField]
			private PrefabHandle fallingSwordHandle;

			public void InitializeSwordFall()
			{
				johnSwordWaveDamage = pStatsComponent.FindStat(StatEnum.JohnSwordWaveDamage);
				johnSwordWaveRadius = pStatsComponent.FindStat(StatEnum.JohnSwordWaveRadius);
				johnSwordWaveRange = pStatsComponent.FindStat(StatEnum.JohnSwordWaveRange);
			}

			/// <summary>
			/// Picks the sword prefab, decides the critical chance, builds an effect adapter from
			/// the wave damage stat, push speed and halt duration, then hands it with the target
			/// position and wave range to the FallingSword on the spawned object. The spawned
			/// prefab must carry a FallingSword component.
			/// </summary>
			public void SwordFall(Vector3 position, EffectAssetPackage effectPackage = null, float haltDuration = 0, float pushSpeed = 0)
			{
				GameObject go;
				// Owning this rune swaps in the rune's own prefab in place of the default falling
				// sword.
				if (pRuneManager.HasRune(RuneTypeEnum.JohnSwordFallBiggerRange))
				{
					go = pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnSwordFallBiggerRange).prefab_handle.AcquireInstance(pool_only_: false);
				}
				else
				{
					go = fallingSwordHandle.AcquireInstance(pool_only_: false);
				}

				float criticalChance = 0;

				// While this symbol is active the chance is fixed at 100, replacing the normal
				// value.
				if(status_effect_manager_.CheckSymbol(StatusEffectSymbolEnum.JohnHeavensGrace))
				{
					criticalChance = 100;
				}
				else
				{
					criticalChance = GetCriticalChance();
				}

				Debug.Log(criticalChance);
				// Halt duration is wrapped in a ConstStat, so the adapter sees a stat whose value
				// stays fixed at what was passed in.
				EffectAdapterDelegate effectAdapter = GetEffectAdapter(
					(PrePlayerEffectApply)null, (DamageDoneDelegate)null, 
					Vector2.zero, 
					johnSwordWaveDamage, (IStat)null, 
					pushSpeed, new ConstStat(haltDuration), 
					criticalChance
				);
				

				// effectPackage defaults to null; only a non-null package is forwarded to the
				// five-argument Initialize.
				if(effectPackage != null)
				{
					go.GetComponent<FallingSword>().Initialize(this, effectAdapter, position, johnSwordWaveRange.GetValue(), effectPackage);
				}
				else
				{
					go.GetComponent<FallingSword>().Initialize(this, effectAdapter, position, johnSwordWaveRange.GetValue());
				}
			}
			#endregion
		}
	}
}
