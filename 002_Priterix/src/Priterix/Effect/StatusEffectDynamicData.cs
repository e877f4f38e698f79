/*
 * Wraps a duration stat for a status effect, assigned once in the constructor.
 */
using UnityEngine;
using Valrarel.Data;

namespace Priterix.Effect
{
	public class StatusEffectDynamicData
	{
        public StatusEffectDynamicData(IStat duration_stat)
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
