/*
 * Memento for a boxed int. SetValue unboxes with a direct cast, so a value of any other type, even
 * a long, throws InvalidCastException; TryGetValue always succeeds and yields 0 if nothing was
 * stored.
 */
using System;
using UnityEngine;
using Valrarel;

namespace Valrarel
{
    namespace Data
    {
        [Serializable]
        public class IntDataMemento : DataMementoBase
        {
            public IntDataMemento()
            {

            }

            public int pValue { get; private set; }

            protected override bool TryGetValue(ref object target, bool callback)
            {
                target = this.pValue;

                return true;
            }

            protected override void SetValue(object value, bool clone_values_if_possible, bool callback)
            {
                this.pValue = (int)value;
            }   
        }
    }
}
