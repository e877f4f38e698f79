/*
 * Two procedural-event states that place things into a level while it is being generated.
 * PEPutInventoryItemInLevelState hands out a list of inventory items one at a time. It draws a
 * random level countdown, lowers it by one each level and places the next unowned item when it
 * reaches zero. Inventory change callbacks advance it to the next item and push event 0 once all
 * are held. PEPutObjectInLevelState places one prefab in every level that passes its checks. Both
 * can mark home busy under their event's GUID, and both expose the placed object through a
 * property and an event.
 */
using System;
using System.Collections.Generic;
using Valrarel;
using ZenraRen;
using Valrarel.Data;
using Valrarel.Events;
using Valrarel.FMOD;
using Valrarel.Handle;
using UnityEngine;
using Priterix;
using Priterix.Castle;
using Priterix.Home;
using Priterix.King;
using Priterix.Morta;
using Priterix.Narrative;
using Priterix.Tutorial;
using Priterix.UI;
using Priterix.Utilities;
using Priterix.LevelGeneration;
using Priterix.Character;
using Priterix.Character.Player;
using Priterix.Inventory;
using Priterix.Sound;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.CameraManager;
using Priterix.GameManager;

public class PEPutInventoryItemInLevelState : HFSMProceduralEventStateBase
{
    [ExposeField]
    private List<LevelLabelEnum> required_level_labels_;
    [ExposeField]
    private bool busy_home_;
    [ExposeField]
    private InventoryItemHandle[] inventory_items_;
    [ExposeField]
    private RangeValue item_room_placement_range_;
    [ExposeField]
    private FMODEvent[] items_found_narration_;
    [ExposeField]
    private FMODEvent all_items_found_narration_;
    [ExposeField]
    private RangeValue item_target_level_range_;
    [ExposeField]
    private RoomGeneratorAsset optional_item_tile_container_;
    [ExposeField]
    private string objective_text_;
    [ExposeField]
    private LayoutChoosePriority layout_priority_;

    /// <summary>
    /// Levels left before the current item is placed. -1 means no countdown has been drawn yet, and
    /// RegisterItems replaces it with a value from item_target_level_range_.
    /// </summary>
    [MementoField]
    private int item_target_level_;
    /// <summary>
    /// Number of tracked items held the last time the count rose. It is also the index into
    /// inventory_items_ of the next item to place, so items are handed out in array order.
    /// </summary>
    [MementoField]
    private int item_obtain_count_;

    public event System.Action<GameObject> OnItemSpawned;

    /// <summary>
    /// Set by OnGameobjectSpawned when a placement completes. It is cleared at the start of each
    /// matrix creation and on unload, so it never refers to an object from an earlier level.
    /// </summary>
    public GameObject pPlacedItemGameobject { get; private set; }
    /// <summary>
    /// Dynamic GUID of the dedicated room added when optional_item_tile_container_ is set. Nothing
    /// in this class clears it between levels.
    /// </summary>
    public string pOptionalItemRoomGUID { get; private set; }

    private void RaiseOnItemSpawned(GameObject item)
    {
        if (OnItemSpawned != null)
        {
            OnItemSpawned(item);
        }
    }

    /// <summary>
    /// Event code 0 marks the countdown unset, so RegisterItems draws a fresh one and restarts from
    /// the first item. Any other code keeps the stored countdown and index.
    /// </summary>
    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        if (event_code == 0)
        {
            item_target_level_ = -1;
        }

        RegisterItems();
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        base.Exit(event_code, sender, event_parameters);

        // Removing the callbacks stops an exited state from counting pickups or pushing event 0.
        UnregisterItems();
    }

    public override void NotifyGettingActiveObjectives(List<string> active_objectives)
    {
        active_objectives.Add(objective_text_);
    }

    public override void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
    {
        pPlacedItemGameobject = null;

        // Each gate below returns without touching the countdown, so a level that fails any of
        // them does not count toward placement.
        if (busy_home_ && !ProceduralNarrativeUtility.CheckHomeNotBusy(this, "AppearingCheck"))
        {
            return;
        }

        if (!ProceduralNarrativeUtility.CheckLevelLabels(this, level_design_parameters,
                                                         required_level_labels_, "AppearingCheck"))
        {
            return;
        }

        // Receives the limit reported by CheckAdditionalRoom for one extra room. It is passed to
        // AdditionalRoomUsed only when this level will actually get the item.
        int additional_room_spawn_limit;
        if (!ProceduralNarrativeUtility.CheckAdditionalRoom(this, level_design_parameters,
                                                            1, out additional_room_spawn_limit, "AppearingCheck"))
        {
            return;
        }

        // Previews PlaceItem's decrement without changing state. If the countdown will not reach
        // zero here, or the current item is already held, PlaceItem is called only to tick the
        // countdown, and neither home busy nor an extra room is claimed. Example: a target of 3
        // previews as 2, so PlaceItem stores 2 and places nothing. A target of 1 previews as 0, so
        // the room is reserved first.
        if (Mathf.Max(0, item_target_level_ - 1) != 0 ||
            InventoryComponent.sSingleton.GetItemCount(inventory_items_[item_obtain_count_]) != 0)
        {
            PlaceItem(level_design_parameters);
            return;
        }

        if (busy_home_)
        {
            Log("Setting home busy.");
            ProfileDataComponent.sSingleton.SetHomeBusyState(pProceduralEvent.pHandle.pGUID, true);
        }

        Log("Setting one additional room as used!");
        level_design_parameters.pProceduralParameters.AdditionalRoomUsed(additional_room_spawn_limit);
        PlaceItem(level_design_parameters);
    }

    public override void NotifyUnloadingLevel(SceneExitModeEnum exit_mode)
    {
        // Forget the placed object so it is not reported for the next level.
        pPlacedItemGameobject = null;

        // Checking the responsible GUID keeps this state from clearing a busy flag that another
        // event set.
        if (busy_home_ &&
            ProfileDataComponent.sSingleton.pHomeBusyResponsibleGUID == pProceduralEvent.pHandle.pGUID)
        {
            ProfileDataComponent.sSingleton.SetHomeBusyState(pProceduralEvent.pHandle.pGUID, false);
        }
    }

    /// <summary>
    /// The unset check sits inside the loop, so an empty inventory_items_ registers nothing and
    /// draws no countdown. Once a non-negative countdown is drawn, later iterations leave it alone.
    /// </summary>
    private void RegisterItems()
    {
        Log("Registering to inventory component change callback.");
        for (int i = 0; i < inventory_items_.Length; ++i)
        {
            InventoryComponent.sSingleton.RegisterOnChange(inventory_items_[i].pGUID, OnInventoryItemStateChanged);

            if (item_target_level_ < 0)
            {
                item_target_level_ = item_target_level_range_.GetRandomInt();
                item_obtain_count_ = 0;
            }
        }
    }

    private void UnregisterItems()
    {
        Log("Unregistering from inventory component change callback.");
        for (int i = 0; i < inventory_items_.Length; ++i)
        {
            InventoryComponent.sSingleton.UnregisterOnChange(inventory_items_[i].pGUID, OnInventoryItemStateChanged);
        }
    }

    /// <summary>
    /// Only Added changes are handled, and the held count is rebuilt from scratch each time. The
    /// item just added counts for its slot and triggers the report, the three-second screen text
    /// and that slot's narration. Each other slot counts if the inventory holds at least one of it.
    /// </summary>
    private void OnInventoryItemStateChanged(InventoryComponent inventory, InventoryItemStateChangeEnum change, InventoryItemHandle item)
    {
        string item_guid = item.pGUID;

        if (change == InventoryItemStateChangeEnum.Added)
        {
            int current_item_count = 0;
            for (int i = 0; i < inventory_items_.Length; ++i)
            {
                if (item_guid == inventory_items_[i].pGUID)
                {
                    Log("Inventory item {0} found.", item.name);

                    //Inventory Item Popup
                    GameManagerComponent.sSingleton.AddEventReport(
                        new ReportItemData(inventory_items_[i].pReportSprite, "You found " + inventory_items_[i].pDisplayName)
                    );

                    //Screen Text Popup
                    ScreenTextHUDComponent.sSingleton.ShowText(
                        "Quest Item Found",
                        inventory_items_[i].pDisplayName,
                        inventory_items_[i].pSprite,
                        3f);

                    //Current Narration
                    string narration = items_found_narration_[i].GetEventPath();
                    // items_found_narration_ is read at the same index as inventory_items_, so it
                    // needs at least as many entries. An empty event path skips playback.
                    if (!string.IsNullOrEmpty(narration))
                    {
                        Log("Playing narration asset {0}", narration);
                        NarrationVoiceManagerComponent.sSingleton.PlayNarrationVoice(narration);
                    }

                    ++current_item_count;
                }
                else if (inventory.GetItemCount(inventory_items_[i]) > 0)
                {
                    ++current_item_count;
                }
            }

            // A higher count moves PlaceItem on to the next array slot and draws a new countdown
            // for it. Example: with 3 items and item 0 held (obtained count 1), picking up item 1
            // gives a count of 2, so index 2 is placed after a fresh countdown.
            if (current_item_count > item_obtain_count_)
            {
                item_obtain_count_ = current_item_count;
                item_target_level_ = item_target_level_range_.GetRandomInt();
                Log("New item target level= {0} ,Obtained item count= {1}",
                    item_target_level_, item_obtain_count_);
            }

            //When all items are found
            if (current_item_count >= inventory_items_.Length)
            {
                // Reached once every tracked item is held. The all-found narration plays, if it
                // has a path, and event 0 is pushed from this state.
                string all_narration = all_items_found_narration_.GetEventPath();
                if (!string.IsNullOrEmpty(all_narration))
                {
                    Log("Playing narration asset {0}", all_narration);
                    NarrationVoiceManagerComponent.sSingleton.PlayNarrationVoice(all_narration);
                }
                PushEvent(0, null);
            }
        }
    }

    private void PlaceItem(LevelDesignParameters level_design_parameters)
    {
        //Don't put current item if it was picked up while at the same level
        item_target_level_ = Mathf.Max(0, item_target_level_ - 1);

        // Nonzero means more levels must pass first. Zero places the item unless it is already
        // held.
        if (item_target_level_ != 0)
        {
            return;
        }

        int item_amount = InventoryComponent.sSingleton.GetItemCount(inventory_items_[item_obtain_count_]);
        if (item_amount != 0)
        {
            return;
        }

        Log("Creating item room for inventory item {0}", inventory_items_[item_obtain_count_]);

        // With a container configured, a new room is added to the structure and the item goes at
        // the cargo item-room tag inside it with High priority. Otherwise an item tile container
        // is added using layout_priority_. Both paths report the spawned object through
        // OnGameobjectSpawned.
        if (optional_item_tile_container_ != null)
        {
            pOptionalItemRoomGUID = level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(
                optional_item_tile_container_, true,
                new RoomPlacementOptionParameters[] { new RoomPlacementOptionParameters(-1, item_room_placement_range_, true) },
                GetRoomOwnerText()
            );

            Architect.PutPrefabInRoom(level_design_parameters, pOptionalItemRoomGUID, LayoutChoosePriority.High,
                CargoComponent.sSingleton.pItemRoomSpawningTag, inventory_items_[item_obtain_count_],
                /* existing_gameobject=*/null, OnGameobjectSpawned);
            return;
        }

        Architect.AddItemTileContainerToLevel(
            level_design_parameters,
            layout_priority_,
            inventory_items_[item_obtain_count_],
            new RoomPlacementOptionParameters[]
            {
                new RoomPlacementOptionParameters(
                    -1,
                    item_room_placement_range_,
                    /*is_base_branch=*/true)
            },
            /*callback=*/null,
            GetRoomOwnerText(),
            OnGameobjectSpawned
        );
    }

    /// <summary>
    /// Placement callback: records the object, then forwards it to OnItemSpawned subscribers.
    /// </summary>
    private void OnGameobjectSpawned(GameObject gameobject)
    {
        pPlacedItemGameobject = gameobject;
        RaiseOnItemSpawned(gameobject);
    }

    protected override string GetActionName()
    {
        return "LevelInventoryItem";
    }
}

public class PEPutObjectInLevelState : HFSMProceduralEventStateBase
{
    [ExposeField]
    private PrefabHandle object_to_place_;
    [ExposeField]
    private List<MortaPlacesEnum> supported_chapters_;
    [ExposeField]
    private List<LevelLabelEnum> required_level_labels_;
    [ExposeField]
    private bool busy_home_;
    [ExposeField]
    private string objective_text_;
    [ExposeField]
    private LayoutChoosePriority layout_priority_;
    [ExposeField]
    private TagPointAsset object_spawning_tag_;
    [ExposeField]
    private bool place_in_generated_room_;

    [ExposeField]
    private IntDataChannel room_id_;

    public event System.Action<GameObject> OnGameObjectSpawned;

    /// <summary>
    /// Room ID read from the room_id_ data channel, with -1 passed to TryGetValue as the fallback.
    /// </summary>
    public int pRoomID
    {
        get
        {
            return room_id_.TryGetValue(-1);
        }
    }
    public GameObject pPlacedGameobject { get; private set; }

    private void RaiseOnGameObjectSpawned(GameObject game_object)
    {
        if (OnGameObjectSpawned != null)
        {
            OnGameObjectSpawned(game_object);
        }
    }

    protected override string GetActionName()
    {
        return "LevelObject";
    }

    public override void NotifyGettingActiveObjectives(List<string> active_objectives)
    {
        active_objectives.Add(objective_text_);
    }

    /// <summary>
    /// The gates run in this order: chapter, level labels, home not busy. There is no countdown or
    /// extra-room check here, so every level that passes them gets the object and, when busy_home_
    /// is set, claims home busy.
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

        if (busy_home_ && !ProceduralNarrativeUtility.CheckHomeNotBusy(this, "AppearingCheck"))
        {
            return;
        }

        if (busy_home_)
        {
            Log("Setting home busy.");
            ProfileDataComponent.sSingleton.SetHomeBusyState(pProceduralEvent.pHandle.pGUID, true);
        }

        PlaceObject(level_design_parameters);
    }

    public override void NotifyUnloadingLevel(SceneExitModeEnum exit_mode)
    {
        // Releases the home-busy claim only while this event's GUID still owns it.
        if (busy_home_ &&
            ProfileDataComponent.sSingleton.pHomeBusyResponsibleGUID == pProceduralEvent.pHandle.pGUID)
        {
            ProfileDataComponent.sSingleton.SetHomeBusyState(pProceduralEvent.pHandle.pGUID, false);
        }
    }

    private void PlaceObject(LevelDesignParameters level_design_parameters)
    {
        // With place_in_generated_room_ set, the prefab goes at High priority into the room whose
        // ID pRoomID supplies, converted to a dynamic GUID. Otherwise a random spawning tag
        // anywhere in the level is used, at VeryHigh priority.
        if (place_in_generated_room_)
        {
            Log("Placing gameobject {0} in room {1}", object_to_place_, pRoomID);

            Architect.PutPrefabInRoom(level_design_parameters,
                Matrix.sSinglton.TileContainerIDToDynamicGUID(pRoomID),
                LayoutChoosePriority.High,
                object_spawning_tag_,
                object_to_place_,
                /*existing_gameobject=*/null,
                OnGameobjectSpawned
            );
        }
        else
        {
            Log("Placing gameobject {0} in random tag in level");

            Architect.PutPrefabInRandomTag(
                level_design_parameters,
                LayoutChoosePriority.VeryHigh,
                object_spawning_tag_,
                object_to_place_,
                /*instantiate_callback=*/ null,
                /*places_callback=*/ OnGameobjectSpawned
            );
        }
    }

    /// <summary>
    /// Stores the spawned object in pPlacedGameobject before notifying OnGameObjectSpawned
    /// subscribers.
    /// </summary>
    private void OnGameobjectSpawned(GameObject gameobject)
    {
        pPlacedGameobject = gameobject;
        RaiseOnGameObjectSpawned(gameobject);
    }
}
