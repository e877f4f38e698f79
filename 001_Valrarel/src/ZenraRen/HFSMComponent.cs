/*
 * A MonoBehaviour base class that owns a serialized HFSM and drives it from Unity's lifecycle.
 * Subclasses supply Initialization. InitializeHFSM runs it, then enters either the initial states
 * with event -2 or the given loaded states with event -3, and only after that sets pIsInitialized.
 * That flag controls whether Update and LateUpdate are forwarded. Events and notifications are
 * dropped while the component is not active and enabled.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZenraRen
{
    using Valrarel;
    using Valrarel.Data;

    [CustomDataMemento(typeof(HFSMComponentDataMemento))]
    public abstract class HFSMComponent : MonoBehaviour, IEventable
    {
        public HFSM pHFSM => hfsm_;
        [SerializeField]
        protected HFSM hfsm_;
        protected Transform transform_;
        /// <summary>
        /// Decides whether Awake, Start or neither calls InitializeHFSM. If neither matches, the
        /// caller has to initialize the machine.
        /// </summary>
        public ActivationModeEnum initialize_mode_;

        public bool pIsInitialized { get; private set; }

        #region Raise Event Methods
        /// <summary>
        /// Calls made while isActiveAndEnabled is false are discarded, not kept for later.
        /// </summary>
        public void PushEvent(int event_code, object sender = null, params object[] event_parameters)
        {
            if (isActiveAndEnabled == true)
                hfsm_.PushEvent(event_code, sender, event_parameters);
        }

        public void PushNotification(object sender, params object[] notification_parameters)
        {
            if (isActiveAndEnabled == true)
                hfsm_.PushNotification(sender, notification_parameters);
        }
        #endregion

        #region Initialization Methods
        /// <summary>
        /// Initialization runs before the callback, so the callback sees whatever Initialization
        /// left in place.
        /// </summary>
        private void InitializeStructure(HFSMComponentActionDelegate post_initialization_callback)
        {
            Initialization();
            if (post_initialization_callback != null)
            {
                post_initialization_callback(this);
            }
        }
        protected abstract void Initialization();

        public void GoToInitialState(bool initialize_all_states)
        {
            hfsm_.GoToInitialState(initialize_all_states, ConstValues.kGoToInitialState_EventCode, null);
        }

        /// <summary>
        /// pIsInitialized is set only after the initial states are entered, so Update and
        /// LateUpdate stay idle if either step throws.
        /// </summary>
        public void InitializeHFSM()
        {
            InitializeStructure(null);
            GoToInitialState(true);
            pIsInitialized = true;
        }

        private void GoToLoadedState(bool initialize_all_states, List<int> states, object sender, params object[] parameters)
        {
            hfsm_.GoTo(initialize_all_states, states, ConstValues.kLoad_EventCode, sender, parameters);
        }
        /// <summary>
        /// The restore path: states lists the IDs to enter. HFSM.GoTo throws if any ID is missing,
        /// which leaves pIsInitialized false.
        /// </summary>
        public void InitializeHFSM(HFSMComponentActionDelegate post_initialization_callback, bool initialize_all_states, List<int> states, object sender, params object[] parameters)
        {
            InitializeStructure(post_initialization_callback);
            GoToLoadedState(initialize_all_states, states, sender, parameters);
            pIsInitialized = true;
        }
        #endregion

        #region Unloading Methods
        /// <summary>
        /// Clearing pIsInitialized stops the forwarded Update and LateUpdate calls once the states
        /// are unloaded.
        /// </summary>
        public void UnloadHFSM()
        {
            hfsm_.UnloadStates();
            pIsInitialized = false;
        }
        #endregion

        #region Update Methods
        public List<int> GetActiveStateIDs()
        {
            return hfsm_.GetActiveStateIDs();
        }
        public string GetActiveStateINames()
        {
            return hfsm_.GetActiveStateNames();
        }
        #endregion

        #region Find Methods
        public State FindState(string state_name)
        {
            return pHFSM.FindState(state_name);
        }

        public State FindState(int state_id)
        {
            return pHFSM.FindState(state_id);
        }
        #endregion

        #region Unity Methods
        private void Awake()
        {
            if (initialize_mode_ == ActivationModeEnum.AtAwake)
                InitializeHFSM();
        }

        private void Start()
        {
            if (initialize_mode_ == ActivationModeEnum.AtStart)
                InitializeHFSM();
        }

        private void Update()
        {
            if (pIsInitialized)
                hfsm_.Update();
        }

        private void LateUpdate()
        {
            if (pIsInitialized)
                hfsm_.LateUpdate();
        }
        #endregion
    }
}
