/*
 * One serializable stat slot on a StatComponent. It holds which StatEnum it is, the
 * StatComponentEntry holding its value, and an is_folded_ flag that both constructors set to true.
 */
using Valrarel.Data;
using UnityEngine;

namespace Priterix.Stat
{
    [System.Serializable]
    public class StatTypePair
    {
        [UnityEngine.SerializeField]
        private StatEnum stat_enum_;
        [UnityEngine.SerializeField]
        private StatComponentEntry stat_;
        [UnityEngine.SerializeField]
        private bool is_folded_;

        public StatTypePair(StatEnum stat_enum, StatComponentEntry stat)
        {
            stat_enum_ = stat_enum;
            stat_ = stat;
            is_folded_ = true;
        }

        public StatTypePair()
        {
            is_folded_ = true;
        }

        public StatEnum pStatEnum { get { return stat_enum_; } set { stat_enum_ = value; } }
        public StatComponentEntry pStat { get { return stat_; } set { stat_ = value; } }
        public bool pIsFolded { get { return is_folded_; } set { is_folded_ = value; } }

        /// <summary>
        /// Forwards to the entry; a slot with no entry assigned throws a NullReferenceException
        /// here, which StatComponent.Awake would then hit.
        /// </summary>
        public void InitializeInvalidateCallback()
        {
            stat_.InitializeInvalidateCallbacks();
        }
    }
}
