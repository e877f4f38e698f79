/*
 * Drives a pooled ice shard. It plays its start animation at a random offset, exposes methods that
 * switch its circle trigger on and off, and applies a halt effect package to players entering that
 * trigger. It explodes via animation and returns itself to the pool when ExpolodeEnd is called. It
 * reports itself as a champion-owned damage source.
 */
namespace Priterix.Champion.IceShardPower {
	using UnityEngine;
	using Priterix.MaterialsAndShaders;
	using Priterix.Effect;
	using Valrarel.Handle;
	using Valrarel.Data;
	using Valrarel.Pool;
	using FMOD = Valrarel.FMOD;
	using Priterix.AI;
	using Priterix.LevelGeneration;
	using Priterix.Utilities;

    /// <summary>
    /// The halt duration comes from halt_stat_, which IceShardsPower overwrites with its power
    /// damage stat through SetHaltStat after acquiring each shard.
    /// </summary>
    public class IceShard : MonoBehaviour, IDamageOwner
    {
		[SerializeField]
		private EffectAssetPackage m_effectPackage;
		[SerializeField]
		private StatAssetBase halt_stat_;

		[SerializeField]
		private Animator animator_;

		/// <summary>
		/// Cached once when the pool creates the object; HaltEnable and HaltDisable depend on it
		/// being set.
		/// </summary>
		private CircleCollider2D trigger_;

		public void Pool_OnCreated_EventHandler(object sender, object parameter)
		{
			trigger_ = GetComponent<CircleCollider2D>();
		}

		public void Pool_OnAcquired_EventHandler(object sender, object parameter)
		{
			// The start animation begins at a random normalized time between 0 and 0.4, so shards
			// spawned in the same frame do not animate in lockstep.
			animator_.Play(IceShardAnimationStates.sStart, 0, Random.Range(0f, 0.4f));
		}

		public void Explode()
		{
			animator_.Play(IceShardAnimationStates.sExplode);
		}

		public void HaltEnable()
		{
			trigger_.enabled = true;
		}

		public void HaltDisable()
		{
			trigger_.enabled = false;
		}

		public void ExpolodeEnd()
		{
			ObjectPool.sSingleton.ReleaseInstance(gameObject);
		}

		/// <summary>
		/// The entering collider must carry a PlayerBase. Its main effect receiver gets the
		/// package, with this shard as owner and halt_stat_ as the halt duration.
		/// </summary>
		public void Trigger_OnEnter_EventHandler(object sender, object parameter)
		{
			(parameter as Collider2D).GetComponent<Priterix.Player.PlayerBase>().pMainEffectReceiver.ApplyEffectPackage(m_effectPackage, EffectUtility.CommonEffectAdapter(this, halt_duration_stat:halt_stat_));
		}

		public void SetHaltStat(StatAssetBase stat)
		{
			halt_stat_ = stat;
		}

		public DamageOwnerCategoryEnum GetOwnerType()
		{
			return DamageOwnerCategoryEnum.Champion;
		}

		public MonoBehaviour GetMainComponent()
		{
			return this;
		}
    }

    public static class IceShardAnimationStates
    {
        /// <summary>
        /// Hashed once, so the animator is driven by state hashes instead of strings on every call.
        /// </summary>
        public static readonly int sStart = Animator.StringToHash("Start");
        public static readonly int sExplode = Animator.StringToHash("Explode");
    }
}
