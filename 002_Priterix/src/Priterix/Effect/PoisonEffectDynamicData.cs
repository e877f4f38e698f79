/*
 * Wraps a duration stat for a poison effect, assigned once in the constructor.
 */
using UnityEngine;
using Valrarel.Data;

namespace Priterix.Effect
{
	public class PoisonEffectDynamicData
	{
        public PoisonEffectDynamicData(IStat duration_stat)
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
