/*
 * Describes one placed room as serializable data, before any game object exists. The main
 * constructor places the room's area so that its minimum corner sits on the requested tile,
 * registers a DoorProxy for each chunk door with the shared collection, and groups door GUIDs by
 * pack index. If the chunk door equal to the entering inner door is found, it records that door's
 * GUID and connects it to the outer door. CreateTileContainerGameobject later turns this data into
 * a RoomComponent under the matrix. It looks up the generator, chunk and entrance door again by id
 * and GUID.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Utilities;
using Valrarel.Data;
using System.Text;
using Priterix.Utilities;

namespace Priterix.LevelGeneration
{
    [System.Serializable]
    public class TileContainerProxy
    {
        public string pChunkAssetGUID { get; private set; }
        public Rect pArea { get; protected set; }
        public Vector2 pLocation { get; private set; }

        public Vector2 pMinTileLocation { get; private set; }

        public string pEntranceInnerDoorGUID { get; private set; }

        public List<List<string>> pPackDoorsGUID { get; private set; }
        public int pTileContainerID { get; private set; }

        public DoorProxy pEntranceOuterDoorProxy { get; private set; }
        public string pOwnerText { get; private set; }

        /// <summary>
        /// Sets pPackDoorsGUID before calling InitializeDoors, which adds to that list. The doors
        /// list is passed by reference but is only appended to, not replaced.
        /// </summary>
        public TileContainerProxy(TileContainersProxyCollection tile_containers_proxy_collection,
                                  ref List<Door> doors,
                                  int tile_container_id,
                                  ChunkAsset chunk_asset,
                                  LevelDesignParameters level_design_parameters,
                                  Vector2 min_tile_location,
                                  DoorProxy entrance_outer_door_proxy,
                                  Door entrance_inner_door,
                                  string owner_text)
        {
            var chunk = chunk_asset.GetChunk();
            
            this.pChunkAssetGUID = chunk_asset.pGUID;

            pOwnerText = owner_text;

            pMinTileLocation = min_tile_location;

            var chunk_area = chunk.CalculateArea(Vector2.zero);
            var chunk_room_area = level_design_parameters.pProceduralParameters.CalculateRoomArea(chunk_area);
            // The room area is first measured with the chunk at the origin, and its min is
            // subtracted from the target. For example, a room area min of (1,2) and a
            // min_tile_location of (10,5) give pLocation (9,3). pArea is then computed again at
            // that location.
            pLocation = min_tile_location - chunk_room_area.min;

            pArea = level_design_parameters.pProceduralParameters.CalculateRoomArea(chunk.CalculateArea(pLocation));
            pPackDoorsGUID = new List<List<string>>();
            pTileContainerID = tile_container_id;
            pEntranceOuterDoorProxy = entrance_outer_door_proxy;

            InitializeDoors(tile_containers_proxy_collection, ref doors, chunk.pDoorsData, entrance_outer_door_proxy,
                            entrance_inner_door);
        }

        /// <summary>
        /// Leaves every property unset, including the door pack list.
        /// </summary>
        public TileContainerProxy()
        {
        }

        protected void InitializeDoors(TileContainersProxyCollection tile_containers_proxy_collection, ref List<Door> doors, List<Door> chunk_door_datas, DoorProxy entering_outer_door_proxy, Door entering_inner_door)
        {
            var is_entering_outer_door_null = (entering_inner_door == null);

            pEntranceInnerDoorGUID = null;
            // Runs parallel to pPackDoorsGUID: the pack index at position n owns the GUID list at
            // position n.
            List<int> packindices = new List<int>();
            for (int i = 0; i < chunk_door_datas.Count; i++)
            {
                var door = chunk_door_datas[i];
                var door_proxy = new DoorProxy(this, door);

                tile_containers_proxy_collection.AddDoorProxy(door_proxy);

                // Chunk doors are added to the shared list only once, so building several rooms
                // from one chunk does not repeat entries.
                if (!doors.Contains(door))
                {
                    doors.Add(door);
                }
                // Packs are ordered by first appearance. For example, doors with pack indices 2,
                // 0, 2 give [[first, third], [second]].
                var door_pack_index = door.pPackIndex;
                var pack_porxy_index = packindices.IndexOf(door_pack_index);
                if (pack_porxy_index != -1)
                {
                    pPackDoorsGUID[pack_porxy_index].Add(door.pDoorGUID);
                }
                else
                {
                    packindices.Add(door_pack_index);
                    pPackDoorsGUID.Add(new List<string>() { door.pDoorGUID });
                }

                // If no chunk door matches, pEntranceInnerDoorGUID stays null and no connection is
                // made.
                if (chunk_door_datas[i] == entering_inner_door)
                {
                    pEntranceInnerDoorGUID = door.pDoorGUID;
                    tile_containers_proxy_collection.ConnectDoors(door_proxy, entering_outer_door_proxy);
                }
            }
        }
       
        /// <summary>
        /// Resolves everything again from ids and GUIDs: the generator capsule by room id, then the
        /// generator, and then the chunk asset for the floor's place.
        /// </summary>
        public RoomComponent CreateTileContainerGameobject(Matrix matrix, List<RoomGeneratorAsset> tile_container_generators, TileContainersProxyCollection tile_containers_proxy_collection, LevelDesignParameters level_design_parameters)
        {
            var tile_container_generator_shake = matrix.pStructure.GetTileContainerGeneratorCapsule(this.pTileContainerID);
            RoomGeneratorAsset tile_container_generator = tile_container_generators.GetTileContainerGenerator(tile_container_generator_shake.pTileContainerGeneratorAssetGUID);

            RoomStructureGenerator structure_generator = tile_container_generator.GetStructureGenerator();

            var place = level_design_parameters.pFloorData.pPlace;
            ChunkAsset chunk_asset = structure_generator.GetChunkAsset(place, pChunkAssetGUID);

            var tile_container_game_object = structure_generator.pTileContainerPrefabHandleAsset.AcquireInstance(false);

            tile_container_game_object.transform.parent = matrix.gameObject.transform;
            tile_container_game_object.transform.position = pLocation.LocationToPosition();

            RoomComponent tile_container = tile_container_game_object.GetComponent<RoomComponent>();

            // Builds a name like "Room #4 - X [Y]", where X is the generator name; the bracketed
            // part appears only when owner text is set.
            var gameobject_name_builder = new StringBuilder();
            gameobject_name_builder.Append("Room #");
            gameobject_name_builder.Append(pTileContainerID);
            gameobject_name_builder.Append(" - ");
            gameobject_name_builder.Append(tile_container_generator.pTileContainerGeneratorName);
            if (string.IsNullOrEmpty(pOwnerText) == false)
            {
                gameobject_name_builder.Append(" [");
                gameobject_name_builder.Append(pOwnerText);
                gameobject_name_builder.Append("]");
            }
            tile_container_game_object.name = gameobject_name_builder.ToString();
            var tile_game_object = chunk_asset.AcquireInstance(false);
            tile_game_object.transform.parent = tile_container_game_object.transform;
            // The chunk instance sits at the room's origin, so its tiles line up with the room
            // position set from pLocation.
            tile_game_object.transform.localPosition = Vector2.zero;

            var tile_chunk = tile_game_object.GetComponent<Chunk>();
            var tile_data_collection = matrix.pStructure.GetTileContainerDataCollection(this.pTileContainerID);

            Door entrance_outer_door = null;
            if (pEntranceOuterDoorProxy != null)
            {
                // The room owning the outer door must already exist in the matrix, because the
                // lookup result is used without a null check.
                entrance_outer_door = matrix.FindTileContainerByID(pEntranceOuterDoorProxy.pOwnerTileContainerID).GetDoor(pEntranceOuterDoorProxy.pDoorGUID);
            }

            tile_container.InitializeChunkBasedTileContainer(tile_containers_proxy_collection, tile_chunk,
                                                             pPackDoorsGUID, pEntranceInnerDoorGUID, entrance_outer_door,
                                                             tile_data_collection,
                                                             pTileContainerID, tile_container_generator.pGUID,
                                                             tile_container_generator_shake.pDynamicGUID,
                                                             level_design_parameters,
                                                             pOwnerText);

            return tile_container;
        }

    }
}
