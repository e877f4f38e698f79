/*
 * Carries the per-use direction and speed that PushEffectAsset.CreateEffect takes; both are fixed
 * once the constructor sets them.
 */
using UnityEngine;
using Valrarel.Data;

namespace Priterix.Effect
{
	public class PushEffectDynamicData
	{
        public PushEffectDynamicData(Vector2 direction, float speed)
        {
            pDirection = direction;
            pSpeed = speed;
        }

        public Vector2 pDirection
        {
            get;
            private set;
        }

        public float pSpeed
        {
            get;
            private set;
        }
	}
}
