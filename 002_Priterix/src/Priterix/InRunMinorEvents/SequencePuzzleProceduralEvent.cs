/*
 * Plans the sequence puzzle into a generated level as one extra room and wires it up. Activation
 * is decided in DormantNotifyCreatingMatrix. Once active, NotifyCreatingMatrix reserves and adds
 * the room, places the puzzle prefab at the tag point and registers structure and generation
 * callbacks. The structure callback resolves the room GUID to its numeric id. The generation
 * callback then uses that id to fetch the room's doors, forward discovery to the SequencePuzzle
 * component and set the room music. The door methods depend on that doors list, so they can't be
 * used before generation completes.
 */
using UnityEngine;
using Priterix.SollaDor;
using Priterix.LevelGeneration;
using Priterix.Utilities;
using Valrarel.Handle;
using Valrarel.Pool;
using Valrarel.Data;
using Priterix.GameManager;
using Priterix.King;
using System.Collections.Generic;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.LevelGeneration.Exploration;
using Valrarel.FMOD;

namespace Priterix.InRunMinorEvents
{
    public class SequencePuzzleProceduralEvent : SollaDor.ProceduralEventBase
    {
        /// <summary>
        /// Reassigned in every Awake, so the newest awakened instance is the one exposed.
        /// </summary>
        public static SequencePuzzleProceduralEvent sSingleton { get; private set; }

        [SerializeField]
        private PrefabInstantiatorHandle sequence_puzzle_prefabe_handle_ = null;

        [SerializeField]
        private TagPointAsset events_spawn_tag_ = null;

        [SerializeField]
        private RoomGeneratorAsset sequence_puzzle_room_ = null;

        [SerializeField]
        private StatNodeReference active_chance_;

        [SerializeField]
        private LevelLabelEnum activation_level_label_ = LevelLabelEnum.InvalidLevelLabel;

        [SerializeField]
        private FMODEvent room_music_;

        /// <summary>
        /// Set when the structure is created and read after generation; until the structure step it
        /// stays 0.
        /// </summary>
        private int room_id_;

        /// <summary>
        /// Stays null until the generation callback runs, and both door loops need it.
        /// </summary>
        private List<DoorComponentBase> doors_;

        // ---------------------------------------------------------- //

        protected void Awake()
        {
            sSingleton = this;
        }

		public override void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
		{
            // A failed label or room-budget check returns early, before anything is reserved.
            if (ProceduralNarrativeUtility.CheckLevelLabel(this, level_design_parameters, activation_level_label_, "AppearingCheck") == false) return;
            if (ProceduralNarrativeUtility.CheckAdditionalRoom(this, level_design_parameters, 1, out var additional_room_count, "AppearingCheck") == false) return;

            // Spends one room from the extra-room budget, matching the 1 checked just above.
            level_design_parameters.pProceduralParameters.AdditionalRoomUsed(1);

            // Both callbacks below capture this GUID to find the room again; GetName supplies the
            // name passed with it.
            string event_room_guid = level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(
                sequence_puzzle_room_, true,
                new RoomPlacementOptionParameters[] { new RoomPlacementOptionParameters(-1, new Valrarel.RangeValue(0.4f, 0.6f), true) }, GetName()
            );

            level_design_parameters.OnMatrixStructureCreated += (structure) =>
            {
                room_id_ = structure.TileContainerDynamicGUIDToTileContainerID(event_room_guid);

                // deactivate rewards.
                TileContainerDataBase smith_deactivation_container_data = LevelGeneration.Smith.SmithTileContainerData.CreateData(false);
                structure.GetTileContainerDataCollection(room_id_).AddData(smith_deactivation_container_data);
            };
            Architect.PutPrefabInRoom(level_design_parameters, event_room_guid, LayoutChoosePriority.High, events_spawn_tag_, sequence_puzzle_prefabe_handle_, null);
            level_design_parameters.OnMatrixGenerated += () =>
            {
                // A direct cast, so a public data item of another type under this key throws.
                KeyMakerMatrixPassPublicData key_maker_public_data = (KeyMakerMatrixPassPublicData)Matrix.sSinglton.pPublicDataBase.GetItem("KeyMakerMatrixPass");
                doors_ = key_maker_public_data.GetDoors(room_id_);

                RoomComponent insider_room_component = Matrix.sSinglton.FindTileContainerByDynamicGUID(event_room_guid);
                // Whatever x, y and discovery values arrive, the callback passes true to the
                // puzzle and returns true.
                ExplorationMatrixPassDataLoader.sSingleton.RegisterOnTileContainerDiscoveryModified(room_id_, (x, y, discovery) => { insider_room_component.GetComponentInChildren<SequencePuzzle>().OnDiscoveryChanged(this, true); return true; });
                var room_music_component = insider_room_component.GetComponentInChildren<RoomMusicComponent>();

                room_music_component.pMusicFMODEvent.SetDirectMode(room_music_.GetEventPath());
            };

        }

        protected override void Unloading()
        {
            ProceduralNarrativeUtility.CreateProceduralNarrativeSaveRecord(pHandle.pGUID);
        }

        public override void NotifyUnloadingLevel(SceneExitModeEnum exit_mode)
        {
            // Only the event currently responsible for the busy level clears its state.
            if (ProfileDataComponent.sSingleton.pLevelBusyResponsibleGUID == pHandle.pGUID)
            {
                ProfileDataComponent.sSingleton.SetLevelBusyState(pHandle.pGUID, false);
            }

            Unload();
        }

        public override void DormantNotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
        {
            if (ProceduralNarrativeUtility.CheckLevelLabel(this, level_design_parameters, LevelLabelEnum.GamePlayEvent, "ActivationCheck") == false) return;

            // The chance is rolled only if the parallel-count check passes first.
            if (ProceduralNarrativeUtility.CheckParallelCount(this, 0, "ActivationCheck")
            && ProceduralNarrativeUtility.CheckChance(this, active_chance_.GetValue(), "ActivationCheck"))
            {
                ProceduralNarrativeUtility.Activate(this);
            }
        }

        public override string GetName()
        {
            return "SequencePuzzle";
        }

        public void CloseChunkDoors()
        {
            for (int i = 0; i < doors_.Count; ++i)
            {
                doors_[i].SetLock(true);
                doors_[i].CloseDoor(false);
            }
        }

        public void OpenChunkDoors()
        {
            // Unlocking is all this does; no door is opened here.
            for (int i = 0; i < doors_.Count; ++i)
                doors_[i].SetLock(false);
        }
    }
}
