/*
 * Stores an enum as its type plus its integer value as text, and restores it with Enum.Parse, e.g.
 * a member with underlying value 3 is stored as "3". Unboxing through (int) requires an int-backed
 * enum.
 */
using System;

namespace Valrarel.Data
{
    [Serializable]
    public class EnumDataMemento : DataMementoBase
    {
        public Type pEnumType { get; private set; }
        public string pEnumIntValueString { get; private set; }

        protected override void SetValue ( object value, bool clone_values_if_possible, bool callback )
        {
            pEnumIntValueString = ( (int)value ).ToString ( );
            pEnumType = value.GetType ( );
        }

        protected override bool TryGetValue ( ref object target, bool callback )
        {
            target = Enum.Parse(pEnumType, pEnumIntValueString);
            return true;
        }
    }
}
