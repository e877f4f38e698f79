/*
 * Delegates that test an effect's apply condition and build an effect from an asset and a
 * receiver.
 */
using UnityEngine;

namespace Priterix.Effect
{
	public delegate bool EffectApplyConditionDelegate( IEffect effect );
	public delegate IEffect EffectAdapterDelegate( EffectAssetBase effect_asset, EffectReceiver effect_receiver );
}
