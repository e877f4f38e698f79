/*
 * Marker attribute without data; SerializableStatAsset places it on its override fields.
 */
using System;

namespace Valrarel
{
    namespace Data
    {
        public class MementoFieldAttribute : System.Attribute
        {
            public MementoFieldAttribute()
            {

            }
        }
    }
}
