/*
 * Stat whose value is fixed at construction and serialized by Unity. Nothing in the class raises
 * OnInvalidate, so a registered callback runs only when call_now asks for an immediate call.
 */
using UnityEngine;

namespace Valrarel
{
    namespace Data
    {
        public class ConstStat : IStat
        {
            public ConstStat(float value)
            {
                this.value_ = value;
            }

            public float pValue { get { return this.value_; } }
            public event StatDelegate OnInvalidate;

            [SerializeField]
            private float value_;

            public float GetValue()
            {
                return this.value_;
            }

            /// <summary>
            /// call_now lets a dependent read the value at once; with false the callback is stored,
            /// but this class gives it no later trigger.
            /// </summary>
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
        }
    }
}
