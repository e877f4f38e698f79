/*
 * Common base for effect assets, so callers can ask which effect kind an asset produces.
 */
using UnityEngine;

namespace Priterix.Effect
{
	public abstract class EffectAssetBase : ScriptableObject
	{
        public abstract EffectEnum GetEffectType ();
	}
}
