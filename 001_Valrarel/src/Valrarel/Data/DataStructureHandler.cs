/*
 * Abstract contract for a node-based data format. It has one factory per supported value kind
 * (bool, float, int, string, null, class with child nodes, and array), plus matching readers for a
 * node's value, children, type and name. Nodes travel as plain object, so each implementation
 * chooses its own node representation.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Valrarel.Data
{
    public abstract class DataStructureHandler
    {
        public abstract object CreateBoolNode ( string name,  bool value );
        public abstract object CreateFloatNode ( string name, float value );
        public abstract object CreateIntegerNode ( string name, int value );
        public abstract object CreateStringNode ( string name, string value );
        public abstract object CreateNullNode ( string name );
        public abstract object CreateClassNode ( string name, Type class_type, List<object> children_node );
        public abstract object CreateArrayNode ( string name, IList value );

        public abstract bool GetBoolNodeValue ( object node );
        public abstract float GetFloatNodeValue ( object node );
        public abstract int GetIntegerNodeValue ( object node );
        public abstract string GetStringNodeValue ( object node );
        public abstract object[] GetChildrenNode ( object node );
        public abstract IList GetArrayNodeValue ( object node );
        public abstract Type GetNodeType ( object node );
        public abstract string GetNodeName ( object node );
    }
}
