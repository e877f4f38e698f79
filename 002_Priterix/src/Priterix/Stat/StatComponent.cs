/*
 * Keeps a GameObject's stats as a list of StatTypePair slots keyed by StatEnum and routes stat
 * modifiers to them. Awake hooks each slot's invalidate callbacks, and FindStat gives the entry
 * for an enum. AddModifier, RemoveModifier and RemoveAllStatsModifiers pass modifiers on to each
 * entry's pModification.
 */
using Valrarel.Data;
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.Stat
{
    public class StatComponent : MonoBehaviour
    {
        [SerializeField]
        [HideInInspector]
        private List<StatTypePair> stats_;

        /// <summary>
        /// Creating the list here means AddStat and FindStat work on an empty list rather than on
        /// null before any serialized data is loaded.
        /// </summary>
        public StatComponent()
        {
            stats_ = new List<StatTypePair>();
        }

        public List<StatTypePair> pStats { get { return stats_; } }

        /// <summary>
        /// Only slots present at Awake are hooked; this component does not call
        /// InitializeInvalidateCallback on a slot added later through AddStat.
        /// </summary>
        void Awake()
        {
            for (int i = 0; i < stats_.Count; ++i)
            {
                stats_[i].InitializeInvalidateCallback();
            }
        }

        /// <summary>
        /// The first slot with a matching enum wins; returns null when no slot matches.
        /// </summary>
        public StatComponentEntry FindStat(StatEnum stat)
        {
            StatTypePair stat_obj = stats_.Find(delegate (StatTypePair stat_pair) { return stat_pair.pStatEnum == stat; });
            if (stat_obj == null) return null;
            return stat_obj.pStat;
        }

        public void AddStat(StatEnum stat_enum, StatComponentEntry stat_object)
        {
            stats_.Add(new StatTypePair(stat_enum, stat_object));
        }

        /// <summary>
        /// The stat must exist, because FindStat returns null for a missing enum and the next line
        /// would then throw; RemoveModifier has the same requirement.
        /// </summary>
        public void AddModifier(StatEnumModifier modifier)
        {
            StatComponentEntry stat = FindStat(modifier.pStatEnum);
            stat.pModification.AddModifier(modifier.pStatModifier);
        }

        public void RemoveModifier(StatEnumModifier modifier)
        {
            StatComponentEntry stat = FindStat(modifier.pStatEnum);
            stat.pModification.RemoveModifier(modifier.pStatModifier);
        }

        public void RemoveAllStatsModifiers()
        {
            for (int s = 0; s < stats_.Count; ++s)
            {
                stats_[s].pStat.pModification.RemoveAllModifiers();
            }
        }
    }

    /// <summary>
    /// Pairs a modifier with the stat it targets, so AddModifier and RemoveModifier can route it by
    /// enum.
    /// </summary>
    [System.Serializable]
    public class StatEnumModifier
    {
        [SerializeField]
        private StatEnum stat_enum_;
        [SerializeField]
        private Valrarel.Data.StatModifier stat_modifier_;

        public StatEnumModifier(StatEnum stat_enum, Valrarel.Data.StatModifier stat_modifier)
        {
            stat_enum_ = stat_enum;
            stat_modifier_ = stat_modifier;
        }

        public StatEnum pStatEnum { get { return stat_enum_; } }
        public Valrarel.Data.StatModifier pStatModifier { get { return stat_modifier_; } }
    }
}
