/*
 * Binds an event to one method on one Behaviour, stored as a component reference and a method name
 * so Unity can serialize it, and calls that method later by reflection. On the inspector side it
 * lists each applicable method on the target's GameObject, meaning each method whose parameters
 * can be fed from the event's parameter types. SetTarget then records the choice together with a
 * map from each method parameter to an event parameter index. At run time Invoke resolves the
 * MethodInfo lazily through Initialize and builds the argument array from that map. There are two
 * kinds of target: legacy void (object, object) methods, and methods marked with
 * EventTargetAttribute, whose parameters are matched by type.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Valrarel.Events
{
    [Serializable]
    public class ValrarelEventTarget : IValrarelClonable, IValrarelClonable<ValrarelEventTarget>
    {
        /// <summary>
        /// version_ holds one of these values. With kVersion_Legacy, Initialize rebuilds the
        /// parameter map for the (object, object) shape; with kVersion_New, the map stored by
        /// SetTarget is kept.
        /// </summary>
        const int kVersion_Legacy = 0;
        const int kVersion_New = 1;
        const int kLatestVersion = kVersion_New; // KEEP THIS UPDATED !!!

        // ------------------------------------------------------------------------------------------
        #region Not Serialized Members
        const string kAmbigiousShortError = "AMBIGIOUS";

        /// <summary>
        /// Signature passed to Type.GetMethod to pick the legacy (object, object) overload when the
        /// method name alone is ambiguous.
        /// </summary>
        static Type[] sLegacyTargetParameterTypes
            = new Type[] { typeof(object), typeof(object) };
        #endregion // Not Serialized Members



        // ------------------------------------------------------------------------------------------
        #region Years-Worth Of Stupidity That Almost No One Will Ever Need To Know About
        [SerializeField] Behaviour target_behaviour_;
        /// <summary>
        /// Empty when no method is chosen. The method is looked up again by this name on every
        /// Initialize, so renaming the method makes the lookup fail.
        /// </summary>
        [SerializeField] string target_method_name_;
        /// <summary>
        /// For each target method parameter, the index of the event parameter passed to it, or -1
        /// to pass null. It is null when no method is set.
        /// </summary>
        [SerializeField] List<int> target_parameter_indices_;
        [SerializeField] int version_;
        #endregion


        // ------------------------------------------------------------------------------------------
        #region Not Serialized Types
        MethodInfo method_info_;
        #endregion // Not Serialized Types



        // ------------------------------------------------------------------------------------------
        #region Construction
        ValrarelEventTarget() // for serialization
        {
            // When serialized data carries no version_, the value set here stays, so that data is
            // treated as legacy.
            version_ = kVersion_Legacy;
        }

        /// <summary>
        /// version_ keeps its default 0, which equals kVersion_Legacy, until one of the SetTarget
        /// overloads runs.
        /// </summary>
        public ValrarelEventTarget(Behaviour target_behaviour, string target_method_name) // for user api
        {
            this.target_behaviour_ = target_behaviour; // don't set legacy
            this.target_method_name_ = target_method_name; // don't set legacy
        }
        #endregion // Construction



        // ------------------------------------------------------------------------------------------
        #region Properties | Meat
        public Behaviour pTargetBehaviour
        {
            get { return target_behaviour_; }
        }

        /// <summary>
        /// Becomes true only after Initialize finds the method. A failed lookup leaves it false, so
        /// Invoke tries again on every call.
        /// </summary>
        bool pIsInitialized
        {
            get { return method_info_ != null; }
        }
        #endregion // Properties | Meat






        // ------------------------------------------------------------------------------------------
        #region Inspector
        public void SetGameObject(Type[] event_parameter_types, GameObject game_object)
        {
            // Picks the first component, in GetComponents order, that has an applicable method,
            // and targets that component's first such method. A null GameObject clears the target
            // instead.
            if (game_object == null)
            {
                this.SetTargetToDefault();
                return;
            }

            Behaviour[] behaviours = game_object.GetComponents<Behaviour>();

            for (int i = 0; i < behaviours.Length; ++i)
            {
                Behaviour behaviour = behaviours[i];

                var applicable_methods = GetAllApplicableMethods(behaviour, event_parameter_types);

                if (applicable_methods.Count > 0)
                {
                    SetTarget(event_parameter_types, behaviour, applicable_methods[0].pPair1);
                    return;
                }
            }

            // No component has a matching method, so the first component is kept as the target
            // with no method, and the GameObject stays available to GetMethodsList.
            if (behaviours.Length > 0)
            {
                SetTarget(event_parameter_types, behaviours[0], (MethodInfo)null);
            }

            // No behaviour at all, no need to do anything
        }

        public void SetTargetToDefault()
        {
            // Null types and a null method take the null-method branch of SetTarget, so no
            // parameter check runs on the null type array.
            SetTarget(null, null, null);
        }


        public void SetTarget(Type[] event_parameter_types, Behaviour target_behaviour, MethodInfo target_method)
        {
            // Every target set through here uses the map computed now. For a legacy method that
            // map comes from CheckTargetMethod_Legacy here, and Initialize does not rebuild it.
            version_ = kVersion_New;

            target_behaviour_ = target_behaviour;
            target_method_name_ = (target_method == null) ? string.Empty : target_method.Name;

            // target matching is done per compiled methodinfo, no need to use method name for that kind of checks
            if (target_method == null)
            {
                target_parameter_indices_ = null;
            }
            else
            {
                string assigning_status_string;
                // Builds target_parameter_indices_ for the chosen method. The status text and the
                // bool result are not used here.
                CheckTargetMethod(target_method, event_parameter_types, out assigning_status_string, out target_parameter_indices_);
            }
        }


        /// <summary>
        /// Maps a dropdown index back to a method by walking each component on the target's
        /// GameObject and its applicable methods in the order GetMethodsList lists them. For
        /// example, with two methods on the first component and one on the second, index 2 picks
        /// the second component's method. A negative index, a null target or an index past the last
        /// method leaves the target unchanged.
        /// </summary>
        public void SetTarget(Type[] event_parameter_types, int selected_method_index)
        {
            if (selected_method_index >= 0)
            {
                int current_item_index = 0;
                if (target_behaviour_ != null)
                {
                    var go = target_behaviour_.gameObject;
                    var behaviours = go.GetComponents<Behaviour>();

                    foreach (var behaviour in behaviours)
                    {
                        var methods = GetAllApplicableMethods(behaviour, event_parameter_types);
                        for (int i = 0; i < methods.Count; ++i)
                        {
                            var pair = methods[i];
                            if (selected_method_index == current_item_index)
                            {
                                SetTarget(event_parameter_types, behaviour, pair.pPair1);
                                return;
                            }
                            ++current_item_index;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one dropdown label. For example, ("Door", "Open", "(Boolean b)", "") gives
        /// "Door/Open (Boolean b) ", and a non-empty status adds "[status]" after the trailing
        /// space.
        /// </summary>
        static string GetDropdownItemText(string component_name, string method_name, string current_method_param_list, string status_string)
        {
            var sb = new System.Text.StringBuilder();
            sb.Append(component_name);
            sb.Append("/");
            sb.Append(method_name);
            sb.Append(" ");
            sb.Append(current_method_param_list);
            sb.Append(" ");
            if (string.IsNullOrEmpty(status_string) == false)
            {
                sb.Append("[");
                sb.Append(status_string);
                sb.Append("]");
            }
            return sb.ToString();
        }


        /// <summary>
        /// Fills methods with one label per applicable method on each component of the target's
        /// GameObject, and reports which label matches the stored component and name. Returns true
        /// only when that entry was found and its method resolves by name. The list comes back
        /// empty when no component is set.
        /// </summary>
        public bool GetMethodsList(Type[] event_parameter_types, out string[] methods, out int currently_selected_item)
        {
            int match_count = 0; // Debug matches to avoid ambigious matches
            bool fine = false;
            var method_list = new List<string>();
            currently_selected_item = -1; // First item means "None"

            if (target_behaviour_ != null)
            {
                var go = target_behaviour_.gameObject;
                var behaviours = go.GetComponents<Behaviour>();

                foreach (var behaviour in behaviours)
                {
                    if (behaviour != null)
                    {
                        var component_name = behaviour.GetType().Name;
                        // Don't display scripts without any functions
                        var applicable_methods = GetAllApplicableMethods(behaviour, event_parameter_types);
                        for (int i = 0; i < applicable_methods.Count; ++i)
                        {
                            var pair = applicable_methods[i];
                            var method = pair.pPair1;
                            var method_name = method.Name;
                            var current_method_param_list = pair.pPair2;

                            string status_string = string.Empty;
                            // A gameobject may have multiple components of the same type, so we need to compare instances and method names
                            if (behaviour == target_behaviour_ && method_name == target_method_name_)
                            {
                                // A second entry with the same component and name, such as an
                                // overload, is flagged as ambiguous instead of becoming the
                                // selection.
                                if (match_count > 0)
                                {
                                    status_string = kAmbigiousShortError;
                                }
                                else
                                {
                                    match_count++;
                                    currently_selected_item = method_list.Count;

                                    // Only if it is the currently selected item we need to check it it is OK (else we would do massive checks)
                                    string error;
                                    // Resolves with kLatestVersion and only the parameter count,
                                    // so this check confirms the name can be found without
                                    // rebuilding the parameter map.
                                    bool succeded = InitializeTargetMethod
                                        (target_behaviour_, target_method_name_, event_parameter_types.Length, kLatestVersion, out error);
                                    if (succeded)
                                    {
                                        fine = true;
                                    }
                                    else
                                    {
                                        fine = false;
                                        status_string = error;
                                    }
                                }
                            }

                            method_list.Add(GetDropdownItemText(component_name, method_name, current_method_param_list, status_string));
                        }
                    }//if
                }//foreach

                // The stored method is not among the applicable ones, so an extra entry marked
                // MISSING is appended and selected, and the saved choice stays visible.
                if (string.IsNullOrEmpty(target_method_name_) == false && currently_selected_item == -1)
                {
                    method_list.Add(GetDropdownItemText(target_behaviour_.GetType().Name, target_method_name_, string.Empty, "MISSING"));
                    currently_selected_item = method_list.Count - 1;
                }
            }
            methods = new string[method_list.Count];
            method_list.CopyTo(methods);
            return fine;
        }

        /// <summary>
        /// Returns each instance method of the component's runtime type that CheckTargetMethod
        /// accepts, paired with its parameter text for the dropdown.
        /// </summary>
        List<Pair<MethodInfo, string>> GetAllApplicableMethods(Behaviour behaviour, Type[] event_parameter_types)
        {
            var methods = behaviour.GetType()
                .GetMethods(BindingFlags.Public
                   | BindingFlags.NonPublic
                   | BindingFlags.Instance);

            var applicable_methods = new List<Pair<MethodInfo, string>>();
            for (int i = 0; i < methods.Length; ++i)
            {
                var method = methods[i];
                string param_list_string;
                List<int> target_parameter_indices;
                if (CheckTargetMethod(method, event_parameter_types, out param_list_string, out target_parameter_indices))
                {
                    applicable_methods.Add(new Pair<MethodInfo, string>(method, param_list_string));
                }
            }
            return applicable_methods;
        }

        /// <summary>
        /// Any exception from the lookup, such as AmbiguousMatchException when the name is
        /// overloaded, yields false.
        /// </summary>
        bool ContainsApplicableMethod(Behaviour behaviour, string method_name, Type[] event_parameter_types)
        {
            try
            {
                var method = behaviour.GetType().GetMethod(method_name,
                   BindingFlags.Public
                    | BindingFlags.NonPublic
                    | BindingFlags.Instance);

                if (method == null)
                    return false;

                return CheckTargetMethod(method, event_parameter_types);
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Only an EventTargetAttribute declared on the method itself counts, since inherit is
        /// false. Without it the method is judged by the legacy (object, object) rule alone, so an
        /// unmarked method of any other shape is not applicable.
        /// </summary>
        bool IsTargetLegacy(MethodInfo method)
        {
            var attributes = method.GetCustomAttributes(typeof(EventTargetAttribute), false);
            return attributes.Length == 0;
        }


        bool CheckTargetMethod(MethodInfo method, Type[] event_parameter_types)
        {
            List<int> target_parameter_indices;

            string useless;
            return CheckTargetMethod(method, event_parameter_types, out useless, out target_parameter_indices);
        }

        bool CheckTargetMethod(MethodInfo method, Type[] event_parameter_types, out string param_list_string, out List<int> target_parameter_indices)
        {
            if (IsTargetLegacy(method))
            {
                return CheckTargetMethod_Legacy(method, event_parameter_types.Length, out param_list_string, out target_parameter_indices);
            }
            else
            {
                return CheckTargetMethod_New(method, event_parameter_types, out param_list_string, out target_parameter_indices);
            }
        }


        /// <summary>
        /// Accepts only void methods with exactly two object parameters. Each parameter is mapped
        /// to the event parameter at the same position when the event has one, and to -1 otherwise.
        /// For example, an event with one parameter yields [0, -1], and the second argument becomes
        /// null.
        /// </summary>
        static bool CheckTargetMethod_Legacy(MethodInfo method, int event_parameters_count, out string param_list_string, out List<int> target_parameter_indices)
        {
            if (method.ReturnType == typeof(void))
            {
                var pars = method.GetParameters();
                if (pars.Length == 2)
                {
                    if (pars[0].ParameterType == typeof(object) && pars[1].ParameterType == typeof(object))
                    {
                        param_list_string = "(DEPRECATED)";
                        target_parameter_indices = new List<int>();
                        if (event_parameters_count >= 1)
                            target_parameter_indices.Add(0);
                        else target_parameter_indices.Add(-1);
                        if (event_parameters_count >= 2)
                            target_parameter_indices.Add(1);
                        else target_parameter_indices.Add(-1);
                        return true;
                    }
                }
            }

            target_parameter_indices = null;
            param_list_string = null;

            return false;
        }

        /// <summary>
        /// Matches each method parameter, left to right, to the first unused event parameter whose
        /// type it can accept, and never revisits an earlier choice. For event types (Int32,
        /// String), a method (String s) gets [1] and the text "(String s)", and a method (Object a,
        /// Object b) gets [0, 1]. A method with more parameters than the event is rejected at once.
        /// The return type is not checked.
        /// </summary>
        static bool CheckTargetMethod_New(MethodInfo method, Type[] event_parameter_types, out string param_list_string, out List<int> target_parameter_indices)
        {
            var method_parameters = method.GetParameters();
            if (method_parameters.Length > event_parameter_types.Length)
            {
                param_list_string = string.Empty;
                target_parameter_indices = null;

                return false;
            }

            target_parameter_indices = new List<int>();
            var sb = new StringBuilder();
            sb.Append('(');
            for (int method_parameter_index = 0; method_parameter_index < method_parameters.Length; ++method_parameter_index)
            {
                var method_parameter = method_parameters[method_parameter_index];

                if (method_parameter_index > 0)
                    sb.Append(", ");
                sb.Append(method_parameter.ParameterType.Name);
                sb.Append(" ");
                sb.Append(method_parameter.Name);

                for (int event_parameter_index = 0; event_parameter_index < event_parameter_types.Length; ++event_parameter_index)
                {
                    // Each event parameter feeds at most one method parameter.
                    if (target_parameter_indices.Contains(event_parameter_index))
                        continue;

                    var event_parameter_type = event_parameter_types[event_parameter_index];

                    if (method_parameter.ParameterType.IsAssignableFrom(event_parameter_type))
                    {
                        target_parameter_indices.Add(event_parameter_index);
                        break;
                    }
                }

                // One index is added per matched parameter, so a count below
                // method_parameter_index + 1 means this parameter found no event parameter.
                if (target_parameter_indices.Count < method_parameter_index + 1) // not found, this method is not applicable
                {
                    param_list_string = string.Empty;
                    return false;
                }
            }
            sb.Append(')');
            param_list_string = sb.ToString();
            return true;
        }
        #endregion // Inspector



        // ------------------------------------------------------------------------------------------
        #region Lifetime Handling
        static bool InitializeTargetMethod(Behaviour target_behaviour, string target_method_name,
            int event_parameters_count, int version, out string short_error)
        {
            // Variant for the inspector check: the MethodInfo, the parameter map and the long
            // error are discarded, and only the short error is returned.
            MethodInfo method_info;
            List<int> target_parameter_indices = null;
            string error;
            return InitializeTargetMethod(target_behaviour, target_method_name, event_parameters_count, version,
                out method_info, ref target_parameter_indices, out error, out short_error);
        }



        static bool InitializeTargetMethod(Behaviour target_behaviour, string target_method_name,
            int event_parameters_count, int version,
            out MethodInfo method_info,
            ref List<int> target_parameter_indices, out string error, out string short_error)
        {
            try
            {
                // Any exception, including the AmbiguousMatchException rethrown below, ends in the
                // outer catch and is reported through error and short_error.
                var type = target_behaviour.GetType();

                // handling legacy methods explicitly because the have matching issues while using MethodInfo.GetMethod()
                // for these old methods, we can declare multiple legacy methods of the same name, but only one of these
                // legacy methods will be called because all parameters of the legacy methods are object, as a result
                // the AmbigiousMatchException is thrown from MethodInfo.GetMethod()
                // we try to search agaist BindingFlags explicitly first, but if something wrong happens, we try to match
                // against object type (which implies legacy method)
                try
                {
                    method_info = type.GetMethod(target_method_name,
                        BindingFlags.Default |
                        BindingFlags.Instance |
                        BindingFlags.NonPublic |
                        BindingFlags.Public);
                }
                catch (AmbiguousMatchException ambiguous_exception)
                {
                    // Retries restricted to the (object, object) signature. If no such overload
                    // exists, the original ambiguity is rethrown.
                    method_info = type.GetMethod(target_method_name,
                            BindingFlags.Default |
                            BindingFlags.Instance |
                            BindingFlags.NonPublic |
                            BindingFlags.Public,
                            null,
                            sLegacyTargetParameterTypes,
                            null);
                    if (method_info == null)
                    {
                        throw ambiguous_exception;
                    }
                    else
                    {
                        /* method found as legacy method with signature (object, object) */
                    }
                }

                if (method_info == null)
                {
                    error = "Method not found!";
                    short_error = "Not Found";
                    return false;
                }

                // Only legacy data gets its parameter map rebuilt here. For kVersion_New the map
                // passed by ref stays as it was.
                if (version == kVersion_Legacy)
                {
                    string dummy; // we don't use this bool status return here in legacy mode
                    CheckTargetMethod_Legacy(method_info, event_parameters_count, out dummy, out target_parameter_indices);
                }

                error = string.Empty;
                short_error = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                error = ex.ToString();
                short_error = ex.Message;
                method_info = null;
                return false;
            }
        }

        /// <summary>
        /// Resolves method_info_ from the stored component and name. On either failure it only
        /// logs, and the target stays uninitialized.
        /// </summary>
        public void Initialize(MonoBehaviour owner, int event_parameters_count)
        {
            if (target_behaviour_ == null) // this will be nul for unassigned targets
            {
                Debug.LogError("Target behaviour is null on '" + Utilities.LogUtility.GetGameObjectFullName(owner.gameObject) + "!", owner);
                return;
            }

            string error, short_error;
            if (InitializeTargetMethod(target_behaviour_, target_method_name_, event_parameters_count, version_,
                out method_info_, ref target_parameter_indices_,
                out error, out short_error) == false)
            {

                Debug.LogError("Can't find \"" + target_method_name_ + "\" on \"" + Utilities.LogUtility.GetGameObjectFullName(owner.gameObject) + "\" => " + error, owner);
            }
        }
        #endregion // Lifetime Handling



        // ------------------------------------------------------------------------------------------
        #region Invocation
        private object[] MakeTargetParametersArray(object[] parameters)
        {
            // Makes one slot per target method parameter, copying the event argument at the mapped
            // index and passing null for a -1 entry. With map [1] and parameters {5, "a"}, the
            // method receives {"a"}. The map must already be set, which SetTarget or a legacy
            // Initialize does.
            var target_parameters = new object[target_parameter_indices_.Count];
            for (int target_parameter_index = 0; target_parameter_index < target_parameters.Length; ++target_parameter_index)
            {
                var event_parameter_index = target_parameter_indices_[target_parameter_index];
                if (event_parameter_index < 0)
                {
                    target_parameters[target_parameter_index] = null;
                    continue;
                }
                target_parameters[target_parameter_index] = parameters[event_parameter_index];
            }
            return target_parameters;
        }


        public void Invoke(MonoBehaviour owner, object[] parameters)
        {
            // The lookup happens on the first call, and parameters.Length serves as the event's
            // parameter count when a legacy map is built.
            if (pIsInitialized == false)
            {
                Initialize(owner, parameters.Length);
            }

            if (method_info_ == null)
            {
                Debug.LogError("ValrarelEvent target method '" + target_method_name_ + "' not found on '" + Utilities.LogUtility.GetGameObjectFullName(owner.gameObject) + "'", owner);
                return;
            }

            var target_parameters = MakeTargetParametersArray(parameters);
            // The target method's return value is ignored, and exceptions thrown by the call are
            // not caught here.
            method_info_.Invoke(target_behaviour_, target_parameters);
        }
        #endregion // Invocation



        // ------------------------------------------------------------------------------------------
        #region IValrarelClonable<ValrarelEventTarget> Implementation
        public ValrarelEventTarget Clone()
        {
            // method_info_ is not copied, so the clone resolves its method on its own first
            // Invoke. The parameter map is copied into a new list, so the two targets do not share
            // it.
            var clone = new ValrarelEventTarget(target_behaviour_, target_method_name_);
            clone.version_ = version_;
            clone.target_parameter_indices_ = (target_parameter_indices_ == null) ? null : new List<int>(target_parameter_indices_);
            return clone;
        }

        public object ObjectClone()
        {
            return Clone();
        }
        #endregion // IValrarelClonable<ValrarelEventTarget> Implementation
    }
}
