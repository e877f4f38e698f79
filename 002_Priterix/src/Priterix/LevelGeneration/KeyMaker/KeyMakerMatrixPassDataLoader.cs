/*
 * Turns the key maker pass data into scene objects: a door prefab at the inner entrance of each
 * listed room, plus optional start and finish doors at tagged layout points. LoadingData runs the
 * three loaders, then publishes the room doors, with the rooms they connect, to the matrix public
 * database under "KeyMakerMatrixPass". Room doors are placed at once. Start and finish doors are
 * registered as layout jobs: one delegate picks and marks a random tagged point, and a later
 * delegate creates the prefab there.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Utilities;
using Priterix.Castle;
using Valrarel;
using Valrarel.Handle;

namespace Priterix.LevelGeneration.KeyMaker
{
    //-------------------------------------------------------------------
    public class KeyMakerMatrixPassDataLoader : MatrixPassDataLoaderBase
    {
        //-------------------------------------------------------------------
        // Data Members
        [SerializeField]
        private PrefabHandle horizontal_door_prefab_;

        [Tooltip("Flips horizontally when door is right to left")]
        [SerializeField]
        private PrefabHandle vertical_door_prefab_;

        [Tooltip("null means don't instantiate finish door")]
        [SerializeField]
        private PrefabHandle finish_door_prefab_;

        [Tooltip("null means don't instantiate start door")]
        [SerializeField]
        private PrefabHandle start_door_prefab_;
        //-------------------------------------------------------------------
        // Methods
        public override List<Type> GetRequiredDataTypes()
        {
            // The one pass data type listed here is what LoadingData reads from required_datas[0].
            List<Type> required_types = new List<Type>();
            required_types.Add(typeof(KeyMakerMatixPassData));
            return required_types;
        }

        protected override void LoadingData(TileContainersProxyCollection tile_containers_proxy_collection, List<MatrixPassDataBase> required_datas)
        {
            var key_maker_matrix_pass_data = required_datas[0] as KeyMakerMatixPassData;
            KeyMakerMatrixPassPublicData public_data = new KeyMakerMatrixPassPublicData();

            LoadDoors(key_maker_matrix_pass_data, Matrix.sSinglton.pStructure, public_data);
            LoadStartDoor(key_maker_matrix_pass_data, tile_containers_proxy_collection);
            LoadFinishDoor(key_maker_matrix_pass_data, tile_containers_proxy_collection);

            // This is published after LoadDoors fills it, so it holds the room doors but not the
            // start or finish doors.
            Matrix.sSinglton.pPublicDataBase.AddItem("KeyMakerMatrixPass", public_data);
        }
        //-------------------------------------------------------------------
        void LoadDoors(KeyMakerMatixPassData data, MatrixStructure structure, KeyMakerMatrixPassPublicData public_data)
        {
            // Each entry names one room; the generator adds one for every room that had none.
            List<LockKeyData> locked_doors_info = data.pDoors;
        
            for (int i = 0; i < locked_doors_info.Count; i++)
            {
                LockKeyData lock_key_data = locked_doors_info[i];

                var tile_container = Matrix.sSinglton.FindTileContainerByID(lock_key_data.pTileContainerID);

                // A room without an inner entrance door gets no door object.
                if (tile_container.pEntranceInnerDoor != null)
                {
                    var door = tile_container.pEntranceInnerDoor;
                    Vector2 door_beging_location = door.pTiles[0].pLocation;
                    Tile begin_tile = tile_container.GetTile(door_beging_location);
                    Vector2 direction_vector = Architect.GetDoorTilesDirectionVector(door.pDirection);
                    Vector2 outer_vector = ((DirectionEnum)door.pDirection).GetVector();

                    Quaternion rotation = Quaternion.identity;
                    // Only doors facing Left are rotated, by 180 degrees about Y, which mirrors
                    // the prefab; all other directions keep the identity rotation.
                    switch (door.pDirection)
                    {
                        case DirectionEnum.Left:
                            {
                                rotation = Quaternion.Euler(0, 180, 0);
                                break;
                            }
                    }

                    int carve_effect_depth = Matrix.sSinglton.pLevelDesignParameters.pProceduralParameters.pCarveEffect.carve_effect_depth_;
                    // The door is centred along its run of tiles and pushed outward past the carve
                    // depth. Example: with 3 door tiles and carve depth 1, the offset is
                    // direction*2*(1.5-0.5) = direction*2 plus outer*2*(0.5+1) = outer*3. With a
                    // single tile, the offset along the door is 0.
                    Vector2 cretion_position = Architect.LocationToPosition(begin_tile.pLocation) + direction_vector * 2.0f * ((float)door.pTiles.Count / 2.0f - 0.5f) + outer_vector * 2.0f * (0.5f + carve_effect_depth);

                    // fetch if is horizontal;
                    bool is_horizontal = false;
                    // Up and Down entrances use the horizontal prefab, and Left and Right use the
                    // vertical one. Any other direction value leaves is_horizontal false.
                    switch (door.pDirection)
                    {
                        case DirectionEnum.Up:
                        case DirectionEnum.Down:
                            {
                                is_horizontal = true;
                                break;
                            }
                        case DirectionEnum.Right:
                        case DirectionEnum.Left:
                            {
                                is_horizontal = false;
                                break;
                            }
                    }
                    KeyMakerMatrixPassTileContainerData key_maker_tile_container_data = tile_container.pDataCollection.GetData<KeyMakerMatrixPassTileContainerData>();

                    InstantiatorHandle door_prefab_handle = null;

                    // A room's own tile container data replaces the loader's prefabs. If that data
                    // exists but its matching prefab is null, the room gets no door; the loader's
                    // prefab is not used instead.
                    if (key_maker_tile_container_data == null)
                    {
                        if (is_horizontal)
                        {
                            door_prefab_handle = horizontal_door_prefab_;
                        }
                        else
                        {
                            door_prefab_handle = vertical_door_prefab_;
                        }
                    }
                    else if (is_horizontal)
                    {
                        door_prefab_handle = key_maker_tile_container_data.pHorizontalDoorPrefab;
                    }
                    else
                    {
                        door_prefab_handle = key_maker_tile_container_data.pVerticalDoorPrefab;
                    }

                    // place instantiate
                    if (door_prefab_handle != null)
                    {
                        var door_prefab_clone = door_prefab_handle.AcquireInstance(false);
                        // The door is parented to its room's tile container, so it sits in that
                        // room's hierarchy.
                        door_prefab_clone.transform.parent = tile_container.transform;
                        door_prefab_clone.transform.position = cretion_position;
                        door_prefab_clone.transform.rotation = rotation;

                        int room_id = tile_container.pTileContainerID;
                        PathTypeEnum path_type;
                        // The matrix structure gives the room this one is reached from, so each
                        // record links that source room to this room.
                        int source_room_id = structure.GetTileContainerSourceID(tile_container.pTileContainerID, out path_type);

                        // The prefab must carry a DoorComponentBase subclass.
                        DoorComponentBase door_component = door_prefab_clone.GetComponent<DoorComponentBase>();

                        // The outer entrance GUID becomes the first side, or null when there is no
                        // outer door; the inner entrance GUID is the second side.
                        door_component.InitializeDoor(tile_container.pEntranceOuterDoor == null ? null : tile_container.pEntranceOuterDoor.pDoorGUID, tile_container.pEntranceInnerDoor.pDoorGUID);
                        DoorComponentData door_component_data = new DoorComponentData(door_component, source_room_id, room_id);
                        public_data.AddDoor(door_component_data);
                    }
                }
            }
        }

        private void LoadFinishDoor(KeyMakerMatixPassData data, TileContainersProxyCollection tile_containers_proxy_collection)
        {
            // With no finish prefab set, no layout job is registered.
            if (finish_door_prefab_ != null)
            {
                // point is shared by both delegates. The first picks and marks it using the layout
                // data; the second reads it later and does nothing when no tagged point was found.
                LayoutPointNode point = null;
                Architect.RegisterLayoutJob(LayoutChoosePriority.VeryHigh, delegate(CopenhagenMatrixPassData copenhagen_data)
                {
                    // Only points whose tag equals the cargo singleton's finish door spawning tag
                    // qualify. The chosen point is marked with Used().
                    point = copenhagen_data.GetRandomPoint(p => p.pTag == CargoComponent.sSingleton.pFinishDoorSpawningTag, null);
                    if (point != null)
                    {
                        point.Used();
                    }
                }, delegate()
                {
                    if (point != null)
                    {
                        RoomComponent tile_container = Matrix.sSinglton.FindTileContainerByID(point.pTileContainerID);
                        GameObject finish_door_clone = finish_door_prefab_.AcquireInstance(false);
                        finish_door_clone.transform.SetParent(tile_container.transform);
                        finish_door_clone.transform.position = point.pPosition;

                        LockComponent finish_door_logic = finish_door_clone.GetComponent<LockComponent>();

                        // This raises the lock's on-locked event. With a null key, the lock sprite
                        // is hidden, and the first key container to enter the trigger unlocks it
                        // without spending a key.
                        finish_door_logic.Lock(null, -1);
                    }
                }
                );
            }
        }

        /// <summary>
        /// Same two-step layout job as the finish door, but using the start door tag; the start
        /// door gets no lock.
        /// </summary>
        private void LoadStartDoor(KeyMakerMatixPassData data, TileContainersProxyCollection tile_containers_proxy_collection)
        {
            if (start_door_prefab_ != null)
            {
                LayoutPointNode point = null;

                Architect.RegisterLayoutJob(LayoutChoosePriority.VeryHigh, delegate(CopenhagenMatrixPassData copenhagen_data)
                {
                    point = copenhagen_data.GetRandomPoint(p => p.pTag == CargoComponent.sSingleton.pStartDoorSpawningTag, null);
                    if (point != null)
                    {
                        point.Used();
                    }
                }, delegate()
                {
                    if (point != null)
                    {
                        RoomComponent tile_container = Matrix.sSinglton.FindTileContainerByID(point.pTileContainerID);
                        GameObject start_door_clone = start_door_prefab_.AcquireInstance(false);
                        start_door_clone.transform.SetParent(tile_container.transform);
                        start_door_clone.transform.position = point.pPosition;
                    }
                }
                );
            }
        }


        //-------------------------------------------------------------------
        protected override void UnloadingData(SceneExitModeEnum exit_mode)
        {
        }
        //-------------------------------------------------------------------
    }
    //-------------------------------------------------------------------
}
