/*
 * Root of the memento hierarchy, which turns object graphs into trees of mementos and back again.
 * FromObject picks a concrete memento type for a value. CreateMementoObject then instantiates it
 * and calls SetValue, which recurses through FromObject for nested values. ToObject calls
 * TryGetValue, which may fill a supplied target in place or create a new object. When callback is
 * true, objects implementing IDataMementoCallbackReciever are notified before and after capture,
 * and after a successful or failed restore.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Utilities;

namespace Valrarel.Data
{
    [Serializable]
    public abstract class DataMementoBase
    {
        public DataMementoBase ()
        {
            pAdditionalDataNames = new List<string> ( );
            pAdditionalDatas = new List<DataMementoBase> ( );
        }

        /// <summary>
        /// Captures value into the memento's own state; CreateMementoObject calls it once, right
        /// after construction.
        /// </summary>
        protected abstract void SetValue ( object value, bool clone_values_if_possible, bool callback );
        /// <summary>
        /// Writes the stored state into target or replaces target with a new object, returning
        /// false on failure.
        /// </summary>
        protected abstract bool TryGetValue ( ref object target, bool callback );
        /// <returns>The memento of the object</returns>
        public static DataMementoBase FromObject (object source, bool clone_values_if_possible, bool callback)
        {
            System.Type dataMementoType;

            // Null gets its own memento type and skips the before-capture callback, as there is no
            // object to notify.
            if ( source == null )
            {
                dataMementoType = typeof ( NullDataMemento );
            }
            else
            {
                if (callback == true)
                {
                    CallBeforeCreatingMemento ( source );
                }

                Type sourceType = source.GetType ( );
                // The attribute is searched with inheritance, so a subclass of a marked type uses
                // the base type's memento unless it declares its own; when present it takes
                // precedence over every built-in case below.
                object[] customMementoAttributes = sourceType.GetCustomAttributes ( typeof ( CustomDataMementoAttribute ), true );

                if ( customMementoAttributes.Length == 0 )
                {
                    // These are exact type comparisons, so other numeric types such as double or
                    // long do not match here and fall through to the later checks.
                    if ( sourceType == typeof ( bool ) )
                    {
                        dataMementoType = typeof ( BoolDataMemento );
                    }
                    else if ( sourceType == typeof ( float ) )
                    {
                        dataMementoType = typeof ( FloatDataMemento );
                    }
                    else if ( sourceType == typeof ( int ) )
                    {
                        dataMementoType = typeof ( IntDataMemento );
                    }
                    else if ( sourceType == typeof ( string ) )
                    {
                        dataMementoType = typeof ( StringDataMemento );
                    }
                    else if ( sourceType.IsEnum == true )
                    {
                        dataMementoType = typeof ( EnumDataMemento );
                    }
                    else if(ReflectionUtility.IsList ( sourceType ) == true)
                    {
                        dataMementoType = typeof ( ArrayDataMemento );
                    }
                    else if(ReflectionUtility.IsDictionary ( sourceType ) == true)
                    {
                        dataMementoType = typeof ( DictionaryDataMemento );
                    }
                    else
                    {
                        // Any type not matched above is captured member by member through its
                        // marked fields and properties.
                        dataMementoType = typeof ( CustomClassDataMemento );
                    }
                }
                else
                {
                    CustomDataMementoAttribute attribute = customMementoAttributes[0] as CustomDataMementoAttribute;
                    dataMementoType = attribute.pMementoType;
                }
            }

            return CreateMementoObject ( dataMementoType, source,clone_values_if_possible, callback );
        }

        /// <summary>
        /// Returns the object if the memento was loaded successfully, null if something went wrong
        /// </summary>
        public static object ToObject (DataMementoBase memento, object target, bool callback )
        {
            // A null memento counts as a failed load: a callback receiver passed as target gets
            // MementoLoadFailed, and null is returned.
            if ( memento == null )
            {
                if (callback == true)
                {
                    CallLoadFailed ( target );
                }

                return null;
            }
                        
            // target is passed by ref so the memento can replace it with a new object; the done
            // callback then goes to the final object, not necessarily the one passed in.
            if ( memento.TryGetValue ( ref target, callback ) == true )
            {                
                if (callback == true)
                {
                    CallMementoLoadDone ( target, memento );
                }

                return target;
            }
            else
            {
                if (callback == true)
                {
                    CallLoadFailed ( target );
                }

                return null;
            }
        }

        /// <summary>
        /// Copies source by capturing it and restoring the result into target, or into a new object
        /// when target is null; clone_values_if_possible is passed down to the member reads during
        /// capture.
        /// </summary>
        public static object MementoClone ( object source, bool clone_values_if_possible, object target, bool callback )
        {
            DataMementoBase memento = FromObject ( source, clone_values_if_possible,callback);
            object result = ToObject ( memento, target, callback );
            return result;
        }
        #region Additional Data
        /// <summary>
        /// Names of the additional data structure that are not given by Data Memento
        /// but has been assigned
        /// </summary>
        public List<string> pAdditionalDataNames { get; private set; }

        /// <summary>
        /// The not given by Data Memento additional datas
        /// </summary>
        public List<DataMementoBase> pAdditionalDatas { get; private set; }

        public void AddAdditionalData ( string name, object data, bool clone_values_if_possible, bool callback )
        {
            DataMementoBase data_memento = FromObject ( data , clone_values_if_possible,callback);
            AddAdditionalData ( name, data_memento );
        }

        public void AddAdditionalData (  string name, DataMementoBase data_memento )
        {
            // Names are not checked for uniqueness, and the lookups by name use IndexOf, so they
            // see only the first entry with a given name.
            pAdditionalDataNames.Add ( name );
            pAdditionalDatas.Add ( data_memento );
        }

        public void RemoveAdditionalData ( string name )
        {
            // An unknown name gives index -1, so RemoveAt throws; the same holds for
            // SetAdditionalData and GetAdditionalData through the list indexer.
            int index = pAdditionalDataNames.IndexOf ( name );
            pAdditionalDataNames.RemoveAt ( index );
            pAdditionalDatas.RemoveAt ( index );
        }

        public void SetAdditionalData ( string name, DataMementoBase data )
        {
            int index = pAdditionalDataNames.IndexOf ( name );
            pAdditionalDatas[index] = data;
        }

        public DataMementoBase GetAdditionalData ( string name )
        {
            int index = pAdditionalDataNames.IndexOf ( name );
            return pAdditionalDatas[index];
        }
        #endregion

        protected static void CallLoadFailed ( object target )
        {
            IDataMementoCallbackReciever callback_reciever = target as IDataMementoCallbackReciever;

            if ( callback_reciever != null )
            {
                callback_reciever.MementoLoadFailed ( );
            }
        }

        protected static void CallMementoLoadDone ( object target, DataMementoBase memento )
        {
            IDataMementoCallbackReciever callback_reciever = target as IDataMementoCallbackReciever;

            if ( callback_reciever != null )
            {
                callback_reciever.MementoLoadDone ( memento );
            }
        }

        protected static void CallBeforeCreatingMemento(object source )
        {
            IDataMementoCallbackReciever callback_reciever = source as IDataMementoCallbackReciever;

            if ( callback_reciever != null )
            {
                callback_reciever.BeforeCreatingMemento ( );
            }
        }

        protected static void CallAfterMementoCreated ( object source, DataMementoBase memento )
        {
            IDataMementoCallbackReciever callback_reciever = source as IDataMementoCallbackReciever;

            if ( callback_reciever != null )
            {
                callback_reciever.AfterMementoCreated ( memento );
            }
        }

        /// <summary>
        /// Requires a public parameterless constructor on memento_type. The after-created callback
        /// fires only once SetValue has filled the memento. Nested values therefore fire their
        /// callbacks first, because SetValue recurses into them before returning.
        /// </summary>
        protected static DataMementoBase CreateMementoObject ( System.Type memento_type, object value, bool clone_values_if_possible, bool callback )
        {
            System.Reflection.ConstructorInfo constructor = memento_type.GetConstructor ( Type.EmptyTypes );
            DataMementoBase result = (constructor.Invoke ( null ) as DataMementoBase);
            result.SetValue ( value, clone_values_if_possible, callback );
            if (callback == true)
            {
                CallAfterMementoCreated ( value, result );
            }

            return result;
        }
    }
}
