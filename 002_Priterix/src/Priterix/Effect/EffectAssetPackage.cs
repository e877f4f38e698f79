/*
 * A serializable list of effect assets that an adapter delegate turns into runtime effects for one
 * receiver.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.Effect
{
	[Serializable]
	public class EffectAssetPackage
	{
		[SerializeField]
		private List<EffectAssetBase> effects_;

		public EffectAssetPackage (List<EffectAssetBase> effects)
		{
			this.effects_ = effects;
		}

		/// <summary>
		/// Calls the adapter once per asset, in order. An asset whose conversion throws is logged
		/// and skipped, so the returned list can be shorter than the asset list.
		/// </summary>
		public List<IEffect> GetEffects (EffectAdapterDelegate adapter, EffectReceiver effect_reciever)
		{
			List<IEffect> effects = new List<IEffect> ();

			for (int i = 0; i < this.effects_.Count; i++)
			{
				EffectAssetBase effect_asset = this.effects_[i];

				try
				{
					effects.Add (adapter (effect_asset, effect_reciever));
				}
				catch (Exception ex)
				{
					string error_message = "Can't create effect from asset. Inner exception: '" + ex.ToString () + "'";

					if (effect_asset == null)
					{
						Debug.LogError (error_message);
					}
					else
					{
						// Passing the asset as context lets the log entry point at it. A null
						// asset cannot be used as context, hence the branch.
						Debug.LogError (error_message, effect_asset); 
					}
				}
			}

			return effects;
		}
	}
}
