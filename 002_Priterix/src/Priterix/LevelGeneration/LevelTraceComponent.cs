/*
 * Watches an ILevelTraceStateContainer chosen in the inspector and records each trace step it
 * reports. When a matrix structure is created, the recording flags and counter are reset and, if
 * log recording is on, headers with the commit hash and structure are written. Each state
 * invalidation goes through LoadState, which bumps the counter, appends the serialized state to
 * the session log if enabled, and keeps it as current_state_. Log files sit in a timestamped
 * folder that is created on the first write of a session. Update shows or hides the debug widgets
 * according to the game manager's debug text flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Priterix.GameManager;

namespace Priterix.LevelGeneration
{
    public class LevelTraceComponent : MonoBehaviour
    {
        /// <summary>
        /// Scale from tile space to texture pixels, used by GetChunkTextureSpaceArea.
        /// </summary>
        const int kPixelPerTile = 5;

        private static readonly Color sPreviousRoomColor = new Color(0.0f, 0.0f, 1.0f);
        private static readonly Color sErroredRoomColor = new Color(1.0f, 0.0f, 0.0f);
        private static readonly Color sCreatedRoomColor = new Color(0.0f, 1.0f, 0.0f);

        [SerializeField]
        private MonoBehaviour level_trace_state_container_;

        [SerializeField]
        private Image image_;
        [SerializeField]
        private Text structure_log_text_;
        [SerializeField]
        private Text rooms_log_text_;
        [SerializeField]
        private Text log_text_;

        [SerializeField]
        private bool is_log_enabled_;
        [SerializeField]
        private bool is_log_recording_enabled_;
        [SerializeField]
        private string recording_directory_;

        [SerializeField]
        private Color back_color_;
        [SerializeField]
        private float tile_container_transparency_;

        private LevelTraceState current_state_;
        private int counter_;
        private Texture2D visual_texture_;

        private bool is_recording_session_initialized_;
        private string recording_session_directory_;
        private bool is_log_recording_session_initialized_;
        private string recording_session_log_file_name_;

        private Valrarel.Data.XmlSerialHelper xml_helper_;

        private BinaryFormatter binary_formatter_;

        private void LoadState(string commit_hash, MatrixStructure structure, LevelTraceState state)
        {
            // The structure callback sets counter_ to -1, so the first state after a new structure
            // brings it to 0.
            counter_++;

            if (is_log_recording_enabled_)
            {
                RecordLog(state);
            }
            this.current_state_ = state;
        }

        /// <summary>
        /// Lists the same four types that Start gives the XML helper as known types.
        /// </summary>
        public static System.Type[] GetSerializationNeededTypes()
        {
            Type[] out_types = {typeof(LevelTraceState)
                               ,typeof(TileContainersProxyCollection)
                               ,typeof(TileContainerProxy)
                               ,typeof(LevelTraceEvent)};
            return out_types;
        }

        /// <summary>
        /// Opens the log session lazily, so the first write after a reset creates a new folder and
        /// file name.
        /// </summary>
        private void RecordLog(LevelTraceState state)
        {
            if (is_log_recording_session_initialized_ == false)
            {
                InitializeLogRecordingSession();
            }
            LevelTraceLogReader.WriteObjectToFile(binary_formatter_, recording_session_log_file_name_, state);
        }

        /// <summary>
        /// Shares the lazy session setup with RecordLog, so headers and states of one structure go
        /// to the same matrix.log.
        /// </summary>
        private void RecordLogHeaders(string commit_hash, MatrixStructure matrix_structure)
        {
            if (is_log_recording_session_initialized_ == false)
            {
                InitializeLogRecordingSession();
            }
            LevelTraceLogReader.WriteFileHeaders(binary_formatter_, recording_session_log_file_name_, commit_hash, matrix_structure);
        }


        private void InitializeLogRecordingSession()
        {
            if (is_recording_session_initialized_ == false)
            {
                InitializeRecordingSession();
            }
            // The file name depends on the session folder, so the folder is set up first when no
            // session exists yet.
            recording_session_log_file_name_ = recording_session_directory_ + "/matrix.log";
            is_log_recording_session_initialized_ = true;
        }

        private void InitializeRecordingSession()
        {
            string directory_path = "Logs";
            if (string.IsNullOrEmpty(this.recording_directory_) == false)
            {
                directory_path = recording_directory_;
            }
            // The folder is recording_directory_, or "Logs" if that is empty, plus a subfolder
            // named from the current local time. Two sessions started within the same second reuse
            // the existing folder, because creation is skipped when it exists.
            recording_session_directory_ = directory_path + "/" + DateTime.Now.ToString("yyyy - MMMM - dd - HH - mm - ss");
            if (Directory.Exists(recording_session_directory_) == false)
            {
                Directory.CreateDirectory(recording_session_directory_);
            }
            is_recording_session_initialized_ = true;
        }

        /// <summary>
        /// Picks a room's color from the last finished event. The room matching that event's source
        /// id is drawn in the previous-room blue, unless the event is Started or Success. The room
        /// created by a RoomCreated event is drawn green. Blue wins when both match, and any other
        /// room gets its palette color.
        /// </summary>
        private Color GetRoomColor(MatrixStructure structure, LevelTraceState state, int tile_container_id)
        {
            int last_done_source_id = -1;
            if (state.pLastDoneEvent.pEvent != LevelTraceEventEnum.Started && state.pLastDoneEvent.pEvent != LevelTraceEventEnum.Success)
            {
                last_done_source_id = structure.GetTileContainerSourceID(state.pLastDoneEvent.pTileContainerID);
            }

            int last_created_source_id = -1;
            if (state.pLastDoneEvent.pEvent == LevelTraceEventEnum.RoomCreated)
            {
                last_created_source_id = state.pLastDoneEvent.pTileContainerID;
            }

            Color current_room_color;
            if (tile_container_id == last_done_source_id)
            {
                current_room_color = LevelTraceComponent.sPreviousRoomColor;
            }
            else if (tile_container_id == last_created_source_id)
            {
                current_room_color = LevelTraceComponent.sCreatedRoomColor;
            }
            else
            {
                current_room_color = GetRoomColor(tile_container_id);
            }
            return current_room_color;
        }

        /// <summary>
        /// Maps each sine or cosine into 0..1 and then lifts it into 0.3..1.0, so no channel goes
        /// dark. For index 0, red is 1 and stays 1.0, green is about 0.854 and becomes about 0.897,
        /// and blue is about 0.146 and becomes about 0.403.
        /// </summary>
        private Color GetRoomColor(int index)
        {
            var r = Mathf.Sin(index + Mathf.PI / 2) / 2 + 0.5f;
            var g = Mathf.Cos(index / 2f + Mathf.PI / 4) / 2 + 0.5f;
            var b = Mathf.Sin(index - Mathf.PI / 4) / 2 + 0.5f;

            var addition_constant = .3f;
            var multiplicate_constant = 1.0f - addition_constant;

            r = r * multiplicate_constant + addition_constant;
            g = g * multiplicate_constant + addition_constant;
            b = b * multiplicate_constant + addition_constant;

            return new Color(r, g, b);
        }

        /// <summary>
        /// Scales both corner and size by kPixelPerTile. For example, a tile area at (2,3) of size
        /// (4,1) becomes a pixel area at (10,15) of size (20,5).
        /// </summary>
        private Rect GetChunkTextureSpaceArea(Rect tile_space_area)
        {
            var chunk_position = tile_space_area.min * kPixelPerTile;
            var scaled_chunk_area = new Rect(chunk_position, tile_space_area.size * kPixelPerTile);

            return scaled_chunk_area;
        }
  
        private void GetCurrentMinMax(TileContainersProxyCollection proxy_collection, ref Vector2 min, ref Vector2 max)
        {
            // The flag starts true and is passed by reference to CalculateMinMax for each area.
            // With an empty collection, min and max come back exactly as passed in.
            var is_first_time = true;
            for (int i = 0; i < proxy_collection.pTileContainersProxy.Count; i++)
            {
                var tile_container_proxy = proxy_collection.pTileContainersProxy[i];

                var tile_container_area = tile_container_proxy.pArea;
                Valrarel.Utilities.MathUtility.CalculateMinMax(tile_container_area, ref min, ref max, ref is_first_time);
            }
        }

        private void Start()
        {
            xml_helper_ = new Valrarel.Data.XmlSerialHelper();
            xml_helper_.KnownTypes = new List<Type>() {typeof(LevelTraceState)
                                                      ,typeof(TileContainersProxyCollection)
                                                      ,typeof(TileContainerProxy)
                                                      ,typeof(LevelTraceEvent)};

            binary_formatter_ = new BinaryFormatter();
            // Log states and headers go through this one formatter, which is set up with the
            // surrogate selector from SerializationUtility.
            binary_formatter_.SurrogateSelector = Valrarel.Utilities.SerializationUtility.CreateUnitySurrogateSelector();
            var state_container = level_trace_state_container_ as ILevelTraceStateContainer;

            // If the inspector field does not implement ILevelTraceStateContainer, no callbacks
            // are registered and the component only toggles visibility. Registration happens only
            // here, so events raised before Start are not seen.
            if (state_container != null)
            {
                // A new structure starts a new recording: clearing both flags makes the next write
                // create a new session folder.
                state_container.RegisterMatrixStructureCreated(() => {
                    is_recording_session_initialized_ = false;
                    is_log_recording_session_initialized_ = false;
                    counter_ = -1;
                    var commit_hash = state_container.GetCommitHash();
                    var structure = state_container.GetMatrixStructure();
                    if (is_log_recording_enabled_)
                    {
                        RecordLogHeaders(commit_hash, structure);
                    }
                });

                state_container.RegisterStateInvalidateCallback(() => {

                    var commit_hash = state_container.GetCommitHash();
                    var structure = state_container.GetMatrixStructure();
                    var state = state_container.GetTraceState();
                    this.LoadState(commit_hash, structure, state);
                });
            }
        }

        private void Update()
        {
            // Reads the game manager singleton every frame, so it must exist before this component
            // updates.
            bool show_debug = GameManagerComponent.sSingleton.pIsDebugTextEnabled;
            if (structure_log_text_ != null)
                structure_log_text_.enabled = show_debug;
            if (log_text_ != null)
                log_text_.enabled = show_debug;
            if (image_ != null)
                image_.enabled = show_debug;
        }
    }
}
