/*
 * Builds the minimap for a generated level once the exploration and key-maker loaders are done.
 * LoadingData spawns the minimap prefab under the Matrix, adds one gizmo per room and one per
 * player start, and then sets the floor name. Each room gizmo gets a sprite drawn pixel by pixel:
 * ground tiles, door tiles in their own colour, and wall tiles in a two-colour checker. Colours,
 * pixel density and the gizmo prefab all come from the serialized LinkParametersAsset, which must
 * be assigned before loading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Priterix.LevelGeneration.Players;
using Priterix.LevelGeneration.Exploration;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.Utilities;


namespace Priterix.LevelGeneration.Link
{
    public class LinkMatrixPassDataLoader : MatrixPassDataLoaderBase
    {

        [SerializeField]
        private LinkParametersAsset parameters_;
        public LinkParametersAsset pParameters {
            get {
                return parameters_;
            }
        }
        /// <summary>
        /// These loader types must be done before this one runs, because the room sprites read door
        /// data from the key-maker pass.
        /// </summary>
        public override List<Type> GetRequiredTypes()
        {
            List<Type> required_types = new List<Type>();
            required_types.Add(typeof(ExplorationMatrixPassDataLoader));
            required_types.Add(typeof(KeyMakerMatrixPassDataLoader));
            return required_types;
        }

        /// <summary>
        /// This is the only required data type, which is why LoadingData can read it at index 0 of
        /// the required datas.
        /// </summary>
        public override List<Type> GetRequiredDataTypes()
        {
            List<Type> required_types = new List<Type>();
            required_types.Add(typeof(PlayersMatrixPassData));
            return required_types;
        }

        protected override void LoadingData(TileContainersProxyCollection tile_containers_proxy_collection, List<MatrixPassDataBase> required_datas)
        {
            // The `as` cast gives null if the first entry is some other type; AddPlayers would
            // then throw on the null.
            PlayersMatrixPassData players_data = required_datas[0] as PlayersMatrixPassData;
            
            GameObject minimap_object = parameters_.pMinimapPrefab.AcquireInstance();
            minimap_object.transform.SetParent(Matrix.sSinglton.transform);
            minimap_object.transform.localPosition = Vector2.zero;
            
            MinimapComponent minimap_component = minimap_object.GetComponent<MinimapComponent>();
            // The minimap must be initialized before any gizmo is added, because Initialize
            // creates the lists that AddTileContainer and AddPlayer write into.
            minimap_component.Initialize(parameters_, Matrix.sSinglton.CalculateLevelArea());

            AddTileContainers(minimap_component);
            AddPlayers(minimap_component, players_data);
            // Floor data is checked only after the minimap and all its gizmos exist, so a missing
            // floor throws with the minimap already built and parented.
            if (Matrix.sSinglton.pFloorData != null)
            {
                minimap_component.SetText(Matrix.sSinglton.pFloorData.pPlayerFriendlyName);
            }
            else
            {
                throw new Exception("Level floor data not set!");
            }
        }

        private void AddTileContainers(MinimapComponent minimap_component)
        {
            Matrix matrix = Matrix.sSinglton;
            // The string key must match how the key-maker pass stores its public data, and the
            // explicit cast throws if the item found is of another type.
            KeyMakerMatrixPassPublicData key_maker_public_data = (KeyMakerMatrixPassPublicData)matrix.pPublicDataBase.GetItem("KeyMakerMatrixPass");
            List<RoomComponent> tile_containers = matrix.pRooms;
            for (int i = 0; i < tile_containers.Count; i++)
            {
                RoomComponent tile_container = tile_containers[i];
                CreateMiniMapTileContainerGameObject(minimap_component,tile_container, key_maker_public_data);
            }
        }
        /// <summary>
        /// Draws one room as a transparent texture sized to its area, with pixels_per_tile pixels
        /// per tile. Only ground tiles and wall tiles that pass the neighbour check are painted.
        /// The sprite's pivot is set where the room's transform lies, so placing the gizmo at the
        /// room position lines the picture up with the level.
        /// </summary>
        private Sprite CreateTileContainerSprite(RoomComponent tile_container, KeyMakerMatrixPassPublicData key_maker_public_data)
        {
           
            int pixels_per_tile = parameters_.pPixelsPerUnit;

            Rect area_position = Utilities.Architect.LocationToPosition(tile_container.pArea);
            // The rect is shifted by one tile but keeps its full size. DiscoveryBoxComponent
            // shrinks its rect as well, so the two rects differ.
            area_position.x += 1;
            area_position.y += 1;
            
            int width = (int)(area_position.width * pixels_per_tile);
            int height = (int)(area_position.height * pixels_per_tile);
            
            Vector2 tile_position = tile_container.transform.position;
            
            // The pivot is the room position measured from the shifted rect's corner, plus half a
            // tile, as a fraction of the rect. With min (1,1), size 10×8 and the room at (5,4):
            // (4.5,3.5) → (0.45,0.4375).
            Vector2 absolute_pivot = tile_position - area_position.min + Vector2.one/2;    
            Vector2 pivot = absolute_pivot;
            pivot.x /= area_position.width;
            pivot.y /= area_position.height;
            
            // Point filtering keeps each tile a hard-edged block when the sprite is scaled up on
            // screen.
            Texture2D texture = new Texture2D(width, height, TextureFormat.ARGB32, false);
            texture.filterMode = FilterMode.Point;
            Color trans_color = new Color(0, 0, 0, 0);
            //background initialization
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    // Every pixel is cleared to transparent first, so tiles that are never painted
                    // show nothing.
                    texture.SetPixel(i, j, trans_color);
                }
            }
            //create texture with locked areas and doors
            List<DoorComponentBase> doors = key_maker_public_data.GetDoors(tile_container.pTileContainerID);
            List<Tile> tiles = tile_container.GetTiles();

            for (int i = 0; i < tiles.Count; i++)
            {
                Tile tile = tiles[i];
                // The choice between ground and wall uses the tile's minimap state, and that same
                // state is passed on to pick the colour.
                if (tile.CheckMinimapState(TilePhysicEnum.Ground))
                {
                    bool is_door_tile = IsDoorTile(tile_container, tile, doors);
                    SetTilePixels(texture, area_position, tile, tile.pMinimapState, is_door_tile);
                }
                else if (tile.CheckMinimapState(TilePhysicEnum.Wall))
                {
                    Vector2 location = tile.pLocation;
                    // A wall is drawn only when CheckBeingAroundTile accepts the ground test for
                    // the tiles around its location. Other walls, and tiles in any other state,
                    // stay transparent.
                    if (Architect.CheckBeingAroundTile((int)location.x, (int)location.y, 1, 1, (Tile neigbor) =>
                    {
                        return neigbor.CheckTilePhysicEnum(TilePhysicEnum.Ground);
                    }))
                    {
                        SetTilePixels(texture, area_position, tile, tile.pMinimapState, false);
                    }
                }

              }
            // Apply uploads all the SetPixel writes; without it the sprite would show the texture
            // as it was before drawing.
            texture.Apply();
            Sprite sprite = Valrarel.Utilities.TextureUtility.CreateSprite(texture, pivot, pixels_per_tile);
            return sprite;
        }
        /// <summary>
        /// Returns true when the tile lies on any door of this room. Doors with no first-side guid,
        /// or whose guid this room cannot resolve, are skipped. Each tile costs a scan over every
        /// door tile.
        /// </summary>
        private bool IsDoorTile(RoomComponent tile_container, Tile tile, List<DoorComponentBase> doors)
        {
            for (int i = 0; i < doors.Count; i++)
            {
                DoorComponentBase door_keymaker = doors[i];
                if (String.IsNullOrEmpty(door_keymaker.pFirstSideDoorGuid))
                {
                    continue;
                }
                Door door = tile_container.GetDoor(door_keymaker.pFirstSideDoorGuid);
                if (door != null)
                {
                    for (int j = 0; j < door.pTiles.Count; j++)
                    {
                        // Tiles are matched by their location vector, so a door tile counts only
                        // if its location equals the tile's exactly.
                        if (door.pTiles[j].pLocation == tile.pLocation)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Paints the pixel block of one tile, spanning from the tile's own position to the
        /// position of the next location diagonally, both measured from the area corner. With local
        /// start (2,1), end (3,2) and 4 pixels per tile, x runs 8..11 and y runs 4..7.
        /// </summary>
        private void SetTilePixels(Texture2D texture, Rect area, Tile tile, TilePhysicEnum tile_physic, bool is_door_tile)
        {
            int pixels_per_tile = parameters_.pPixelsPerUnit;
            Vector2 tile_position = tile.transform.position;
            Vector2 tile_location = Architect.PositionToLocation(tile_position);
            // local coords start at 1,1
            Vector2 tile_start_local = tile_position - area.min;
            Vector2 tile_end_local = Architect.LocationToPosition(tile_location + Vector2.one) - area.min;

            Vector2 tile_start = tile_start_local * pixels_per_tile;
            Vector2 tile_end = tile_end_local * pixels_per_tile;
            for (int i = (int)tile_start.x; i < tile_end.x; i++)
            {
                for (int j = (int)tile_start.y; j < tile_end.y; j++)
                {
                    // The door colour wins over the tile's physics, so a door on a wall tile is
                    // still drawn in the door colour.
                    if (is_door_tile)
                    {
                        texture.SetPixel(i, j, parameters_.pDoorTileColor);

                    }
                    else {
                        if (tile_physic == TilePhysicEnum.Ground)
                        {
                            texture.SetPixel(i, j, parameters_.pGroundTileColor);
                        }
                        else if ((i + j) % 2 == 0)
                        {
                            texture.SetPixel(i, j, parameters_.pWallTileColor);
                        }
                        else
                        {
                            texture.SetPixel(i, j, parameters_.pWallTileColor2);
                        }
                    }
                }
            }
        }

        private void CreateMiniMapTileContainerGameObject(MinimapComponent minimap_component, RoomComponent tile_container, KeyMakerMatrixPassPublicData key_maker_public_data)
        {
            MinimapGizmoComponent gizmo = parameters_.CreateGizmo(tile_container.name);
            // The gizmo is registered and reparented before its position is set, so SetPosition is
            // applied in the tile-container parent's local space.
            minimap_component.AddTileContainer(tile_container.pTileContainerID, gizmo);
            
            gizmo.SetColor(new Color(1,1,1,1));
            gizmo.SetSprite(CreateTileContainerSprite(tile_container, key_maker_public_data));
            gizmo.SetPosition(tile_container.transform.position);

            // Rooms with link data get a second gizmo as a child; at (0,0) it sits on the room
            // gizmo's pivot, which is the room position.
            LinkMatrixPassTileContainerData tile_container_data = tile_container.pDataCollection.GetData<LinkMatrixPassTileContainerData>();
            if (tile_container_data != null)
            {
                MinimapGizmoComponent icon_gizmo = parameters_.CreateGizmo("Icon");
                icon_gizmo.transform.SetParent(gizmo.transform);
                icon_gizmo.SetColor(Color.white);
                icon_gizmo.SetSprite(tile_container_data.pGizmoSprite);
                icon_gizmo.SetPosition(Vector2.zero);
            }
        }

        /// <summary>
        /// One gizmo is made per player start position, in order; UpdatePlayersPosition later pairs
        /// gizmo i with player i.
        /// </summary>
        private void AddPlayers(MinimapComponent minimap_component, PlayersMatrixPassData players_data)
        {
            for (int i = 0; i < players_data.pPlayersStartPosition.Count; i++)
            {
                MinimapGizmoComponent player_gizmo = parameters_.CreateGizmo("Player " + i);
                minimap_component.AddPlayer(player_gizmo);
                player_gizmo.SetColor(parameters_.GetGizmoColor(GizmoColorEnum.Player));
                player_gizmo.SetSprite(parameters_.GetGizmoSprite(GizmoSpriteEnum.Player));
            }
        }

        /// <summary>
        /// Gizmos made here are not attached to the minimap; the caller has to pass them to
        /// MinimapComponent.AddGizmo for them to appear.
        /// </summary>
        public MinimapGizmoComponent CreateGizmo(string gizmo_name)
        {
            return parameters_.CreateGizmo(gizmo_name);
        }

        protected override void UnloadingData(SceneExitModeEnum exit_mode)
        {

        }

        public static LinkMatrixPassDataLoader GetCurrent()
        {
            // Takes the first loader of this type that the Matrix finds; indexing [0] fails when
            // none is registered.
            return (Matrix.sSinglton.FindDataLoaders(typeof(LinkMatrixPassDataLoader))[0] as LinkMatrixPassDataLoader);
        }
    }
}
