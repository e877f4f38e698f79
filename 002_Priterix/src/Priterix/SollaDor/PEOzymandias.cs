/*
 * Serializable home-event data with an optional inventory or database condition, plus three
 * procedural-event states. PELevelCutsceneState adds a cutscene room to a generated level and
 * claims the level, and optionally home, as busy under its event's GUID. It then installs a
 * cutscene loader that waits for the player. When the cutscene ends, it acts on the room's doors,
 * pushes event 0 and releases the level. PEHomeSequenceState starts a list of sequences when home
 * reaches a configured day-pass or start-screen state. PEMentalTextPackageState adds its packages
 * to any container that asks for them.
 */
using System.Collections.Generic;
using ZenraRen;
using Valrarel.Data;
using Valrarel.Events;
using Priterix.Castle;
using Priterix.Home;
using Priterix.Inventory;
using Priterix.King;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.Narrative;
using Priterix.Utilities;
using System;
using Valrarel.Handle;
using UnityEngine;
using Priterix.Morta;

namespace Priterix.SollaDor
{
    /// <summary>
    /// Read-only serialized description of a home event: a name, an active-chance stat reference, a
    /// day-pass state, the sequence to play and whether to reuse the last selected players.
    /// </summary>
    [System.Serializable]
    public class HomeEventData
    {
        [SerializeField]
        private string data_name_;
        public string pDataName { get { return data_name_; } }

        [SerializeField]
        private Valrarel.Data.StatNodeReference active_chance_;
        public Valrarel.Data.StatNodeReference pActiveChance { get { return active_chance_; } }

        [SerializeField]
        private Priterix.Home.DayPassSequenceStateEnum state_;
        public Priterix.Home.DayPassSequenceStateEnum pState { get { return state_; } }

        [SerializeField]
        private Priterix.Narrative.SequenceAsset sequence_asset_;
        public Priterix.Narrative.SequenceAsset pSequenceAsset { get { return sequence_asset_; } }

        [SerializeField]
        private bool use_last_selected_players_;
        public bool pUseLastSelectedPlayers { get { return use_last_selected_players_; } }
    }

    /// <summary>
    /// Adds an optional gate on top of HomeEventData, evaluated by CheckCondition.
    /// </summary>
    [System.Serializable]
    public class ConditionalHomeEventData : HomeEventData
    {
        [SerializeField]
        private bool check_inventory_item_;
        [SerializeField]
        private Priterix.Inventory.InventoryItemHandle inventory_item_;
        [SerializeField]
        private bool check_db_;
        [SerializeField]
        private string db_query_;

        /// <summary>
        /// Starts true and ANDs in each enabled check, so with both flags off it always returns
        /// true. The inventory check needs at least one of the item, and the database check needs
        /// db_query_ to return non-null. Because &amp;&amp; short-circuits, a failed inventory
        /// check skips the database query.
        /// </summary>
        public bool CheckCondition()
        {
            bool condition_check = true;
            if (check_inventory_item_)
            {
                int amount = Priterix.Inventory.InventoryComponent.sSingleton.GetItemCount(inventory_item_);
                condition_check = condition_check && amount > 0;
            }

            if (check_db_)
            {
                condition_check = condition_check && ProfileDataComponent.sSingleton.pDB.Query(db_query_) != null;
            }
            return condition_check;
        }
    }
}

#region Level Cutscene
public class PELevelCutsceneState : HFSMProceduralEventStateBase
{

    [ExposeField]
    private List<MortaPlacesEnum> supported_chapters_;
    [ExposeField]
    private List<LevelLabelEnum> required_level_labels_;
    [ExposeField]
    private bool busy_home_;
    [ExposeField]
    private Priterix.LevelGeneration.RoomGeneratorAsset in_level_cutscene_room_;
    [ExposeField]
    private RoomPlacementOptionParameters cutscene_room_placement_;
    [ExposeField]
    private TagPointAsset cutscene_spawning_tag_;
    [ExposeField]
    private Priterix.Narrative.SequenceAsset player_wait_sequence_;
    [ExposeField]
    private Priterix.Narrative.SequenceAsset sequence_;
    [ExposeField]
    private PrefabHandle replacement_prefab_;
    [ExposeField]
    private bool lock_room_door_;
    [ExposeField]
    private bool reveal_room_;
    [ExposeField]
    private bool remove_room_splats_;
    [ExposeField]
    private float player_trigger_radius_;
    [ExposeField]
    private Vector2 player_trigger_offset_;
    [ExposeField]
    private LayoutChoosePriority layout_priority_;

    [ExposeField]
    [ValrarelEvent(typeof(Priterix.Utilities.InGameCutsceneLoaderComponent), "sender")]
    private ValrarelEvent on_cutscene_started_;
    [ExposeField]
    [ValrarelEvent(typeof(Priterix.Utilities.InGameCutsceneLoaderComponent), "sender")]
    private ValrarelEvent on_cutscene_finished_;

    [ExposeField]
    private IntDataChannel room_id_;
    /// <summary>
    /// Local copy of the room ID. The pRoomID setter writes here and to room_id_ together, and the
    /// getter reads only this field.
    /// </summary>
    private int room_id_field_;

    public event InGameCutsceneReplacedDelegate OnCutsceneReplaced;

    public int pRoomID
    {
        get { return room_id_field_; }
        private set
        {
            room_id_field_ = value;
            room_id_.TrySetValue(value);
        }
    }

    /// <summary>
    /// The gates run in this order: chapter, level labels, one free additional room, level not
    /// busy, then home not busy when busy_home_ is set. Any failure returns before anything is
    /// claimed or added.
    /// </summary>
    public override void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
    {
        if (!ProceduralNarrativeUtility.CheckChapter(this,
                                                     level_design_parameters,
                                                     supported_chapters_,
                                                     "AppearingCheck"))
        {
            return;
        }

        if (!ProceduralNarrativeUtility.CheckLevelLabels(this, level_design_parameters,
                                                         required_level_labels_, "AppearingCheck"))
        {
            return;
        }

        int additional_room_spawn_limit;
        if (!ProceduralNarrativeUtility.CheckAdditionalRoom(this, level_design_parameters,
                                                            1, out additional_room_spawn_limit, "AppearingCheck"))
        {
            return;
        }

        if (!ProceduralNarrativeUtility.CheckLevelNotBusy(this, "AppearingCheck"))
        {
            return;
        }

        if (busy_home_ && !ProceduralNarrativeUtility.CheckHomeNotBusy(this, "AppearingCheck"))
        {
            return;
        }

        if (busy_home_)
        {
            Log("Setting home busy.");
            ProfileDataComponent.sSingleton.SetHomeBusyState(pProceduralEvent.pHandle.pGUID, true);
        }

        // The level-busy flag set here stays on until the finish callback or NotifyUnloadingLevel
        // clears it.
        Log("Setting level busy.");
        ProfileDataComponent.sSingleton.SetLevelBusyState(pProceduralEvent.pHandle.pGUID, true);

        // Exactly one additional room is consumed, matching the count of 1 checked above.
        level_design_parameters.pProceduralParameters.AdditionalRoomUsed(1);

        // AddRoom returns only a dynamic GUID. The numeric room ID is resolved later, by the
        // OnMatrixStructureCreated handler below.
        string cutscene_room_dynamic_guid =
            level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(in_level_cutscene_room_,
                                                                                    cutscene_room_placement_.pIsAdditive,
                                                                                    new RoomPlacementOptionParameters[] { cutscene_room_placement_ },
                                                                                    GetRoomOwnerText());

        // The loader starts in WaitForPlayer mode and is configured with player_trigger_radius_
        // and player_trigger_offset_. Its door action is CloseDoors only when lock_room_door_ is
        // set, and DoNothing otherwise.
        CinematicUtility.AddIngameCutsceneLoaderToLevel(
            level_design_parameters,
            layout_priority_,
            InGameCutsceneLoaderData.CreateData(
                player_wait_sequence_,
                sequence_,
                replacement_prefab_,
                player_trigger_radius_,
                player_trigger_offset_,
                lock_room_door_ ? InGameCutsceneLoaderData.TileContainerDoorAction.CloseDoors : InGameCutsceneLoaderData.TileContainerDoorAction.DoNothing,
                reveal_room_,
                (loader) =>
                {
                    // The exposed events may be unassigned, hence the null checks. Each is invoked
                    // with the procedural event and the loader.
                    if (on_cutscene_started_ != null)
                    {
                        on_cutscene_started_.InvokeEvent(pProceduralEvent, loader);
                    }
                },
                (loader) =>
                {
                    if (on_cutscene_finished_ != null)
                    {
                        on_cutscene_finished_.InvokeEvent(pProceduralEvent, loader);
                    }

                    Log("Level cutscene finished.");

                    // Doors are looked up by pRoomID, so this relies on the structure-created
                    // handler having stored the room ID before the cutscene ends. Each door then
                    // gets SetLock(true) and CloseDoor(false).
                    KeyMakerMatrixPassPublicData keymaker_public_data = (KeyMakerMatrixPassPublicData)Matrix.sSinglton.pPublicDataBase.GetItem("KeyMakerMatrixPass");
                    List<Priterix.LevelGeneration.KeyMaker.DoorComponentBase> doors = keymaker_public_data.GetDoors(pRoomID);
                    Log("Unlocking room doors.");
                    for (int i = 0; i < doors.Count; ++i)
                    {
                        doors[i].SetLock(true);
                        doors[i].CloseDoor(false);
                    }

                    // Event 0 is pushed before the level-busy flag is released.
                    PushEvent(0, null);

                    ProfileDataComponent.sSingleton.SetLevelBusyState(pProceduralEvent.pHandle.pGUID, false);
                },
                OnCutsceneReplaced
            ),
            InGameCutsceneLoaderComponent.StartMode.WaitForPlayer,
            () =>
            {
                // The lookup is deferred: it runs by dynamic GUID whenever the loader calls this
                // delegate, not during NotifyCreatingMatrix.
                return Matrix.sSinglton.FindTileContainerByDynamicGUID(cutscene_room_dynamic_guid);
            },
            cutscene_spawning_tag_
        );

        // Once the structure exists, converts the dynamic GUID to the tile container ID. The
        // pRoomID setter also publishes it to room_id_.
        level_design_parameters.OnMatrixStructureCreated += delegate (MatrixStructure structure)
        {
            pRoomID = structure.TileContainerDynamicGUIDToTileContainerID(cutscene_room_dynamic_guid);
            Log("Matrix structure created containing cutscene room id: ", pRoomID);
        };

        // Once rooms are created, the cutscene room's splats are kept unless remove_room_splats_
        // is set.
        level_design_parameters.OnMatrixRoomsCreated += delegate ()
        {
            RoomComponent cutscene_room = Matrix.sSinglton.FindTileContainerByDynamicGUID(cutscene_room_dynamic_guid);
            Architect.SetRoomSplatState(cutscene_room, !remove_room_splats_);
        };
    }

    /// <summary>
    /// Releases whichever of the home and level busy flags this event's GUID still owns, which
    /// covers leaving the level before the cutscene finished.
    /// </summary>
    public override void NotifyUnloadingLevel(SceneExitModeEnum exit_mode)
    {
        if (busy_home_ &&
            ProfileDataComponent.sSingleton.pHomeBusyResponsibleGUID == pProceduralEvent.pHandle.pGUID)
        {
            ProfileDataComponent.sSingleton.SetHomeBusyState(pProceduralEvent.pHandle.pGUID, false);
        }

        if (ProfileDataComponent.sSingleton.pLevelBusyResponsibleGUID == pProceduralEvent.pHandle.pGUID)
        {
            ProfileDataComponent.sSingleton.SetLevelBusyState(pProceduralEvent.pHandle.pGUID, false);
        }
    }

    protected override string GetActionName()
    {
        return "LevelCutscene";
    }
}
#endregion Level Cutscene

#region Home Sequence
/// <summary>
/// Each trigger is enabled by its own flag and compared with its own configured state. When both
/// are enabled, each matching notification starts the full list again.
/// </summary>
public class PEHomeSequenceState : HFSMProceduralEventStateBase
{
    [ExposeField]
    private bool start_before_home_day_pass_state_set_;
    [ExposeField]
    private Priterix.Home.DayPassSequenceStateEnum day_pass_play_time_;
    [ExposeField]
    private bool start_before_home_start_screen_state_set_;
    [ExposeField]
    private Priterix.Home.StartScreenStateEnum start_screen_play_time_;
    [ExposeField]
    private List<SequenceAsset> sequences_;
    [ExposeField]
    private bool use_last_selected_players_;
    [ExposeField]
    private List<Priterix.Narrative.EntityEnum> additional_entities_;

    public override void NotifyBeforeHomeDayPassStateSet(DayPassSequenceStateEnum state)
    {
        base.NotifyBeforeHomeDayPassStateSet(state);

        if (start_before_home_day_pass_state_set_ && state == day_pass_play_time_)
        {
            StartSequences();
        }
    }

    public override void NotifyBeforeHomeStartScreenStateSet(StartScreenStateEnum state)
    {
        base.NotifyBeforeHomeStartScreenStateSet(state);

        if (start_before_home_start_screen_state_set_ && state == start_screen_play_time_)
        {
            StartSequences();
        }
    }

    /// <summary>
    /// Starts every sequence in list order with the same player-reuse flag and additional entities.
    /// An empty list only logs.
    /// </summary>
    private void StartSequences()
    {
        Log("Starting home sequences. use_last_selected_players_= {0} additional_entities_= {1}",
            use_last_selected_players_, additional_entities_);
        for (int i = 0; i < sequences_.Count; ++i)
        {
            Log("Starting home sequence ", sequences_[i].name);
            CinematicUtility.StartSequence(sequences_[i], use_last_selected_players_, additional_entities_);
        }
    }

    protected override string GetActionName()
    {
        return "HomeSequence";
    }

}
#endregion

#region Mental Text Package
public class PEMentalTextPackageState : HFSMProceduralEventStateBase
{
    [ExposeField]
    private List<MentalTextEventPackage> packages_;

    /// <summary>
    /// Each request adds all configured packages to the container, after the base handling has run.
    /// </summary>
    public override void NotifyGettingMentalTextPackage(ActiveMentalTextPackageContainer package_container)
    {
        base.NotifyGettingMentalTextPackage(package_container);

        for (int i = 0; i < packages_.Count; i++)
        {
            package_container.AddPackage(packages_[i]);
        }
    }

    protected override string GetActionName()
    {
        return "MentalText";
    }
}
#endregion
