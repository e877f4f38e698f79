/*
 * Releases its GameObject back to the object pool once a requested time has passed on a chosen
 * clock; ReturnToPoolAfterTime starts the countdown.
 */
using UnityEngine;
using Valrarel.Utilities;
using Valrarel.Pool;

namespace Priterix
{
    public class ReturnToPoolComponent : MonoBehaviour
    {
        [SerializeField]
        private TimeType time_type_;

        private float passed_seconds_;
        [SerializeField]
        private float target_seconds_;
        [SerializeField]
        private bool seperate_before_pool_;

        private void Awake()
        {
            // The component is disabled so Update counts nothing until a countdown is requested.
            enabled = false;
        }

        private void Update()
        {
            passed_seconds_ += Time.GetTimeData(time_type_).pDeltaTime;
            // With 2 seconds and 0.5-second frames, release happens on the fourth frame; zero
            // seconds releases on the first Update.
            if (passed_seconds_ >= target_seconds_)
            {
                ObjectPool.sSingleton.ReleaseInstance(gameObject, seperate_before_pool_);
            }
        }

        public void ReturnToPoolAfterTime(float seconds, bool seperate_before_pool)
        {
            enabled = true;
            target_seconds_ = seconds;
            passed_seconds_ = 0;
            seperate_before_pool_ = seperate_before_pool;
        }
    }

}
