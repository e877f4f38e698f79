using Valrarel.Data;
using System.Text;
using UnityEngine;

namespace Valrarel
{
    [System.Serializable]
    public class RangeValue : IStat, IValrarelClonable<RangeValue>, System.IEquatable<RangeValue>
    {
        //events
        public event StatDelegate OnInvalidate;

        /// <summary>
        /// Lower Bound
        /// </summary>
        public float pLowerBound { get { return lower_bound_; } set { this.lower_bound_ = value; this.RaiseOnInvalidate(); } }

        /// <summary>
        /// Upper Bound
        /// </summary>
        public float pUpperBound { get { return upper_bound_; }set { this.upper_bound_ = value; this.RaiseOnInvalidate(); } }

        /// <summary>
        /// Upper Bound
        /// </summary>
        public float pSingleValue { get { return upper_bound_; } }

        public RangeValue(float lower_bound, float upper_bound)
        {
            pLowerBound = lower_bound;
            pUpperBound = upper_bound;
        }

        /// <summary>
        /// Get a Evenly distributed random float between upper and lower bound
        /// </summary>
        /// <returns></returns>
        public float GetRandomFloat()
        {
            if (lower_bound_ > upper_bound_)
            {
                return upper_bound_;
            }

            return Random.Range(lower_bound_, upper_bound_);
        }

        /// <summary>
        /// Get a Evenly distributed random integer between upper and lower bound
        /// </summary>
        /// <returns></returns>
        public int GetRandomInt()
        {
            int upper = Mathf.FloorToInt(this.upper_bound_);
            int lower = Mathf.CeilToInt(this.lower_bound_);

            if (lower > upper)
            {
                return upper;
            }

            return Random.Range(lower, upper + 1);
        }

        public int GetRandomInt(int second_constraint_lower_bound, int second_constraint_upper_bound)
        {
            int lower = Mathf.Max(Mathf.CeilToInt(this.pLowerBound), second_constraint_lower_bound);
            int upper = Mathf.Min(Mathf.FloorToInt(this.pUpperBound), second_constraint_upper_bound);

            if (lower > upper)
            {
                return upper;
            }
            
            return Random.Range(lower, upper + 1);
        }

        /// <summary>
        /// Check if the value is in range
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool ContainesValue(float value)
        {
            return (value >= this.lower_bound_ && value <= this.upper_bound_);
        }

        /// <summary>
        /// Set bounds of range
        /// </summary>
        /// <param name="lower_bound"></param>
        /// <param name="upper_bound"></param>
        public void Set(float lower_bound, float upper_bound)
        {
            lower_bound_ = lower_bound;
            upper_bound_ = upper_bound;
			RaiseOnInvalidate();
        }

        /// <summary>
        /// Set current range using another range
        /// </summary>
        /// <param name="new_value"></param>
        public void Set(RangeValue new_value)
        {
            this.Set(new_value.lower_bound_, new_value.upper_bound_);
        }

        /// <summary>
        /// Set current range using string
        /// </summary>
        /// <param name="value_string"></param>
        public void Set(string value_string)
        {
            string[] items = value_string.Split('<');
            lower_bound_ = float.Parse(items[0]);
            upper_bound_ = float.Parse(items[1]);
            this.RaiseOnInvalidate();
        }

        /// <summary>
        /// Get arithmantical average of range
        /// </summary>
        /// <returns></returns>
        public float GetAverage()
        {
            return (lower_bound_ + upper_bound_) / 2;
        }

        /// <summary>
        /// Get Difference of upper and lower bound
        /// </summary>
        /// <returns></returns>
        public float GetRangeSize()
        {
            return upper_bound_ - lower_bound_;
        }

        /// <summary>
        /// Get clone of current range
        /// </summary>
        /// <returns></returns>
        public RangeValue Clone()
        {
            RangeValue rangeClone = new RangeValue(lower_bound_, upper_bound_);
            return rangeClone;
        }

        public object ObjectClone()
        {
            return Clone();
        }

        public bool Equals(RangeValue other)
        {
            return this.lower_bound_ == other.lower_bound_ && this.upper_bound_ == other.upper_bound_;
        }
		
		private void RaiseOnInvalidate()
		{
			if (OnInvalidate != null)
			{
				this.OnInvalidate(this);
			}
		}
        /// <summary>
        /// Add float to upper and lower bounds
        /// </summary>
        /// <param name="range"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static RangeValue operator +(RangeValue range, float value)
        {
            RangeValue newRange = new RangeValue(range.lower_bound_ + value, range.upper_bound_ + value);
            return newRange;
        }

        public static RangeValue operator |(RangeValue r1, RangeValue r2)
        {
            float min_lower = Mathf.Min(r1.lower_bound_, r2.lower_bound_);
            float max_upper = Mathf.Max(r1.upper_bound_, r2.upper_bound_);
            
            return new RangeValue(min_lower, max_upper);
        }

        //IStat
        public float GetValue()
        {
            return GetRandomFloat();
        }

        public void RegisterOnInvalidateCallback(StatDelegate on_invalidate_method, bool call_now)
        {
            this.OnInvalidate += on_invalidate_method;
            if (call_now)
            {
                on_invalidate_method(this);
            }
        }

        public void UnregisterOnInvalidateCallBack(StatDelegate on_invalidate_method)
        {
            this.OnInvalidate -= on_invalidate_method;
        }

        /// <summary>
        /// Get String of range in format of : "LowerBound<UpperBound"
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            str.Append(lower_bound_);
            str.Append('<');
            str.Append(upper_bound_);
            return str.ToString();
        }

        #region Member Variables & Setters & Getters

        [SerializeField]
        [Data.MementoField]
        private float lower_bound_;

        [Data.MementoField]
        [SerializeField]
        private float upper_bound_;

        #endregion
    }
}
