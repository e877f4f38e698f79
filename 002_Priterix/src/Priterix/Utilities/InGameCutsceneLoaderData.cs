/*
 * Holds the settings for one in-game cutscene as a ScriptableObject: a wait sequence and a main
 * sequence, a prefab to put in place of something, a door action, a room reveal flag, and a player
 * trigger circle. It also exposes three events. Outside code reads the settings through the
 * p-prefixed getters. That code calls the Raise methods at the matching moments, and each Raise
 * method fires its event only if it has handlers. CreateData builds such an asset at runtime
 * instead of in the editor. It fills the asset in one step, including optional callbacks for
 * start, finish and replacement.
 */
namespace Priterix.Utilities {
    using UnityEngine;
    using Valrarel;
    using Valrarel.Events;
    using Valrarel.Handle;
    using Priterix.Narrative;

    public class InGameCutsceneLoaderData : ScriptableObject {
        /// <summary>
        /// Tells the cutscene what to do with the doors of the tile container: close them, close
        /// and lock them, or leave them as they are.
        /// </summary>
        public enum TileContainerDoorAction {
            CloseDoors,
            CloseAndLockDoors,
            DoNothing
        }

        [SerializeField] private SequenceAsset player_wait_sequence_asset_;
        [SerializeField] private SequenceAsset sequence_asset_;
        [SerializeField] private PrefabHandle replacement_object_prefab_handle_;
        [SerializeField] private TileContainerDoorAction doors_action_;
        [SerializeField] private bool reveal_room_;
        /// <summary>
        /// Radius and offset describe the circle the player has to enter; the values are only
        /// stored here.
        /// </summary>
        [SerializeField] private float player_trigger_radius_;
        [SerializeField] private Vector2 player_trigger_offset_;

        public event InGameCutsceneReplacedDelegate OnReplaced;

        public event InGameCutsceneFinishedDelegate OnFinished;

        public event InGameCutsceneStartedDelegate OnStarted;

        /// <summary>
        /// The getters are read-only, so after creation the settings change only through the
        /// serialized asset or through Initialize.
        /// </summary>
        public SequenceAsset pPlayerWaitSequenceAsset { get { return player_wait_sequence_asset_; } }

        public SequenceAsset pSequenceAsset { get { return sequence_asset_; } }

        public PrefabHandle pReplacementObjectPrefabHandle { get { return replacement_object_prefab_handle_; } }

        public TileContainerDoorAction pDoorsAction { get { return doors_action_; } }

        public bool pRevealRoom { get { return reveal_room_; } }

        public float pPlayerTriggerRadius { get { return player_trigger_radius_; } }

        public Vector2 pPlayerTriggerOffset { get { return player_trigger_offset_; } }

        public void RaiseOnFinished(InGameCutsceneLoaderComponent ingame_cutscene_loader) {
            if (OnFinished != null) {
                OnFinished(ingame_cutscene_loader);
            }
        }

        /// <summary>
        /// Passes the loader together with the GameObject that was put in its place, so handlers
        /// can work with the new object.
        /// </summary>
        public void RaiseOnReplaced(InGameCutsceneLoaderComponent ingame_cutscene_loader, GameObject replacement) {
            if (OnReplaced != null) {
                OnReplaced(ingame_cutscene_loader, replacement);
            }
        }

        public void RaiseOnStarted(InGameCutsceneLoaderComponent ingame_cutscene_loader) {
            if (OnStarted != null) {
                OnStarted(ingame_cutscene_loader);
            }
        }

        /// <summary>
        /// Because this runs inside the declaring class, assigning to the events replaces their
        /// whole handler lists instead of adding to them; a null callback leaves that event without
        /// handlers.
        /// </summary>
        private void Initialize(SequenceAsset player_wait_sequence_asset, SequenceAsset main_sequence_asset, PrefabHandle replacement_object_prefab_handle, 
            float player_trigger_radius, Vector2 player_trigger_offset, TileContainerDoorAction doors_action, bool reveal_room,
            InGameCutsceneStartedDelegate on_started, InGameCutsceneFinishedDelegate on_finished, InGameCutsceneReplacedDelegate on_replaced) {
            player_wait_sequence_asset_ = player_wait_sequence_asset;
            sequence_asset_ = main_sequence_asset;
            replacement_object_prefab_handle_ = replacement_object_prefab_handle;
            player_trigger_radius_ = player_trigger_radius;
            player_trigger_offset_ = player_trigger_offset;
            doors_action_ = doors_action;
            reveal_room_ = reveal_room;
            OnStarted = on_started;
            OnReplaced = on_replaced;
            OnFinished = on_finished;
        }

        public static InGameCutsceneLoaderData CreateData(SequenceAsset player_wait_sequence_asset, SequenceAsset main_sequence_asset, PrefabHandle replacement_object_prefab_handle,
            float player_trigger_radius, Vector2 player_trigger_offset, TileContainerDoorAction doors_action, bool reveal_room,
            InGameCutsceneStartedDelegate on_started = null, InGameCutsceneFinishedDelegate on_finished = null, 
            InGameCutsceneReplacedDelegate on_replaced = null) {
            // ScriptableObject instances have to be created through CreateInstance rather than a
            // constructor; the result lives only in memory and is never saved as an asset.
            InGameCutsceneLoaderData loader_data = ScriptableObject.CreateInstance<InGameCutsceneLoaderData>();
            loader_data.Initialize(player_wait_sequence_asset, main_sequence_asset, replacement_object_prefab_handle, 
            player_trigger_radius, player_trigger_offset, doors_action, reveal_room, on_started, on_finished, on_replaced);
            return loader_data;
        }
    }
}
