/*
 * Pooled vanish effect: Initialize stores the owner and moves the effect to the owner's position,
 * and EffectEnd returns it to the pool.
 */
using Priterix;
using UnityEngine;
using Priterix.Effect;
using Priterix.Enemy;
using Valrarel.Pool;
using Priterix.Player;

namespace Priterix.Player
{
	public class KevinVanishEffectComponent : MonoBehaviour
	{
		PlayerBase owner;

		public void Initialize(PlayerBase _owner)
		{
			owner = _owner;
			transform.position = owner.transform.position;
		}

		public void EffectEnd()
		{
			ObjectPool.sSingleton.ReleaseInstance(gameObject);
		}
	}
}
