/*
 * Memento for a null value: SetValue ignores its input, and TryGetValue always reports success
 * with a null target.
 */
using System;
using UnityEngine;
using Valrarel.Utilities;

namespace Valrarel
{
    namespace Data
    {
        [Serializable]
        public class NullDataMemento : DataMementoBase
        {
            public NullDataMemento()
            {

            }
            /// <summary>
            /// There is nothing to store, since restoring always produces null.
            /// </summary>
            protected override void SetValue(object value, bool clone_values_if_possible, bool callback)
            {

            }

            protected override bool TryGetValue(ref object target, bool callback)
            {
                target = null;

                return true;
            }
        }
    }
}
