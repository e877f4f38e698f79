/*
 * Drives the home camera and acts as the menu for the house's interactive elements. Each
 * FixedUpdate builds an aim vector from the stick, the highlighted element or the mouse, and
 * scales it around a centre point. It then moves the camera a damped step toward the result and
 * clamps it so the view stays inside the min and max boundaries. A static list shared by all
 * callers links every registered slave UI element with every other one for navigation.
 * SetHomeState pushes or pops the camera and director handles, so true and false calls must be
 * paired.
 */
using UnityEngine;
using Priterix.CameraManager;
using Priterix.InputHandling;
using System.Collections.Generic;
using Priterix.UI;
using Priterix.Director;

namespace Priterix.Home{
    public class HomeLoiteringManager : MonoBehaviour, IMenu{
        public static HomeLoiteringManager sSingleton{get; private set;}

        [SerializeField] private CameraHandle camera_handle_;
        /// <summary>
        /// Per-axis multipliers on the aim vector; with (0.85, 1.3), an aim of (2, 1) shifts the
        /// target by (1.7, 1.3) from the centre.
        /// </summary>
        [SerializeField] private Vector2 home_aim_factor_ = new Vector2(0.85f, 1.3f);
        /// <summary>
        /// World-space edges the view must stay within; CalculateCurrentHomeLimits keeps the camera
        /// centre half a view inside them.
        /// </summary>
        [SerializeField] private Vector2 max_boundary_;
        [SerializeField] private Vector2 min_boundary_;
        [SerializeField] private float home_damp_factor_ = 0.8f;
        [SerializeField] private bool is_center_custom_ = false;
        [SerializeField] private Vector2 custom_center_ = Vector2.zero;
        [SerializeField] private DirectorHandle director_handle_;

        private Transform handle_transform_;
        private Vector2 camera_aim_center_position_;
        private Vector2 current_min_limit_;
        private Vector2 current_max_limit_;
        private Priterix.GameManager.GameManagerComponent game_state_manager_component_;

        /// <summary>
        /// Static, so elements registered from any component share one navigation set whichever
        /// HomeLoiteringManager instance exists.
        /// </summary>
        private static List<Priterix.UI.UIElement> ui_elements_ = new List<Priterix.UI.UIElement>();

        public static void AddSlaveUIElement(Priterix.UI.UIElement element){
            // Links the new element both ways with each element added before it; adding an element
            // that is already listed also links it to itself.
            ui_elements_.Add(element);

            // Add an up option us to them and vice versa
            for(int i = 0; i < ui_elements_.Count - 1; ++i){
                // *************** Add element as dependent to current ***************
                Priterix.UI.UINavigationData navigation_data = new Priterix.UI.UINavigationData();
                navigation_data.target_ = element;
                // Direction is left automatic and is worked out by RefreshDirection for each new
                // link.
                navigation_data.manual_direction_ = false;

                ui_elements_[i].navigations_.Add(navigation_data);
                ui_elements_[i].RefreshDirection(navigation_data);

                // *************** Add current to element as dependent ***************
                navigation_data = new Priterix.UI.UINavigationData();
                navigation_data.target_ = ui_elements_[i];
                navigation_data.manual_direction_ = false;

                element.navigations_.Add(navigation_data);
                element.RefreshDirection(navigation_data);
            }
        }

        public static void RemoveSlaveUIElement(Priterix.UI.UIElement element){
            // List.Remove drops only the first occurrence; the loops then strip every link
            // pointing at the element from the remaining ones.
            ui_elements_.Remove(element);

            // Check all elements for removed element
            for(int i = 0; i < ui_elements_.Count; ++i){
                for(int j = ui_elements_[i].navigations_.Count - 1; j >= 0; --j){
                    if(ui_elements_[i].navigations_[j].target_ == element){
                        ui_elements_[i].navigations_.RemoveAt(j);
                    }
                }
            }

            // Also remove all dependencies from the removed element
            for (int i = element.navigations_.Count-1; i >= 0; --i) {
                if(ui_elements_.Contains(element.navigations_[i].target_)){
                    element.navigations_.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// On each activation the handle goes into immediate mode and listens for its next use, at
        /// which Camera_handle__OnUsed restores lerp mode and unsubscribes, so only that first use
        /// is immediate.
        /// </summary>
        private void Camera_handle__OnActivated(CameraHandle camera_handle) {
            camera_handle_.SetDefaultImmediateMode();
            camera_handle_.OnUsed += new CameraHandleEventDelegate(Camera_handle__OnUsed);
        }

        void Camera_handle__OnUsed(CameraHandle camera_handle) {
            camera_handle_.SetDefaultLerpMode();
            camera_handle_.OnUsed -= Camera_handle__OnUsed;
        }

        private void Awake(){
            camera_handle_.OnActivated += new CameraHandleEventDelegate(Camera_handle__OnActivated);
            // The singleton is assigned here, so other components should read sSingleton from
            // their Start or later.
            sSingleton = this;
        }

        private void Start(){
            game_state_manager_component_ = Priterix.GameManager.GameManagerComponent.sSingleton;
        }

        /// <summary>
        /// Takes effect on the next FixedUpdate, which uses this point instead of the origin as the
        /// aim centre until SetDefaultCenter is called.
        /// </summary>
        public void SetCustomizedCenter(Vector2 center){
            is_center_custom_ = true;
            custom_center_ = center;
        }

        public void SetDefaultCenter(){
            is_center_custom_ = false;
        }

        /// <summary>
        /// Each true call must be matched by a false call, as HomeManager does on entering and
        /// leaving.
        /// </summary>
        public void SetHomeState(bool home_state){
            if(home_state){
                camera_handle_.Push();
                director_handle_.Push();
            }
            else{
                camera_handle_.Pop();
                director_handle_.Pop();
            }
        }

        private void FixedUpdate(){
            if(is_center_custom_){
                camera_aim_center_position_ = custom_center_;
            }
            else{
                camera_aim_center_position_ = Vector2.zero;
            }
            // The screen overlay is forced to zero on every tick of this loop.
            camera_handle_.pScreenOverlayIntensity = 0f;
            UpdateCameraPosition();
        }

        /// <summary>
        /// The lerp factor is home_damp_factor_ times the level delta time, e.g. 0.8 × 0.02 =
        /// 0.016, so each tick covers 1.6% of the remaining distance to the aimed target before
        /// clamping.
        /// </summary>
        private void UpdateCameraPosition(){
            // Get the aiming vector of the camera
            Vector2 aim;
            if(InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode){
                // Left Analog Stick
                Vector2InputMappingEntry aiming_input = InputFoundationComponent.sSingleton.pUIPackage.pLoiteringData;
                Vector2 foo = aiming_input.GetValue();

                if(aiming_input.pActive){
                    // Stick input is scaled by 10, so full deflection (1, 0) aims 10 units right
                    // before the aim factor is applied.
                    aim = aiming_input.GetValue() * 10f;
                }
                else{
                    UIElement highlighted = UIManager.sSingleton.GetHighlightedElementForMenu(this);

                    if(highlighted != null){
                        // Without stick input, the camera leans toward this menu's highlighted
                        // element by its offset from the camera; with nothing highlighted it
                        // settles on the centre.
                        aim = highlighted.transform.position - camera_handle_.pTransform.position;
                    } else{
                        aim = Vector2.zero;
                    }
                }
            }
            else{
                // Mouse
                Vector3 mouse_position = Input.mousePosition;
                // The mouse is clamped to the screen, so a pointer outside the window cannot push
                // the aim past the screen edge.
                Vector2 screen_position = new Vector2(Mathf.Clamp(mouse_position.x, 0, Screen.width), Mathf.Clamp(mouse_position.y, 0, Screen.height));
                aim = CameraManagerComponent.sSingleton.ScreenToWorldPoint(screen_position) - camera_handle_.pTransform.position;
            }

            // Get the raw position where the camera should head to
            Vector3 aimed_target_position = GetAimedTargetPosition(camera_aim_center_position_, aim, home_aim_factor_);

            // Make camera smoothly move to its target position
            Vector3 desired_position = Vector3.Lerp(camera_handle_.pTransform.position, aimed_target_position, home_damp_factor_ * Time.pLevel.pDeltaTime);

            // Apply camera boundary limits on camera position
            camera_handle_.pTransform.position = ApplyLimits(desired_position);
        }

        private Vector3 GetAimedTargetPosition(Vector3 target_position, Vector2 aim, Vector2 aim_factor){
            return new Vector3(target_position.x + aim_factor.x * aim.x, target_position.y + aim_factor.y * aim.y, 0);
        }

        /// <summary>
        /// Recomputed on every clamp from the current camera size and screen aspect: size 5 on
        /// 1920×1080 gives a 17.78×10 view, half (8.89, 5), so a min boundary of (-20, -10) yields
        /// a min limit of (-11.11, -5).
        /// </summary>
        private void CalculateCurrentHomeLimits(){
            float camera_screen_height = camera_handle_.pCameraSize * 2;
            float camera_screen_width = ((float)Screen.width / Screen.height) * camera_screen_height;
            Vector2 camera_half_view_frustum = new Vector2(camera_screen_width / 2f, camera_screen_height / 2f);

            current_min_limit_ = min_boundary_ + camera_half_view_frustum;
            current_max_limit_ = max_boundary_ - camera_half_view_frustum;
        }

        private Vector3 ApplyLimits(Vector3 camera_position){
            CalculateCurrentHomeLimits();

            // If the boundaries are narrower than the view, the min limit exceeds the max limit
            // and the Min step wins, pinning the camera to the max limit.
            camera_position.x = Mathf.Max(camera_position.x, current_min_limit_.x);
            camera_position.x = Mathf.Min(camera_position.x, current_max_limit_.x);

            camera_position.y = Mathf.Max(camera_position.y, current_min_limit_.y);
            camera_position.y = Mathf.Min(camera_position.y, current_max_limit_.y);

            return camera_position;
        }

        /// <summary>
        /// Records the camera's current left view edge as the minimum x boundary, assuming a 16:9
        /// view: size 5 at x = 0 gives a width of 17.78 and a min_boundary_.x of -8.89.
        /// </summary>
        public void SetLeft(){
            float camera_screen_height = camera_handle_.pCameraSize * 2;
            float camera_screen_width = (16f / 9f) * camera_screen_height;
            min_boundary_.x = camera_handle_.transform.position.x - camera_screen_width / 2f;
        }

        public void SetRight(){
            float camera_screen_height = camera_handle_.pCameraSize * 2;
            float camera_screen_width = (16f / 9f) * camera_screen_height;
            max_boundary_.x = camera_handle_.transform.position.x + camera_screen_width / 2f;
        }

        /// <summary>
        /// The vertical setters use only the camera height, so size 5 at y = 2 sets the top
        /// boundary to 7.
        /// </summary>
        public void SetTop(){
            float camera_screen_height = camera_handle_.pCameraSize * 2;
            max_boundary_.y = camera_handle_.transform.position.y + camera_screen_height / 2f;
        }

        public void SetBottom(){
            float camera_screen_height = camera_handle_.pCameraSize * 2;
            min_boundary_.y = camera_handle_.transform.position.y - camera_screen_height / 2f;
        }

    #region IMenu_Implementation

        public void MenuCameUnderFocus(){
        }

        public void MenuExitedFocus(){
        }

        public bool ActiveMenuUpdate(){
            return true;
        }
    #endregion
    }
}
