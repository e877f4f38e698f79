/*
 * Moves the camera between the house and the den through a state machine. GoToDen or GoToHouse
 * enables the component, which eases the camera to the current floor's centre and plays the
 * passage sequence. When that sequence finishes, it swaps the active ManorManagerHandle and camera
 * size for the new floor. Each frame, UpdateCameraState runs the branch for camera_state_ and
 * compares it with cached_camera_state_, so entry work runs once per state. On arrival it raises
 * the stored callback, disables itself and shows only the reached floor's idle entities; the den
 * chimney passage is enabled only in the den.
 */
using System;
using UnityEngine;
using Priterix.Narrative;
using Priterix.CameraManager;
using Priterix.Family;
using Priterix.Utilities;

namespace Priterix.Home
{
    public class HouseDenTransitionManagar : MonoBehaviour
    {
        [SerializeField]
        SequenceAsset home_to_den_sequence_;
        [SerializeField]
        SequenceAsset den_to_home_sequence_;
        [SerializeField]
        SequenceAsset chimney_close_sequence_;
        [SerializeField]
        SequenceAsset chimney_open_sequence_;
        [SerializeField]
        SequenceAsset chimney_closing_sequence_;
        [SerializeField]
        ManorManagerHandle house_handle_;
        [SerializeField]
        ManorManagerHandle den_handle_;
        EntityComponent den_door_;
        ChimneyPassageComponent den_chimney_interactable_;

        [SerializeField]
        Vector2 home_center_pos_;
        [SerializeField]
        Vector2 den_center_pos_;

        [SerializeField]
        float house_camera_size_;
        [SerializeField]
        float den_camera_size_;

        [SerializeField]
        float centering_dist_to_time_factor_;
        [SerializeField]
        AnimationCurve centering_curve_;
        [SerializeField]
        CameraHandle camera_handle_;
        [SerializeField]
        CameraState camera_state_;
        /// <summary>
        /// Invoked once when the next Home or Den state is reached, then cleared. A second GoTo
        /// call before that replaces it.
        /// </summary>
        Action callback_;
        /// <summary>
        /// House2Den is the waiting state while either passage sequence plays, in both directions.
        /// UpdateCameraState has no branch for it.
        /// </summary>
        public enum CameraState
        {
            Home,
            TransitToHomeCenter,
            House2Den,
            TransitToDenCenter,
            Den
        }

        CameraState cached_camera_state_;

        float camera_curve_duration_;
        float transition_start_time_;
        float current_camera_transition_duration_;
        float time_to_start_chimney_opening_;
        /// <summary>
        /// Level time of the previous TransitToHomeCenter frame, used to fire the end of that pan
        /// on a single frame.
        /// </summary>
        float prev_frame_time_;

        Vector2 initial_transition_pos_;

        private void Awake()
        {
            // Time of the curve's last key. The curve needs at least one key, or Awake throws.
            camera_curve_duration_
                = centering_curve_.keys[centering_curve_.keys.Length - 1].time;
        }

        /// <summary>
        /// GetDenDoor refreshes the den door and chimney references that the Home and Den entry
        /// work uses.
        /// </summary>
        public void GoToHouse(Action callback)
        {
            camera_state_ = CameraState.TransitToDenCenter;
            callback_ = callback;
            enabled = true;
            GetDenDoor();
        }
        public void GoToDen(Action callback)
        {
            camera_state_ = CameraState.TransitToHomeCenter;
            callback_ = callback;
            enabled = true;
            GetDenDoor();
        }
        void Update()
        {
            if(Application.isPlaying)
            {
                UpdateCameraState();
            }
        }
        /// <summary>
        /// The null check means a second arrival without a new GoTo call raises nothing.
        /// </summary>
        void RaiseCallbackAndClear()
        {
            if(callback_ != null)
            {
                callback_();
                callback_ = null;
            }
        }
        void GetDenDoor()
        {
            den_door_ = EntityContainerComponent.sSingleton
                .GetEntity(EntityEnum.DenDoor);
            den_chimney_interactable_ = den_door_
                .GetComponent<ChimneyPassageComponent>();
        }
        void UpdateCameraState()
        {
            switch (camera_state_)
            {
                case CameraState.Home:
                    {
                        // Entry to Home: the trip back is complete, so the component turns itself
                        // off until the next GoTo call.
                        if(cached_camera_state_ != CameraState.Home)
                        {
                            RaiseCallbackAndClear();
                            enabled = false;
                            den_chimney_interactable_.enabled = false;
                            CinematicUtility.StartSequence(chimney_close_sequence_);
                            EntityContainerComponent.sSingleton.BatchExecOnHomeIdles(
                                (entity, idle) =>
                                {
                                    // Entities whose idle floor is House become visible with
                                    // colliders; all others are hidden.
                                    entity.SetVisibilitiesAndCollider(idle.pFloor == HomeIdleFloorEnum.House);
                                });
                        }
                    }
                    break;
                case CameraState.Den:
                    {
                        if(cached_camera_state_ != CameraState.Den)
                        {
                            ReachedDen();
                        }
                    }
                    break;
                case CameraState.TransitToHomeCenter:
                    {
                        if(cached_camera_state_ != CameraState.TransitToHomeCenter)
                        {
                            // Idles on both floors are shown for the length of the pan.
                            EntityContainerComponent.sSingleton.BatchExecOnHomeIdles(
                                (entity, idle) =>
                                {
                                    entity.SetVisibilitiesAndCollider(true);
                                });
                            transition_start_time_ = Time.pLevel.pTime;
                            initial_transition_pos_ = CameraManagerComponent.sSingleton
                                .pMainCameraEye.transform.position;
                            float dist = Vector3.Distance(initial_transition_pos_, home_center_pos_);
                            // Duration grows with distance: 8 units at a factor of 0.25 gives 2
                            // seconds.
                            current_camera_transition_duration_ = dist * centering_dist_to_time_factor_;

                            // The handle starts at the main camera eye's current position, which
                            // is also the Lerp's start point.
                            camera_handle_.transform.position = initial_transition_pos_;

                            time_to_start_chimney_opening_ = transition_start_time_ + current_camera_transition_duration_;
                        }
                        float transit_time = Time.pLevel.pTime - transition_start_time_;

                        // Vector2.Lerp yields a Vector2, so the new position has z = 0.
                        Vector3 new_pos = Vector2.Lerp(initial_transition_pos_,
                            home_center_pos_, centering_curve_.Evaluate(transit_time / current_camera_transition_duration_));
                        camera_handle_.pTransform.position = new_pos;

                        // True only on the frame where level time first reaches the trigger.
                        // Before that the first test fails, and afterwards the previous frame time
                        // already exceeds it; the state also leaves this branch at once.
                        if (Time.pLevel.pTime >= time_to_start_chimney_opening_
                            && prev_frame_time_ <= time_to_start_chimney_opening_)
                        {
                            CinematicUtility.SetMusic(null);
                            camera_state_ = CameraState.House2Den;
                            CinematicUtility.StartSequence(home_to_den_sequence_, 
                                on_finished: ReachAtDenOperations);
                            camera_handle_.pTransform.position = home_center_pos_;
                            // The house handle is popped as the passage sequence starts. The den
                            // handle is pushed only when the sequence finishes, in
                            // ReachAtDenOperations.
                            house_handle_.Pop();
                        }
                        prev_frame_time_ = Time.pLevel.pTime;

                    }
                    break;
                case CameraState.TransitToDenCenter:
                    {
                        if(cached_camera_state_ != CameraState.TransitToDenCenter)
                        {
                            EntityContainerComponent.sSingleton.BatchExecOnHomeIdles(
                                (entity, idle) =>
                                {
                                    entity.SetVisibilitiesAndCollider(true);
                                });
                            transition_start_time_ = Time.pLevel.pTime;
                            initial_transition_pos_ = CameraManagerComponent.sSingleton
                                .pMainCameraEye.transform.position;
                            float dist = Vector3.Distance(initial_transition_pos_, den_center_pos_);
                            current_camera_transition_duration_ = dist * centering_dist_to_time_factor_;

                            camera_handle_.transform.position = initial_transition_pos_;
                        }
                        float transit_time = Time.pLevel.pTime - transition_start_time_;

                        // Unlike the home-bound pan, this one ends when the normalized time
                        // reaches 1, for example 2.1 s into a 2 s pan.
                        float normalized_time = transit_time / current_camera_transition_duration_;
                        Vector3 new_pos = Vector2.Lerp(initial_transition_pos_, 
                            den_center_pos_, centering_curve_.Evaluate(normalized_time));

                        camera_handle_.pTransform.position = new_pos;

                        if (normalized_time >= 1.0f)
                        {
                            CinematicUtility.SetMusic(null);
                            camera_state_ = CameraState.House2Den;
                            // On finish, the sequence sets Home, restores the house camera size
                            // and pushes the house handle. The Home branch then runs its entry
                            // work on the next Update.
                            CinematicUtility.StartSequence(den_to_home_sequence_, false, on_finished: (s) =>
                            {
                                camera_state_ = CameraState.Home;
                                camera_handle_.pCameraSize = house_camera_size_;
                                house_handle_.Push();
                                camera_handle_.pTransform.position
                                    = CameraManagerComponent.sSingleton.pMainCameraEye.transform.position;
                            });
                            // The den handle leaves the stack as the sequence starts, and the
                            // camera handle snaps to the den centre.
                            den_handle_.Pop();
                            camera_handle_.pTransform.position = den_center_pos_;
                        }
                    }
                    break;
            }
            cached_camera_state_ = camera_state_;
        }
        /// <summary>
        /// Finish callback of the house-to-den sequence. It sets Den so the next Update runs
        /// ReachedDen, and makes the den handle and camera size active before the chimney-opening
        /// sequence starts.
        /// </summary>
        public void ReachAtDenOperations(SequenceComponent s2)
        {
            camera_state_ = CameraState.Den;
            den_handle_.Push();
            camera_handle_.pCameraSize = den_camera_size_;
            camera_handle_.pTransform.position
                = CameraManagerComponent.sSingleton.pMainCameraEye.transform.position;
            CinematicUtility.StartSequence(chimney_open_sequence_);
        }
        /// <summary>
        /// Den arrival work, run once from the Den branch. GetDenDoor runs again before the chimney
        /// interactable is enabled.
        /// </summary>
        public void ReachedDen()
        {
            HomeManager.sSingleton.StartIdleSequences();
            RaiseCallbackAndClear();
            enabled = false;
            GetDenDoor();
            den_chimney_interactable_.enabled = true;
            EntityContainerComponent.sSingleton.BatchExecOnHomeIdles(
                (entity, idle) =>
                {
                    entity.SetVisibilitiesAndCollider(idle.pFloor == HomeIdleFloorEnum.Den);
                });
        }
    }
}
