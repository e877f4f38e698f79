/*
 * Describes the parameters an event field expects, as parallel arrays of types and names, and
 * turns them into a one-line summary for the editor. The zero-, one-, two- and three-parameter
 * constructors each pack their arguments into a Pair array in order and pass it to the array
 * constructor. That constructor is the only place the arrays are filled.
 */
using System;
using System.Text;
using UnityEngine;

namespace Valrarel.Events
{
    /// <summary>
    /// Attribute for ValrarelEvent. Used to specify parameters type.
    /// </summary>
    public class ValrarelEventAttribute : PropertyAttribute
    {
        /// <summary>
        /// Entry i here and entry i in event_parameters_name_ describe the same parameter, and both
        /// arrays are created with the same length.
        /// </summary>
        [SerializeField]
        private Type[] event_parameters_type_;
        [SerializeField]
        private String[] event_parameters_name_;

        /// <summary>
        /// Attribute for ValrarelEvent with no parameter.
        /// </summary>
        public ValrarelEventAttribute()
            : this(new Pair<Type, String>[] {})
        {
        }
        /// <summary>
        /// Attribute for ValrarelEvent with 1 parameter.
        /// </summary>
        public ValrarelEventAttribute(Type p0_type, string p0_name)
            : this(new Pair<Type, String>[] 
            { 
                new Pair<Type, String>(p0_type, p0_name) 
            })
        {
        }
        /// <summary>
        /// Attribute for ValrarelEvent with 2 parameters.
        /// </summary>
        public ValrarelEventAttribute(Type p0_type, string p0_name,
            Type p1_type, string p1_name)
            : this(new Pair<Type, String>[] 
            { 
                new Pair<Type, String>(p0_type, p0_name), 
                new Pair<Type, String>(p1_type, p1_name) 
            })
        {
        }
        /// <summary>
        /// Attribute for ValrarelEvent with 3 parameters.
        /// </summary>
        public ValrarelEventAttribute(Type p0_type, string p0_name,
            Type p1_type, string p1_name,
            Type p2_type, string p2_name)
            : this(new Pair<Type, String>[] 
            { 
                new Pair<Type, String>(p0_type, p0_name), 
                new Pair<Type, String>(p1_type, p1_name), 
                new Pair<Type, String>(p2_type, p2_name)
            })
        {
        }
        /// <summary>
        /// Copies each pair's first item into the type array and its second item into the name
        /// array, in order. A zero-length array gives two empty arrays, and a null array throws
        /// NullReferenceException.
        /// </summary>
        public ValrarelEventAttribute(Pair<Type, String>[] output_parameters)
        {
            event_parameters_type_ = new Type[output_parameters.Length];
            event_parameters_name_ = new String[output_parameters.Length];
            for (int parameters_index = 0; parameters_index < output_parameters.Length; parameters_index++)
            {
                event_parameters_type_[parameters_index] = output_parameters[parameters_index].pPair1;
                event_parameters_name_[parameters_index] = output_parameters[parameters_index].pPair2;
            }
        }

        public Type[] pEventParametersType
        {
            get
            {
                return event_parameters_type_;
            }
        }

        public String[] pEventParametersName
        {
            get
            {
                return event_parameters_name_;
            }
        }

        /// <summary>
        /// Get parameter description text to show in editor GUI layer.
        /// </summary>
        public string GetParamDescriptionText()
        {
            // Joins the entries as the type's short name, a space and the parameter name,
            // separated by ", ". For example, (typeof(int), "count") and (typeof(string), "label")
            // give "Int32 count, String label", and no parameters give an empty string.
            StringBuilder sb = new StringBuilder();
            for (int parameter_index = 0; parameter_index < event_parameters_name_.Length; parameter_index++)
            {
                if (parameter_index > 0)
                {
                    sb.Append(", ");
                }
                sb.Append(event_parameters_type_[parameter_index].Name);
                sb.Append(" ");
                sb.Append(event_parameters_name_[parameter_index]);
            }

            return sb.ToString();
        }
    }
}
