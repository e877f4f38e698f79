using Valrarel.Events;
using Priterix.Utilities;

namespace Priterix.Tutorial
{
    using UnityEngine;
    using ZenraRen;

    /// <summary>
    /// A class that controls the tutorial no checkpoint behavior.
    /// </summary>
    public class TutorialNoCheckpointState : State
    {
        /// <summary>
        /// A reference to the cutscene loader
        /// </summary>
        [ExposeField]
        private InGameCutsceneLoaderComponent cutscene_;
        /// <summary>
        /// The event to call when the tutorial checkpoint starts.
        /// </summary>
        [ExposeField("[ValrarelEvent(typeof(Priterix.Tutorial.TutorialNoCheckpointState), \"sender\")]")]
        private ValrarelEvent on_enter_;
        /// <summary>
        /// A reference to the tutorial manager.
        /// </summary>
        [ExposeField]
        private TutorialManager tutorial_manager_;
        /// <summary>
        /// Called when the state is activated.
        /// </summary>
        /// <param name="event_code">HFSM code for this event.</param>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="event_parameters">Parameters passed along with the event.</param>
        protected override void Enter(int event_code, object sender, params object[] event_parameters)
        {
            base.Enter(event_code, sender, event_parameters);
            tutorial_manager_.InitializeCameraPosition();
            cutscene_.Initialize(InGameCutsceneLoaderComponent.StartMode.MainSequence);
            on_enter_.InvokeEvent(null, this);
        }
    }
}
