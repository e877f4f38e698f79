/*
 * A stat whose value is the time left (on the player clock) before an ability can be used again.
 * StartCooldown starts the wait of the cooldown duration stat; ForceMakeAvailable ends it at once.
 * The ability states and the character share one asset, so a rune can refill another ability.
 */
using UnityEngine;
using Valrarel.Data;

namespace Priterix.Player
{
	public class RemainingCooldownStatAsset : StatAssetBase
	{
		#region <serialized>

		[SerializeField] private StatNodeReference cooldown_duration_;

		#endregion </serialized>

		#region <private>

		private float cooldown_end_time_ = float.MinValue;

		#endregion </private>

		#region <public>

		public void StartCooldown()
		{
			this.cooldown_end_time_ = Time.pPlayer.pTime + this.cooldown_duration_.GetValue();
			this.RaiseOnStatValueInvalidate();
		}

		public void ForceMakeAvailable()
		{
			this.cooldown_end_time_ = float.MinValue;
			this.RaiseOnStatValueInvalidate();
		}

		public override float CalculateValue()
		{
			return Mathf.Max(0f, this.cooldown_end_time_ - Time.pPlayer.pTime);
		}

		public override void InitializeInvalidateCallbacks()
		{
			if (this.cooldown_duration_ != null)
			{
				this.cooldown_duration_.RegisterOnInvalidateCallback(this.CommonStatInvalidateCallback, false);
			}
		}

		public override void RemoveInvalidateCallbacks()
		{
			if (this.cooldown_duration_ != null)
			{
				this.cooldown_duration_.UnregisterOnInvalidateCallBack(this.CommonStatInvalidateCallback);
			}
		}

		#endregion </public>
	}
}
