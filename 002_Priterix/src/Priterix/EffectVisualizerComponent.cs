/*
 * Shows looping poison, fire and stun visuals on a unit while matching effects are active on its
 * EffectReceiver. Initialize_OnCreated registers this component as a handler, and the receiver
 * then reports starts and ends. Each visual has a counter, so overlapping effects of one kind
 * share a single pooled VFX instance. The instance is taken from CargoComponent when the count
 * goes from 0 to 1 and released when it returns to 0. Damage effects of poison type and Poison
 * effects feed the same poison counter.
 */
using UnityEngine;
using Priterix.Effect;
using Priterix.Player;
using Priterix.Castle;
namespace Priterix
{
	public class EffectVisualizerComponent : MonoBehaviour, IEffectHandler {

		[SerializeField]
		private EffectReceiver m_effectReceiver;

		[SerializeField]
		private Transform m_VFX;
		[SerializeField]
		private Transform m_BloodVFXPos;
		[SerializeField]
		private Transform m_HitVFXPos;
		[SerializeField]
		private Transform m_soul_sacrifice_pos;
		public Transform pBloodVFXPos
		{
			get{
				return m_BloodVFXPos;
			}
		}
		public Transform pHitVFXPos
		{
			get{
				return m_HitVFXPos;
			}
		}
		public Transform pSoulSacrificePos
		{
			get{
				return m_soul_sacrifice_pos;
			}
		}
		
		public void Initialize_OnCreated()
		{
			m_effectReceiver.RegisterEffectHandler(EffectEnum.Damage, this);
			m_effectReceiver.RegisterEffectHandler(EffectEnum.Poison, this);
			// Objects that carry a PlayerBase component are not registered for Halt, so they never
			// show the stun visual.
			if (GetComponent<PlayerBase>() == null)
			{
				m_effectReceiver.RegisterEffectHandler(EffectEnum.Halt, this);
			}
		}

		/// <summary>
		/// Resets the counters for a reused instance; VFX instances still attached are not released
		/// here.
		/// </summary>
		public void Initialize_OnAcquired()
		{
			m_activePoisonCount = 0;
			m_activeFireCount = 0;
			m_activeStunCount = 0;
		}
		
		private int m_activePoisonCount;
		private Transform m_activePoisonVFX;

		private int m_activeFireCount;
		private Transform m_activeFireVFX;

		private int m_activeStunCount;
		private Transform m_activeStunVFX;

		/// <summary>
		/// Example: a Poison effect starts and brings m_activePoisonCount to 1, which enables the
		/// poison VFX; a poison Damage effect then only raises it to 2. Damage types other than
		/// poison and fire show nothing.
		/// </summary>
		public void HandleEffectStart(IEffect effect)
		{
			if( effect.GetEffectType() == EffectEnum.Damage )
			{
				DamageTypesEnum damageType = (effect as DamageEffect).GetDamageType();
				switch( damageType )
				{
				case DamageTypesEnum.Poison:
					{
						m_activePoisonCount++;
						if( m_activePoisonCount == 1 )
						{
							EnablePoisonVFX();
						}
					}
					break;
				case DamageTypesEnum.Fire:
					{
						m_activeFireCount++;
						if( m_activeFireCount == 1)
						{
							EnableFireVFX();
						}
					}
					break;
				default:
					{
					}
					break;
				}
			}
			else if( effect.GetEffectType() == EffectEnum.Halt )
			{
				m_activeStunCount++;
				if( m_activeStunCount == 1)
				{
					EnableStunVFX();
				}
			}
			else if( effect.GetEffectType() == EffectEnum.Poison )
			{
				m_activePoisonCount++;
				if( m_activePoisonCount == 1 )
				{
					EnablePoisonVFX();
				}
			}

		}

		public void HandleEffectUpdate(IEffect effect)
		{
			
		}
		
		/// <summary>
		/// Each end lowers the counter its start raised, and a visual is released only when its
		/// count reaches exactly 0. Starts and ends must therefore come in pairs, or the visual
		/// stays on or is released early.
		/// </summary>
		public void HandleEffectEnd(IEffect effect)
		{
			if( effect.GetEffectType() == EffectEnum.Damage )
			{
				DamageTypesEnum damageType = (effect as DamageEffect).GetDamageType();
				switch( damageType )
				{
				case DamageTypesEnum.Poison:
					{
						m_activePoisonCount--;
						if( m_activePoisonCount == 0 )
						{
							DisablePoisonVFX();
						}
					}
					break;
				case DamageTypesEnum.Fire:
					{
						m_activeFireCount--;
						if( m_activeFireCount == 0 )
						{
							DisableFireVFX();
						}
					}
					break;
				default:
					{
					}
					break;
				}
			}
			else if( effect.GetEffectType() == EffectEnum.Halt )
			{
				m_activeStunCount--;
				if( m_activeStunCount == 0)
				{
					DisableStunVFX();
				}
			}
			else if( effect.GetEffectType() == EffectEnum.Poison )
			{
				m_activePoisonCount--;
				if( m_activePoisonCount == 0 )
				{
					DisablePoisonVFX();
				}
			}
		}

		public void EffectCanceled(IEffect effect)
		{
		}

		private void EnablePoisonVFX()
		{
			m_activePoisonVFX = CargoComponent.sSingleton.pPoisonVFXPrefabHandle.AcquireInstance(false).transform;
			// Parented under m_VFX at zero local position so the effect follows the unit.
			m_activePoisonVFX.parent = m_VFX;
			m_activePoisonVFX.localPosition = Vector3.zero;
			m_activePoisonVFX.GetComponent<Xft.XffectComponent>().Active();
		}

		private void DisablePoisonVFX()
		{
			// Unparented before it goes back to the pool, so it no longer moves with this unit.
			m_activePoisonVFX.parent = null;
			m_activePoisonVFX.GetComponent<Xft.XffectComponent>().DeActive();
			Valrarel.Pool.ObjectPool.sSingleton.ReleaseInstance(m_activePoisonVFX.gameObject, false);
			m_activePoisonVFX = null;
		}

		private void EnableStunVFX()
		{
			// Unlike poison and fire, the stun instance gets no XffectComponent Active or DeActive
			// calls.
			m_activeStunVFX = CargoComponent.sSingleton.pStunVFXPrefabHandle.AcquireInstance(false).transform;
			m_activeStunVFX.parent = m_VFX;
			m_activeStunVFX.localPosition = Vector3.zero;
		}
		
		private void DisableStunVFX()
		{
			m_activeStunVFX.parent = null;
			Valrarel.Pool.ObjectPool.sSingleton.ReleaseInstance(m_activeStunVFX.gameObject, false);
			m_activeStunVFX = null;
		}

		private void EnableFireVFX()
		{
			m_activeFireVFX = CargoComponent.sSingleton.pFireVFXPrefabHandle.AcquireInstance(false).transform;
			m_activeFireVFX.parent = m_VFX;
			m_activeFireVFX.localPosition = Vector3.zero;
			m_activeFireVFX.GetComponent<Xft.XffectComponent>().Active();
		}
		
		private void DisableFireVFX()
		{
			m_activeFireVFX.parent = null;
			m_activeFireVFX.GetComponent<Xft.XffectComponent>().DeActive();
			Valrarel.Pool.ObjectPool.sSingleton.ReleaseInstance(m_activeFireVFX.gameObject, false);
			m_activeFireVFX = null;
		}
	}
}
