/*
 * Constants shared by the HFSM generator: a version label and number, the extensions for design
 * and project-settings files, integer codes for what is being dragged, names used for XML
 * attributes and elements, and a block of negative event codes with matching names. Every member
 * is a compile-time const. Nothing here is instantiated or changed at run time, and the nested
 * classes only group the names.
 */
using UnityEngine;

namespace ZenraRen
{
    public class ConstValues
    {
        /// <summary>
        /// kVersionName embeds the same "0.7" as kVersionNumber, so both must be edited together.
        /// </summary>
        public const string kVersionName = "HFSM Generator v0.7";
        public const string kVersionNumber = "0.7";

        public class FileExtensions
        {
            public const string kHFSMDesign = "hfsm-design";
            public const string kProjectSettings = "hfsm-project";
        }

        public class DraggingCodes
        {
            /// <summary>
            /// The two dragging codes are plain ints and tell a drag of a state's body from a drag
            /// of its exit point, so they must stay distinct.
            /// </summary>
            public const int kStateBody = 0;
            public const int kStateExitPoint = 1;
        }

        public class XMLAttributs
        {
            public const string kProjectSettingsFileName = "ProjectSettingsFileName";
            public const string kProjectSettingsAssetGUID = "ProjectSettingsAssetGUID";
            public const string kStateID = "StateID";
            public const string kStateName = "StateName";
            public const string kStateAreaX = "StateAreaX";
            public const string kStateAreaY = "StateAreaY";
            public const string kStateAreaWidth = "StateAreaWidth";
            public const string kStateAreaHeight = "StateAreaHeight";
            public const string kStateIsInitial = "StateIsInitial";
            public const string kStateCodeAssetGUID = "StateCodeAssetGUID";
            public const string kStateIsDebugLogEnabled = "StateIsDebugLogEnabled";
            public const string kProjectDebugLogEnabled = "ProjectDebugLogEnabled";
            public const string kProjectEventString = "ProjectEventString";
            public const string kProjectEventCode = "ProjectEventCode";
            public const string kTransitionSourceID = "TransitionSourceID";
            public const string kTransitionTargetID = "TransitionTargetID";
            public const string kTransitionPartEventCode = "TransitionPartEventCode";
            public const string kTransitionPartConditionCodeObjectGUID = "TransitionPartConditionCodeObjectGUID";
            public const string kLastEventCode = "LastEventCode";
            public const string kLastStateID = "LastStateID";
        }

        public class XMLNames
        {
            public const string kHFSMFile = "HFSMFile";
            public const string kHFSM = "HFSM";
            public const string kState = "State";
            public const string kThread = "Thread";
            public const string kTransition = "Transition";
            public const string kTransitionPart = "TransitionPart";
            public const string kTransitionPartConditions = "TransitionPartConditions";
            public const string kTransitionPartCondition = "TransitionPartCondition";
            public const string kProjectSettings = "ProjectSettings";
            public const string kEvents = "Events";
            public const string kEvent = "Event";
        }

        /// <summary>
        /// These event codes are all below zero. HFSM.UpdateCurrentUpdateStateList pushes the
        /// literal -1, which is kNoEvent_EventCode. HFSMComponent uses -2 when it goes to the
        /// initial state and -3 when it goes to loaded states.
        /// </summary>
        public const int kNoEvent_EventCode = -1;
        public const int kGoToInitialState_EventCode = -2;
        public const int kLoad_EventCode = -3;
        public const int kDoNothing_EventCode = -4;

        /// <summary>
        /// The names pair one-to-one with the four codes above, in the same order (NoEvent with -1,
        /// GoToInitialState with -2 and so on), so a new code needs a matching name.
        /// </summary>
        public const string kNoEvent_EventName = "NoEvent";
        public const string kGoToInitialState_EventName = "GoToInitialState";
        public const string kLoad_EventName = "Load";
        public const string kDoNothing_EventName = "DoNothing";
    }
}
