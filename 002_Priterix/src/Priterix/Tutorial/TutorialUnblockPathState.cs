namespace Priterix.Tutorial
{
    using UnityEngine;
    using ZenraRen;
    using Valrarel.Events;
    using System.Collections.Generic;

    /// <summary>
    /// A class that controls the tutorial moving forward behavior.
    /// </summary>
    public class TutorialUnblockPathState : State
    {
        /// <summary>
        /// The name of the animation to play to unblock the path.
        /// </summary>
        private const string kUnblockAnimState = "Remove";

        /// <summary>
        /// The list of block animators to active the animator.
        /// </summary>
        [ExposeField]
        private List<Animator> block_path_animators_;

        /// <summary>
        /// The index of the block we need to unblock.
        /// </summary>
        [ExposeField]
        private int index_;
       
        /// <summary>
        /// Called when the state is activated.
        /// </summary>
        /// <param name="event_code">HFSM code for this event.</param>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="event_parameters">Parameters passed along with the event.</param>
        protected override void Enter(int event_code, object sender, params object[] event_parameters)
        {
            base.Enter(event_code, sender, event_parameters);
            // Play last block previus unblocked.
            for (int i = 0; i < index_; i++)
            {
                block_path_animators_[i].Play(kUnblockAnimState, -1, 1.0f);
            }
            // Play unblock block folowing for the move tutorial.
            block_path_animators_[index_].Play(kUnblockAnimState, -1, 0.0f);
        }
    }
}
