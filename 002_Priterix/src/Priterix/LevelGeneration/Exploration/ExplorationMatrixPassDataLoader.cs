/*
 * Maintains a per-level texture whose RGB marks tile types and whose alpha marks how far each map
 * cell has been discovered, and pushes it to the shared materials asset. LoadingData builds the
 * texture from the tile map and resets the timer. Every discovery-delay interval, Update either
 * reveals the whole map once or raises alpha in a disc around each player. RevealRoom and
 * RevealAll do the same for a room or the full map. Every path only ever raises alpha. Each raised
 * pixel that belongs to a room runs the callbacks registered for that room's container ID.
 */
using UnityEngine;
using Valrarel;
using Valrarel.Data;
using Priterix.GameManager;
using Priterix.Utilities;
using Priterix.Player;
using Priterix.AI.Pathfinding;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Environment;
using Priterix.LevelGeneration.Players;
using Priterix.MaterialsAndShaders;
using System;
using System.Collections.Generic;

namespace Priterix.LevelGeneration.Exploration
{
    public class ExplorationMatrixPassDataLoader : MatrixPassDataLoaderBase
    {
        /// <summary>
        /// When true, the first discovery tick after loading reveals the entire map instead of the
        /// area around the players.
        /// </summary>
        [SerializeField]
        private bool is_discovered_by_default_;
        /// <summary>
        /// When true, a tile that belongs to a room is revealed only while Tank reports its
        /// container open for players. Cells with no Tile object skip this check.
        /// </summary>
        [SerializeField]
        private bool room_based_reveal_ = true;
        /// <summary>
        /// Passed as both width and height to the neighbour check in CreateLevelAreaTexture; a cell
        /// gets a type colour only if that check succeeds.
        /// </summary>
        [SerializeField]
        private int map_area_margin_ = 1;
        /// <summary>
        /// Discovery radius in world distance; each player update converts it to location units.
        /// </summary>
        [SerializeField]
        private StatNodeReference player_discovery_radius_;

        /// <summary>
        /// Assigned in LoadingData and cleared in UnloadingData, so it is null whenever this pass
        /// is not loaded.
        /// </summary>
        public static ExplorationMatrixPassDataLoader sSingleton { get; private set; }

        public LevelAreaShaderData pLevelAreaShaderData { get; private set; }

        List<PlayerBase> players_;
        /// <summary>
        /// Countdown to the next discovery tick, in game time.
        /// </summary>
        float timer_;
        /// <summary>
        /// Filled by CreateLevelAreaTexture and used as the bounds for the per-player scan.
        /// </summary>
        int map_width_;
        int map_height_;
        bool should_reveal_all_;
        /// <summary>
        /// Callbacks keyed by tile container ID; a callback is dropped after the first call in
        /// which it returns true.
        /// </summary>
        Dictionary<int, List<LevelAreaTextureDiscoveryModifyCheckDelegate>> tile_containers_registered_discovery_modification_events_;

        /// <summary>
        /// Declares the players pass as a dependency, but LoadingData reads its players from
        /// GameManagerComponent rather than from required_datas.
        /// </summary>
        public override List<Type> GetRequiredTypes()
        {
            List<Type> required_types = new List<Type>();
            required_types.Add(typeof(PlayersMatrixPassDataLoader));
            return required_types;
        }

        protected override void LoadingData(TileContainersProxyCollection tile_containers_proxy_collection, List<MatrixPassDataBase> required_datas)
        {
            sSingleton = this;

            // The player list is captured once here; later discovery ticks iterate this same list.
            players_ = GameManagerComponent.sSingleton.GetPlayers(false);
            pLevelAreaShaderData = new LevelAreaShaderData();
            // This also sets map_width_ and map_height_, which UpdateDiscoveryAroundPlayer needs
            // for its bounds check, so it must run before any discovery tick.
            Texture2D tex = CreateLevelAreaTexture();
            pLevelAreaShaderData.SetTextures(tex);
            // With the timer at zero, the first Update after loading runs a discovery tick at
            // once.
            timer_ = 0;
            should_reveal_all_ = is_discovered_by_default_;

            tile_containers_registered_discovery_modification_events_ = new Dictionary<int, List<LevelAreaTextureDiscoveryModifyCheckDelegate>>();
        }

        protected override void UnloadingData(SceneExitModeEnum exit_mode)
        {
            // Clears the material mask by passing a null texture and a zero rect.
            ResetMaterialMaskTexure();
            sSingleton = null;
            tile_containers_registered_discovery_modification_events_.Clear();
        }

        void UpdateMaterialMaskTexture(LevelAreaShaderData data)
        {
            // Shared by UpdateMaterialMaskTexture and ResetMaterialMaskTexure: both only log a
            // warning when no materials asset is set.
            MaterialsManagerAsset asset = MaterialStaticDataContainer.sSingleton.pMaterialsAsset;
            if(asset != null)
            {
                Texture2D tex = data.pLevelAreaTexture;
                // Packs the texture size into x and y and leaves z and w at zero. For example, a
                // 64x48 texture gives (64, 48, 0, 0).
                Vector4 world_rect = new Vector4(tex.width, tex.height, 0.0F, 0.0F);
                asset.SetMaterialsData(tex, world_rect);
            }
            else
            {
                Valrarel.Utilities.LogUtility.Log("ExplorationPass", "Materials is not set!", Valrarel.Utilities.LogTypeEnum.Warning);
            }
        }

        void ResetMaterialMaskTexure()
        {
            MaterialsManagerAsset asset = MaterialStaticDataContainer.sSingleton.pMaterialsAsset;
            if (asset != null)
            {
                asset.SetMaterialsData(null, Vector4.zero);
            }
            else
            {
                Valrarel.Utilities.LogUtility.Log("ExplorationPass", "Materials is not set!", Valrarel.Utilities.LogTypeEnum.Warning);
            }
        }

        void UpdateDiscoveryAroundPlayers()
        {
            for(int i = 0; i < players_.Count; ++i)
            {
                // The radius stat is read again for each player on every tick.
                UpdateDiscoveryAroundPlayer(players_[i], player_discovery_radius_.GetValue());
            }
        }

        void UpdateDiscoveryAroundPlayer(PlayerBase player, float discovery_area_radius)
        {
            Vector2 player_position = player.pTransform.position;
            Vector2 player_location = player_position.PositionToLocation();
            // For example, if the radius converts to 3.0 locations, the scan bound is ceil(4.0) =
            // 4, so i and j each run from -4 to 4 (a 9x9 grid of samples).
            float location_area_radius = Architect.DistancePositionToLocation(discovery_area_radius);
            int location_area_radius_int = Mathf.CeilToInt(location_area_radius + 1.0F);

            bool modify = false;

            for (int i = -location_area_radius_int; i <= location_area_radius_int; ++i)
            {
                for (int j = -location_area_radius_int; j <= location_area_radius_int; ++j)
                {
                    // Each grid step moves two world units from the player. The sampled world
                    // position is then converted back to a map location, so the scan follows the
                    // player's exact position rather than its tile.
                    Vector2 position = player_position + new Vector2(i, j) * 2.0F;
                    Vector2 location = position.PositionToLocation();
                    int location_x = (int)location.x;
                    int location_y = (int)location.y;

                    // Samples that fall outside the map are skipped, so players near the edge
                    // never index outside the tile map.
                    if(Architect.IsTileLocationInMapArea(location_x, location_y, map_width_, map_height_))
                    {
                        bool can_be_revealed = false;

                        Tile tile = Matrix.sSinglton.pTileMap[location_x][location_y];
                        RoomComponent room = null;

                        // An empty cell has no room, so it is always revealable and never raises
                        // room callbacks.
                        if(tile == null)
                        {
                            can_be_revealed = true;
                        }
                        else
                        {
                            room = tile.GetRoom();
                            can_be_revealed = room_based_reveal_ ? Tank.sSingleton.IsTileContainerOpenForPlayers(room.pTileContainerID) : true;
                        }

                        if (can_be_revealed)
                        {
                            Color pixel_color = pLevelAreaShaderData.pLevelAreaTexture.GetPixel(location_x, location_y);
                            float current_distance = (player_location - location).magnitude;
                            // Alpha is 1 within the radius and 0 beyond radius + 1, with a linear
                            // fade between. For example, with a radius of 3 and a distance of 3.5,
                            // InverseLerp(4, 3, 3.5) gives 0.5.
                            float current_discovery_normalized = Mathf.InverseLerp(location_area_radius + 1.0F, location_area_radius, current_distance);
                            float existing_disocvery_normalized = pixel_color.a;

                            // Discovery only grows: a pixel is written only when the new value is
                            // higher, so moving away never darkens revealed cells.
                            if (current_discovery_normalized > existing_disocvery_normalized)
                            {
                                pixel_color.a = current_discovery_normalized;
                                pLevelAreaShaderData.SetLevelAreaPixel(location_x, location_y, pixel_color);
                                modify = true;
                                if (room != null)
                                {
                                    RaiseTileContainerDiscoveryChangeMethods(room.pTileContainerID, location_x, location_y, current_discovery_normalized);
                                }
                            }
                        }                      
                    }
                }
            }

            // The texture is uploaded and pushed to the materials once per player update, and only
            // if at least one pixel changed.
            if(modify)
            {
                pLevelAreaShaderData.ApplyLevelAreaTexture();
                UpdateMaterialMaskTexture(pLevelAreaShaderData);
            }
        }

        /// <summary>
        /// Builds the point-filtered texture. Red marks Roof/Nothing, blue marks Wall, green marks
        /// Ground, and alpha starts at 0 (undiscovered). A cell whose margin neighbour check fails
        /// stays fully black.
        /// </summary>
        Texture2D CreateLevelAreaTexture()
        {
            Matrix matrix = Matrix.sSinglton;
            map_width_ = matrix.pMapWidth;
            map_height_ = matrix.pMapHeight;
            Color pixel_color = Color.black;

            int margin_width = map_area_margin_;
            int margin_height = map_area_margin_;

            Texture2D tex = new Texture2D(map_width_, map_height_, TextureFormat.ARGB32, false);
            tex.filterMode = FilterMode.Point;

            for (int i = 0; i < map_width_; ++i)
            {
                for (int j = 0; j < map_height_; ++j)
                {
                    // The same Color value is reused for every pixel, so all channels are reset
                    // before each cell is coloured.
                    pixel_color.r = pixel_color.g = pixel_color.b = 0;
                    pixel_color.a = 0.0F;

                    Tile tile = matrix.pTileMap[i][j];
                    TileTypeEnum tile_type = tile.GetTileTypeEnum();
                    // The lambda accepts only Wall or Ground neighbours; the cell is coloured only
                    // if Architect's margin check succeeds with this predicate.
                    bool margin_check_success = Architect.CheckBeingAroundTile(i, j, margin_width, margin_height, 
                        (Tile neighbor_tile) =>
                        {
                            TileTypeEnum neighbor_type = neighbor_tile.GetTileTypeEnum();
                            return neighbor_type == TileTypeEnum.Wall || neighbor_type == TileTypeEnum.Ground;
                        }
                    );

                    if (margin_check_success)
                    {
                        if (tile_type == TileTypeEnum.Roof  || tile_type == TileTypeEnum.Nothing)
                        {
                            pixel_color.r = 1.0F;
                        }
                        else if (tile_type == TileTypeEnum.Wall)
                        {
                            pixel_color.b = 1.0F;
                        }
                        else if (tile_type == TileTypeEnum.Ground)
                        {
                            pixel_color.g = 1.0F;
                        }
                    }

                    tex.SetPixel(i, j, pixel_color);
                }
            }

            // A single Apply after all SetPixel calls uploads the whole texture at once.
            tex.Apply();

            return tex;
        }

        public void RevealRoom(int room_id)
        {
            // Resolves the ID through the Matrix and then runs the room overload.
            RoomComponent room = Matrix.sSinglton.FindTileContainerByID(room_id);
            RevealRoom(room);
        }

        public void RevealRoom(RoomComponent target_room)
        {
            bool modify = false;
            List<Tile> tiles = target_room.GetTiles();
            for (int i = 0; i < tiles.Count; ++i)
            {
                Tile tile = tiles[i];
                Vector2 location = tile.pLocation;
                int x = (int)location.x;
                int y = (int)location.y;

                Color pixel_color = pLevelAreaShaderData.pLevelAreaTexture.GetPixel(x, y);
                // Listed tiles that belong to another container get 0, which can never exceed the
                // existing alpha, so only this room's own tiles are raised to 1.
                float current_discovery_normalized = tile.pTileContainer == target_room ? 1.0F : 0.0F;
                float existing_disocvery_normalized = pixel_color.a;

                if (current_discovery_normalized > existing_disocvery_normalized)
                {
                    pixel_color.a = current_discovery_normalized;
                    pLevelAreaShaderData.SetLevelAreaPixel(x, y, pixel_color);
                    modify = true;
                    RaiseTileContainerDiscoveryChangeMethods(target_room.pTileContainerID, x, y, current_discovery_normalized);
                }
            }

            if(modify)
            {
                pLevelAreaShaderData.ApplyLevelAreaTexture();
                UpdateMaterialMaskTexture(pLevelAreaShaderData);
            }
        }

        /// <summary>
        /// Sets alpha to 1 on every cell while keeping its RGB type colour. Callbacks are raised
        /// only for cells that have a room.
        /// </summary>
        public void RevealAll()
        {
            int map_width = Matrix.sSinglton.pMapWidth;
            int map_height = Matrix.sSinglton.pMapHeight;

            bool modify = false;
            for (int i = 0; i < map_width; ++i)
            {
                for (int j = 0; j < map_height; ++j)
                {
                    Tile tile = Matrix.sSinglton.pTileMap[i][j];
                    RoomComponent room;
                    if (tile != null)
                    {
                        room = tile.GetRoom();
                    }
                    else
                    {
                        room = null;
                    }

                    Color pixel_color = pLevelAreaShaderData.pLevelAreaTexture.GetPixel(i, j);
                    float current_discovery_normalized = 1.0F;
                    float existing_disocvery_normalized = pixel_color.a;

                    if (current_discovery_normalized > existing_disocvery_normalized)
                    {
                        pixel_color.a = current_discovery_normalized;
                        pLevelAreaShaderData.SetLevelAreaPixel(i, j, pixel_color);
                        modify = true;
                        if(room != null)
                        {
                            RaiseTileContainerDiscoveryChangeMethods(room.pTileContainerID, i, j, current_discovery_normalized);
                        }
                    }
                }
            }

            if(modify)
            {
                pLevelAreaShaderData.ApplyLevelAreaTexture();
                UpdateMaterialMaskTexture(pLevelAreaShaderData);
            }
        }

        public bool IsTileDiscovered(Vector2 location, int discovery_tile_radius, float discovery_min)
        {
            // Scans a (2r+1) by (2r+1) square centred on the location. For example, r = 1 checks 9
            // pixels and returns true at the first alpha strictly above discovery_min.
            for(int i = -discovery_tile_radius; i <= discovery_tile_radius; ++i)
            {
                for(int j = -discovery_tile_radius; j <= discovery_tile_radius; ++j)
                {
                    if(pLevelAreaShaderData.pLevelAreaTexture.GetPixel((int)location.x + i, (int)location.y + j).a > discovery_min)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void RegisterOnTileContainerDiscoveryModified(int tile_container_id, LevelAreaTextureDiscoveryModifyCheckDelegate method)
        {
            // Registering the same delegate twice for one ID adds it twice, so it is called twice
            // per change.
            if(tile_containers_registered_discovery_modification_events_.ContainsKey(tile_container_id))
            {
                tile_containers_registered_discovery_modification_events_[tile_container_id].Add(method);
            }
            else
            {
                tile_containers_registered_discovery_modification_events_.Add(tile_container_id, new List<LevelAreaTextureDiscoveryModifyCheckDelegate>() { method });
            }
        }

        void RaiseTileContainerDiscoveryChangeMethods(int tile_container_id, int x, int y, float discovery)
        {
            if (tile_containers_registered_discovery_modification_events_.ContainsKey(tile_container_id))
            {
                List<LevelAreaTextureDiscoveryModifyCheckDelegate> methods = tile_containers_registered_discovery_modification_events_[tile_container_id];
                for (int i = 0; i < methods.Count; ++i)
                {
                    // A callback that returns true is removed. Decrementing i makes the next
                    // element, which has shifted into this slot, run next. For example, in [A, B],
                    // if A finishes, B is still called in the same pass.
                    bool finished = methods[i](x, y, discovery);
                    if (finished)
                    {
                        methods.RemoveAt(i);
                        --i;
                    }
                }
            }
        }

        void Update()
        {
            if(pIsLoaded)
            {
                // The timer counts down in game time, not level time.
                timer_ -= Time.pGame.pDeltaTime;
                if (timer_ <= 0.0F)
                {
                    // Adding the delay, rather than assigning it, keeps any overshoot. For
                    // example, with a delay of 0.2 and the timer at -0.05, the next tick comes in
                    // 0.15.
                    timer_ += ExplorationMatrixPassStaticDataContainer.sSingleton.pDiscoveryUpdateDelay;
                    // The full reveal happens once; that tick skips player discovery, and later
                    // ticks go back to the player scan.
                    if(should_reveal_all_)
                    {
                        RevealAll();
                        should_reveal_all_ = false;
                    }
                    else
                    {
                        UpdateDiscoveryAroundPlayers();
                    }
                }
            }
        }
    }
}
