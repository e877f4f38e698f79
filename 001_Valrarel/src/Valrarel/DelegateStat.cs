/*
 * Stat whose value comes from a caller-supplied function, evaluated fresh on every GetValue with
 * no caching. The class cannot see when that function's inputs change, so dependents hear of
 * changes only when the owner calls RaiseOnInvalidate.
 */
using System;
using UnityEngine;

namespace Valrarel
{
    namespace Data
    {
        public class DelegateStat : IStat
        {
            public DelegateStat(Func<float> calculate_delegate)
            {
                this.calculate_delegate_ = calculate_delegate;
            }

            private Func<float> calculate_delegate_;

            public event StatDelegate OnInvalidateMethod;

            /// <summary>
            /// Invokes the function on every call; a null delegate passed to the constructor throws
            /// NullReferenceException here.
            /// </summary>
            public float GetValue()
            {
                return this.calculate_delegate_();
            }
            public void RaiseOnInvalidate()
            {
                if (this.OnInvalidateMethod != null)
                {
                    this.OnInvalidateMethod(this);
                }
            }

            public void RegisterOnInvalidateCallback(StatDelegate on_invalidate_method, bool call_now)
            {
                this.OnInvalidateMethod += on_invalidate_method;

                if (call_now)
                {
                    on_invalidate_method(this);
                }
            }
            public void UnregisterOnInvalidateCallBack(StatDelegate on_invalidate_method)
            {
                this.OnInvalidateMethod -= on_invalidate_method;
            }
        }
    }
}
