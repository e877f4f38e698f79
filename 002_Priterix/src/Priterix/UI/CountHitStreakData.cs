/*
 * Serializable inspector data for hit-streak counter text: CountHitStreakData exposes read-only
 * counts, a text color and a delay, and CountMaxDelayPair pairs a count with a maximum delay.
 */
using System;
using UnityEngine;
using Valrarel;
using Valrarel.Utilities;
namespace Priterix.UI{
    [Serializable]
    public class CountHitStreakData { 
        [SerializeField] int hit_counter_;
        public int pHitCounter { get { return hit_counter_; } }

        [SerializeField] int hit_streak_;
        public int pHitStreak { get { return hit_streak_; } }

        [SerializeField] Color text_color_;
        public Color pTextColor { get { return text_color_; } }

        [SerializeField] float delay_;
        public float pDelay { get { return delay_; } }
    }

    [Serializable]
    public class CountMaxDelayPair:Pair<int, float>{
        /// <summary>
        /// count is the first value of the pair and max_delay the second.
        /// </summary>
        public CountMaxDelayPair(int count, float max_delay) : base(count, max_delay) { }
    }
}
