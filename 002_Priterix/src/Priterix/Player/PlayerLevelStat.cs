/*
 * A character's level, worked out from its XP stat: level 1 until the XP reaches the first
 * threshold, one more level for each threshold reached (the thresholds are total XP, rising).
 * The HUD also reads how much XP the current level took and how much the next one needs.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Data;

namespace Priterix.Player
{
	public class PlayerLevelStat : StatAssetBase
	{
		#region <serialized>

		[SerializeField] private StatAssetBase xp_stat_;

		// Total XP needed to reach level 2, 3, ...
		[SerializeField] private List<float> level_xp_thresholds_ = new List<float>();

		#endregion </serialized>

		#region <public>

		public override float CalculateValue()
		{
			return this.GetLevelIndex(this.GetXP()) + 1;
		}

		// The total XP at which the current level started.
		public float GetConsumedXPForCurrentLevel()
		{
			int level_index = this.GetLevelIndex(this.GetXP());
			return level_index == 0 ? 0f : this.level_xp_thresholds_[level_index - 1];
		}

		// The XP between the start of the current level and the next one (1 at the last level).
		public float GetCurrentXPGap()
		{
			int level_index = this.GetLevelIndex(this.GetXP());
			if (level_index >= this.level_xp_thresholds_.Count)
			{
				return 1f;
			}

			return this.level_xp_thresholds_[level_index] - this.GetConsumedXPForCurrentLevel();
		}

		public void RegisterOnInvalidateCallback(StatDelegate on_invalidate_method)
		{
			this.RegisterOnInvalidateCallback(on_invalidate_method, false);
		}

		public override void InitializeInvalidateCallbacks()
		{
			if (this.xp_stat_ != null)
			{
				this.xp_stat_.RegisterOnInvalidateCallback(this.CommonStatInvalidateCallback, false);
			}
		}

		public override void RemoveInvalidateCallbacks()
		{
			if (this.xp_stat_ != null)
			{
				this.xp_stat_.UnregisterOnInvalidateCallBack(this.CommonStatInvalidateCallback);
			}
		}

		#endregion </public>

		#region <private>

		private float GetXP()
		{
			return this.xp_stat_ == null ? 0f : this.xp_stat_.GetValue();
		}

		private int GetLevelIndex(float xp)
		{
			int level_index = 0;
			while (level_index < this.level_xp_thresholds_.Count && xp >= this.level_xp_thresholds_[level_index])
			{
				level_index++;
			}

			return level_index;
		}

		#endregion </private>
	}
}
