/*
 * Captures an IDictionary as its two generic argument types plus parallel lists of key and value
 * mementos. It rebuilds either a new Dictionary of those types or clears and refills a supplied
 * one. Keys and values are captured in two separate passes over Keys and Values, relying on both
 * collections enumerating in the same order so that index n pairs them again.
 */
using System;
using System.Collections.Generic;

namespace Valrarel.Data
{
    [Serializable]
    public class DictionaryDataMemento : DataMementoBase
    {
        public Type pKeyType { get; private set; }
        public Type pValueType { get; private set; }

        public List<DataMementoBase> pKeys { get; private set; }
        public List<DataMementoBase> pValues { get; private set; }

        protected override void SetValue ( object value, bool clone_values_if_possible, bool callback )
        {
            System.Collections.IDictionary dictionary = value as System.Collections.IDictionary;

            // Requires a dictionary type with two generic arguments; the stored types are used
            // only when TryGetValue must create a new dictionary.
            Type[] generic_types = dictionary.GetType ( ).GetGenericArguments ( );
            pKeyType = generic_types[0];
            pValueType = generic_types[1];

            pKeys = new List<DataMementoBase> ( );
            foreach ( object key in dictionary.Keys )
            {
                pKeys.Add ( FromObject ( key, clone_values_if_possible, callback ) );
            }

            pValues = new List<DataMementoBase> ( );
            foreach (object dictValue in dictionary.Values)
            {
                pValues.Add ( FromObject ( dictValue, clone_values_if_possible, callback ) );
            }
        }

        protected override bool TryGetValue ( ref object target , bool callback)
        {
            System.Collections.IDictionary dictionary;

            if (target == null)
            {
                Type dictionaryType = typeof ( Dictionary<,> ).MakeGenericType ( pKeyType, pValueType );
                System.Reflection.ConstructorInfo constructorInfo = dictionaryType.GetConstructor ( Type.EmptyTypes );
                dictionary = constructorInfo.Invoke ( null ) as System.Collections.IDictionary;
            }
            else
            {
                dictionary = target as System.Collections.IDictionary;
                dictionary.Clear ( );
            }

            // i holds the pair count; each key and value is rebuilt with no target, and Add throws
            // if two restored keys are equal.
            for ( int i = pKeys.Count, n = 0; n < i; n++ )
            {
                object key,value;
                key = ToObject ( pKeys[n], null, callback );
                value = ToObject ( pValues[n], null, callback );

                dictionary.Add ( key, value );
            }

            target = dictionary;
            return true;
        }
    }
}
