/*
 * Runs a hierarchical state machine rooted at pRootState and forwards Update and LateUpdate to the
 * active states held in current_update_state_list_. PushEvent queues events and, unless it is
 * already draining the queue, offers each one to the active states in order; a state that returns
 * a transition has it applied through DoTransition. GoToInitialState and GoTo call PreEnter on the
 * target states, rebuild the active list (which pushes event -1), and then call DoEnter. A
 * transition between the start of Update and the start of LateUpdate saves the list held at that
 * moment, so LateUpdate walks the saved list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Valrarel.Collection;
using Valrarel.Utilities;

namespace ZenraRen
{
    [Serializable]
    public class HFSM : IEventable
    {
        public event EventPushedDelegate OnEventPushed;
        public event HFSMActiveStateChangeDelegate OnActiveStatesChanged;
        public event HFSMDelegate OnBeforeSettingHFSMState;

        /// <summary>
        /// Names the owning object in error messages and is passed to every
        /// TransitionComponent.HandleTransition call.
        /// </summary>
        private Transform game_object_transform_;

        /// <summary>
        /// Stays null until UpdateCurrentUpdateStateList runs. Until then Update only logs an
        /// error, and PushEvent and PushNotification need it to be set.
        /// </summary>
        [SerializeField]
        private LinkedArray<State> current_update_state_list_;
        /// <summary>
        /// DoTransition sets this to the list held just before a transition that fires inside the
        /// Update-to-LateUpdate window. LateUpdate walks it in preference to the current list.
        /// </summary>
        private LinkedArray<State> middle_update_state_list_;
        private StringBuilder current_update_state_list_names_string_builder_;
        private bool is_update_start_until_late_update_start_;

        /// <summary>
        /// Reentrancy guard: while it is true, PushEvent only appends, and the outer call handles
        /// the new entry later.
        /// </summary>
        private bool is_handling_push_event_right_now_;
        /// <summary>
        /// The three queued_ lists stay in step by index. Entry 0 of each is the event being
        /// handled, and PushEvent adds to and removes from all three together.
        /// </summary>
        private List<int> queued_transitions_event_codes_;
        private List<object> queued_transitions_senders_;
        private List<object[]> queued_transitions_event_parameters_;
        /// <summary>
        /// Holds the IDs of states that fired a transition for the current event. It is cleared
        /// before each event and passed to CheckParent to skip later states.
        /// </summary>
        private List<int> transition_applied_state_ids_;

        public bool pIsLogEnabled { get; set; }
        public State pRootState { get; set; }

        public LinkedArray<State> pCurrentUpdateStateList
        {
            get
            {
                return current_update_state_list_;
            }
        }

        public HFSM(Transform game_object_transform)
        {
            game_object_transform_ = game_object_transform;

            queued_transitions_event_codes_ = new List<int>();
            queued_transitions_senders_ = new List<object>();
            queued_transitions_event_parameters_ = new List<object[]>();
            transition_applied_state_ids_ = new List<int>();
        }

        public void RaiseOnActiveStatesChanged()
        {
            if (OnActiveStatesChanged != null)
                OnActiveStatesChanged(current_update_state_list_);
        }

        private void RaiseOnBeforeSettingHFSMState()
        {
            if (OnBeforeSettingHFSMState != null)
                OnBeforeSettingHFSMState(this);
        }

        /// <summary>
        /// This method sets the current update states list by the default mode [DFS].
        /// </summary>
        public void UpdateCurrentUpdateStateList()
        {
            // The list must be assigned before PushEvent below, because PushEvent walks
            // current_update_state_list_.
            current_update_state_list_ = pRootState.GetActiveChildrenPathDFS();
            // We have to push [ConstValues.kNoEvent_EventCode] so that all other states are notified about a state change.
            // So this happens if UpdateCurrentUpdateStateList is called or if HFSM is initialized.
            // If this line is not called the InitialState has no possibility to react on the initialization event.
            // It's fine to receive an other duplicated event in InitialState.DoEnter, because of this line.
            PushEvent(-1, null);
            // When PushEvent was not already draining, the -1 event and anything it queued are
            // fully handled before listeners receive the list.
            RaiseOnActiveStatesChanged();
        }


        /// <summary>
        /// The order matters: PreEnter runs on the initial path before the active list is rebuilt,
        /// the rebuild pushes -1 through the active states, and only after that does DoEnter run
        /// with event_code.
        /// </summary>
        public void GoToInitialState(bool initialize_all_states, int event_code, object sender, params object[] event_parameters)
        {
            RaiseOnBeforeSettingHFSMState();
            if (initialize_all_states)
                InitializeStates();
            LinkedArray<State> new_active_states = pRootState.GetInitialChildrenPathDFS();
            for (LinkedArrayNode<State> node = new_active_states.pFirst; node != null; node = node.pNext)
            {
                node.pValue.PreEnter();
            }
            UpdateCurrentUpdateStateList();
            for (LinkedArrayNode<State> node = new_active_states.pFirst; node != null; node = node.pNext)
            {
                node.pValue.DoEnter(event_code, sender, event_parameters);
            }
        }

        /// <summary>
        /// Follows the same sequence as GoToInitialState, but the IDs decide only which states get
        /// PreEnter and DoEnter. The active list itself is still rebuilt from pRootState.
        /// </summary>
        public void GoTo(bool initialize_all_states, List<int> states, int event_code, object sender, params object[] event_parameters)
        {
            RaiseOnBeforeSettingHFSMState();
            if (initialize_all_states)
                InitializeStates();

            // Find states start on deeper (children) states to parent states
            LinkedArray<State> new_active_states = new LinkedArray<State>();
            // Walking backwards with AddFirst keeps the input order: [3, 7, 9] is added as 9, 7, 3
            // and ends as 3, 7, 9. An unknown ID throws after the before-setting event and any
            // initialization, but before any PreEnter call.
            for (int i = states.Count - 1; i >= 0; i--)
            {
                State state = FindState(states[i]);
                if (state == null)
                {
                    throw new Exception("HFSM on " + game_object_transform_.name + ": State #" + states[i] + " not found!");
                }
                new_active_states.AddFirst(state);
            }

            for (LinkedArrayNode<State> node = new_active_states.pFirst; node != null; node = node.pNext)
            {
                node.pValue.PreEnter();
            }

            UpdateCurrentUpdateStateList();

            for (LinkedArrayNode<State> node = new_active_states.pFirst; node != null; node = node.pNext)
            {
                node.pValue.DoEnter(event_code, sender, event_parameters);
            }


        }

        public List<int> GetActiveStateIDs()
        {
            List<int> state_ids = new List<int>();
            for (LinkedArrayNode<State> node = current_update_state_list_.pFirst; node != null; node = node.pNext)
            {
                state_ids.Add(node.pValue.pStateID);
            }
            return state_ids;
        }

        /// <summary>
        /// Every name is followed by "| ", so states A and B give "A| B| " and an empty list gives
        /// "".
        /// </summary>
        public string GetActiveStateNames()
        {
            StringBuilder string_builder = new StringBuilder();
            for (LinkedArrayNode<State> node = current_update_state_list_.pFirst; node != null; node = node.pNext)
            {
                string_builder.Append(node.pValue.pStateName);
                string_builder.Append("| ");
            }
            return string_builder.ToString();
        }

        /// <summary>
        /// Clearing the saved list and raising the flag opens a new capture window for
        /// DoTransition, which stays open until LateUpdate.
        /// </summary>
        public void Update()
        {
            middle_update_state_list_ = null;   // reset middle_update_state_list_ for late update
            is_update_start_until_late_update_start_ = true;    // since an update is starting, the left hand middle_update_state_list_ should be deloyed

            if (current_update_state_list_ == null)
            {
                StringBuilder debug_log_builder = new StringBuilder();
                debug_log_builder.Append("HFSM isn't initialized.");
                LogUtility.Log(LogUtility.GetGameObjectFullName(game_object_transform_, 2), debug_log_builder.ToString(), LogTypeEnum.Error);
            }
            else
            {
                for (LinkedArrayNode<State> node = current_update_state_list_.pFirst; node != null; node = node.pNext)
                {
                    node.pValue.DoUpdate();
                }
            }
        }

        /// <summary>
        /// Drops the flag first, so transitions fired from DoLateUpdate no longer overwrite the
        /// saved list. It then walks the saved list, or the current one if nothing was saved, and
        /// returns if both are null.
        /// </summary>
        public void LateUpdate()
        {
            is_update_start_until_late_update_start_ = false;    // since late update is starting, the middle_update_state_list_ should be applied to left hand update list.
            LinkedArrayNode<State> node;
            if (middle_update_state_list_ == null && current_update_state_list_ == null)
                return;
            if (middle_update_state_list_ == null)
                node = current_update_state_list_.pFirst;
            else
                node = middle_update_state_list_.pFirst;
            for (; node != null; node = node.pNext)
            {
                node.pValue.DoLateUpdate();
            }
        }

        public State FindState(string state_name)
        {
            return pRootState.FindState(state_name);
        }

        public State FindState(int state_id)
        {
            return pRootState.FindState(state_id);
        }

        public void TraverseAllStatesDFS(StateTraverseDelegate action)
        {
            pRootState.TraverseAllStatesDFS(action);
        }

        public void UnloadStates()
        {
            pRootState.UnloadStateDFS();
        }

        private void DoTransition(TransitionComponent transition, int event_code, object sender, params object[] event_parameters)
        {
            if (is_update_start_until_late_update_start_)
                middle_update_state_list_ = current_update_state_list_;
            // Gets the queue head, which is the event PushEvent is handling, because nested pushes
            // only append.
            transition.HandleTransition(game_object_transform_, queued_transitions_event_codes_[0], queued_transitions_senders_[0], queued_transitions_event_parameters_[0]);
            if (pIsLogEnabled)
                UpdateCurrentUpdateStateListNamesStringBuilder();
        }

        /// <summary>
        /// Rebuilt after each transition only when logging is on, in the form "{A}, {B}".
        /// PushEvent's log line reads it.
        /// </summary>
        private void UpdateCurrentUpdateStateListNamesStringBuilder()
        {
            current_update_state_list_names_string_builder_ = new StringBuilder();
            bool is_first = true;
            for (LinkedArrayNode<State> node = current_update_state_list_.pFirst; node != null; node = node.pNext)
            {
                if (!is_first)
                    current_update_state_list_names_string_builder_.Append(", ");
                is_first = false;
                current_update_state_list_names_string_builder_.Append('{');
                current_update_state_list_names_string_builder_.Append(node.pValue.pStateName);
                current_update_state_list_names_string_builder_.Append('}');
            }
        }

        private void InitializeStates()
        {
            pRootState.InitializeStateDFS();
        }

        /// <summary>
        /// Appends the event and returns at once if an outer call is draining the queue. Otherwise
        /// it handles events first in, first out until the queue is empty, so an event pushed by a
        /// transition runs after the current one.
        /// </summary>
        public void PushEvent(int event_code, object sender = null, params object[] event_parameters)
        {
            queued_transitions_event_codes_.Add(event_code);
            queued_transitions_senders_.Add(sender);
            queued_transitions_event_parameters_.Add(event_parameters);
            if (is_handling_push_event_right_now_ == false)
            {
                is_handling_push_event_right_now_ = true;
                do
                {
                    int current_event_code = queued_transitions_event_codes_[0];
                    object current_sender = queued_transitions_senders_[0];
                    object[] current_event_parameters = queued_transitions_event_parameters_[0];
                    transition_applied_state_ids_.Clear();
                    // Active states are offered the event in list order. After a transition, a
                    // later state for which CheckParent returns true against the recorded IDs is
                    // not offered the event.
                    for (LinkedArrayNode<State> node = current_update_state_list_.pFirst; node != null; node = node.pNext)
                    {
                        bool enter = true;
                        if (transition_applied_state_ids_.Count > 0)
                        {
                            if (node.pValue.CheckParent(transition_applied_state_ids_) == true)
                            {
                                // this state already changed in this time step
                                enter = false;
                            }
                        }
                        TransitionComponent transition = null;
                        if (enter)
                        {
                            transition = node.pValue.CheckEvent(current_event_code, current_sender, current_event_parameters);
                        }
                        if (transition != null)
                        {
                            DoTransition(transition, current_event_code, current_sender, current_event_parameters);
                            transition_applied_state_ids_.Add(node.pValue.pStateID);
                        }
                    }

                    if (pIsLogEnabled)
                    {
                        // Before any logged transition the names builder is null, and string
                        // concatenation turns null into "".
                        StringBuilder builder = new StringBuilder("event code " + current_event_code + " pushed to " + current_update_state_list_names_string_builder_);
                        Debug.Log(builder.ToString());
                    }

                    // Listeners are told after every active state has been offered the event, and
                    // before the event leaves the queue.
                    if (OnEventPushed != null)
                        OnEventPushed(current_event_code, current_sender, current_event_parameters);

                    // Removal comes last, so entry 0 stays the current event for DoTransition
                    // throughout the walk.
                    queued_transitions_event_codes_.RemoveAt(0);
                    queued_transitions_senders_.RemoveAt(0);
                    queued_transitions_event_parameters_.RemoveAt(0);
                } while (queued_transitions_event_codes_.Count > 0);
                is_handling_push_event_right_now_ = false;
            }
        }

        /// <summary>
        /// Unlike PushEvent, this neither queues nor guards: every active state gets
        /// CheckNotification at once.
        /// </summary>
        public void PushNotification(object sender, params object[] notification_parameters)
        {
            for (LinkedArrayNode<State> node = current_update_state_list_.pFirst; node != null; node = node.pNext)
            {
                node.pValue.CheckNotification(sender, notification_parameters);
            }
        }
    }
}
