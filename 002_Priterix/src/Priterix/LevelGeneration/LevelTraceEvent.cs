/*
 * Records one step of a level-generation trace as a serializable event. Each SetEvent_ method
 * stamps the event kind and packs its details into generic slots (pCounter, pGUIDs, pInts,
 * pDirections, pArea, pDoorsUsabilityState), and the meaning of each slot depends on the kind.
 * GetStateString later turns the event back into a text line. It resolves the room generator name
 * and, for missing-source-door failures, the source chunk and door names, through the passed
 * MatrixStructure and generator list. Slots that a setter does not touch keep whatever they held
 * before, so readers must check pEvent before indexing them.
 */
using Valrarel;
using Valrarel.Data;
using Valrarel.Utilities;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Priterix.LevelGeneration
{
    public static class LevelTraceEventEnumExtensions
    {
        /// <summary>
        /// Only Failure_Total maps to Error. Every other kind, including each TCFail_ kind, maps to
        /// Log.
        /// </summary>
        public static LogTypeEnum GetLogTypeEnum(this LevelTraceEventEnum event_enum)
        {
            switch (event_enum)
            {
                case LevelTraceEventEnum.Failure_Total:
                    return LogTypeEnum.Error;

                default:
                    return LogTypeEnum.Log;
            }
        }
    }

    /// <summary>
    /// One instance is filled by exactly one SetEvent_ call per recorded step.
    /// </summary>
    [System.Serializable]
    public class LevelTraceEvent
	{
        #region Serializable Data
        /// <summary>
        /// Leaves every property at its default, so pEvent holds the enum's default value and the
        /// array slots are null.
        /// </summary>
        public LevelTraceEvent()
        {

        }
        #endregion

        #region Public  -  
        /// <summary>
        /// Selects how the shared slots below are interpreted by the getters and by GetStateString.
        /// </summary>
        public LevelTraceEventEnum pEvent { get; private set; }
        public int pCounter { get; private set; }
        public int pTileContainerID { get; private set; }
        public string pTileContainerGeneratorAssetGUID { get; private set; }
        /// <summary>
        /// Contents depend on the kind. For NoSourceDoor it holds door GUIDs aligned with
        /// pDoorsUsabilityState, and for NoTargetChunk2 it is [source door]. For
        /// NoAppropriateTargetDoor it is [source door, selected chunk], and for AreaNotAvailable it
        /// is [source door, selected chunk, target door].
        /// </summary>
        public string[] pGUIDs { get; private set; }
        /// <summary>
        /// Both NoTargetChunk kinds store [required connected side door count, required door width]
        /// here.
        /// </summary>
        public int[] pInts { get; private set; }
        /// <summary>
        /// Only NoTargetChunk2 fills this, with a single required target door direction.
        /// </summary>
        public List<DirectionEnum> pDirections { get; private set; }
        public Rect pArea { get; private set; }
        public DoorUsabilityState[] pDoorsUsabilityState { get; private set; }

        public void SetEvent_Started()
        {
            pEvent = LevelTraceEventEnum.Started;
        }

        public void SetEvent_RoomCreated(int counter, int tile_container_id, string tile_container_generator_asset_guid)
        {
            pEvent = LevelTraceEventEnum.RoomCreated;
            pCounter = counter;
            pTileContainerID = tile_container_id;
            pTileContainerGeneratorAssetGUID = tile_container_generator_asset_guid;
        }

        public void SetEvent_Success()
        {
            pEvent = LevelTraceEventEnum.Success;
        }

        public void SetEvent_TCFail_NoTargetChunk1(int counter, int tile_container_id, string tile_container_generator_asset_guid, int required_connected_side_doors_count, int required_door_width)
        {
            pEvent = LevelTraceEventEnum.TCFail_NoTargetChunk1;
            pCounter = counter;
            pTileContainerID = tile_container_id;
            pTileContainerGeneratorAssetGUID = tile_container_generator_asset_guid;
            // The order here must match what GetStateString reads: index 0 is the door count and
            // index 1 is the door width.
            pInts = new int[] { required_connected_side_doors_count, required_door_width };
        }

        public void SetEvent_TCFail_NoRequiredSourceDoorDirection(int counter, int tile_container_id, string tile_container_generator_asset_guid, List<ChunkAsset> available_target_chunks)
        {
            pEvent = LevelTraceEventEnum.TCFail_NoRequiredSourceDoorDirection;
            pCounter = counter;
            pTileContainerID = tile_container_id;
            // pGUIDs holds whatever GetGuids returns for the candidate chunks; GetStateString does
            // not print it for this kind.
            pGUIDs = available_target_chunks.GetGuids();
            pTileContainerGeneratorAssetGUID = tile_container_generator_asset_guid;
        }

        public void SetEvent_TCFail_NoSourceDoor(int counter, int tile_container_id, string tile_container_generator_asset_guid, List<Pair<DoorProxy, DoorUsabilityState>> source_doors_usability_state)
        {
            pEvent = LevelTraceEventEnum.TCFail_NoSourceDoor;
            pCounter = counter;
            pTileContainerID = tile_container_id;
            pTileContainerGeneratorAssetGUID = tile_container_generator_asset_guid;
            // Both arrays are sized from the same list, so index i pairs a door GUID with its
            // usability state. An empty list gives empty arrays, and the state string then ends
            // with " doors:".
            pGUIDs = new string[source_doors_usability_state.Count];
            pDoorsUsabilityState = new DoorUsabilityState[source_doors_usability_state.Count];
            for (int i = 0; i < source_doors_usability_state.Count; i++)
            {
                pGUIDs[i] = source_doors_usability_state[i].pPair1.pDoorGUID;
                pDoorsUsabilityState[i] = source_doors_usability_state[i].pPair2;
            }
        }

        public void SetEvent_TCFail_NoTargetChunk2(int counter, int tile_container_id, string tile_container_generator_asset_guid, 
            string source_door_guid,
            int required_connected_side_doors_count, int required_door_width, DirectionEnum required_target_door_direction)
        {
            pEvent = LevelTraceEventEnum.TCFail_NoTargetChunk2;
            pCounter = counter;
            pTileContainerID = tile_container_id;
            // Index 0 is the source door, matching the layout used by the two kinds below.
            pGUIDs = new string[] { source_door_guid };
            pTileContainerGeneratorAssetGUID = tile_container_generator_asset_guid;
            pInts = new int[] { required_connected_side_doors_count, required_door_width };
            pDirections = new List<DirectionEnum>() { required_target_door_direction };
        }

        public void SetEvent_TCFail_NoAppropriateTargetDoor(int counter, int tile_container_id, string tile_container_generator_asset_guid,
            string source_door_guid, string selected_chunk_guid)
        {
            pEvent = LevelTraceEventEnum.TCFail_NoAppropriateTargetDoor;
            pCounter = counter;
            pTileContainerID = tile_container_id;
            // The selected chunk sits at index 1, which is what
            // GetSelectedChunkGUID_TCFail_NoAppropriateTargetDoor reads.
            pGUIDs = new string[] { source_door_guid, selected_chunk_guid };
            pTileContainerGeneratorAssetGUID = tile_container_generator_asset_guid;
        }

        /// <summary>
        /// Valid only after SetEvent_TCFail_NoAppropriateTargetDoor; other kinds may leave pGUIDs
        /// null or shorter than two entries.
        /// </summary>
        public string GetSelectedChunkGUID_TCFail_NoAppropriateTargetDoor()
        {
            return pGUIDs[1];
        }

        public void SetEvent_TCFail_AreaNotAvailable(
            int counter, int tile_container_id, string tile_container_generator_asset_guid,
            string source_door_guid, string selected_chunk_guid, string selected_target_door_guid, Rect new_chunk_area)
        {
            pEvent = LevelTraceEventEnum.TCFail_AreaNotAvailable;
            pCounter = counter;
            pTileContainerID = tile_container_id;
            // The selected chunk again sits at index 1, so
            // GetSelectedChunkGUID_TCFail_AreaNotAvailable shares the same index.
            pGUIDs = new string[] { source_door_guid, selected_chunk_guid, selected_target_door_guid };
            pArea = new_chunk_area;
            pTileContainerGeneratorAssetGUID = tile_container_generator_asset_guid;
        }

        public string GetSelectedChunkGUID_TCFail_AreaNotAvailable()
        {
            return pGUIDs[1];
        }

        /// <summary>
        /// Returns the chunk GUID only for the two kinds that record a selected chunk, and
        /// string.Empty for every other kind.
        /// </summary>
        public string GetFailedSelectedChunkGUID()
        {
            if(pEvent == LevelTraceEventEnum.TCFail_NoAppropriateTargetDoor)
            {
                return GetSelectedChunkGUID_TCFail_NoAppropriateTargetDoor();
            }
            else if(pEvent == LevelTraceEventEnum.TCFail_AreaNotAvailable)
            {
                return GetSelectedChunkGUID_TCFail_AreaNotAvailable();
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds a display line from the stored slots. log_type is always set before the switch,
        /// so callers get it even if an unknown kind throws.
        /// </summary>
        public string GetStateString(out LogTypeEnum log_type, MatrixStructure structure, List<RoomGeneratorAsset> room_generators)
        {
            log_type = LevelTraceEventEnumExtensions.GetLogTypeEnum(pEvent);
            switch (pEvent)
            {
                case LevelTraceEventEnum.Success:
                {
                    return "Done";
                }

                case LevelTraceEventEnum.RoomCreated:
                {
                    StringBuilder text = new StringBuilder();
                    // The room id part is passed to AppendWithColor with "lime" for created rooms;
                    // AppendTCFail uses "red" for failures.
                    text.AppendWithColor(GetRoomIDString(structure, room_generators), "lime");
                    text.Append(" Created!");
                    return text.ToString();
                }

                case LevelTraceEventEnum.Started:
                {
                    return "Started";
                }

                case LevelTraceEventEnum.TCFail_NoSourceDoor:
                {
                    StringBuilder text = new StringBuilder();
                    AppendTCFail(text, structure, room_generators);
                    
                    Chunk source_chunk = null;
                    // With no recorded doors no chunk lookup happens, and the header is printed
                    // without a chunk name.
                    if(pGUIDs.Length > 0)
                    {
                        // Only the first door's GUID is used to locate the chunk, and that chunk
                        // is then used to name every door in the loop.
                        source_chunk = NoSourceDoor_GetSourceChunk(structure, room_generators, pTileContainerID, pGUIDs[0]);
                    }

                    text.Append(pEvent);
                    text.Append('.');
                    if (source_chunk != null)
                    {
                        text.Append('\'');
                        text.AppendWithColor(source_chunk.gameObject.name, "orange");
                        text.Append('\'');
                    }

                    text.Append(" doors:");
                    for (int i = 0; i < pGUIDs.Length; i++)
                    {;
                        if(i > 0)
                        {
                            text.Append(" , ");
                        }

                        text.Append('\'');
                        text.AppendWithColor(NoSourceDoor_GetSourceDoorName(source_chunk, pGUIDs[i]), "orange");
                        text.Append('\'');
                        text.AppendWithColor("=", "orange");
                        // pDoorsUsabilityState is indexed with the same i as pGUIDs, which relies
                        // on SetEvent_TCFail_NoSourceDoor filling both from one list.
                        text.AppendWithColor(pDoorsUsabilityState[i].ToString(), "orange");
                    }

                    return text.ToString();
                }

                case LevelTraceEventEnum.TCFail_NoTargetChunk1:
                {
                    StringBuilder text = new StringBuilder();
                    AppendTCFail(text, structure, room_generators);
                    text.Append(pEvent);
                    text.Append(". target chunk requirements: connectable side door count=");
                    // For example, pInts {2, 3} prints "connectable side door count=2, door
                    // width=3".
                    text.AppendWithColor(pInts[0].ToString(), "orange");
                    text.Append(", door width=");
                    text.AppendWithColor(pInts[1].ToString(), "orange");
                    return text.ToString();
                }

                case LevelTraceEventEnum.TCFail_NoTargetChunk2:
                {
                    StringBuilder text = new StringBuilder();
                    AppendTCFail(text, structure, room_generators);
                    text.Append(pEvent);
                    text.Append(". target chunk requirements: connectable side door count=");
                    text.AppendWithColor(pInts[0].ToString(), "orange");
                    text.Append(", door width=");
                    text.AppendWithColor(pInts[1].ToString(), "orange");
                    text.Append(", direction=");
                    // Appends the direction through the object overload, so the enum member name
                    // is printed.
                    text.Append(pDirections[0]);
                    return text.ToString();
                }

                // These kinds print only the failure header and the enum name; their extra slots
                // are not included.
                case LevelTraceEventEnum.TCFail_NoRequiredSourceDoorDirection:
                case LevelTraceEventEnum.TCFail_NoAppropriateTargetDoor:
                case LevelTraceEventEnum.TCFail_AreaNotAvailable:
                case LevelTraceEventEnum.TCFail_Exception:
                {
                    StringBuilder text = new StringBuilder();
                    AppendTCFail(text, structure, room_generators);
                    text.Append(pEvent.ToString());
                    return text.ToString();
                }

                case LevelTraceEventEnum.Failure_Total:
                {
                    return "Total Fail!";
                }

                default:
                    {
                        // Any kind without a case lands here, so a new enum member needs its own
                        // case to avoid the exception.
                        throw new System.ArgumentOutOfRangeException("pEvent");
                    }
            }
        }
        #endregion


        #region Private  -  
        /// <summary>
        /// Substitutes "?" for a null chunk asset.
        /// </summary>
        private static string GetChunkName(ChunkAsset chunk)
        {
            if(chunk == null)
            {
                return "?";
            }

            return chunk.name;
        }

        /// <summary>
        /// Walks from the failing container to its source: source container id, then its generator
        /// capsule's asset GUID, then the matching RoomGeneratorAsset, then that generator's chunks
        /// for structure.pPlace. It scans every door of every chunk and returns the first chunk
        /// holding the GUID, or null. The list must contain the source generator's GUID for the
        /// lookup to proceed.
        /// </summary>
        private static Chunk NoSourceDoor_GetSourceChunk(MatrixStructure structure, List<RoomGeneratorAsset> tile_container_generators, int tile_container_id, string door_guid)
        {
            int source_tile_container_id = structure.GetTileContainerSourceID(tile_container_id);
            TileContainerGeneratorCapsule source_tile_container_generator_capsule = structure.GetTileContainerGeneratorCapsule(source_tile_container_id);
            string source_generator_asset_guid = source_tile_container_generator_capsule.pTileContainerGeneratorAssetGUID;
            RoomGeneratorAsset source_generator_asset = tile_container_generators.Find(item => item.pGUID == source_generator_asset_guid);
            List<ChunkAsset> chunks = source_generator_asset.GetStructureGenerator().GetChapterChunks(structure.pPlace);
            for (int j = 0; j < chunks.Count; j++)
            {
                Chunk chunk = chunks[j].GetChunk();
                for (int i = 0; i < chunk.pDoorsData.Count; i++)
                {
                    Door door = chunk.pDoorsData[i];
                    if(door.pDoorGUID == door_guid)
                    {
                        return chunk;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null without a chunk, the door GameObject's name on a GUID match, and otherwise
        /// the raw GUID so the line still identifies the door.
        /// </summary>
        private static string NoSourceDoor_GetSourceDoorName(Chunk source_chunk, string door_guid)
        {
            if(source_chunk == null)
            {
                return null;
            }

            for (int i = 0; i < source_chunk.pDoorsData.Count; i++)
            {
                Door door = source_chunk.pDoorsData[i];
                if (door.pDoorGUID == door_guid)
                {
                    return door.gameObject.name;
                }
            }

            return door_guid;
        }

        /// <summary>
        /// Produces "(counter) [generator name |container id]"; for example, pCounter 3, a
        /// generator named Hall and id 12 give "(3) [Hall |12]". The list must contain
        /// pTileContainerGeneratorAssetGUID, because the found asset is dereferenced directly.
        /// </summary>
        private string GetRoomIDString(MatrixStructure structure, List<RoomGeneratorAsset> tile_container_generators)
        {
            RoomGeneratorAsset asset = tile_container_generators.Find(item => item.pGUID == pTileContainerGeneratorAssetGUID);

            StringBuilder text = new StringBuilder();
            text.Append("(");
            text.Append(pCounter);
            text.Append(") [");
            text.Append(asset.pTileContainerGeneratorName);
            text.Append(" |");
            text.Append(pTileContainerID);
            text.Append("]");
            return text.ToString();
        }

        /// <summary>
        /// Writes the common failure prefix; each TCFail_ case then appends its own detail after
        /// "Detail: ".
        /// </summary>
        private void AppendTCFail(StringBuilder text, MatrixStructure structure, List<RoomGeneratorAsset> tile_container_generators)
        {
            text.AppendWithColor(GetRoomIDString(structure, tile_container_generators), "red");
            text.Append(" Failed! Detail: ");
        }
        #endregion
    }
}
