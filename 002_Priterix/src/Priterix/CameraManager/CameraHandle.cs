// A camera shot: the position, size, overlay, shake, colour grading, weather and vignette the camera manager renders while this handle is on top of its stack.
using Valrarel.Events;
using Valrarel.Handle;
using UnityEngine;
using Priterix.Utilities;

namespace Priterix.CameraManager
{
	/// <summary>
	/// A shot's settings are only stored here, and the camera manager reads them through the
	/// properties. Push and Pop reach the manager's stack through
	/// CameraManagerComponent.sSingleton. Each activation change is reported twice: once to the C#
	/// event subscribers and once through the serialized ValrarelEvent, with this handle as the
	/// sender.
	/// </summary>
	public class CameraHandle : ControlHandle
	{
		#region Constants

		/// <summary>
		/// About 1.778. GetAspectRatio returns it whenever the cinematic ratio is off.
		/// </summary>
		public const float kDefaultAspectRatio = 16.0f / 9.0f;

		// A dark overlay covers the whole screen; fade outs and fade ins transit to and from it.
		public const float kDarkScreenOverlayIntensity = -1.0f;

		#endregion

		#region Fields

		/// <summary>
		/// Half the shot's height in world units. For example, 5 gives pHeight 10 and pWidth 10 *
		/// 16 / 9 ≈ 17.78.
		/// </summary>
		[SerializeField]
		private float camera_size_ = 5.0f;

		[SerializeField]
		private bool is_size_lerp_mode_;

		/// <summary>
		/// The inspector keeps this in 0..1, but the two Clone methods copy it as it is.
		/// </summary>
		[SerializeField, Range(0.0f, 1.0f)]
		private float size_lerp_factor_ = 1.0f;

		[SerializeField]
		private bool is_move_lerp_mode_;

		[SerializeField, Range(0.0f, 1.0f)]
		private float move_lerp_factor_ = 1.0f;

		[SerializeField]
		private bool apply_max_speed_;

		[SerializeField]
		private float move_max_speed_;

		/// <summary>
		/// At kDarkScreenOverlayIntensity (-1) the screen is fully dark, and SetScreenOverlayToDark
		/// puts it there. BlackCamera calls that after cloning, so the dark value wins over the
		/// cloned one.
		/// </summary>
		[SerializeField]
		private float screen_overlay_intensity_;

		[SerializeField]
		private float camera_shake_amount_;

		[SerializeField]
		private Texture amplify_color_lut_texture_;

		[SerializeField]
		private WeatherAsset weather_asset_;

		[SerializeField]
		private bool is_cinematic_aspect_ratio_;

		/// <summary>
		/// Only read while is_cinematic_aspect_ratio_ is set. With size 5 the shot is then 10 high
		/// and 23.5 wide.
		/// </summary>
		[SerializeField]
		private float cinematic_aspect_ratio_ = 2.35f;

		[SerializeField]
		private float cinematic_border_lerp_speed_ = CameraManagerComponent.kCinematicBorderLerpSpeed;

		[SerializeField]
		private float vignette_size_;

		[SerializeField]
		private float vignette_smoothness_;

		[SerializeField]
		private float vignette_intensity_;

		[SerializeField]
		private bool is_lighting_enabled_ = true;

		[SerializeField][ValrarelEvent(typeof(CameraHandle), "sender")]
		private ValrarelEvent on_activated_;

		[SerializeField][ValrarelEvent(typeof(CameraHandle), "sender")]
		private ValrarelEvent on_deactivated_;

		/// <summary>
		/// Filled on the first read of pTransform.
		/// </summary>
		private Transform transform_;

		#endregion

		#region Events

		public event CameraHandleEventDelegate OnActivated;
		public event CameraHandleEventDelegate OnDeactivated;
		public event CameraHandleEventDelegate OnUsed;

		#endregion

		#region Properties

		public Transform pTransform
		{
			get
			{
				// Caches the Transform on first use so that later position reads and writes reuse
				// it. This also works when a Clone method runs before any other setup.
				if (transform_ == null)
				{
					transform_ = transform;
				}
				return transform_;
			}
		}

		public float pCameraSize
		{
			get { return camera_size_; }
			set { camera_size_ = value; }
		}

		/// <summary>Height of the shot in world units.</summary>
		public float pHeight { get { return camera_size_ * 2.0f; } }

		/// <summary>Width of the shot in world units.</summary>
		public float pWidth { get { return pHeight * GetAspectRatio(); } }

		public bool pIsSizeLerpMode { get { return is_size_lerp_mode_; } }
		public float pSizeLerpFactor { get { return size_lerp_factor_; } }
		public bool pIsMoveLerpMode { get { return is_move_lerp_mode_; } }
		public float pMoveLerpFactor { get { return move_lerp_factor_; } }
		public bool pApplyMaxSpeed { get { return apply_max_speed_; } }
		public float pMoveMaxSpeed { get { return move_max_speed_; } }

		public float pScreenOverlayIntensity
		{
			get { return screen_overlay_intensity_; }
			set { screen_overlay_intensity_ = value; }
		}

		public float pCameraShakeAmount
		{
			get { return camera_shake_amount_; }
			set { camera_shake_amount_ = value; }
		}

		public Texture pAmplifyColorLUTTexture { get { return amplify_color_lut_texture_; } }
		public WeatherAsset pWeatherAsset { get { return weather_asset_; } }

		public bool pIsCinematicAspectRatio
		{
			get { return is_cinematic_aspect_ratio_; }
			set { is_cinematic_aspect_ratio_ = value; }
		}

		public float pCinematicBorderLerpSpeed
		{
			get { return cinematic_border_lerp_speed_; }
			set { cinematic_border_lerp_speed_ = value; }
		}

		public float pVignetteSize { get { return vignette_size_; } }
		public float pVignetteSmoothness { get { return vignette_smoothness_; } }
		public float pVignetteIntensity { get { return vignette_intensity_; } }
		public bool pIsLightingEnabled { get { return is_lighting_enabled_; } }

		#endregion

		#region Methods

		public float GetAspectRatio()
		{
			// The cinematic ratio replaces the default one; it is never combined with it.
			return is_cinematic_aspect_ratio_ ? cinematic_aspect_ratio_ : kDefaultAspectRatio;
		}

		/// <summary>The next shots jump straight to this handle's position and size.</summary>
		public void SetDefaultImmediateMode()
		{
			is_move_lerp_mode_ = false;
			is_size_lerp_mode_ = false;
		}

		/// <summary>The next shots follow this handle's position and size smoothly.</summary>
		public void SetDefaultLerpMode()
		{
			is_move_lerp_mode_ = true;
			is_size_lerp_mode_ = true;
		}

		public void SetScreenOverlayToDark()
		{
			screen_overlay_intensity_ = kDarkScreenOverlayIntensity;
		}

		public void CloneFromHandle(CameraHandle source)
		{
			// Copies the full position, z included, unlike CloneFromManager, which keeps this
			// handle's own z. Event subscribers and the serialized events are not copied.
			pTransform.position = source.pTransform.position;
			camera_size_ = source.camera_size_;
			is_size_lerp_mode_ = source.is_size_lerp_mode_;
			size_lerp_factor_ = source.size_lerp_factor_;
			is_move_lerp_mode_ = source.is_move_lerp_mode_;
			move_lerp_factor_ = source.move_lerp_factor_;
			apply_max_speed_ = source.apply_max_speed_;
			move_max_speed_ = source.move_max_speed_;
			screen_overlay_intensity_ = source.screen_overlay_intensity_;
			camera_shake_amount_ = source.camera_shake_amount_;
			amplify_color_lut_texture_ = source.amplify_color_lut_texture_;
			weather_asset_ = source.weather_asset_;
			is_cinematic_aspect_ratio_ = source.is_cinematic_aspect_ratio_;
			cinematic_aspect_ratio_ = source.cinematic_aspect_ratio_;
			cinematic_border_lerp_speed_ = source.cinematic_border_lerp_speed_;
			vignette_size_ = source.vignette_size_;
			vignette_smoothness_ = source.vignette_smoothness_;
			vignette_intensity_ = source.vignette_intensity_;
			is_lighting_enabled_ = source.is_lighting_enabled_;
		}

		/// <summary>Takes the shot the camera manager rendered last.</summary>
		public void CloneFromManager()
		{
			// CameraManagerComponent.sSingleton must be set before this runs, because manager is
			// dereferenced at once. BlackCamera checks it before calling.
			CameraManagerComponent manager = CameraManagerComponent.sSingleton;
			Vector3 position = manager.GetCurrentRealPosition();
			// Only x and y come from the manager; the handle keeps its own depth.
			position.z = pTransform.position.z;
			pTransform.position = position;
			camera_size_ = manager.GetCurrentHandleSize();
			is_size_lerp_mode_ = manager.GetCurrentIsSizeLerpMode();
			size_lerp_factor_ = manager.GetCurrentSizeLerpFactor();
			is_move_lerp_mode_ = manager.GetCurrentIsMoveLerpMode();
			move_lerp_factor_ = manager.GetCurrentMoveLerpFactor();
			move_max_speed_ = manager.GetCurrentMoveMaxSpeed();
			screen_overlay_intensity_ = manager.GetCurrentScreenOverlayIntensity();
			camera_shake_amount_ = manager.GetCurrentCameraShakeAmount();
			amplify_color_lut_texture_ = manager.GetCurrentAmplifyColorLUTTexture();
			weather_asset_ = manager.GetCurrentWeatherAsset();
			is_cinematic_aspect_ratio_ = manager.GetCurrentIsCinematicAspectRatio();

			// The manager does not report these settings, so they come from the handle now on top
			// of the stack. If the stack is empty or this handle is the top, the fields keep their
			// previous values.
			CameraHandle active_handle = manager.pHandleStack.pActiveHandle;
			if (active_handle != null && active_handle != this)
			{
				apply_max_speed_ = active_handle.apply_max_speed_;
				cinematic_aspect_ratio_ = active_handle.cinematic_aspect_ratio_;
				cinematic_border_lerp_speed_ = active_handle.cinematic_border_lerp_speed_;
				vignette_size_ = active_handle.vignette_size_;
				vignette_smoothness_ = active_handle.vignette_smoothness_;
				vignette_intensity_ = active_handle.vignette_intensity_;
				is_lighting_enabled_ = active_handle.is_lighting_enabled_;
			}
		}

		public override void Activated()
		{
			// Checked because invoking an event with no subscribers would throw.
			if (OnActivated != null)
			{
				OnActivated(this);
			}
			on_activated_.InvokeEvent(this, this);
		}

		public override void Deactivated()
		{
			if (OnDeactivated != null)
			{
				OnDeactivated(this);
			}
			on_deactivated_.InvokeEvent(this, this);
		}

		public override void Used()
		{
			if (OnUsed != null)
			{
				OnUsed(this);
			}
		}

		public override void Push()
		{
			// Goes through DoThisOnHandle, so with no manager in the scene the push only logs an
			// error.
			DoThisOnHandle((manager, handle) =>
			{
				manager.pHandleStack.PushHandle(handle);
			});
		}

		public override void Pop()
		{
			DoThisOnHandle((manager, handle) =>
			{
				manager.pHandleStack.PopHandle(handle);
			});
		}

		/// <summary>Pushes this shot and lets a transition camera carry the view from the current shot to it.</summary>
		public void PushWithTransition(PrefabInstantiatorHandle transition_handle)
		{
			// Pushing first means the transition starts with this shot already on the stack.
			Push();
			CinematicUtility.StartCameraTransition(this, transition_handle);
		}

		/// <summary>Pops this shot and lets a transition camera carry the view from it to the shot below.</summary>
		public void PopAndTransition(PrefabInstantiatorHandle transition_handle)
		{
			// Popping first makes pActiveHandle, read below, the shot under this one, which is the
			// transition's destination.
			Pop();

			CameraManagerComponent manager = CameraManagerComponent.sSingleton;
			// When there is no manager, or nothing is left on the stack after the pop, no
			// transition is started.
			CameraHandle below_handle = manager == null ? null : manager.pHandleStack.pActiveHandle;
			if (below_handle != null)
			{
				CinematicUtility.StartCameraTransition(this, below_handle, transition_handle);
			}
		}

		private void DoThisOnHandle(System.Action<CameraManagerComponent, CameraHandle> action)
		{
			// The manager and this handle are passed to the action, so Push and Pop share the null
			// check and the error log.
			CameraManagerComponent manager = CameraManagerComponent.sSingleton;
			if (manager != null)
			{
				action(manager, this);
			}
			else
			{
				Debug.LogError("No camera manager in scene!", this);
			}
		}

		#endregion
	}
}
