/*
 * Keeps an ordered list of handles whose last element is the top, and treats the first valid
 * handle found scanning down from the top as active, or the default handle when none is found.
 * Every push, pop or removal ends in UpdateActiveHandle. When the active handle changes, the old
 * one and its callback receivers are told it was deactivated, receivers are then re-read from the
 * new handle and told it was activated, and the OnActiveHandleChanged event fires last. Update
 * re-runs this check each frame in case the active handle was disabled or destroyed outside these
 * methods.
 */
using Valrarel.Utilities;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valrarel.Handle
{
    /// <summary>
    /// Emit function and event calls when a handle (a component deriving <see cref="ControlHandle"/>) is required to be Pushed or poped.
    /// </summary>
    [Serializable]
    public class ControlHandleStack<T> : MonoBehaviour where T : ControlHandle
    {
        public const string kLogName = "ControlHandleStack";

        #region data
        #region private_data
        [SerializeField]
        private List<T> handle_stack_;
        [SerializeField]
        private bool show_debug_log_;
        [SerializeField]
        private T default_handle_;

        [SerializeField]
        private T active_handle_;

        /// <summary>
        /// Receivers found on the current active handle; null means they must be re-read from the
        /// next handle passed to a Raise method.
        /// </summary>
        IControlHandleCallbackReceiver<T>[] callback_recievers_;
        #endregion private_data

        #region public_API
        public int pStackCount { get { return handle_stack_.Count; } }
        /// <summary>
        /// Unity's == treats a destroyed handle as null, so a destroyed active handle also falls
        /// back to the default.
        /// </summary>
        public T pActiveHandle { get { return active_handle_ == null ? default_handle_ : active_handle_; } }

        public event IControlHandleStackDelegate<T> OnActiveHandleChanged;
        #endregion public_API
        #endregion data

        /// <summary>
        /// Gives the list a non-null starting value so the count and stack methods can use it
        /// directly.
        /// </summary>
        public ControlHandleStack()
        {
            handle_stack_ = new List<T>();
        }

        #region private_methods
        void UpdateCallbackReceivers(T handle)
        {
            callback_recievers_ = handle.GetComponents<IControlHandleCallbackReceiver<T>>();
        }

        void RaiseActivatedEvent(T handle)
        {
            if(callback_recievers_ == null)
            {
                UpdateCallbackReceivers(handle);
            }

            handle.Activated();
            for (int i = 0; i < callback_recievers_.Length; i++)
            {
                callback_recievers_[i].Activated(handle);
            }
        }

        void RaiseDeactivatedEvent(T handle)
        {
            if (callback_recievers_ == null)
            {
                UpdateCallbackReceivers(handle);
            }

            handle.Deactivated();
            for (int i = 0; i < callback_recievers_.Length; i++)
            {
                callback_recievers_[i].Deactivated(handle);
            }
        }

        void RaiseUsedEvent(T handle)
        {
            if (callback_recievers_ == null)
            {
                UpdateCallbackReceivers(handle);
            }

            // The handle and receivers that get notified are the current active handle, not the
            // argument; the argument is only used to fill an empty receiver cache.
            pActiveHandle.Used();
            for (int i = 0; i < callback_recievers_.Length; i++)
            {
                callback_recievers_[i].Used(pActiveHandle);
            }
        }

        public void RaiseOnActiveHandleChanged()
        {
            if (OnActiveHandleChanged != null)
            {
                OnActiveHandleChanged(pActiveHandle);
            }
        }

        /// <summary>
        /// Scanning from the top removes invalid handles on the way, e.g. with [A, B, C] and C
        /// disabled, C is dropped and B becomes active.
        /// </summary>
        void UpdateActiveHandle()
        {
            T prev_active_item = pActiveHandle;
            {
                active_handle_ = GetHandle(0);
            }
            // active handle changed
            if (prev_active_item != pActiveHandle)
            {
                // Deactivation runs before activation so the old receivers are notified and the
                // cache cleared before the new handle's receivers are read.
                HandleDeactived(prev_active_item);
                HandleActived(pActiveHandle);
                RaiseOnActiveHandleChanged();
            }

            if (show_debug_log_)
            {
                string prev_handle_name = prev_active_item == null ? "null" : LogUtility.GetGameObjectFullName(prev_active_item.gameObject);
                // Reads the field, not pActiveHandle, so the log shows "null" when the default
                // handle took over.
                string new_handle_name = (active_handle_ == null) ? "null" : LogUtility.GetGameObjectFullName(active_handle_.gameObject);
                ShowLog("Handle updated. '" + prev_handle_name + "' > '" + new_handle_name);
            }
        }
        #endregion private_methods

        #region public
        public static bool IsHandleValid(T handle)
        {
            // isActiveAndEnabled is false for a disabled component or an inactive GameObject, so
            // such handles count as invalid and are pruned by GetHandleBelow.
            return handle != null && handle.isActiveAndEnabled;
        }

        void HandleActived(T handle)
        {
            if (handle != null)
            {
                UpdateCallbackReceivers(handle);
                RaiseActivatedEvent(handle);
            }
        }

        void HandleDeactived(T handle)
        {
            if (handle != null)
            {
                RaiseDeactivatedEvent(handle);
                callback_recievers_ = null;
            }
        }

        void ShowLog(string text)
        {
            Debug.Log(name + " : " + text);
        }

        public void PushHandle(T handle)
        {
            if (show_debug_log_)
                ShowLog("Pushing '" + LogUtility.GetGameObjectFullName(handle.gameObject) + "'");

            // A duplicate push only logs a warning; the stack and active handle are left
            // unchanged.
            if (handle_stack_.Contains(handle))
            {
                Debug.LogWarning("Already contains the pushed handle", handle);
            }
            else
            {
                handle_stack_.Add(handle);
                UpdateActiveHandle();
            }
        }

        public void PopHandle(T handle)
        {
            if (show_debug_log_)
                ShowLog("Poping '" + LogUtility.GetGameObjectFullName(handle.gameObject) + "'");

            int item_index = handle_stack_.IndexOf(handle);
            // An absent handle leaves the stack as is and skips the active handle update.
            if (item_index != -1)
            {
                handle_stack_.RemoveAt(item_index);
                UpdateActiveHandle();
            }
            else
            {
                Debug.LogWarning("The specified handle couldn't be poped from stack because it's not there!", handle);
            }
        }

        public void PopHandle(int index_from_top)
        {
            // Index 0 maps to the last element; with 3 handles, 0 gives index 2 and 2 gives index
            // 0. Out-of-range values throw.
            T item = handle_stack_[handle_stack_.Count - index_from_top - 1];
            PopHandle(item);
        }

        public void PopAllHandles()
        {
            handle_stack_.Clear();
            UpdateActiveHandle();
        }

        public void PopHandles(Predicate<T> predicate)
        {
            // Walking backwards keeps lower indices valid after each RemoveAt; null entries are
            // removed whatever the predicate says.
            for (int i = handle_stack_.Count - 1; i >= 0; i--)
            {
                if (handle_stack_[i] == null || predicate(handle_stack_[i]))
                {
                    handle_stack_.RemoveAt(i);
                }
            }

            // Runs once after all removals, so at most one change notification fires.
            UpdateActiveHandle();
        }

        public void RemoveHandleAtOffset(int offset)
        {
            // Same top-relative index as PopHandle(int), but no warning and no lookup; an
            // out-of-range offset throws.
            handle_stack_.RemoveAt(handle_stack_.Count - 1 - offset);
            UpdateActiveHandle();
        }

        public void ActiveItemUsed()
        {
            if (pActiveHandle != null)
            {
                RaiseUsedEvent(pActiveHandle);
            }
        }

        public bool IsHandleActive(T handle)
        {
            // True for the default handle whenever no stacked handle is active.
            return handle == pActiveHandle;
        }

        public bool IsHandleInStack(T handle)
        {
            // May still find handles that are invalid but not yet pruned by a scan.
            return handle_stack_.Contains(handle);
        }

        public T GetHandleBelow(T origin, int offset, Predicate<T> predicate = null)
        {
            int origin_index = handle_stack_.IndexOf(origin);
            if (origin_index == -1)
            {
                string handle_name = origin == null ? "null" : LogUtility.GetGameObjectFullName(origin.gameObject);
                // Logs even when show_debug_log_ is off.
                ShowLog("Origin handle not found in stack : " + handle_name);
                return null;
            }
            return GetHandleBelow(origin_index, offset, predicate);
        }

        public T GetHandleBelow(int origin_index, int offset, Predicate<T> predicate = null)
        {
            // Includes origin_index itself; offset counts valid, matching handles to skip, e.g.
            // [A, B, C] with offset 1 from index 2 returns B. Removing at i is fine since the loop
            // moves down.
            for (int i = origin_index; i >= 0; i--)
            {
                T handle = handle_stack_[i];
                if (!IsHandleValid(handle))
                {
                    // clean destroyed handle
                    handle_stack_.RemoveAt(i);
                    continue;
                }
                else if (predicate == null || predicate(handle))
                {
                    if (offset == 0)
                    {
                        return handle;
                    }
                    offset -= 1;
                }
            }
            return null;
        }

        public T GetHandle(int index_from_top, Predicate<T> predicate = null)
        {
            // On an empty stack origin is -1, the loop never runs and null is returned.
            return GetHandleBelow(handle_stack_.Count - 1, index_from_top, predicate);
        }

        /// <param name="index_from_top">Offset to get the handle. 0 = top.</param>
        public T GetHandleNoCheck(int index_from_top)
        {
            // Unlike GetHandle, this neither skips nor prunes invalid handles and throws when the
            // index is out of range.
            return handle_stack_[handle_stack_.Count - 1 - index_from_top];
        }
        #endregion public

        #region MonoBehavior_messages
        void Update()
        {
            // When no handle is active and the default is null this re-scans every frame.
            if (pActiveHandle == null || !pActiveHandle.isActiveAndEnabled)
                UpdateActiveHandle();
        }
        #endregion MonoBehavior_messages
    }
}
