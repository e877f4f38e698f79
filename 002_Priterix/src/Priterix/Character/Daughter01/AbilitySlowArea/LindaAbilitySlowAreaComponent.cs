/*
 * Pooled slowing area that applies its effect package to each enemy entering its trigger.
 * Acquisition re-enables the component and trigger and rebinds player to the first game player.
 * OnTriggerOver cuts off the trigger and OnAnimationOver returns the object to the pool. On each
 * hit, Linda's runes pick extra flat damage, push speed or side effects for the effect adapter,
 * and the slow duration comes from slowEffecDuration_.
 */
using UnityEngine;
using Plugins.Physics;
using Priterix.Effect;
using Valrarel.Pool;
using Priterix.Stat;
using Priterix.Enemy;
using Priterix.GameManager;
using Valrarel.Data;
using Priterix.Player;
using Priterix.Rune;

namespace Priterix.Character.Daughter01.AbilitySlowArea
{
	/// <summary>
	/// The duty of this component is to provide a pool-able container for an slowing area around Linda
	/// </summary>
	public class LindaAbilitySlowAreaComponent : MonoBehaviour , IEffectPackageAcceptor
	{
		[SerializeField]
		StatNodeReference slowEffecDuration_;
		[SerializeField]
		StatNodeReference slowEffecRadius_;
		[SerializeField]
		StatModifier stat_modifier_;

		[SerializeField]
		EffectAssetPackage m_effectPackage;
		[SerializeField]
		EffectAssetPackage defaulEffectPackage;

		[SerializeField]
		TriggerComponent trigger_;

		[SerializeField]
		PlayerBase player;
		[SerializeField]
		Animator runeAdditionalAnimationHandler;


		public void Pool_OnCreated_EventHandler(object sender, object parameter)
		{

		}

		public void Pool_OnAcquired_EventHandler(object sender, object parameter)
		{
			this.enabled = true;
			trigger_.enabled = true;
			// Overwrites the serialized player, so rune checks always use the first player in the
			// game manager's list.
			player = GameManagerComponent.sSingleton.GetPlayers()[0];
		}
		

		public void Pool_OnReleasing_EventHandler(object sender, object parameter)
		{
			this.enabled = false;
		}

		void Update()
		{

		}

		public void OnAnimationOver()//Called by the end frame of animation
		{
			ObjectPool.sSingleton.ReleaseInstance(gameObject);
		}
		public void OnTriggerOver()//Called in order to stop the trigger from overhitting
		{
			trigger_.enabled =false;
		}
		public void Trigger_OnEnter_EventHandler(object sender, object parameter)
		{
			// Expects a Collider2D parameter; colliders without EnemyBase are ignored.
			EnemyBase _enemy = (parameter as Collider2D).GetComponent<EnemyBase>();

			if (_enemy == null)
				return;

			EffectReceiver _receiver = _enemy.GetComponentInChildren<EffectReceiver>();
			if (_receiver != null)
			{
				IStat _flatDamage = null;
				float _pushSpeed = 0f;

				// Only the first held rune in this order applies: blood magic, push, focus gain,
				// life drain. Blood magic sets flat damage to twice the character's base damage
				// stat, so 10 becomes 20.
				if (player.pRuneManager.HasRune(RuneTypeEnum.LindaAbilityBloodMagic))
				{
					_flatDamage = new ConstStat(StatStaticDataContainer.sSingleton.GetPlayerStat(player.pPlayerDescription.pPlayerCharacterEnum, StatEnum.BaseDamage).GetValue() * 2);
					_pushSpeed = player.pRuneDataContainer.GetRuneData(RuneTypeEnum.LindaAbilityBloodMagic).GetParameter("PushSpeed");
				} 
				else if (player.pRuneManager.HasRune(RuneTypeEnum.LindaAbilityPush))
				{
					_pushSpeed = player.pRuneDataContainer.GetRuneData(RuneTypeEnum.LindaAbilityPush).GetParameter("PushSpeed");
				}

				else if (player.pRuneManager.HasRune(RuneTypeEnum.LindaAbilityFocusGain))
				{
					(player as Linda).OnSecAttackHit();
				}

				else if (player.pRuneManager.HasRune(RuneTypeEnum.LindaAbilityLifeDrain))
				{
					// Flat damage is primary attack damage times HealGain, e.g. 40 × 0.25 = 10,
					// and HealthGlobeAcquired is also called with HealGain for every enemy hit.
					_flatDamage = new ConstStat(player.GetPrimaryAttackDamageStat().GetValue() * player.pRuneDataContainer.GetRuneData(RuneTypeEnum.LindaAbilityLifeDrain).GetParameter("HealGain"));
					player.HealthGlobeAcquired(player.pRuneDataContainer.GetRuneData(RuneTypeEnum.LindaAbilityLifeDrain).GetParameter("HealGain"), 0);	
				}
			
				// Direction is the offset from the area's center to the enemy. Flat damage stays
				// null and push speed stays zero when no damage or push rune applies.
				EffectAdapterDelegate _adapter = player.GetEffectAdapter(null, null, _enemy.transform.position - this.transform.position , _flatDamage, null, _pushSpeed, slowEffecDuration_);

				_receiver.ApplyEffectPackage(m_effectPackage, _adapter);
			}
		}

		public void SetEffectPackage(EffectAssetPackage effectPackage)
		{
			m_effectPackage = effectPackage;
		}

		public void ChangeToDefaultEffectPackage()
		{
			m_effectPackage = defaulEffectPackage;
		}
		public void PlayAdditionalRuneAnimation()
		{
			runeAdditionalAnimationHandler.Play("Additional Animation");
		}
	}
}
