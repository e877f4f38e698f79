/*
 * Plays a randomly chosen Animator state from a configured list, optionally starting at a random
 * normalized time, at Awake, at Start or through Activate.
 */
namespace Valrarel.Randomness
{
    using Valrarel.Events;
    using System.Collections.Generic;
    using UnityEngine;

    [RequireComponent (typeof (Animator))]
    public class AnimatorStatePlayerComponent : MonoBehaviour
    {
        //public methods
        public void Activate()
        {
            Animator animator = GetComponent<Animator>();

            float min = 1f;
            // Without random_time_ the state starts from its beginning.
            float random_time = (this.random_time_ ? Random.Range(0.0f, min) : 0.0f);

            // The integer overload excludes its maximum, so each state from index 0 to Count-1 is
            // equally likely.
            int state_index =  Random.Range(0, this.state_names_.Count);
            animator.Play(this.state_names_[state_index], 0, random_time);
        }

        public void Activate_EventHandler (object sender, object parameter)
        {
            this.Activate ();
        }

        //engine callbacks
        void Awake()
        {

            if (this.activation_mode_.Equals(ActivationModeEnum.AtAwake))
            {
                this.Activate ();
            }
        }

        void Start()
        {
            if (this.activation_mode_ == ActivationModeEnum.AtStart)
            {
                this.Activate ();
            }
        }

        //variables
        [SerializeField]
        private bool random_time_;
        [SerializeField]
        private List<string> state_names_;

        [SerializeField]
        private ActivationModeEnum activation_mode_;
    }
}
