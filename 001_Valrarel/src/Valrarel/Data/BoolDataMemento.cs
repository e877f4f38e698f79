/*
 * Stores a boolean by value: SetValue unboxes the source, and TryGetValue ignores any target,
 * hands back the stored value and always succeeds.
 */
using System;

namespace Valrarel.Data
{
    [Serializable]
    public class BoolDataMemento : DataMementoBase
    {
        public bool pValue { get; private set; }

        protected override bool TryGetValue(ref object target, bool callback)
        {
            target = pValue;
            return true;
        }

        protected override void SetValue(object value, bool clone_values_if_possible, bool callback)
        {
            pValue = (bool)value;
        }
    }
}
