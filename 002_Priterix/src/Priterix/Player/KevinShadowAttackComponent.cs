/*
 * Pooled shadow attack placed on an enemy's effect receiver with a random horizontal flip.
 * DamageEnemy applies the stored effect package only while the enemy lives, then notifies the
 * owner's state machine. EffectEnd returns the object to the pool.
 */
using UnityEngine;
using Priterix.Effect;
using Priterix.Enemy;
using Valrarel.Pool;
using Priterix.Player;

namespace Priterix.Player
{
	public class KevinShadowAttackComponent : MonoBehaviour
	{
		EffectReceiver pTarget;
		EnemyBase m_Enemy;
		EffectAssetPackage pEffectPackage;
		EffectAdapterDelegate pAdapter;
		PlayerBase pOwner;

		public void Initialize(PlayerBase _owner, EffectReceiver enemyEffectReceiver, EffectAssetPackage effect_package, EffectAdapterDelegate adapter_)
		{
			pOwner = _owner;
			pTarget = enemyEffectReceiver;
			// The receiver's parent must carry the EnemyBase used for the alive check.
			m_Enemy = enemyEffectReceiver.transform.parent.GetComponent<EnemyBase>();
			pEffectPackage = effect_package;
			pAdapter = adapter_;

			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			}
			else
				transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);

			transform.position = enemyEffectReceiver.transform.position;
		}

		public void EffectEnd()
		{
			ObjectPool.sSingleton.ReleaseInstance(gameObject);
		}

		public void DamageEnemy()
		{
			if (m_Enemy.pIsAlive)
				pTarget.ApplyEffectPackage(pEffectPackage, pAdapter);
			// Sent whether or not damage was applied.
			pOwner.pHFSM.PushNotification(this, Priterix_NotificationsEnum.KEVIN_SHADOW_DONE);
		}
	}
}
