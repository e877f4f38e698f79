/*
 * Starts an Animator state at a random point of its cycle, at Awake or Start depending on the
 * configured mode, or whenever Activate is called.
 */
namespace Valrarel.Randomness
{
    using UnityEngine;

    [RequireComponent (typeof (Animator))]
    public class AnimatorRandomFrameSetterComponent : MonoBehaviour
    {
        //public methods
        //it sets current frame randomly
        public void Activate()
        {
            Animator a = GetComponent<Animator>();
            
            float min = 1f;
            // Normalized time between 0 and 1, where 0 is the start of the state and 1 its end.
            float randomTime = Random.Range(0.0f, min);

            a.Play(state_name_, 0, randomTime);
        }

        /// <summary>
        /// Event-handler signature; both arguments are ignored.
        /// </summary>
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

        [SerializeField]
        private string state_name_;

        [SerializeField]
        private ActivationModeEnum activation_mode_;
    }
}
