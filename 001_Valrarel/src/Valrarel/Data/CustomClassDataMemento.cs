/*
 * Captures an object as the values of its fields and properties marked with MementoFieldAttribute,
 * each stored as a nested memento under the member's name. It can later write these values back
 * onto a new or an existing instance. SetValue walks the type hierarchy from the root base type
 * down, keeping names and mementos in two parallel lists in that order. When no target is given,
 * TryGetValue constructs one through the type's parameterless constructor. For each stored name it
 * then resolves the member again and restores it through ToObject. It passes the member's current
 * value as the target, so lists and dictionaries are refilled in place.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using UnityEngine;
using Valrarel.Utilities;

namespace Valrarel.Data
{
    [Serializable]
    public class CustomClassDataMemento : DataMementoBase
    {
        private const string kLogName = "CustomClassDataMemento";

        /// <summary>
        /// Runtime type of the captured object; it is used both to construct a new target and to
        /// resolve member names on restore.
        /// </summary>
        public Type pType { get; private set; }
        /// <summary>
        /// Parallel to pMembersMemento: the name at index i belongs to the memento at index i.
        /// </summary>
        public List<string> pMembersName { get; private set; }
        public List<DataMementoBase> pMembersMemento { get; private set; }

        protected override void SetValue (object value, bool clone_values_if_possible, bool callback)
        {
            pMembersName = new List<string> ( );
            pMembersMemento = new List<DataMementoBase> ( );
            // The runtime type rather than a declared one, so members defined by derived classes
            // are captured too.
            pType = value.GetType ( );
            AddTypeFieldsAndProperties ( pType, value, clone_values_if_possible, callback );
        }

        protected override bool TryGetValue (ref object target, bool callback)
        {
            // Without a target, the stored type needs a public parameterless constructor.
            // Otherwise an error is logged and false is returned, so ToObject reports a failed
            // load.
            if(target == null)
            {
                ConstructorInfo constructor = pType.GetConstructor ( Type.EmptyTypes );

                if(constructor == null)
                {
                    StringBuilder text = new StringBuilder ( );
                    text.Append ( "'" );
                    text.Append ( pType.Name );
                    text.Append ( "' doesn't have a parameterless constructor." );

                    LogUtility.Log ( kLogName, text.ToString( ), LogTypeEnum.Error );
                    target = null;
                    return false;
                }

                target = constructor.Invoke ( null );
            }

            for ( int i = 0; i < pMembersName.Count; i++ )
            {
                string memberName = pMembersName[i];

                // Members are resolved by name against the stored type, not the target's type, and
                // must still carry MementoFieldAttribute; a missing or unmarked member is logged
                // and skipped while the rest still load.
                MemberInfo member = FindMember ( memberName );

                if ( member == null )
                {
                    StringBuilder text = new StringBuilder ( );
                    text.Append ( "Field/property '" );
                    text.Append ( memberName );
                    text.Append ( "' not found on object '" );
                    text.Append ( target.ToString() );
                    text.Append ( "'" );

                    UnityEngine.Debug.LogError ( text.ToString ( ) );
                    continue;
                }

                //Get the member's memento object
                DataMementoBase memento = pMembersMemento[i];

                // Get the member current value
                object targetMemberValue = GetMemberValue ( target, member, false );

                // Convert the memento to object using the current member's value
                // This will add or remove what was new or removed from the list or dictionary
                object toObject = ToObject ( memento, targetMemberValue, callback );

                // Set the member value
                SetTargetMemberValue ( target, member, toObject );
            }

            return true;
        }

        #region Members
        /// <summary>
        /// Recursion reaches the root type first, so base members are appended before derived ones.
        /// GetFields and GetProperties on a derived type also return inherited non-private members.
        /// Those therefore come up again at each deeper level, where the duplicate-name check keeps
        /// the entry added first.
        /// </summary>
        private void AddTypeFieldsAndProperties ( Type type, object value, bool clone_values_if_possible, bool callback )
        {
            // add the base type members first, this will have the least deepness in hierarchy so 
            // they will be loaded first from the memento object, this means that base type members could be overridden by
            // child members
            if ( type.BaseType != null)
            {
                AddTypeFieldsAndProperties ( type.BaseType, value, clone_values_if_possible, callback );
            }

            FieldInfo[] fields = type.GetFields ( BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance );
            AddMembersFromSource ( value, fields, clone_values_if_possible, callback );

            PropertyInfo[] properties = type.GetProperties ( BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance );
            AddMembersFromSource ( value, properties, clone_values_if_possible, callback );
        }

        private void AddMembersFromSource ( object source, MemberInfo[] members, bool clone_values_if_possible ,bool callback)
        {
            for ( int i = 0; i < members.Length; i++ )
            {
                MemberInfo member = members[i];
                AddMemberFromSource ( source, member, clone_values_if_possible, callback );
            }
        }

        private void AddMemberFromSource ( object source, MemberInfo member, bool clone_values_if_possible, bool callback )
        {
            // Only members carrying MementoFieldAttribute declared directly on them are captured;
            // all other members are ignored without a message.
            object[] memberAttributes = member.GetCustomAttributes ( typeof ( MementoFieldAttribute ), false );

            if ( memberAttributes.Length >= 1 )
            {
                object member_value = GetMemberValue ( source, member, clone_values_if_possible );
                // Names are compared regardless of declaring type, so a derived member that hides
                // a base member of the same name is dropped with a warning.
                if (pMembersName.Contains(member.Name) == true)
                {
                    Debug.LogWarning ( "Duplicate variable name '" + member.Name + "' on '" + source.GetType ( ) + "' (only the base variable will be serialized)" );
                    return;
                }

                pMembersName.Add ( member.Name );
                pMembersMemento.Add ( FromObject ( member_value, clone_values_if_possible, callback ) );
            }
        }

        /// <summary>
        /// Reads a field or property reflectively; any exception, such as a throwing getter, is
        /// logged and yields null, which FromObject then captures as a null memento.
        /// </summary>
        private static object GetMemberValue ( object source, MemberInfo member, bool clone_values_if_possible )
        {
            object result;
            try
            {
                if ( member is FieldInfo )
                {
                    result = (member as FieldInfo).GetValue ( source );
                }
                else
                {
                    result = (member as PropertyInfo).GetValue ( source, null );
                }
            }
            catch ( Exception e )
            {
                StringBuilder text = new StringBuilder ( );
                text.Append ( "There was a problem assigning value to field/property '" );
                text.Append ( member.Name );
                text.Append ( "' on object '" );
                text.Append ( source.ToString ( ) );
                text.Append ( "'. exception: '" );
                text.Append ( e.Message );
                text.Append ( "'" );

                UnityEngine.Debug.LogError ( text.ToString ( ) );
                result = null;
            }

            // When cloning is requested, a non-null value whose interfaces match IValrarelClonable
            // through IsAssignableFrom is replaced by its ObjectClone result before capture.
            if(result != null && clone_values_if_possible == true)
            {
                Type member_type = result.GetType ( );
                Type[] interfaces = member_type.GetInterfaces ( );
                for ( int i = 0; i < interfaces.Length; i++ )
                {
                    if (interfaces[i].IsAssignableFrom(typeof(IValrarelClonable)))
                    {
                        result = (result as IValrarelClonable).ObjectClone ( );
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Resolves a stored name on pType and its base types, accepting the member only if it
        /// still carries MementoFieldAttribute; otherwise returns null.
        /// </summary>
        private MemberInfo FindMember (string member_name)
        {
            MemberInfo memberInfo = FindMemberInType ( pType,member_name );
            if ( memberInfo != null )
            {
                object[] memberAttributes = memberInfo.GetCustomAttributes ( typeof ( MementoFieldAttribute ), false );

                //make sure the field/property has memento field attribute
                if ( memberAttributes.Length == 0 )
                {
                    memberInfo = null;
                }
            }

            return memberInfo;
        }

        /// <summary>
        /// At each level a field wins over a property of the same name. The search climbs to the
        /// base type only when neither is found, which makes private members of base classes
        /// reachable.
        /// </summary>
        private static MemberInfo FindMemberInType ( Type type, string member_name )
        {
            MemberInfo memberInfo = type.GetField ( member_name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance );

            if ( memberInfo == null )
            {
                memberInfo = type.GetProperty ( member_name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance );
                if ( memberInfo == null && type.BaseType != null )
                {
                    return FindMemberInType ( type.BaseType, member_name );
                }
                else
                {
                    return memberInfo;
                }
            }
            else
            {
                return memberInfo;
            }
        }

        /// <summary>
        /// Writes a restored value back through reflection; a read-only property or a value of an
        /// incompatible type makes SetValue throw.
        /// </summary>
        private static void SetTargetMemberValue ( object target, MemberInfo member, object value )
        {
            if ( member is FieldInfo )
            {
                (member as FieldInfo).SetValue ( target, value );
            }
            else
            {
                (member as PropertyInfo).SetValue ( target, value, null );
            }
        }
        #endregion

        #region Clone
        /// <summary>
        /// Rebuilds one stored member as a new object through its memento with no target. The
        /// memento is found by IndexOf on the names, so an unknown name gives index -1 and the list
        /// indexer throws.
        /// </summary>
        public object GetMember ( string member_name, bool callback )
        {
            MemberInfo memberInfo = FindMember ( member_name );
            
            DataMementoBase memento = pMembersMemento[pMembersName.IndexOf ( member_name )];
            object cloned_member = ToObject ( memento, null, callback );
            return cloned_member;
        }
        
        /// <summary>
        /// Forces a member-by-member memento whatever CustomDataMementoAttribute the source
        /// carries. This lets IdentifiableAssetDataMemento capture an asset's own members without
        /// FromObject sending it back to itself.
        /// </summary>
        public static CustomClassDataMemento CreateCustomClassDataMemento ( object source, bool clone_values_if_possible, bool callback )
        {
            DataMementoBase memento = CreateMementoObject ( typeof ( CustomClassDataMemento ), source,clone_values_if_possible, callback );
            return memento as CustomClassDataMemento;
        }
        #endregion
    }
}
