/*
 * Captures an IList as a list of element mementos plus the list's first generic argument. It
 * rebuilds it either as a new List of that element type or by refilling a supplied list in place.
 * SetValue converts each element through FromObject, and TryGetValue converts each back through
 * ToObject with no target.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Valrarel.Data
{
    [Serializable]
    public class ArrayDataMemento : DataMementoBase
    {
        public List<DataMementoBase> pValue { get; private set; }
        /// <summary>
        /// Element type taken from the source list's first generic argument; used only when no
        /// target list is supplied and a new List must be created.
        /// </summary>
        public Type base_type_;

        protected override bool TryGetValue ( ref object target, bool callback )
        {
            IList result_array;
            if ( target == null )
            {                
                Type list_type = typeof ( List<> ).MakeGenericType ( base_type_ );
                System.Reflection.ConstructorInfo constructor = list_type.GetConstructor ( Type.EmptyTypes );
                result_array = constructor.Invoke ( null ) as IList;
            }
            else
            {
                result_array = target as IList;
                // An existing target is emptied first so it ends up holding exactly the stored
                // elements in order, e.g. a three-item target restored from a two-element memento
                // ends with two items.
                result_array.Clear ( );
            }

            for ( int i = 0; i < pValue.Count; i++ )
            {
                result_array.Add ( ToObject ( pValue[i], null, callback ) );
            }

            target = result_array;
            return true;
        }

        protected override void SetValue ( object value, bool clone_values_if_possible, bool callback )
        {
            IList value_array = value as IList;
            base_type_ = value_array.GetType ( ).GetGenericArguments ( )[0];

            pValue = new List<DataMementoBase> ( value_array.Count );
            for ( int i = 0; i < value_array.Count; i++ )
            {
                pValue.Add ( FromObject ( value_array[i],clone_values_if_possible, callback ) );
            }
        }
    }
}
