/*
 * Drives the game's pixel camera rig from whichever CameraHandle is active on the handle stack.
 * Each time the main camera is about to cull, CameraPreCull runs ForceUpdate. ForceUpdate eases
 * the aspect ratio, position and size toward the handle and aligns the capture area to a 0.04-unit
 * grid with an overscan border. It then sizes the main and occlusion eyes and their temporary
 * render textures to the resulting pixel count, and pushes shake, overlay, color LUT, weather,
 * vignette and lighting settings to their components. CameraRenderImage then passes the captured
 * texture, the occlusion texture and the RenderParameters built in UpdateCameraArea to
 * RenderOutputManager for drawing to the screen. The steps share the last requested size and
 * position, so each update smooths from the previous one.
 */
using Valrarel.Pool;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;
using UnityStandardAssets.ImageEffects;
using Priterix.Director;
using Priterix.Lighting;
using Priterix.UI;
using Valrarel.Utilities;

namespace Priterix.CameraManager
{
    /// <summary>
    /// Runs in edit mode as well; there the singleton getter below uses a separately cached scene
    /// search instead of the instance set in Awake.
    /// </summary>
    [ExecuteInEditMode]
    public class CameraManagerComponent : MonoBehaviour, Valrarel.ICameraEventReceiver
    {
        public const string kLogName = "CameraManagerComponent";

        [SerializeField]
        private float art_pixel_per_unit_ = 0;

        [SerializeField]
        private RenderOutputManager render_output_ = null;

        [SerializeField]
        private RenderTextureFormat render_texture_format_ = RenderTextureFormat.ARGB32;

        /// <summary>
        /// Full-viewport rect given to both eyes on every update, since they render into their own
        /// textures and the boxing is applied to the worldspace and UI cameras instead.
        /// </summary>
        private static Rect sFullEyeRect = new Rect(0, 0, 1, 1);

        [SerializeField]
        private Valrarel.CameraPrecullEventReceiver main_eye_precull_event_receiver_ = null;

        [SerializeField]
        private Valrarel.CameraRenderImageEventReceiver main_eye_render_image_event_receiver_ = null;

        [SerializeField]
        private Valrarel.CameraPrecullEventReceiver occlusion_eye_precull_event_receiver_ = null;

        public const float kCinematicBorderLerpSpeed = 0.05f;

        /// <summary>
        /// Last shake amount passed on; UpdateCameraShake compares against it so SetShake is called
        /// only when the handle's amount changes.
        /// </summary>
        private float current_shake_value_ = 0;
        /// <summary>
        /// The overlay component is enabled only while the absolute overlay intensity exceeds this
        /// value.
        /// </summary>
        [SerializeField]
        private float screen_overlay_threshold_ = 0;

        [SerializeField]
        [Tooltip("If Enabled pressing [J] Exports buffers in separate files at 'D' Drive.")]
        private bool is_buffer_export_enabled_ = false;

        /// <summary>
        /// In play mode it returns the instance set in Awake, which is null before any Awake has
        /// run. Outside play mode it searches the scene, caches the result, and logs an error and
        /// returns null when none exists; the search repeats on later calls until one is found.
        /// </summary>
        public static CameraManagerComponent sSingleton
        {
            get
            {
                if (Application.isPlaying)
                {
                    return sPrivateSingleton;
                }
                if (sEditorPrivateSingleton == null)
                {
                    sEditorPrivateSingleton = FindObjectOfType<CameraManagerComponent>();
                }
                if (sEditorPrivateSingleton == null)
                {
                    Debug.LogError("No camera manager found in scene!");
                }
                return sEditorPrivateSingleton;
            }
        }

        private static CameraManagerComponent sPrivateSingleton = null;

        private static CameraManagerComponent sEditorPrivateSingleton = null;

        public ScreenBoxMode pCurrentScreenBoxMode { get; private set; }

        public int pCurrentOutputPixelWidth { get; private set; }

        public int pCurrentOutputPixelHeight { get; private set; }

        public bool pCurrentOcclusionEnabled { get; private set; }

        /// <summary>
        /// The current_* fields record what the last update used and are exposed through the
        /// GetCurrent* getters below.
        /// </summary>
        private bool current_is_size_lerp_mode_ = false;

        private float current_size_lerp_factor_ = 0;

        private bool current_is_move_lerp_mode_ = false;

        private float current_move_lerp_factor_ = 0;

        private float current_move_max_speed_ = 0;

        private bool current_is_cinematic_aspect_ratio_ = false;

        public Vector2 pCameraBoxBorderSize { get { return camera_box_border_size_; } }

        [SerializeField]
        private CameraHandleStack handle_stack_ = null;

        public CameraHandleStack pHandleStack { get { return handle_stack_; } }

        /// <summary>
        /// Eased toward the handle's aspect ratio on each update; starts at 16:9 in Awake.
        /// </summary>
        private float current_aspect_ratio_ = 0;

        /// <summary>
        /// Temporary textures held by this component; GetRenderTexture reuses them while size and
        /// format still match and releases them otherwise.
        /// </summary>
        private RenderTexture last_main_render_texture_ = null;

        private RenderTexture last_occlusion_render_texture_ = null;

        /// <summary>
        /// Rebuilt by UpdateCameraArea on every update and handed to RenderToScreen.
        /// </summary>
        private RenderParameters current_render_parameters_ = new RenderParameters();

        [SerializeField]
        private bool is_enabled_ = false;

        [SerializeField]
        [FormerlySerializedAs("camera_eye_")]
        private Camera main_camera_eye_ = null;

        public Camera pMainCameraEye { get { return main_camera_eye_; } }

        [SerializeField]
        private Camera occlusion_camera_eye_ = null;

        [SerializeField]
        private Camera worldspace_camera_eye_ = null;

        public Camera pWorldspaceCameraEye { get { return worldspace_camera_eye_; } }

        [SerializeField]
        private GameObject main_camera_object_ = null;

        public GameObject pMainCameraObject { get { return main_camera_object_; } }

        [SerializeField]
        private LightingManagerComponent lighting_manager_ = null;

        [SerializeField]
        private ScreenOverlay screen_overlay_component_ = null;

        [SerializeField]
        private CameraShakeComponent camera_shake_component_ = null;

        [SerializeField]
        private AmplifyColorEffect amplify_color_component_ = null;

        /// <summary>
        /// Smoothing state: the size and position lerps start from these values, so they carry
        /// across updates.
        /// </summary>
        private float last_camera_requested_size_ = 0;

        private WeatherAsset current_weather_asset_ = null;

        private GameObject current_weather_gameobject_ = null;

        private Vector3 last_camera_requested_position_ = Vector3.zero;

        private Transform transform_ = null;

        /// <summary>
        /// Written by SetCameraRect through CreateCameraRect's out parameter.
        /// </summary>
        private Vector2 camera_box_border_size_ = Vector2.zero;

        private void Awake()
        {
            sPrivateSingleton = this;
            transform_ = transform;
            // 16:9, the base ratio that the 1.7777778f comparisons below also use.
            current_aspect_ratio_ = (float)16 / 9;
        }

        /// <summary>
        /// Updates lights in all materials.
        /// </summary>
        public void UpdateLightingManager(CameraHandle handle)
        {
            // A null handle leaves lighting on.
            var is_lighting_enabled = handle == null ? true : handle.pIsLightingEnabled;
            lighting_manager_.pIsEnabled = is_lighting_enabled;
            lighting_manager_.UpdateLightsOnMaterials();
        }

        private void UpdateAspectRatio(CameraHandle handle)
        {
            // Moves only a fraction of the way per update, so the ratio eases in. For example,
            // from 1.7778 toward 2.35 at speed 0.05, one update gives 1.7778 + 0.05 × 0.5722 ≈
            // 1.8064. With no handle it eases back to 16:9 at the default speed.
            current_aspect_ratio_ = Mathf.Lerp(current_aspect_ratio_,
                                               handle == null ? 1.7777778f : handle.GetAspectRatio(),
                                               handle == null ? kCinematicBorderLerpSpeed : handle.pCinematicBorderLerpSpeed);
            current_is_cinematic_aspect_ratio_ = handle == null ? false : handle.pIsCinematicAspectRatio;
        }

        /// <summary>
        /// Needs a non-null handle; ForceUpdate only calls it with one.
        /// </summary>
        private void UpdateCameraRequestedPosition(CameraHandle handle, bool force_set_position)
        {
            Vector3 position;
            // Lerp mode eases x and y toward the handle and keeps the previous z;
            // force_set_position skips the easing and snaps.
            if (!force_set_position && handle.pIsMoveLerpMode)
            {
                position = Vector3.Lerp(last_camera_requested_position_, handle.pTransform.position, handle.pMoveLerpFactor);
                position.z = last_camera_requested_position_.z;

                // Caps the step length and keeps its direction. From (0,0) toward (10,0) at factor
                // 0.5 the lerp gives (5,0), and a max speed of 2 cuts that to (2,0).
                if (handle.pApplyMaxSpeed)
                {
                    var move_amount = (position - last_camera_requested_position_).magnitude;

                    move_amount = Mathf.Min(handle.pMoveMaxSpeed, move_amount);

                    position = last_camera_requested_position_ + (position - last_camera_requested_position_).normalized * move_amount;
                }

                current_move_lerp_factor_ = handle.pMoveLerpFactor;
            }
            else
            {
                // Snapping copies only x and y, so z still comes from the previous requested
                // position.
                position = last_camera_requested_position_;
                position.x = handle.pTransform.position.x;
                position.y = handle.pTransform.position.y;
                // Recorded as 1 so the getters report an immediate move.
                current_move_lerp_factor_ = 1;
            }
            last_camera_requested_position_ = position;

            current_is_move_lerp_mode_ = handle.pIsMoveLerpMode;
            current_move_max_speed_ = handle.pMoveMaxSpeed;
        }

        /// <summary>
        /// Turns the requested size and position into the eye size, output pixel count, world
        /// position, screen rect and RenderParameters. It must run after UpdateAspectRatio and
        /// UpdateCameraRequestedPosition, whose stored values it reads. It must also run before
        /// UpdateRenderTexture, which sizes textures from the pixel counts set here.
        /// </summary>
        private void UpdateCameraArea(CameraHandle handle)
        {
            // One 0.04 cell; three are added to each axis below, with one of them taken off the
            // min corner.
            var overscanBorder = Vector2.one * 0.04f;
            var camera_requested_size = -1f;

            var is_size_lerp_mode = handle != null && handle.pIsSizeLerpMode;
            if (is_size_lerp_mode)
            {
                var last_camera_requested_size = last_camera_requested_size_;
                camera_requested_size = Mathf.Lerp(last_camera_requested_size, handle.pCameraSize, handle.pSizeLerpFactor);
                current_size_lerp_factor_ = handle.pSizeLerpFactor;
            }
            else
            {
                if (handle == null)
                {
                    // SetEyesSize stores half the eye height, which includes 0.12 of overscan.
                    // Taking 0.06 off therefore returns to the requested half-height when that
                    // height needs no rounding, which keeps the size steady across handle-less
                    // updates.
                    camera_requested_size = GetMainEyeSize() - 0.06f;
                }
                else
                {
                    camera_requested_size = handle.pCameraSize;
                }
                current_size_lerp_factor_ = 1;
            }
            // Stored before the wide-screen scaling below, so the next lerp and
            // GetCurrentHandleSize both use the unscaled size.
            last_camera_requested_size_ = camera_requested_size;

            //Handles requested screen area matching screen aspect ratio to avoid black screen issue when aspect ratio is more than 16:9
            var screen_aspect_ratio = current_aspect_ratio_;
            var requested_size_y_multiplier = 1f;
            if (screen_aspect_ratio > 1.7777778f)//If is bigger
            {
                var requested_aspect_ratio = 1.7777778f;
                requested_size_y_multiplier = RenderOutputManager.GetInnerRectHeightFraction(requested_aspect_ratio, screen_aspect_ratio);
                camera_requested_size *= requested_size_y_multiplier;
            }

            // Full width and height from the half-height; size 5 at 16:9 gives about 17.78 × 10.
            var requested_screen_area = new Vector2(camera_requested_size * 2 * current_aspect_ratio_, camera_requested_size * 2);

            var camera_requested_position_v2 = (Vector2)last_camera_requested_position_;
            var camera_requested_rect_min = camera_requested_position_v2 - requested_screen_area / 2;
            var camera_requested_rect_max = camera_requested_position_v2 + requested_screen_area / 2;

            // Sizes and the min corner go through MathUtility's multiple-of-0.04 helpers, so the
            // capture rect is built from whole 0.04 cells.
            var output_screen_area = MathUtility.CeilMultiplyOf(requested_screen_area, 0.04f);
            var camera_eye_size = output_screen_area + overscanBorder * 3;

            var camera_eye_rect_min = MathUtility.FloorMultiplyOf(camera_requested_rect_min, 0.04f) - overscanBorder;
            var camera_eye_rect_max = camera_eye_rect_min + camera_eye_size;

            var camera_eye_center = (camera_eye_rect_min + camera_eye_rect_max) / 2;

            SetEyesSize(camera_eye_size.y / 2);

            // Each 0.04 cell becomes one output pixel; an eye 17.92 wide gives 448 pixels, and
            // rounding absorbs float error from the division.
            pCurrentOutputPixelWidth = Mathf.RoundToInt(camera_eye_size.x / 0.04f);
            pCurrentOutputPixelHeight = Mathf.RoundToInt(camera_eye_size.y / 0.04f);

            // Rebuilds the size from the integer counts so the values passed to RenderParameters
            // match the texture exactly.
            camera_eye_size.x = pCurrentOutputPixelWidth * 0.04f;
            camera_eye_size.y = pCurrentOutputPixelHeight * 0.04f;

            var width_fraction = 1f;
            var height_fraction = 1f;
            // Compares the real screen ratio with 16:9 to pick the box mode; a smaller width
            // fraction means bars at the sides.
            RenderOutputManager.MultiplyInnerRectFraction(RenderOutputManager.GetRealAspectRatio(), 1.7777778f, ref width_fraction, ref height_fraction);

            if (width_fraction < height_fraction)
            {
                pCurrentScreenBoxMode = ScreenBoxMode.PillarBox;
            }
            else
            if (width_fraction > height_fraction)
            {
                pCurrentScreenBoxMode = ScreenBoxMode.LetterBox;
            }
            else
            {
                pCurrentScreenBoxMode = ScreenBoxMode.None;
            }

            // Folds the current, possibly cinematic, ratio into the 16:9 fractions, so
            // SetCameraRect and RenderParameters get both.
            RenderOutputManager.MultiplyInnerRectFraction(1.7777778f, current_aspect_ratio_, ref width_fraction, ref height_fraction);
            SetCameraRect(width_fraction, height_fraction);

            // The eye transform sits on the aligned center shifted by one cell on each axis, at
            // the requested z.
            var pos = (Vector3)camera_eye_center + new Vector3(0.04f, 0.04f);
            pos.z = last_camera_requested_position_.z;
            transform_.position = pos;

            // Offset of the aligned eye from the exact requested point. The worldspace eye is
            // moved by its negative, and RenderParameters uses it to shift the output.
            var output_camera_eye_position = camera_eye_center - camera_requested_position_v2;
            // The worldspace eye uses the unpadded requested height rather than the eye height.
            SetOutputCameraSize(requested_screen_area.y / 2);
            worldspace_camera_eye_.transform.localPosition = -output_camera_eye_position;

            current_render_parameters_.Set(width_fraction, height_fraction,
                                            output_camera_eye_position,
                                            requested_screen_area,
                                            camera_eye_size);

            current_is_size_lerp_mode_ = is_size_lerp_mode;
        }

        /// <summary>
        /// The handle is not read. The main texture is matched to the pixel counts from
        /// UpdateCameraArea and reassigned on each update, because CameraRenderImage clears
        /// targetTexture after use.
        /// </summary>
        private void UpdateRenderTexture(CameraHandle handle)
        {
            last_main_render_texture_ = GetRenderTexture(last_main_render_texture_, 0, render_texture_format_);
            main_camera_eye_.targetTexture = last_main_render_texture_;

            SetEyesRect(sFullEyeRect);
        }

        private void UpdateOcclusion()
        {
            // Occlusion follows DirectorComponent, not the handle.
            pCurrentOcclusionEnabled = DirectorComponent.sSingleton.pIsOcclusionEnabled;
            if (pCurrentOcclusionEnabled)
            {
                // The occlusion texture exists only while occlusion is on; otherwise it is
                // released to the temporary pool and the field becomes null.
                last_occlusion_render_texture_ = GetRenderTexture(last_occlusion_render_texture_, 0, render_texture_format_);
            }
            else
            {
                last_occlusion_render_texture_ = ReleaseRenderTexture(last_occlusion_render_texture_);
            }
            occlusion_camera_eye_.targetTexture = last_occlusion_render_texture_;
            // Exactly one of the two precull receivers is enabled: the occlusion eye's while
            // occlusion is on, the main eye's otherwise.
            occlusion_eye_precull_event_receiver_.enabled = pCurrentOcclusionEnabled;
            main_eye_precull_event_receiver_.enabled = !pCurrentOcclusionEnabled;
            main_eye_render_image_event_receiver_.enabled = true;
            occlusion_camera_eye_.enabled = pCurrentOcclusionEnabled;
        }

        private void UpdateScreenOverlay(CameraHandle handle)
        {
            // Intensity is always written, so the getter reports it even while the component is
            // off below the threshold.
            var intensity = handle.pScreenOverlayIntensity;
            screen_overlay_component_.enabled = (Mathf.Abs(intensity) > screen_overlay_threshold_);
            screen_overlay_component_.intensity = intensity;
        }

        private void UpdateCameraShake(CameraHandle handle)
        {
            var value = handle.pCameraShakeAmount;
            var is_enabled = value > 0;
            // SetShake runs only on a change, so the shake component is not reconfigured every
            // frame; an amount of 0 or less disables it.
            if (current_shake_value_ != value)
            {
                camera_shake_component_.SetShake(is_enabled, handle.pCameraShakeAmount, CameraShakeTypeEnum.Random);
            }
            current_shake_value_ = value;
        }

        private void UpdateAmplifyColorLUT(CameraHandle handle)
        {
            // Assigns only on a change; the effect stays enabled only while a LUT is set.
            if (handle.pAmplifyColorLUTTexture != amplify_color_component_.LutTexture)
            {
                amplify_color_component_.LutTexture = handle.pAmplifyColorLUTTexture;
            }

            amplify_color_component_.enabled = amplify_color_component_.LutTexture != null;
        }

        private void UpdateWeather(CameraHandle handle)
        {
            // On a new asset the previous pooled instance is released. A new one is acquired and
            // parented to the main camera object only in play mode; in edit mode the asset is
            // tracked with no instance.
            if (handle.pWeatherAsset != current_weather_asset_)
            {
                if (current_weather_gameobject_ != null)
                {
                    ObjectPool.sSingleton.ReleaseInstance(current_weather_gameobject_, false);
                    current_weather_gameobject_ = null;
                }
                current_weather_asset_ = handle.pWeatherAsset;

                if (current_weather_asset_ != null && Application.isPlaying)
                {
                    current_weather_gameobject_ = current_weather_asset_.AcquireInstance(false);
                    current_weather_gameobject_.transform.SetParent(main_camera_object_.transform);
                }
            }
        }

        private void UpdateVignette(CameraHandle handle)
        {
            float size;
            float smoothness;
            float intensity;

            // No handle clears the vignette to zero.
            if (handle == null)
            {
                size = 0;
                smoothness = 0;
                intensity = 0;
            }
            else
            {
                size = handle.pVignetteSize;
                smoothness = handle.pVignetteSmoothness;
                intensity = handle.pVignetteIntensity;
            }

            render_output_.SetVignetteParams(size, smoothness, intensity);
        }

        /// <summary>
        /// is_enabled_ gates updating in CameraPreCull and output in CameraRenderImage; only the
        /// main eye's enabled flag follows it directly.
        /// </summary>
        public void SetEnabled(bool value)
        {
            is_enabled_ = value;
            main_camera_eye_.enabled = value;
        }

        private void SetOutputCameraSize(float size)
        {
            worldspace_camera_eye_.orthographicSize = size;
        }

        private void SetOutputCameraRect(Rect rect)
        {
            worldspace_camera_eye_.rect = rect;
        }

        private void SetEyesSize(float size)
        {
            main_camera_eye_.orthographicSize = size;
            occlusion_camera_eye_.orthographicSize = size;
        }

        private void SetEyesRect(Rect rect)
        {
            main_camera_eye_.rect = rect;
            occlusion_camera_eye_.rect = rect;
        }

        private static RenderTexture ReleaseRenderTexture(RenderTexture render_texture)
        {
            RenderTexture.ReleaseTemporary(render_texture);
            return null;
        }

        /// <summary>
        /// Returns the given texture unchanged when width, height and format already match the
        /// current output. Otherwise it releases that texture and takes a new temporary one with
        /// point filtering and clamping, so magnified pixels stay hard-edged and the edges do not
        /// wrap.
        /// </summary>
        private RenderTexture GetRenderTexture(RenderTexture last_render_texture, int depth_buffer, RenderTextureFormat texture_format)
        {
            var width = pCurrentOutputPixelWidth;
            var height = pCurrentOutputPixelHeight;

            if (last_render_texture != null)
            {
                if (last_render_texture.width == width &&
                    last_render_texture.height == height &&
                    last_render_texture.format == texture_format)
                {
                    return last_render_texture;
                }
                else
                {
                    if (last_render_texture != null)
                    {
                        last_render_texture = ReleaseRenderTexture(last_render_texture);
                    }
                }
            }

            last_render_texture = RenderTexture.GetTemporary(width, height, depth_buffer, texture_format, RenderTextureReadWrite.Default, 1);
            last_render_texture.filterMode = FilterMode.Point;
            last_render_texture.wrapMode = TextureWrapMode.Clamp;
            return last_render_texture;
        }

        /// <summary>
        /// Fits a requested aspect ratio inside the current screen. For a 1920×1080 screen (real
        /// ratio ≈ 1.778) and a requested 2.0, the width stays 1 and the height fraction is (1920 /
        /// 2) / 1080 ≈ 0.889. Equal ratios give 1 × 1.
        /// </summary>
        private static void GetScreenFraction(float requested_aspect_ratio,
                                              float real_aspect_ratio,
                                              out float width_output_fraction,
                                              out float height_output_fraction)
        {
            float screen_width = Screen.width;
            float screen_height = Screen.height;

            if (real_aspect_ratio < requested_aspect_ratio)
            {
                float fraction_width = screen_width / requested_aspect_ratio;
                height_output_fraction = fraction_width / screen_height;
                width_output_fraction = 1;
            }
            else
            if (real_aspect_ratio > requested_aspect_ratio)
            {
                float fraction_height = screen_height * (requested_aspect_ratio);
                width_output_fraction = fraction_height / screen_width;
                height_output_fraction = 1;
            }
            else
            {
                width_output_fraction = 1;
                height_output_fraction = 1;
            }
        }

        /// <summary>
        /// Gives the worldspace eye and the UI camera the same rect, and stores the border size
        /// that the rect leaves, exposed as pCameraBoxBorderSize.
        /// </summary>
        private void SetCameraRect(float width_fraction, float height_fraction)
        {
            var camera_rect = RenderOutputManager.CreateCameraRect(width_fraction, height_fraction, out camera_box_border_size_);
            SetOutputCameraRect(camera_rect);
            UIParliament.sSingleton.pUICamera.rect = camera_rect;
        }

        /// <summary>
        /// Orthographic size is half the view height in units; 270 pixels at 16 pixels per unit
        /// gives 8.4375.
        /// </summary>
        private float CalculateCameraSize(int pixel_height)
        {
            return pixel_height / (art_pixel_per_unit_ * 2);
        }

        /// <summary>
        /// Uses the stack's active handle, which may be null.
        /// </summary>
        public void ForceUpdate(bool force_set_position)
        {
            ForceUpdate(handle_stack_.pActiveHandle, force_set_position);
        }

        /// <summary>
        /// Order matters: aspect ratio and position feed UpdateCameraArea, whose pixel counts size
        /// the textures in UpdateRenderTexture and UpdateOcclusion. With no handle only the
        /// framing, texture, vignette and lighting steps run. Occlusion, shake, overlay, LUT and
        /// weather then keep their last state, and ActiveItemUsed is not called.
        /// </summary>
        public void ForceUpdate(CameraHandle handle, bool force_set_position)
        {
            SetEnabled(is_enabled_);
            if (handle != null)
            {
                UpdateAspectRatio(handle);
                UpdateCameraRequestedPosition(handle, force_set_position);
                UpdateCameraArea(handle);
                UpdateRenderTexture(handle);
                UpdateOcclusion();
                UpdateCameraShake(handle);
                UpdateScreenOverlay(handle);
                UpdateAmplifyColorLUT(handle);
                UpdateWeather(handle);
                UpdateVignette(handle);
                UpdateLightingManager(handle);
                pHandleStack.ActiveItemUsed();
            }
            else
            {
                UpdateAspectRatio(null);
                UpdateCameraArea(null);
                UpdateRenderTexture(null);
                UpdateVignette(null);
                UpdateLightingManager(null);
            }

        }

        public float GetMainEyeSize()
        {
            return main_camera_eye_.orthographicSize;
        }

        public Vector3 ScreenToWorldPoint(Vector2 screen_position)
        {
            return render_output_.ScreenToWorldPoint(main_camera_eye_, screen_position);
        }

        /// <summary>
        /// 0 while letterboxed, 1 otherwise.
        /// </summary>
        public float GetCanvasScalerSizeMatchParameter()
        {
            return pCurrentScreenBoxMode == ScreenBoxMode.LetterBox ? 0 : 1;
        }

        /// <summary>
        /// The size before the wide-screen scaling in UpdateCameraArea.
        /// </summary>
        public float GetCurrentHandleSize()
        {
            return last_camera_requested_size_;
        }

        public Vector3 GetCurrentTransformPosition()
        {
            return transform_.position;
        }

        /// <summary>
        /// Drops z from the requested position.
        /// </summary>
        public Vector2 GetCurrentRealPosition()
        {
            return last_camera_requested_position_;
        }

        public float GetCurrentScreenOverlayIntensity()
        {
            return screen_overlay_component_.intensity;
        }

        public float GetCurrentCameraShakeAmount()
        {
            return current_shake_value_;
        }

        public Texture GetCurrentAmplifyColorLUTTexture()
        {
            return amplify_color_component_.LutTexture;
        }

        public bool GetCurrentIsSizeLerpMode()
        {
            return current_is_size_lerp_mode_;
        }

        public float GetCurrentSizeLerpFactor()
        {
            return current_size_lerp_factor_;
        }

        public bool GetCurrentIsMoveLerpMode()
        {
            return current_is_move_lerp_mode_;
        }

        public float GetCurrentMoveLerpFactor()
        {
            return current_move_lerp_factor_;
        }

        public float GetCurrentMoveMaxSpeed()
        {
            return current_move_max_speed_;
        }

        public WeatherAsset GetCurrentWeatherAsset()
        {
            return current_weather_asset_;
        }

        public bool GetCurrentIsCinematicAspectRatio()
        {
            return current_is_cinematic_aspect_ratio_;
        }
        #region Render and Update Cycle
        /// <summary>
        /// Runs before the camera culls; while disabled it only keeps the main eye switched off,
        /// and no update runs.
        /// </summary>
        public void CameraPreCull()
        {
            if (is_enabled_)
            {
                ForceUpdate(false);
            }
            else
            {
                SetEnabled(is_enabled_);
            }
        }

        public void CameraPostRender()
        {
            //This is a game camera post render
        }

        public void CameraRenderImage(RenderTexture source, RenderTexture destination)
        {
            // The image is always copied through to destination, even while disabled.
            Graphics.Blit(source, destination);

            if (is_enabled_)
            {
                // Target textures are detached after rendering; the next update assigns them
                // again.
                main_camera_eye_.targetTexture = null;
                occlusion_camera_eye_.targetTexture = null;
                source.filterMode = FilterMode.Point;

                //This method is responsible for rendering to the game screen, it is called after game camera finishes rendering to a render texture.
                render_output_.RenderToScreen(source, last_occlusion_render_texture_, current_render_parameters_);
            }
        }
        #endregion
    }
}
