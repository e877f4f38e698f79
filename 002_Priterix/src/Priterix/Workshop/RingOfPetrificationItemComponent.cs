/*
 * Ring that, on enemy hits handled by its base class, may apply an effect package carrying a stun
 * duration, and it reports itself as a player-owned damage source.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Valrarel.Handle;
using FMOD;
using Priterix;
using Priterix.Enemy;
using Priterix.Effect;
using Priterix.Utilities;
using Valrarel.Data;
using Priterix.Player;
using Priterix.Stat;
using Priterix.Loot;

namespace Priterix.Workshop
{
	public class RingOfPetrificationItemComponent : OnEnemyHitItemParent, IDamageOwner
	{
		[SerializeField] EffectAssetPackage m_effectPackage;

		ConstStat stun_time_stat_;
		float stun_chance_;

		public override void Equip (PlayerBase player_, int itemLevel_)
		{
			base.Equip (player_, itemLevel_);

			// The chance is compared with Random.Range(0,1), so 0.25 stuns about one hit in four,
			// and a value of 1 or more stuns on every hit.
			stun_chance_ = LootStaticDataContainer.sSingleton.item_CSV_asset.GetItemByKey (itemLevel_, this.itemRow*1000 + 1);

			// The stun time is read from key itemRow and wrapped as a constant stat for the effect
			// adapter.
			stun_time_stat_  = new ConstStat (LootStaticDataContainer.sSingleton.item_CSV_asset.GetItemByKey (itemLevel_, this.itemRow));
		}

		protected override void EffectStart (EnemyBase enemy)
		{
			if (UnityEngine.Random.Range(0f,1f) < stun_chance_)
				enemy.pMainEffectReceiver.ApplyEffectPackage (m_effectPackage, EffectUtility.CommonEffectAdapter (this, halt_duration_stat: this.stun_time_stat_));
		}

		protected override void EffectStep (EnemyBase enemy)
		{
			
		}

		protected override void EffectEnd (EnemyBase enemy)
		{
			
		}

		public DamageOwnerCategoryEnum GetOwnerType()
		{
			return DamageOwnerCategoryEnum.Player;
		}

		public MonoBehaviour GetMainComponent()
		{
			return this.mPlayer;
		}
	}
}
