/*
 * Drives a following 2D camera. It tracks the first player's follow point, can offset that point
 * toward the mouse, clamps the result inside bounds set in the editor, and eases toward it in
 * FixedUpdate, then adds a separately eased lead offset taken from the mouse's screen position.
 * Instances form a static stack: the camera activation event adds an instance and sets its handle,
 * deactivation removes the top entry, and sSingleton returns the top. Movement runs only while the
 * instance holds a handle.
 */
using UnityEngine;
using System.Collections.Generic;

using Valrarel;
using Valrarel.Events;

using Valrarel.Handle;
using Priterix.CameraManager;
using Priterix.Player;
using Priterix.GameManager;
using Priterix.Director;

namespace Priterix.LevelGeneration
{
	public class LevelCameraManager : MonoBehaviour
	{
		/// <summary>
		/// Stack of active managers; the last entry is the current one.
		/// </summary>
		private static List<LevelCameraManager> handle_stack_ = new List<LevelCameraManager>();
		
		[SerializeField]
		private CameraHandle camera_handle_;
		
        [SerializeField]
        private DirectorHandle director_handle_;

		[SerializeField]
		private	ActivationModeEnum push_mode_ = ActivationModeEnum.Manual;
		
		private Transform transform_;

        private float size_modifier_ = 1.0f;

        private Transform player_transform_;
		private PlayerBase player_;
		private bool aim_enabled_;
        /// <summary>
        /// Fractions of the camera-to-mouse world offset added to the target while aiming: a mouse
        /// 10 units right and 5 up moves the target 1.4 right and 1.0 up.
        /// </summary>
        private Vector2 level_aim_factor_ = new Vector2(0.14f, 0.2f);

        /// <summary>
        /// Awake seeds this with the camera's own position, so targets stay defined before a player
        /// is found.
        /// </summary>
        private Vector2 last_player_postion_;

        /// <summary>
        /// When true, the next FixedUpdate places the eased position directly on the target instead
        /// of easing toward it.
        /// </summary>
        private bool first_time_;
		
		[SerializeField]
		private float move_lerp_factor_;

        [SerializeField]
        private float lead_lerp_factor_;

        [SerializeField]
        private float lead_b_on_a_;

        /// <summary>
        /// Mouse radii at or below the inner value give the minimum lead distances, and radii at or
        /// above the outer value give the maximum.
        /// </summary>
        [SerializeField]
        private float lead_inner_ellipse_a_;

        [SerializeField]
        private float lead_outer_ellipse_a_;

        [SerializeField]
        private float lead_min_x_distance_;

        [SerializeField]
        private float lead_max_x_distance_;

        [SerializeField]
        private float lead_min_y_distance_;

        [SerializeField]
        private float lead_max_y_distance_;

        [SerializeField]
        private bool apply_x_min_max_;

		/// <summary>
		/// The clamp bounds are in parent-local space, like the position they clamp, and are filled
		/// by SetMinX and its siblings.
		/// </summary>
		[HideInInspector][SerializeField]
		private float min_x_;

        [HideInInspector][SerializeField]
        private float max_x_;

        [SerializeField]
        private bool apply_y_min_max_;

		[SerializeField][HideInInspector]
		private float min_y_;

        [HideInInspector][SerializeField]
        private float max_y_;

		/// <summary>
		/// Set only between the activation and deactivation events; FixedUpdate does nothing while
		/// it is null.
		/// </summary>
		private CameraHandle handle_;

        private float camera_original_size_;

        private Vector3 current_lead_vector_;

        private Vector3 current_local_position_;

        public static LevelCameraManager sSingleton
        {
            get
            {
                if (handle_stack_.Count == 0) return null;

                return handle_stack_[handle_stack_.Count - 1];
            }
        }	
		
		public void EnableAim()
		{
			aim_enabled_ = true;

		}
		
		public void DisableAim()
		{
			aim_enabled_ = false;
		}

        /// <summary>
        /// Depends on handle_, so it works only while this manager is active. The size scales from
        /// the value captured at activation, so repeated calls do not compound: 2 always means
        /// double that size.
        /// </summary>
        public void SetModifySize(float size_modifier)
        {
            handle_.pCameraSize = camera_original_size_ * size_modifier;
        }

		private void Awake()
		{
			transform_ = transform;
			last_player_postion_ = (Vector2)transform_.position;
			aim_enabled_ = false;

            if (push_mode_ == ActivationModeEnum.AtAwake)
            {
                PushHandles();
            }
		}
       
        /// <summary>
        /// Returns a world-space point that keeps the camera's current z, so only x and y ever
        /// change. It first refreshes the player position, looking up the player if none is cached.
        /// </summary>
        private Vector3 CalculateTarget()
        {
            UpdateLastPlayerPosition();

            // Calculate target
            Vector3 target;

            if (aim_enabled_)
            {
                Vector2 aim_needed = CameraManagerComponent.sSingleton.ScreenToWorldPoint(Input.mousePosition) - transform_.position;

                Vector2 aim_factor = level_aim_factor_;

                target = GetAimedTargetPosition(last_player_postion_,
                                                  aim_needed,
                                                  aim_factor);
            }
            else
            {
                target = last_player_postion_;
            }

            target.z = transform_.position.z;

            return target;
        }

        private void FixedUpdate()
        {
            if (handle_ != null)
            {
                Vector3 target = CalculateTarget();

                Vector2 local_target;

                if (transform_.parent == null)
                {
                    local_target = target;
                }
                else
                {
                    local_target = transform_.parent.InverseTransformPoint(target);
                }

                // Apply X clamping
                if (apply_x_min_max_)
                {
                    // The bounds limit the camera's edges, not its center. With min 0, max 20 and
                    // width 10, the center stays in [5, 15]. When the width exceeds max minus min,
                    // the Max applied last wins: min 0, max 8 and width 10 give a center of 5.
                    float half_width = handle_.pWidth / 2.0f;

                    float max_bound = max_x_ - half_width;
                    float min_bound = min_x_ + half_width;

                    local_target.x = Mathf.Min(local_target.x, max_bound);
                    local_target.x = Mathf.Max(local_target.x, min_bound);

                }

                if (apply_y_min_max_)
                {
                    float half_height = handle_.pHeight / 2.0f;

                    float max_bound = max_y_ - half_height;
                    float min_bound = min_y_ + half_height;

                    local_target.y = Mathf.Min(local_target.y, max_bound);
                    local_target.y = Mathf.Max(local_target.y, min_bound);
                }

                // Lerp!
                if (first_time_)
                {
                    current_local_position_ = local_target;
                    first_time_ = false;
                }
                else
                {
                    // Vector3.Lerp clamps its factor to 1, so when the factor times delta reaches
                    // 1 the position snaps to the target in that step.
                    current_local_position_ = Vector3.Lerp(current_local_position_,
                                                           local_target,
                                                           move_lerp_factor_ * Time.pLevel.pDeltaTime);
                }

                Vector3 lead_vector = CalculateLeadVector();
                current_lead_vector_ = Vector3.Lerp(current_lead_vector_,
                                                    lead_vector,
                                                    lead_lerp_factor_ * Time.pLevel.pDeltaTime);

                transform_.localPosition = current_local_position_ + current_lead_vector_;
            }
        }

        private void Start()
        {
            if (push_mode_ == ActivationModeEnum.AtStart)
            {
                PushHandles();
            }            
        }

        private void UpdateSelectedPlayer()
        {
            // Always follows the first player returned; an empty result makes the index throw.
            player_ = GameManagerComponent.sSingleton.GetPlayers(false)[0];
            player_transform_ = player_.pCameraFollowPointTransform;

            if (player_transform_ != null)
            {
                // Moves the camera straight to the follow point, keeping its z, and flags the next
                // FixedUpdate to snap the eased position as well.
                transform_.position = new Vector3(player_transform_.position.x,
                                                  player_transform_.position.y,
                                                  transform_.position.z);

                first_time_ = true;
            }



        }

        private Vector3 GetAimedTargetPosition(Vector3 target_position, Vector2 aim, Vector2 aim_factor)
        {
            return new Vector3(target_position.x + aim_factor.x * aim.x,
							   target_position.y + aim_factor.y * aim.y,
                               transform_.position.z);
        }

		private void UpdateLastPlayerPosition()
		{
			// If no follow point is found, the previous position is kept, so the camera holds its
			// last target.
			if (player_transform_ == null)
			{
				UpdateSelectedPlayer();
			}
			
			if (player_transform_ != null)
			{
				last_player_postion_ = (Vector2)player_transform_.position;
			}
		}

        private Vector3 CalculateLeadVector()
        {
            // Maps the mouse to [-1, 1] on each axis with the screen center at zero; for example,
            // (960, 540) on a 1920 by 1080 screen gives (0, 0), and the right edge gives x = 1.
            Vector3 mouse_screen_position_normalized = (new Vector2(Input.mousePosition.x / Screen.width,
                                                                        Input.mousePosition.y / Screen.height) -
                                                            Vector2.one / 2.0f) * 2.0f;


            // Elliptical radius sqrt(x² + y²/k²) with k = lead_b_on_a_, so all mouse points on one
            // ellipse of that aspect share the same r.
            float r = Mathf.Sqrt(mouse_screen_position_normalized.x * mouse_screen_position_normalized.x +
                                 mouse_screen_position_normalized.y * mouse_screen_position_normalized.y / (lead_b_on_a_ * lead_b_on_a_));

            float b = r * lead_b_on_a_;

            // InverseLerp clamps t to [0, 1], so an r outside the inner and outer values uses the
            // end distances.
            float t = Mathf.InverseLerp(lead_inner_ellipse_a_, lead_outer_ellipse_a_, r);

            float c = Mathf.Lerp(lead_min_x_distance_, lead_max_x_distance_, t);
            float d = Mathf.Lerp(lead_min_y_distance_, lead_max_y_distance_, t);

            float m = mouse_screen_position_normalized.y / mouse_screen_position_normalized.x;

            Vector3 lead_vector = Vector2.zero;

            // c and d are the semi-axes of the lead ellipse, and m is the slope of the mouse
            // direction. This is the x where the line y = m x meets x²/c² + y²/d² = 1. With the
            // mouse at the middle of the right edge, m = 0 and x = c, so if r reaches the outer
            // value the lead is (lead_max_x_distance_, 0). The sign is restored below from the
            // mouse's quadrant.
            lead_vector.x = Mathf.Sqrt(c * c * d * d / (d * d + m * m * c * c));
            lead_vector.y = m * lead_vector.x;

            lead_vector.x = Mathf.Abs(lead_vector.x) * Mathf.Sign(mouse_screen_position_normalized.x);
            lead_vector.y = Mathf.Abs(lead_vector.y) * Mathf.Sign(mouse_screen_position_normalized.y);

            // A mouse on the vertical center line gives an infinite or 0/0 slope, which ends in
            // NaN here and falls back to no lead.
            if (float.IsNaN(lead_vector.x) || float.IsNaN(lead_vector.y))
            {
                return Vector2.zero;
            }
            else
            {
                return lead_vector;
            }

        }

        [EventTarget]
        public void PushHandles()
        {
            // Puts the camera handle on the current target before pushing it, so it starts at the
            // player rather than where it was last left.
            camera_handle_.transform.position = CalculateTarget();
            camera_handle_.Push();

            if (director_handle_ != null)
            {
                director_handle_.Push();
            }            
        }

        [EventTarget]
        public void PopHandles()
        {
            camera_handle_.Pop();

            if (director_handle_ != null)
            {
                director_handle_.Pop();
            }
        }

        /// <summary>
        /// Moves the transform without touching the eased position, so the next FixedUpdate
        /// overwrites this jump with the eased value.
        /// </summary>
        public void JumpToTarget()
        {
            transform_.position = CalculateTarget();
        }

		private void CameraActivated_EventHandler(object sender, object parameter)
		{
			handle_ = GetComponent<CameraHandle>();

            camera_original_size_ = handle_.pCameraSize;

            handle_stack_.Add(this);
		}
		
		private void CameraDeactivated_EventHandler(object sender, object parameter)
		{
            // Removes the top entry, which is not necessarily this instance, so activations and
            // deactivations have to nest.
            handle_stack_.RemoveAt(handle_stack_.Count - 1);

			handle_ = null;
		}

		public void SetMinX()
		{
			CameraHandle camera_handle = GetComponent<CameraHandle>();

			// Records the camera's current left edge, in local space, as the lower x bound. It
			// uses transform, not transform_, because the cache is only filled in Awake.
			min_x_ = transform.localPosition.x - camera_handle.pWidth / 2.0f;
		}

		public void SetMinY()
		{
			CameraHandle camera_handle = GetComponent<CameraHandle>();

			min_y_ = transform.localPosition.y - camera_handle.pHeight / 2.0f;
		}

        public void SetMaxX()
        {
            CameraHandle camera_handle = GetComponent<CameraHandle>();

            max_x_ = transform.localPosition.x + camera_handle.pWidth / 2.0f;
        }

        public void SetMaxY()
        {
            CameraHandle camera_handle = GetComponent<CameraHandle>();

            max_y_ = transform.localPosition.y + camera_handle.pHeight / 2.0f;
        }

		public void OnDrawGizmos()
		{
            CameraHandle camera_handle = null;

            if (handle_ != null)
            {
                camera_handle = handle_;
            }
            else
            {
                camera_handle = GetComponent<CameraHandle>();
            }

            float x_left;
            float x_right;

            float y_bottom;
            float y_top;

            // When only one axis is clamped, the other axis spans -100 to 100 so the drawn lines
            // are long enough to see. With neither flag set, nothing is drawn.
            if (apply_x_min_max_ && apply_y_min_max_)
            {
                x_left = min_x_;
                x_right = max_x_;

                y_bottom = min_y_;
                y_top = max_y_;
            }
            else if(apply_x_min_max_)
            {
                x_left = min_x_;
                x_right = max_x_;

                y_bottom = -100.0f;
                y_top = 100.0f;
            }
            else
            {
                x_left = -100.0f;
                x_right = 100.0f;

                y_bottom = min_y_;
                y_top = max_y_;
            }

            // Only the parent's world position is added, so the drawn bounds follow the parent's
            // translation but not its rotation or scale.
            Vector2 parent_position = transform.parent != null ? (Vector2)transform.parent.position : Vector2.zero;

            Vector2 clamp_left_bottom = new Vector2(x_left, y_bottom)  + parent_position;
            Vector2 clamp_left_top = new Vector2(x_left, y_top) + parent_position;
            Vector2 clamp_right_bottom = new Vector2(x_right, y_bottom) + parent_position;
            Vector2 clamp_right_top = new Vector2(x_right, y_top) + parent_position;

            if(apply_x_min_max_)
            {
                Valrarel.Utilities.GizmosUtility.DrawLine(clamp_left_bottom, clamp_left_top, Color.red);
                Valrarel.Utilities.GizmosUtility.DrawLine(clamp_right_bottom, clamp_right_top, Color.red);
            }

            if (apply_y_min_max_)
            {
                Valrarel.Utilities.GizmosUtility.DrawLine(clamp_left_bottom, clamp_right_bottom, Color.red);
                Valrarel.Utilities.GizmosUtility.DrawLine(clamp_left_top, clamp_right_top, Color.red);
            }
        }
	}
}
