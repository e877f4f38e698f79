/*
 * Presents the final frame: RenderToScreen blits a source texture through a shared material to the
 * screen and stores the RenderParameters it used, so later screen-to-viewport queries go through
 * the same matrix. The shader pass depends on whether an occlusion texture is given. UpdateMode
 * enables either the camera manager or the video player manager as the source. Static helpers
 * compute aspect-ratio fractions, centered camera rects and vignette vectors for callers to feed
 * back into the material.
 */
using System;
using UnityEngine;

namespace Priterix.CameraManager
{
	public class RenderOutputManager : MonoBehaviour
	{
		#region Fields

		public const string kVignetteParamsName = "vignette_params_";

		public const float kDefaultAspectRatio = 16.0f / 9;

		public const float kCinematicAspectRatio = 2.35f;

		/// <summary>
		/// Set only in Awake, and returned as is by sSingleton in play mode, so it is null until an
		/// instance has awoken.
		/// </summary>
		private static RenderOutputManager sPrivateSingleton;

		private static RenderOutputManager sEditorPrivateSingleton;
		
		[SerializeField]
		private CameraManagerComponent camera_manager_;

		[SerializeField]
		private Video.VideoPlayerManager video_player_manager_;

		[SerializeField]
		private Material material_;

		[SerializeField]
		private float plane_distance_;

		/// <summary>
		/// Each RenderToScreen call replaces this. ScreenToViewport reads its matrix, so before the
		/// first render it uses the default-constructed parameters.
		/// </summary>
		private RenderParameters current_render_parameters_;

		#endregion

		#region Constructors

		public RenderOutputManager()
		{
			current_render_parameters_ = new RenderParameters();
		}

		#endregion

		#region Properties

		public static RenderOutputManager sSingleton
		{
			get
			{
				if (Application.isPlaying)
				{
					return sPrivateSingleton;
				}
				else
				{
					// Outside play mode the first scene search that finds an instance is cached.
					// While none is found, the search repeats on every access and each miss logs
					// an error.
					if (sEditorPrivateSingleton == null)
					{
						sEditorPrivateSingleton = FindObjectOfType<RenderOutputManager>();
					}

					if (sEditorPrivateSingleton == null)
					{
						Debug.LogError("No render output manager found in scene!");
					}

					return sEditorPrivateSingleton;
				}
			}
		}

		public Material pMaterial
		{
			get
			{
				return material_;
			}
		}

		public RenderParameters pCurrentRenderParameters
		{
			get
			{
				return current_render_parameters_;
			}
		}

		#endregion

		#region Methods

		private void Awake()
		{
			sPrivateSingleton = this;
		}

		public void UpdateTexture(Texture texture)
		{
			material_.mainTexture = texture;
		}

		public void UpdateMode(RenderOutputMode mode)
		{
			// The two sources are mutually exclusive: each case enables one and disables the
			// other, and any other enum value throws.
			switch (mode)
			{
				case RenderOutputMode.Camera:
					camera_manager_.SetEnabled(true);
					video_player_manager_.SetEnabled(false);
					break;

				case RenderOutputMode.VideoPlayer:
					camera_manager_.SetEnabled(false);
					video_player_manager_.SetEnabled(true);
					break;

				default:
					throw new ArgumentOutOfRangeException("mode");
			}
		}

		public static float GetRealAspectRatio()
		{
			return (float)Screen.width / Screen.height;
		}

		/// <summary>
		/// Scales the fraction of the overflowing dimension in place so the inner aspect ratio fits
		/// inside the outer one. For example, outer 1.778 and inner 2.35 gives height_fraction *=
		/// 1.778/2.35 ≈ 0.757, and outer 2.35 with inner 1.778 gives width_fraction *= 0.757. Equal
		/// ratios leave both unchanged.
		/// </summary>
		public static void MultiplyInnerRectFraction
		(
		    float outer_aspect_ratio, 
		    float inner_aspect_ratio, 
		    ref float width_fraction, 
		    ref float height_fraction
		)
		{
			if (outer_aspect_ratio > inner_aspect_ratio)
			{
				width_fraction = width_fraction * GetInnerRectWidthFraction(outer_aspect_ratio, inner_aspect_ratio);
			}
			else if (outer_aspect_ratio < inner_aspect_ratio)
			{
				height_fraction = height_fraction * GetInnerRectHeightFraction(outer_aspect_ratio, inner_aspect_ratio);
			}
		}

		public static float GetInnerRectWidthFraction(float outer_aspect_ratio, float inner_aspect_ratio)
		{
			return inner_aspect_ratio / outer_aspect_ratio;
		}

		public static float GetInnerRectHeightFraction(float outer_aspect_ratio, float inner_aspect_ratio)
		{
			return outer_aspect_ratio / inner_aspect_ratio;
		}

		public static Rect CreateCameraRect(float width, float height)
		{
			Vector2 dummy;

			return CreateCameraRect(width, height, out dummy);
		}

		/// <summary>
		/// Centers a rect of the given normalized size in the unit square, with the border being
		/// the margin on each side. For example, width 1 and height 0.757 give a rect at (0,
		/// 0.1215) and a border of (0, 0.1215).
		/// </summary>
		public static Rect CreateCameraRect(float width, float height, out Vector2 camera_box_border_size)
		{
			camera_box_border_size.x = (1 - width) / 2;
			camera_box_border_size.y = (1 - height) / 2;

			return new Rect(camera_box_border_size.x, camera_box_border_size.y, width, height);
		}

		public static Vector4 CreateVignetteParamsVector(float size, float smoothness, float intensity)
		{
			return new Vector4(size, smoothness, intensity, 0);
		}

		public void SetVignetteParams(Vector4 vignette_vector)
		{
			material_.SetVector(kVignetteParamsName, vignette_vector);
		}

		public void SetVignetteParams(float size, float smoothness, float intensity)
		{
			SetVignetteParams(CreateVignetteParamsVector(size, smoothness, intensity));
		}

		/// <summary>
		/// The result follows the letterboxing of the most recent RenderToScreen call, because this
		/// uses the matrix that call stored.
		/// </summary>
		public Vector3 ScreenToViewport(Vector2 screen_point)
		{
			Vector3 viewport_point = current_render_parameters_.screen_to_viewport_matrix_.
			MultiplyPoint(screen_point);

			return viewport_point;
		}

		public Vector3 ScreenToWorldPoint(Camera camera, Vector2 screen_point)
		{
			return ViewportToWorld(camera, ScreenToViewport(screen_point));
		}

		public Vector3 ViewportToWorld(Camera camera, Vector2 viewport_point)
		{
			return camera.ViewportToWorldPoint(viewport_point);
		}

		public Vector3 ViewportToWorld(Vector2 viewport_point)
		{
			return ViewportToWorld(CameraManagerComponent.sSingleton.pMainCameraEye, viewport_point);
		}

		public void RenderToScreen(Texture output, RenderTexture occlusion_output, RenderParameters render_parameters)
		{
			current_render_parameters_ = render_parameters;

			bool uses_occlusion = occlusion_output != null;

			material_.SetTexture("occlusion_texture_", occlusion_output);
			material_.SetVector("screen_box_", render_parameters.screen_box_);
			material_.SetMatrix("uv_trans_matrix_", render_parameters.texture_uv_to_screen_uv_matrix_);
			// Blitting to a null destination draws to the screen. Pass 1 is used when an occlusion
			// texture was supplied and pass 0 otherwise.
			Graphics.Blit(output, null, material_, uses_occlusion ? 1 : 0);
		}

		#endregion
	}
}
