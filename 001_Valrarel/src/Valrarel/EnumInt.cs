/*
 * Wraps one int so it can be serialized and cloned. The parameterless constructor leaves it at
 * -1000, and Clone returns a new instance holding the same int.
 */
using System;

namespace Valrarel
{
	[Serializable]
    public class EnumInt : IValrarelClonable, IValrarelClonable<EnumInt>
    {
        public int enum_int_ = -1000;

        public EnumInt()
        {
        }
        public EnumInt(Int32 enum_int)
        {
            this.enum_int_ = enum_int;
        }

        public EnumInt Clone()
        {
            EnumInt cloned = new EnumInt(enum_int_);
            return cloned;
        }

        public Object ObjectClone()
        {
            return Clone();
        }
    }
}
