/*
 * Holds a single serialized value of type T behind pValue. Null-tolerant extension helpers and
 * concrete non-generic subclasses for int, float, string and bool sit alongside it. TrySetValue
 * does nothing on a null channel, and TryGetValue returns the caller's fallback instead, e.g. a
 * null IntDataChannel with fallback 5 yields 5.
 */
using System;
using UnityEngine;

namespace Valrarel.Data
{
    public class DataChannelBase<T>
    {
        [SerializeField]
        private T value_;

        public T pValue
        {
            get { return value_; }
            set { value_ = value; }
        }
    }

    public static class DataChannelExtensions
    {
        public static void TrySetValue<T> ( this DataChannelBase<T> channel, T value )
        {
            if (channel != null)
            {
                channel.pValue = value;
            }
        }

        /// <summary>
        /// Lets callers read an optional channel field without a null check of their own.
        /// </summary>
        public static T TryGetValue<T> ( this DataChannelBase<T> channel, T null_value )
        {
            if (channel == null)
            {
                return null_value;
            }

            return channel.pValue;
        }
    }

    /* Bunch of all the suppported types defined as seperate serializable classes 
     * so unity inspector can show a foldout to edit the values */
    [System.Serializable]
    public class IntDataChannel : DataChannelBase<int>
    {
        
    }

    [System.Serializable]
    public class FloatDataChannel : DataChannelBase<float>
    {

    }

    [System.Serializable]
    public class StringDataChannel : DataChannelBase<string>
    {

    }

    [System.Serializable]
    public class BoolDataChannel : DataChannelBase<bool>
    {

    }
}
