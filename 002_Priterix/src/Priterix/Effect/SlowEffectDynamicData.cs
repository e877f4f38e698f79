/*
 * Wraps a duration stat for a slow effect, assigned once in the constructor.
 */
using UnityEngine;
using Valrarel.Data;

namespace Priterix.Effect
{
	public class SlowEffectDynamicData
	{
        public SlowEffectDynamicData(IStat duration_stat)
        {
            pDurationStat = duration_stat;
        }

        public IStat pDurationStat
        {
            get;
            private set;
        }
	}
}
