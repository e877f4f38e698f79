/*
 * Splash screen driven by an animator. An HFSM call shows the canvas and restarts the active
 * animation state, and animation events in the clips then push the camera and director handles,
 * hide the window, and finally pop both handles and ask the home scene for the start screen. The
 * event methods are called by name from the clips, so renaming them breaks the animation events.
 */
using UnityEngine;
using Priterix.GameManager;

namespace Priterix.King
{

	public class SplashWindowComponent : MonoBehaviour
	{
		public static SplashWindowComponent sSingleton { get; private set; }

        [SerializeField]
        Animator animator_;

        [SerializeField]
        Canvas canvas_;

        [SerializeField]
        CameraManager.CameraHandle camera_handle_;

        [SerializeField]
        Director.DirectorHandle director_handle_;

        [SerializeField]
        string active_state_name_;

        [SerializeField]
        protected string disable_state_name_;

		void Awake() {
			sSingleton = this;
		}

 

        public void ShowWindow_HFSMCall()
        {
            canvas_.enabled = true;
            animator_.Play(active_state_name_, 0, 0);
        }

        /// <summary>
        /// The push order is camera then director, and PushRequestStartScreen pops them in the
        /// reverse order.
        /// </summary>
        void PushCameraHandle_AnimationEvent()
        {
            camera_handle_.Push();
            director_handle_.Push();
        }

        void HideSplashWindow_AnimationEvent()
        {
            canvas_.enabled = false;
            animator_.Play(disable_state_name_, 0, 0);
        }

        void PushRequestStartScreen_AnimationEvent()
        {
            director_handle_.Pop();
            camera_handle_.Pop();
            GameFlowInterface.Scenes.Home.RequestStartScreen();
        }


    }
}
