/*
 * Keeps a hit streak: each Count call adds one hit, moves up through the streak tiers in
 * hit_streaks_, recolours the text and adds that tier's XP to a running total. Update ends the
 * streak through Break once the current tier's pDelay passes without a new hit. Break reports the
 * final count to listeners, clears the state and, if XP was earned, shows the total for
 * courage_showing_duration_ before hiding. hit_streaks_ must hold at least one entry, since index
 * 0 is always read.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Priterix.UI
{
    public class HitCounterComponent : MonoBehaviour
    {
        [SerializeField]
        Text                    text_               = null;

        [SerializeField]
        List<CountHitStreakData> hit_streaks_       = null;

        [SerializeField]
        float                   courage_showing_duration_ = 0.5f;

        /// <summary>
        /// Sum of the pHitStreak of whichever tier was active at each hit since the last reset.
        /// </summary>
        int                     xp_counter_;
        int                     counter_;
        float                   timer_;
        /// <summary>
        /// Selects the active tier: its pDelay sets how long the streak waits for the next hit, and
        /// its colour and XP apply to each new hit.
        /// </summary>
        int                     selected_hit_streak_index_;

        bool                    is_showing_xp_;

        public event Action<int> OnCounterReset     = null;
        public event Action<int> OnCounterIncrease  = null;

        public static HitCounterComponent sSingleton { get; private set; }

        void Awake()
        {
            sSingleton = this;
            GetComponent<Canvas>().enabled = true;
            Hide();
        }
        
        void Update()
        {
            if(counter_ > 0)
            {
                timer_ += Time.pPlayer.pDeltaTime;
                if(timer_ >= hit_streaks_[selected_hit_streak_index_].pDelay)
                    Break();
            }
            else if(is_showing_xp_)
            {
                timer_ += Time.pPlayer.pDeltaTime;
                if(timer_ >= courage_showing_duration_)
                {
                    is_showing_xp_ = false;
                    Hide();
                }
            }
        }

        void Hide()
        {
            gameObject.SetActive(false);
        }
        void Show()
        {
        }

        void ResetCounter()
        {
            counter_ = 0;
            xp_counter_ = 0;
            selected_hit_streak_index_ = 0;
            Hide();
        }

        void IncreaseCounter()
        {
            ++counter_;
            // Moves up at most one tier per hit, once the count reaches the next tier's
            // pHitCounter; with thresholds 0, 5, 10, the fifth hit moves the index from 0 to 1.
            if(hit_streaks_.Count > selected_hit_streak_index_ + 1 && counter_ >= hit_streaks_[selected_hit_streak_index_ + 1].pHitCounter)
                ++selected_hit_streak_index_;

            CountHitStreakData streak_data = hit_streaks_[selected_hit_streak_index_];
            text_.color = streak_data.pTextColor;
            xp_counter_ += streak_data.pHitStreak;

            if(OnCounterIncrease != null)
                OnCounterIncrease(counter_);
        }

        public void Count()
        {
            if(counter_ == 0) Show();
            IncreaseCounter();
            // With three hits in a tier worth 2 XP, the text becomes "3 Hits X2 XP"; a tier worth
            // 0 XP shows only "3 Hits".
            int hit_streak_xp = hit_streaks_[selected_hit_streak_index_].pHitStreak;
            StringBuilder sb = new StringBuilder();
            sb.Append(counter_); sb.Append(" Hit"); if(counter_ > 1) sb.Append('s');
            if(hit_streak_xp > 0) { sb.Append(" X"); sb.Append(hit_streak_xp); sb.Append(" XP"); }
            text_.text = sb.ToString();
            // Each hit restarts the wait, so the streak ends only after a full pDelay with no
            // hits.
            timer_ = 0f;
            is_showing_xp_ = false;
        }

        public void Break()
        {
            // Taken before ResetCounter sets xp_counter_ to zero, so the total can still be shown
            // afterwards.
            int current_hit_xp = xp_counter_;
            if(OnCounterReset != null)
                OnCounterReset(counter_);
            ResetCounter();
            if(current_hit_xp > 0)
            {
                Show();
                timer_ = 0f;
                current_hit_xp = Mathf.CeilToInt(current_hit_xp);
                is_showing_xp_ = true;
                text_.text = "XP +" + current_hit_xp;
            }
        }
    }
}
