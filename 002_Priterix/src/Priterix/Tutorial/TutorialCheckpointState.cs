namespace Priterix.Tutorial
{
    using Valrarel.Events;
    using Valrarel.FMOD;
    using UnityEngine;
    using System.Collections.Generic;
    using ZenraRen;

    /// <summary>
    /// A state that pushes a tutorial checkpoint.
    /// </summary>
    public class TutorialCheckpointState : State
    {
        /// <summary>
        /// The checkpoint spawn position when the checkpoint is reached.
        /// </summary>
        [ExposeField]
        private Transform spawn_pos_;
        /// <summary>
        /// The list of objects to disable at the beginning of the tutorial checkpoint.
        /// </summary>
        [ExposeField]
        private List<GameObject> objects_to_disable_;
        /// <summary>
        /// The list of components to disable at the beginning of the tutorial checkpoint.
        /// </summary>
        [ExposeField]
        private List<Behaviour> components_to_disable_;
        /// <summary>
        /// The ambient event to play at the beginning of the tutorial checkpoint.
        /// </summary>
        [ExposeField]
        private FMODEvent ambient_event_;
        /// <summary>
        /// The event to call when the tutorial checkpoint starts.
        /// </summary>
        [ExposeField("[ValrarelEvent(typeof(Priterix.Tutorial.TutorialCheckpointState), \"sender\")]")]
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
            if (event_code != (int)TutorialHFSMProjectSettings_EventsEnum.Restart)
            {
                base.Enter(event_code, sender, event_parameters);
                for (int i = 0; i < objects_to_disable_.Count; i++)
                {
                    objects_to_disable_[i].SetActive(false);
                }
                for (int i = 0; i < components_to_disable_.Count; i++)
                {
                    components_to_disable_[i].enabled = false;
                }
                tutorial_manager_.InitializePlayerPosition(spawn_pos_.position);
                tutorial_manager_.InitializeCameraPosition();
                Priterix.King.MusicManagerComponent.sSingleton.StartMusic(Priterix.LevelGeneration.Music.MusicMatrixPassDataLoader.kAmbientEmitterIndex, ambient_event_.GetEventPath());
                on_enter_.InvokeEvent(null, this);
            }
        }
    }
}
