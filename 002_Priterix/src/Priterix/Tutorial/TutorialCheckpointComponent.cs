namespace Priterix.Tutorial
{
    using UnityEngine;

    /// <summary>
    /// A component to control checkpoints managed by the hfsm.
    /// </summary>
    public class TutorialCheckpointComponent : MonoBehaviour 
    {
        /// <summary>
        /// Used by the hfsm to trigger the checkpoint.
        /// </summary>
        /// <param name="sender">Event trigger.</param>
        /// <param name="parameter">Potential parameter in the event.</param>
        public void OnEnter_EventHandler(object sender, object parameter)
        {
            TutorialManager.sSingleton.CheckpointReached();
        }
    }
}
