/*
 * Mirrors a list of time types and scales in the inspector. At start it logs a message and each
 * entry reads its type's live scale. Each frame after that, an entry whose value was edited writes
 * it to the time type; otherwise the entry refreshes from the live scale.
 */
using UnityEngine;
using Priterix;

public class TimeScaleSetterComponent : MonoBehaviour 
{
    [SerializeField] TimeTypeScalePair[] scales_;
    [System.Serializable]
    public class TimeTypeScalePair : Valrarel.Pair<TimeType, float>
    {
        /// <summary>
        /// The scale defaults to 1, so new entries leave time unchanged.
        /// </summary>
        public TimeTypeScalePair() : base()
        {
            pPair2 = 1.0f;
        }
    }
    float[] last_set_scale_;
    void Start()
    {
        Valrarel.Utilities.LogUtility.Log(Valrarel.Utilities.LogUtility.GetComponentFullName(this), "TimeScaleSetterComponent is deprecated. Please use handles instead.", Valrarel.Utilities.LogTypeEnum.Log);

        last_set_scale_ = new float[scales_.Length];
        for (int i = 0; i < scales_.Length; i++)
        {
            scales_[i].pPair2 = Time.GetTimeData(scales_[i].pPair1).pTimeScale;
            last_set_scale_[i] = scales_[i].pPair2;
        }
    }
    void Update () 
    {
        for (int i = 0; i < scales_.Length; i++)
        {
            // A value equal to the one stored last frame means nothing was edited, so the live
            // scale is read back. For example, editing 1 to 0.5 writes 0.5 once, after which
            // reading resumes.
            if (scales_[i].pPair2 == last_set_scale_[i])
            {
                scales_[i].pPair2 = Time.GetTimeData(scales_[i].pPair1).pTimeScale;
                last_set_scale_[i] = scales_[i].pPair2;
            }
            else
            {
                last_set_scale_[i] = scales_[i].pPair2;
                Time.GetTimeData(scales_[i].pPair1).pTimeScale = scales_[i].pPair2;
            }
        }
    }
}
