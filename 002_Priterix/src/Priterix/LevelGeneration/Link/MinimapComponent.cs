/*
 * Runs the on-screen minimap: it keeps gizmos for rooms, players and extra markers, plus a
 * discovery mask image built from the exploration pass's level texture. Initialize must be called
 * once, after the exploration loader exists, to set the scales, the level area and the mask; the
 * link loader then adds room and player gizmos. Every frame, Update toggles the canvas from the
 * active director handle, recentres the map on the camera and moves the player gizmos. Discovery
 * changes are written into the mask texture at once, but reach the screen only when the
 * level-area-applied event uploads the texture and rebuilds the sprite.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Priterix.LevelGeneration.Exploration;
using Priterix.Player;
using Priterix.CameraManager;
using Priterix.UI;
using Valrarel.Utilities;
using Priterix.Director;
using System;

namespace Priterix.LevelGeneration.Link
{
    public class MinimapComponent : MonoBehaviour
    {
        [SerializeField]
        private Image discovery_mask_image_;

        [SerializeField]
        private RectTransform minimap_object_container_parent_;

        [SerializeField]
        private RectTransform tile_containers_parent_;
        
        [SerializeField]
        private RectTransform gizmos_parent_;

        [SerializeField]
        private Text text_component_;

        [SerializeField]
        private int map_width_;

        [SerializeField]
        private int map_height_;

        [SerializeField]
        private CanvasScaler canvas_scaler_;

        [SerializeField]
        private Canvas canvas_;

        private LinkParametersAsset parameters_;
        /// <summary>
        /// Parallel to tile_containers_component_: the id at index i belongs to the gizmo at index
        /// i.
        /// </summary>
        private List<int> tile_containers_id_;
        private List<MinimapGizmoComponent> tile_containers_component_;
        private List<MinimapGizmoComponent> players_gizmo_;
        private List<MinimapGizmoComponent> gizmos_;
        
        private Rect level_area_;
        /// <summary>
        /// Only the x scale of the tile-container parent is read, and it is applied to both axes.
        /// </summary>
        private float tile_containers_scale_;
        private Vector2 gizmos_scale_;
        
        private Priterix.GameManager.GameManagerComponent game_state_manager_;

        /// <summary>
        /// Assigned in Awake, so the property is null until this object has awoken.
        /// </summary>
        public static MinimapComponent sSingleton { get; private set; }
        public void Initialize(LinkParametersAsset parameters, Rect level_area)
        {
            game_state_manager_ = Priterix.GameManager.GameManagerComponent.sSingleton;
            parameters_ = parameters;
            level_area_ = level_area;

            tile_containers_scale_ = tile_containers_parent_.localScale.x;
            gizmos_scale_ = new Vector2(gizmos_parent_.localScale.x, gizmos_parent_.localScale.y);

            // Passes the larger of the view size and the scaled level size on each axis to
            // InPlaceScale. For example, map_width_ 200, width 50 and scale 2 give max(200,100) =
            // 200. SetMapFocusPoint clamps against the rect that results.
            level_area_ = level_area_.InPlaceScale(Mathf.Max(map_width_, level_area_.width * tile_containers_scale_), Mathf.Max(map_height_, level_area_.height * tile_containers_scale_));
            tile_containers_id_ = new List<int>();
            tile_containers_component_ = new List<MinimapGizmoComponent>();
            players_gizmo_ = new List<MinimapGizmoComponent>();
            gizmos_ = new List<MinimapGizmoComponent>();
            InitializeDiscoveryMask();
        }

        private Texture2D mask_texture_;

        /// <summary>
        /// Subscribes to both exploration events, then builds a white mask whose alpha copies the
        /// exploration texture. Each texel becomes a pixels_per_tile square: with 3 pixels per
        /// tile, texel (2,1) fills x 6..8 and y 3..5.
        /// </summary>
        private void InitializeDiscoveryMask()
        {
            ExplorationMatrixPassDataLoader exploration_loader_component = ExplorationMatrixPassDataLoader.sSingleton;
            LevelAreaShaderData exploration_level_area_data = exploration_loader_component.pLevelAreaShaderData;
            exploration_level_area_data.OnTexureDiscoveryModified += Exploration_data_OnTexureDiscoveryModified;
            exploration_level_area_data.OnLevelAreaTextureApplied += Exploration_data_OnLevelAreaTextureApplied;

            int pixels_per_tile = parameters_.pPixelsPerUnit;
            Texture2D exploration_texture = exploration_level_area_data.pLevelAreaTexture;
            int width = exploration_texture.width * pixels_per_tile;
            int height = exploration_texture.height * pixels_per_tile;
            mask_texture_ = new Texture2D(width, height, TextureFormat.ARGB32, false);
            mask_texture_.filterMode = FilterMode.Point;

            Color new_color = Color.white;
            for (int i = 0; i < exploration_texture.width; i++)
            {
                for (int j = 0; j < exploration_texture.height; j++)
                {
                    new_color.a = exploration_texture.GetPixel(i, j).a;
                    for (int w = 0; w < pixels_per_tile; w++)
                    {
                        for (int h = 0; h < pixels_per_tile; h++)
                        {
                            mask_texture_.SetPixel(i * pixels_per_tile + w, j * pixels_per_tile + h, new_color);
                        }
                    }
                }
            }
            mask_texture_.Apply();
            UpdateMaskSprite();

        }

        private void UpdateMaskSprite()
        {
            int pixels_per_tile = parameters_.pPixelsPerUnit;
            // The pixels-per-unit value is pixels_per_tile / (2 × scale): 4 pixels per tile at
            // scale 2 gives 2 × 2 = 4 in the divisor, so the value is 1.
            Sprite mask_sprite = Valrarel.Utilities.TextureUtility.CreateSprite(mask_texture_, new Vector2(0, 0), pixels_per_tile / (2 * tile_containers_scale_));
            discovery_mask_image_.sprite = mask_sprite;
            discovery_mask_image_.SetNativeSize();
            // SetNativeSize sizes the image to the new sprite first; a zero pivot then makes it
            // grow up and right from its anchored corner.
            discovery_mask_image_.rectTransform.pivot = Vector2.zero;
        }

        /// <summary>
        /// The only place besides InitializeDiscoveryMask that calls Apply, so this event makes the
        /// accumulated discovery writes visible.
        /// </summary>
        private void Exploration_data_OnLevelAreaTextureApplied(LevelAreaShaderData data)
        {

            mask_texture_.Apply();
            UpdateMaskSprite();
        }

        /// <summary>
        /// Writes alpha = discovery over the pixel block of texel (i,j), without calling Apply; the
        /// change stays off screen until the level-area-applied event.
        /// </summary>
        private void Exploration_data_OnTexureDiscoveryModified(int i, int j, float discovery)
        {
            int pixels_per_tile = parameters_.pPixelsPerUnit;
            Color new_color = Color.white;
            new_color.a = discovery;
            for (int w = 0; w < pixels_per_tile; w++)
            {
                for (int h = 0; h < pixels_per_tile; h++)
                {
                    mask_texture_.SetPixel(i * pixels_per_tile + w, j * pixels_per_tile + h, new_color);
                }
            }
        }

        public void AddTileContainer(int tile_container_id, MinimapGizmoComponent tile_container_gizmo)
        {
            tile_containers_id_.Add(tile_container_id);
            tile_containers_component_.Add(tile_container_gizmo);
            // Passing false keeps the gizmo's local values, so later anchored positions are read
            // in the tile-container parent's space.
            tile_container_gizmo.transform.SetParent(tile_containers_parent_, false);
            RoomComponent tile_container = Matrix.sSinglton.FindTileContainerByID(tile_container_id);
            
        }

        public void AddPlayer(MinimapGizmoComponent player_gizmo)
        {
            players_gizmo_.Add(player_gizmo);
            player_gizmo.transform.SetParent(gizmos_parent_, false);
        }

        public void AddGizmo(MinimapGizmoComponent gizmo)
        {
            gizmos_.Add(gizmo);
            gizmo.transform.SetParent(gizmos_parent_, false);
        }

        public void RemoveGizmo(MinimapGizmoComponent gizmo)
        {
            gizmos_.Remove(gizmo);
            // The gizmo is moved to the scene root and dropped from the list; it is not destroyed.
            gizmo.transform.SetParent(null);
        }

        /// <summary>
        /// Clamps the focus so that half a view in each direction stays within level_area_, scales
        /// it, and moves the content the opposite way. With map_width_ 200, x from 0 to 400, focus
        /// 50 and scale 2: clamp to 100, ×2 = 200, anchored x = −200.
        /// </summary>
        private void SetMapFocusPoint(Vector2 focus_point)
        {
            float half_map_width = map_width_ / 2f;
            float half_map_height = map_height_ / 2f;
            focus_point.x = Mathf.Clamp(focus_point.x, level_area_.xMin + half_map_width, level_area_.xMax - half_map_width);
            focus_point.y = Mathf.Clamp(focus_point.y, level_area_.yMin + half_map_height, level_area_.yMax - half_map_height);
            focus_point.x *= tile_containers_scale_;
            focus_point.y *= tile_containers_scale_;
            minimap_object_container_parent_.anchoredPosition = -focus_point;
        }

        private MinimapGizmoComponent GetTileContainerGizmo(int tile_container_id)
        {
            // IndexOf returns −1 for an unknown id, and indexing with −1 then throws.
            int tile_container_index = tile_containers_id_.IndexOf(tile_container_id);
            return tile_containers_component_[tile_container_index];
        }

        public void SetText(string text)
        {
            text_component_.text = text;
        }

        private void Awake()
        {
            sSingleton = this;
            // Needs UIParliament's singleton, with its UI camera, to exist before this Awake runs.
            GetComponent<Canvas>().worldCamera = Priterix.UI.UIParliament.sSingleton.pUICamera;
        }

        private void Update()
        {
            DirectorHandle active_handle = DirectorComponent.sSingleton.pHandleStack.pActiveHandle; 
            if (active_handle != null)
            {
                // With no active handle the canvas keeps whatever enabled state it last had.
                canvas_.enabled = active_handle.pUI.pMinimap;
            }
            UpdateCanvasScalerMatchSizeValue();
            UpdateFocusPoint();
            UpdatePlayersPosition();


        }

        private void UpdateFocusPoint()
        {
            CameraManagerComponent camera_manager = CameraManagerComponent.sSingleton;
            // The camera's z is dropped when the position becomes a Vector2.
            SetMapFocusPoint(camera_manager.gameObject.transform.position);
        }

        /// <summary>
        /// Player i is placed on gizmo i, so there must be at least as many gizmos as players. Each
        /// position is converted from world space by scale / gizmo scale: scale 2 with gizmo scale
        /// 0.5 gives ×4.
        /// </summary>
        public void UpdatePlayersPosition()
        {
            List<PlayerBase> players = game_state_manager_.GetPlayers(false);
            for (int i = 0; i < players.Count; i++)
            {
                Vector2 position = players[i].transform.position;
                position.x *= tile_containers_scale_ / gizmos_scale_.x;
                position.y *= tile_containers_scale_ / gizmos_scale_.y;
                players_gizmo_[i].SetPosition(position);
            }
        }

        private void UpdateCanvasScalerMatchSizeValue()
        {
            // Copied every frame so the scaler's match value follows the camera manager.
            canvas_scaler_.matchWidthOrHeight = Priterix.CameraManager.CameraManagerComponent.sSingleton.GetCanvasScalerSizeMatchParameter();
        }
    }
}
