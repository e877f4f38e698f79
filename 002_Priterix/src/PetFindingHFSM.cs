/*
 * Builds a hierarchical state machine for one quest and then fills each of its states with the
 * inspector's settings. Initialization creates a ROOT state, hangs ten top-level states under it
 * and nests helper states under some of them. It then wires one forward chain: level cutscene,
 * Fight, home cutscene, two item searches, a home cutscene, another item search, a home cutscene,
 * a home-entity step, and finally a done state. Last, it subscribes hfsm_OnBeforeSettingHFSMState,
 * which copies the serialized fields into each state's private fields by name, using reflection.
 * The state objects are kept in fields so that this handler configures the same instances that sit
 * in the tree.
 */
using Valrarel;
using ZenraRen;
using Priterix.Narrative;
using UnityEngine;
using Priterix.LevelGeneration;
using Valrarel.Handle;
using Valrarel.Utilities;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Home;
using Valrarel.FMOD;
using Priterix.Inventory;
using Priterix.Utilities;
using Priterix.Morta;
/// <summary>
/// A component whose shown override is Initialization. The inherited hfsm_ is assigned there, so
/// the machine and its states exist only after that call.
/// </summary>
public class PetFindingHFSM : HFSMComponent
{
    /// <summary>
    /// These settings are read only in hfsm_OnBeforeSettingHFSMState. A state therefore sees the
    /// values present when that event fires, not the values present when Initialization ran.
    /// </summary>
    [SerializeField] RoomGeneratorAsset find_cub_cutscene_room_;
    [SerializeField] RoomPlacementOptionParameters find_cub_room_placement_;
    [SerializeField] TagPointAsset find_cub_cutscene_spawning_tag_;
    [SerializeField] SequenceAsset find_cub_wait_sequence_;
    [SerializeField] SequenceAsset find_cub_sequence_;
    [SerializeField] PrefabHandle find_cub_replacement_prefab_;
    [SerializeField] bool verbose_;
    [SerializeField] System.Collections.Generic.List<LevelLabelEnum> find_cub_required_level_labels_;
    [SerializeField] System.Collections.Generic.List<MortaPlacesEnum> find_cub_supported_chapters_;
    /// <summary>
    /// The attribute links this event field to InGameCutsceneLoaderComponent with a "sender"
    /// argument. The field itself is handed unchanged to the level cutscene state's
    /// on_cutscene_finished_.
    /// </summary>
    [Valrarel.Events.ValrarelEvent(typeof(InGameCutsceneLoaderComponent), "sender")]
    [SerializeField] Valrarel.Events.ValrarelEvent Finding_cub_in_level_on_cutscene_finished_;
    [SerializeField] SequenceAsset found_cub_home_cutscene_;
    [SerializeField] System.Collections.Generic.List<EntityEnum> found_cub_home_cutscene_additional_entities_;
    /// <summary>
    /// Cub_idle_17, Cub_idle_18 and Cub_Idle_22 each receive a reference to this same list, as they
    /// do with the entity list below. A change made through any one of them is therefore seen by
    /// all three.
    /// </summary>
    [SerializeField] System.Collections.Generic.List<SequenceAsset> cub_idle_sequences_;
    [SerializeField] System.Collections.Generic.List<EntityEnum> cub_idle_additional_entities_;
    [SerializeField] InventoryItemHandle[] find_medicine_inventory_items_;
    [SerializeField] RangeValue find_medicine_item_target_level_range_;
    [SerializeField] RoomGeneratorAsset find_medicine_optional_item_tile_container_;
    [SerializeField] System.Collections.Generic.List<LevelLabelEnum> find_medicine_required_level_labels_;
    /// <summary>
    /// Also passed as item_room_placement_range_ to the nest search and the last-medicine search,
    /// which have no placement range field of their own.
    /// </summary>
    [SerializeField] RangeValue find_medicine_item_room_placement_range_;
    [SerializeField] FMODEvent[] find_medicine_items_found_narration_;
    [SerializeField] FMODEvent find_medicine_all_items_found_narration_;
    [SerializeField] System.Collections.Generic.List<MentalTextEventPackage> find_medicine_mental_packages_;
    [SerializeField] System.Collections.Generic.List<EntityEnum> Add_Wolf_Entity_entities_;
    [SerializeField] SequenceAsset cub_healed_home_cutscene_;
    [SerializeField] System.Collections.Generic.List<EntityEnum> cub_healed_home_cutscene_additional_entities_;
    [SerializeField] InventoryItemHandle[] find_wood_inventory_items_;
    [SerializeField] FMODEvent find_wood_all_items_found_narration_;
    [SerializeField] FMODEvent[] find_wood_items_found_narration_;
    [SerializeField] RoomGeneratorAsset find_wood_optional_item_tile_container_;
    [SerializeField] System.Collections.Generic.List<LevelLabelEnum> find_wood_required_level_labels_;
    [SerializeField] SequenceAsset nest_created_cutscene_;
    [SerializeField] System.Collections.Generic.List<EntityEnum> nest_created_cutscene_additional_entities_;
    [SerializeField] InventoryItemHandle[] find_last_medicine_inventory_items_;
    [SerializeField] RangeValue find_last_medicine_item_target_level_range_;
    [SerializeField] RoomGeneratorAsset find_last_medicine_optional_item_tile_container_;
    /// <summary>
    /// Read only for Last_Medicine_Item_20, which gets this flag in place of the shared verbose_.
    /// </summary>
    [SerializeField] bool find_last_medicine_verbose_;
    [SerializeField] System.Collections.Generic.List<LevelLabelEnum> find_last_medicine_required_level_labels_;
    [SerializeField] FMODEvent[] find_last_medicine_items_found_narration_;
    [SerializeField] FMODEvent find_last_medicine_all_items_found_narration_;
    [SerializeField] System.Collections.Generic.List<EntityEnum> Add_Wolfnest_entities_;
    /// <summary>
    /// Each numeric suffix equals the id passed to InitializeStateBasics. Only ROOT2 and Fight3 are
    /// locals, so only they are left unconfigured by the reflection handler.
    /// </summary>
    private PELevelCutsceneState Finding_cub_in_level_4; 
    private PEHomeCutsceneState Cub_needs_medicine_cutscene_5; 
    private PEHomeSequenceState Cub_idle_18; 
    private PEPutInventoryItemInLevelState Find_items_to_save_the_cub_12; 
    private PEHomeSequenceState Cub_idle_17; 
    private PEMentalTextPackageState Mental_19; 
    private PEAddHomeEntityState Add_Wolf_Entity_23; 
    private PEHomeCutsceneState Cub_healed_home_cutscene_13; 
    private PEPutInventoryItemInLevelState Find_items_to_build_the_nest_14; 
    private PEHomeCutsceneState All_nest_items_found_home_cutscene_15; 
    private PEDoneState Quest_done_16; 
    private PEPutInventoryItemInLevelState Last_Medicine_Item_20; 
    private PEHomeSequenceState Cub_Idle_22; 
    private PEAddHomeEntityState Add_Wolfnest_24; 
    /// <summary>
    /// States are all created and parented first, because each transition needs its source and
    /// target objects to exist already. The method ends by installing ROOT2 as the root and
    /// subscribing the configuration handler.
    /// </summary>
    protected override void Initialization()
    {
        var owner_transform = this.transform;

        // owner_transform is passed both to the HFSM and to every state, so the whole tree shares
        // this component's transform as its owner.
        hfsm_ = new HFSM(owner_transform);

        // Instantiate states.
        EmptyState ROOT2 = new EmptyState();
        // ROOT uses id -1, which no other state uses, and it is installed as pRootState at the end
        // of this method.
        ROOT2.InitializeStateBasics(owner_transform, hfsm_, -1, "ROOT"); 
        // Every state that receives children here calls AddParallel once beforehand, and every
        // AddChild call uses index 0.
        ROOT2.AddParallel();
        // Fight3 gets id 9, not its suffix. It receives no reflection setup, so it runs with
        // EmptyState's own defaults.
        EmptyState Fight3 = new EmptyState();
        Fight3.InitializeStateBasics(owner_transform, hfsm_, 9, "Fight");
        ROOT2.AddChild(0, Fight3, false); 
        Finding_cub_in_level_4 = new PELevelCutsceneState();
        Finding_cub_in_level_4.InitializeStateBasics(owner_transform, hfsm_, 4, "Finding cub in level");
        // Of ROOT's ten children, only this one is added with true. Every parent in this tree
        // passes true for exactly one child.
        ROOT2.AddChild(0, Finding_cub_in_level_4, true); 
        Cub_needs_medicine_cutscene_5 = new PEHomeCutsceneState();
        Cub_needs_medicine_cutscene_5.InitializeStateBasics(owner_transform, hfsm_, 5, "Cub needs medicine cutscene");
        Cub_needs_medicine_cutscene_5.AddParallel();
        ROOT2.AddChild(0, Cub_needs_medicine_cutscene_5, false); 
        Cub_idle_18 = new PEHomeSequenceState();
        Cub_idle_18.InitializeStateBasics(owner_transform, hfsm_, 18, "Cub idle");
        // Cub_idle_18 is nested inside the first home cutscene state rather than placed directly
        // under ROOT.
        Cub_needs_medicine_cutscene_5.AddChild(0, Cub_idle_18, true); 
        Find_items_to_save_the_cub_12 = new PEPutInventoryItemInLevelState();
        Find_items_to_save_the_cub_12.InitializeStateBasics(owner_transform, hfsm_, 12, "Find items to save the cub");
        Find_items_to_save_the_cub_12.AddParallel();
        ROOT2.AddChild(0, Find_items_to_save_the_cub_12, false); 
        Cub_idle_17 = new PEHomeSequenceState();
        Cub_idle_17.InitializeStateBasics(owner_transform, hfsm_, 17, "Cub idle");
        Cub_idle_17.AddParallel();
        // Starts the deepest branch in the tree: Find_items_to_save_the_cub_12 contains
        // Cub_idle_17, which contains Mental_19, which contains Add_Wolf_Entity_23, four levels
        // below ROOT.
        Find_items_to_save_the_cub_12.AddChild(0, Cub_idle_17, true); 
        Mental_19 = new PEMentalTextPackageState();
        Mental_19.InitializeStateBasics(owner_transform, hfsm_, 19, "Mental");
        Mental_19.AddParallel();
        Cub_idle_17.AddChild(0, Mental_19, true); 
        Add_Wolf_Entity_23 = new PEAddHomeEntityState();
        Add_Wolf_Entity_23.InitializeStateBasics(owner_transform, hfsm_, 23, "Add Wolf Entity");
        Mental_19.AddChild(0, Add_Wolf_Entity_23, true); 
        Cub_healed_home_cutscene_13 = new PEHomeCutsceneState();
        Cub_healed_home_cutscene_13.InitializeStateBasics(owner_transform, hfsm_, 13, "Cub healed home cutscene");
        ROOT2.AddChild(0, Cub_healed_home_cutscene_13, false); 
        Find_items_to_build_the_nest_14 = new PEPutInventoryItemInLevelState();
        Find_items_to_build_the_nest_14.InitializeStateBasics(owner_transform, hfsm_, 14, "Find items to build the nest");
        ROOT2.AddChild(0, Find_items_to_build_the_nest_14, false); 
        All_nest_items_found_home_cutscene_15 = new PEHomeCutsceneState();
        All_nest_items_found_home_cutscene_15.InitializeStateBasics(owner_transform, hfsm_, 15, "All nest items found home cutscene");
        ROOT2.AddChild(0, All_nest_items_found_home_cutscene_15, false); 
        Quest_done_16 = new PEDoneState();
        Quest_done_16.InitializeStateBasics(owner_transform, hfsm_, 16, "Quest done");
        ROOT2.AddChild(0, Quest_done_16, false); 
        Last_Medicine_Item_20 = new PEPutInventoryItemInLevelState();
        Last_Medicine_Item_20.InitializeStateBasics(owner_transform, hfsm_, 20, "Last Medicine Item");
        Last_Medicine_Item_20.AddParallel();
        ROOT2.AddChild(0, Last_Medicine_Item_20, false); 
        Cub_Idle_22 = new PEHomeSequenceState();
        Cub_Idle_22.InitializeStateBasics(owner_transform, hfsm_, 22, "Cub Idle");
        // Gives the last medicine search its own idle child. Cub_Idle_22 is set up like the other
        // idle states, except for verbose.
        Last_Medicine_Item_20.AddChild(0, Cub_Idle_22, true); 
        Add_Wolfnest_24 = new PEAddHomeEntityState();
        Add_Wolfnest_24.InitializeStateBasics(owner_transform, hfsm_, 24, "Add Wolfnest");
        // Add_Wolfnest_24 has no children. It is the only state that leaves through index 7.
        ROOT2.AddChild(0, Add_Wolfnest_24, false); 

        // Instantiate transitions.
        Finding_cub_in_level_4.AddTransition(new TransitionComponent(hfsm_, Finding_cub_in_level_4, 0, null, Fight3));
        Fight3.AddTransition(new TransitionComponent(hfsm_, Fight3, 0, null, Cub_needs_medicine_cutscene_5));
        Cub_needs_medicine_cutscene_5.AddTransition(new TransitionComponent(hfsm_, Cub_needs_medicine_cutscene_5, 0, null, Find_items_to_save_the_cub_12));
        // Indices 1 to 5 on Fight3 all lead back to Finding_cub_in_level_4, so only index 0 moves
        // the chain forward to the home cutscene.
        Fight3.AddTransition(new TransitionComponent(hfsm_, Fight3, 1, null, Finding_cub_in_level_4));
        Fight3.AddTransition(new TransitionComponent(hfsm_, Fight3, 2, null, Finding_cub_in_level_4));
        Fight3.AddTransition(new TransitionComponent(hfsm_, Fight3, 3, null, Finding_cub_in_level_4));
        Fight3.AddTransition(new TransitionComponent(hfsm_, Fight3, 4, null, Finding_cub_in_level_4));
        Fight3.AddTransition(new TransitionComponent(hfsm_, Fight3, 5, null, Finding_cub_in_level_4));
        Cub_healed_home_cutscene_13.AddTransition(new TransitionComponent(hfsm_, Cub_healed_home_cutscene_13, 0, null, Find_items_to_build_the_nest_14));
        Find_items_to_build_the_nest_14.AddTransition(new TransitionComponent(hfsm_, Find_items_to_build_the_nest_14, 0, null, All_nest_items_found_home_cutscene_15));
        // The medicine search is followed by Last_Medicine_Item_20, and only after that by
        // Cub_healed_home_cutscene_13.
        Find_items_to_save_the_cub_12.AddTransition(new TransitionComponent(hfsm_, Find_items_to_save_the_cub_12, 0, null, Last_Medicine_Item_20));
        Last_Medicine_Item_20.AddTransition(new TransitionComponent(hfsm_, Last_Medicine_Item_20, 0, null, Cub_healed_home_cutscene_13));
        All_nest_items_found_home_cutscene_15.AddTransition(new TransitionComponent(hfsm_, All_nest_items_found_home_cutscene_15, 0, null, Add_Wolfnest_24));
        // Quest_done_16 has no outgoing transition, so it ends the chain. The nested idle, mental
        // and add-entity states have none either.
        Add_Wolfnest_24.AddTransition(new TransitionComponent(hfsm_, Add_Wolfnest_24, 7, null, Quest_done_16));

        ROOT2.SetParentParallelIndex(null, 0);
        this.hfsm_.pRootState = ROOT2;
        // Until this event fires, the states carry only their InitializeStateBasics data, because
        // everything else is written by the handler.
        hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
    }
    /// <summary>
    /// Each block looks up a private field on the state's runtime type by its exact string name and
    /// writes one value into it. Renaming such a field in a state class therefore breaks this
    /// lookup. Several states share a class, which is why each block calls GetType on its own
    /// instance and sets its own values.
    /// </summary>
    private void hfsm_OnBeforeSettingHFSMState(HFSM hfsm)
    {
        {
            var type = Finding_cub_in_level_4.GetType();
            ReflectionUtility.GetField(type, "busy_home_").SetValue(Finding_cub_in_level_4, true);
            ReflectionUtility.GetField(type, "in_level_cutscene_room_").SetValue(Finding_cub_in_level_4, find_cub_cutscene_room_);
            ReflectionUtility.GetField(type, "cutscene_room_placement_").SetValue(Finding_cub_in_level_4, find_cub_room_placement_);
            ReflectionUtility.GetField(type, "cutscene_spawning_tag_").SetValue(Finding_cub_in_level_4, find_cub_cutscene_spawning_tag_);
            ReflectionUtility.GetField(type, "player_wait_sequence_").SetValue(Finding_cub_in_level_4, find_cub_wait_sequence_);
            ReflectionUtility.GetField(type, "sequence_").SetValue(Finding_cub_in_level_4, find_cub_sequence_);
            ReflectionUtility.GetField(type, "replacement_prefab_").SetValue(Finding_cub_in_level_4, find_cub_replacement_prefab_);
            // The trigger radius and offset, plus lock_room_door_, reveal_room_ and
            // remove_room_splats_ below, are fixed in code rather than serialized. Changing them
            // needs an edit here.
            ReflectionUtility.GetField(type, "player_trigger_radius_").SetValue(Finding_cub_in_level_4, 8f);
            ReflectionUtility.GetField(type, "player_trigger_offset_").SetValue(Finding_cub_in_level_4, new UnityEngine.Vector2(0.69f, -6.53f));
            ReflectionUtility.GetField(type, "verbose_").SetValue(Finding_cub_in_level_4, verbose_);
            // All four level-facing states (4, 12, 14 and 20) use LayoutChoosePriority.High and
            // set busy_home_ to true.
            ReflectionUtility.GetField(type, "layout_priority_").SetValue(Finding_cub_in_level_4, LayoutChoosePriority.High);
            ReflectionUtility.GetField(type, "required_level_labels_").SetValue(Finding_cub_in_level_4, find_cub_required_level_labels_);
            ReflectionUtility.GetField(type, "lock_room_door_").SetValue(Finding_cub_in_level_4, false);
            ReflectionUtility.GetField(type, "reveal_room_").SetValue(Finding_cub_in_level_4, true);
            ReflectionUtility.GetField(type, "remove_room_splats_").SetValue(Finding_cub_in_level_4, true);
            ReflectionUtility.GetField(type, "supported_chapters_").SetValue(Finding_cub_in_level_4, find_cub_supported_chapters_);
            // Receives the serialized event field itself rather than a copy of its settings.
            ReflectionUtility.GetField(type, "on_cutscene_finished_").SetValue(Finding_cub_in_level_4, Finding_cub_in_level_on_cutscene_finished_);
        }
        {
            var type = Cub_needs_medicine_cutscene_5.GetType();
            ReflectionUtility.GetField(type, "cutscene_").SetValue(Cub_needs_medicine_cutscene_5, found_cub_home_cutscene_);
            ReflectionUtility.GetField(type, "additional_entities_").SetValue(Cub_needs_medicine_cutscene_5, found_cub_home_cutscene_additional_entities_);
            // All three home cutscenes (5, 13 and 15) play at DayToNight, while the idle sequence
            // states play at Morning.
            ReflectionUtility.GetField(type, "play_time_").SetValue(Cub_needs_medicine_cutscene_5, DayPassSequenceStateEnum.DayToNight);
            // This flag is false for every home cutscene and idle state except
            // All_nest_items_found_home_cutscene_15.
            ReflectionUtility.GetField(type, "use_last_selected_players_").SetValue(Cub_needs_medicine_cutscene_5, false);
            ReflectionUtility.GetField(type, "verbose_").SetValue(Cub_needs_medicine_cutscene_5, verbose_);
        }
        {
            var type = Cub_idle_18.GetType();
            // Cub_idle_17 repeats these eight settings exactly. Cub_Idle_22 repeats them too,
            // except that its verbose_ is false.
            ReflectionUtility.GetField(type, "start_before_home_day_pass_state_set_").SetValue(Cub_idle_18, true);
            ReflectionUtility.GetField(type, "day_pass_play_time_").SetValue(Cub_idle_18, DayPassSequenceStateEnum.Morning);
            ReflectionUtility.GetField(type, "start_before_home_start_screen_state_set_").SetValue(Cub_idle_18, true);
            ReflectionUtility.GetField(type, "start_screen_play_time_").SetValue(Cub_idle_18, StartScreenStateEnum.Morning);
            // The same list reference is shared with the other two idle states.
            ReflectionUtility.GetField(type, "sequences_").SetValue(Cub_idle_18, cub_idle_sequences_);
            ReflectionUtility.GetField(type, "use_last_selected_players_").SetValue(Cub_idle_18, false);
            ReflectionUtility.GetField(type, "additional_entities_").SetValue(Cub_idle_18, cub_idle_additional_entities_);
            ReflectionUtility.GetField(type, "verbose_").SetValue(Cub_idle_18, verbose_);
        }
        {
            var type = Find_items_to_save_the_cub_12.GetType();
            ReflectionUtility.GetField(type, "busy_home_").SetValue(Find_items_to_save_the_cub_12, true);
            // The medicine search takes its own item array and target level range. The nest and
            // last-medicine searches get separate item arrays but reuse this search's placement
            // range.
            ReflectionUtility.GetField(type, "inventory_items_").SetValue(Find_items_to_save_the_cub_12, find_medicine_inventory_items_);
            ReflectionUtility.GetField(type, "item_target_level_range_").SetValue(Find_items_to_save_the_cub_12, find_medicine_item_target_level_range_);
            // The same objective literal is written again for Last_Medicine_Item_20, so editing
            // one string leaves the other unchanged.
            ReflectionUtility.GetField(type, "objective_text_").SetValue(Find_items_to_save_the_cub_12, "Explore cave to find medical plants for wolf cub");
            ReflectionUtility.GetField(type, "verbose_").SetValue(Find_items_to_save_the_cub_12, verbose_);
            ReflectionUtility.GetField(type, "layout_priority_").SetValue(Find_items_to_save_the_cub_12, LayoutChoosePriority.High);
            ReflectionUtility.GetField(type, "optional_item_tile_container_").SetValue(Find_items_to_save_the_cub_12, find_medicine_optional_item_tile_container_);
            ReflectionUtility.GetField(type, "required_level_labels_").SetValue(Find_items_to_save_the_cub_12, find_medicine_required_level_labels_);
            ReflectionUtility.GetField(type, "item_room_placement_range_").SetValue(Find_items_to_save_the_cub_12, find_medicine_item_room_placement_range_);
            ReflectionUtility.GetField(type, "items_found_narration_").SetValue(Find_items_to_save_the_cub_12, find_medicine_items_found_narration_);
            ReflectionUtility.GetField(type, "all_items_found_narration_").SetValue(Find_items_to_save_the_cub_12, find_medicine_all_items_found_narration_);
        }
        {
            var type = Cub_idle_17.GetType();
            ReflectionUtility.GetField(type, "start_before_home_day_pass_state_set_").SetValue(Cub_idle_17, true);
            ReflectionUtility.GetField(type, "day_pass_play_time_").SetValue(Cub_idle_17, DayPassSequenceStateEnum.Morning);
            ReflectionUtility.GetField(type, "start_before_home_start_screen_state_set_").SetValue(Cub_idle_17, true);
            ReflectionUtility.GetField(type, "start_screen_play_time_").SetValue(Cub_idle_17, StartScreenStateEnum.Morning);
            ReflectionUtility.GetField(type, "sequences_").SetValue(Cub_idle_17, cub_idle_sequences_);
            ReflectionUtility.GetField(type, "use_last_selected_players_").SetValue(Cub_idle_17, false);
            ReflectionUtility.GetField(type, "additional_entities_").SetValue(Cub_idle_17, cub_idle_additional_entities_);
            ReflectionUtility.GetField(type, "verbose_").SetValue(Cub_idle_17, verbose_);
        }
        {
            var type = Mental_19.GetType();
            // The mental packages are the only setting besides verbose_ for this nested state.
            ReflectionUtility.GetField(type, "packages_").SetValue(Mental_19, find_medicine_mental_packages_);
            ReflectionUtility.GetField(type, "verbose_").SetValue(Mental_19, verbose_);
        }
        {
            var type = Add_Wolf_Entity_23.GetType();
            // Add_Wolf_Entity_23 and Add_Wolfnest_24 are both PEAddHomeEntityState, and their
            // setup differs only in the entity list passed.
            ReflectionUtility.GetField(type, "entities_").SetValue(Add_Wolf_Entity_23, Add_Wolf_Entity_entities_);
            ReflectionUtility.GetField(type, "verbose_").SetValue(Add_Wolf_Entity_23, verbose_);
        }
        {
            var type = Cub_healed_home_cutscene_13.GetType();
            ReflectionUtility.GetField(type, "cutscene_").SetValue(Cub_healed_home_cutscene_13, cub_healed_home_cutscene_);
            ReflectionUtility.GetField(type, "play_time_").SetValue(Cub_healed_home_cutscene_13, DayPassSequenceStateEnum.DayToNight);
            ReflectionUtility.GetField(type, "additional_entities_").SetValue(Cub_healed_home_cutscene_13, cub_healed_home_cutscene_additional_entities_);
            ReflectionUtility.GetField(type, "use_last_selected_players_").SetValue(Cub_healed_home_cutscene_13, false);
            ReflectionUtility.GetField(type, "verbose_").SetValue(Cub_healed_home_cutscene_13, verbose_);
        }
        {
            var type = Find_items_to_build_the_nest_14.GetType();
            ReflectionUtility.GetField(type, "busy_home_").SetValue(Find_items_to_build_the_nest_14, true);
            ReflectionUtility.GetField(type, "inventory_items_").SetValue(Find_items_to_build_the_nest_14, find_wood_inventory_items_);
            ReflectionUtility.GetField(type, "all_items_found_narration_").SetValue(Find_items_to_build_the_nest_14, find_wood_all_items_found_narration_);
            // Unlike the two medicine searches, the nest search gets a fixed range of 0 to 0 here
            // instead of a serialized one.
            ReflectionUtility.GetField(type, "item_target_level_range_").SetValue(Find_items_to_build_the_nest_14, new RangeValue(0f, 0f));
            ReflectionUtility.GetField(type, "objective_text_").SetValue(Find_items_to_build_the_nest_14, "Uncle Ben needs some woods to build a house for the wolf cub");
            ReflectionUtility.GetField(type, "items_found_narration_").SetValue(Find_items_to_build_the_nest_14, find_wood_items_found_narration_);
            ReflectionUtility.GetField(type, "verbose_").SetValue(Find_items_to_build_the_nest_14, verbose_);
            ReflectionUtility.GetField(type, "layout_priority_").SetValue(Find_items_to_build_the_nest_14, LayoutChoosePriority.High);
            ReflectionUtility.GetField(type, "optional_item_tile_container_").SetValue(Find_items_to_build_the_nest_14, find_wood_optional_item_tile_container_);
            ReflectionUtility.GetField(type, "required_level_labels_").SetValue(Find_items_to_build_the_nest_14, find_wood_required_level_labels_);
            // Reuses the medicine search's placement range; no wood-specific placement range is
            // declared.
            ReflectionUtility.GetField(type, "item_room_placement_range_").SetValue(Find_items_to_build_the_nest_14, find_medicine_item_room_placement_range_);
        }
        {
            var type = All_nest_items_found_home_cutscene_15.GetType();
            ReflectionUtility.GetField(type, "cutscene_").SetValue(All_nest_items_found_home_cutscene_15, nest_created_cutscene_);
            ReflectionUtility.GetField(type, "play_time_").SetValue(All_nest_items_found_home_cutscene_15, DayPassSequenceStateEnum.DayToNight);
            ReflectionUtility.GetField(type, "additional_entities_").SetValue(All_nest_items_found_home_cutscene_15, nest_created_cutscene_additional_entities_);
            // The only state given true for use_last_selected_players_.
            ReflectionUtility.GetField(type, "use_last_selected_players_").SetValue(All_nest_items_found_home_cutscene_15, true);
            ReflectionUtility.GetField(type, "verbose_").SetValue(All_nest_items_found_home_cutscene_15, verbose_);
        }
        {
            var type = Quest_done_16.GetType();
            // The single PEDoneState sets both create_save_record_ and unload_ to true.
            ReflectionUtility.GetField(type, "create_save_record_").SetValue(Quest_done_16, true);
            ReflectionUtility.GetField(type, "unload_").SetValue(Quest_done_16, true);
            ReflectionUtility.GetField(type, "verbose_").SetValue(Quest_done_16, verbose_);
        }
        {
            var type = Last_Medicine_Item_20.GetType();
            ReflectionUtility.GetField(type, "busy_home_").SetValue(Last_Medicine_Item_20, true);
            ReflectionUtility.GetField(type, "inventory_items_").SetValue(Last_Medicine_Item_20, find_last_medicine_inventory_items_);
            ReflectionUtility.GetField(type, "item_target_level_range_").SetValue(Last_Medicine_Item_20, find_last_medicine_item_target_level_range_);
            ReflectionUtility.GetField(type, "optional_item_tile_container_").SetValue(Last_Medicine_Item_20, find_last_medicine_optional_item_tile_container_);
            ReflectionUtility.GetField(type, "objective_text_").SetValue(Last_Medicine_Item_20, "Explore cave to find medical plants for wolf cub");
            ReflectionUtility.GetField(type, "layout_priority_").SetValue(Last_Medicine_Item_20, LayoutChoosePriority.High);
            // Uses its own flag, so toggling the component's verbose_ does not affect this search.
            ReflectionUtility.GetField(type, "verbose_").SetValue(Last_Medicine_Item_20, find_last_medicine_verbose_);
            ReflectionUtility.GetField(type, "required_level_labels_").SetValue(Last_Medicine_Item_20, find_last_medicine_required_level_labels_);
            // Shares the medicine search's placement range with Find_items_to_build_the_nest_14.
            ReflectionUtility.GetField(type, "item_room_placement_range_").SetValue(Last_Medicine_Item_20, find_medicine_item_room_placement_range_);
            ReflectionUtility.GetField(type, "items_found_narration_").SetValue(Last_Medicine_Item_20, find_last_medicine_items_found_narration_);
            ReflectionUtility.GetField(type, "all_items_found_narration_").SetValue(Last_Medicine_Item_20, find_last_medicine_all_items_found_narration_);
        }
        {
            var type = Cub_Idle_22.GetType();
            ReflectionUtility.GetField(type, "use_last_selected_players_").SetValue(Cub_Idle_22, false);
            ReflectionUtility.GetField(type, "additional_entities_").SetValue(Cub_Idle_22, cub_idle_additional_entities_);
            // Fixed at false, so the component's verbose_ never reaches Cub_Idle_22.
            ReflectionUtility.GetField(type, "verbose_").SetValue(Cub_Idle_22, false);
            ReflectionUtility.GetField(type, "start_before_home_day_pass_state_set_").SetValue(Cub_Idle_22, true);
            ReflectionUtility.GetField(type, "day_pass_play_time_").SetValue(Cub_Idle_22, Priterix.Home.DayPassSequenceStateEnum.Morning);
            ReflectionUtility.GetField(type, "start_before_home_start_screen_state_set_").SetValue(Cub_Idle_22, true);
            ReflectionUtility.GetField(type, "start_screen_play_time_").SetValue(Cub_Idle_22, Priterix.Home.StartScreenStateEnum.Morning);
            ReflectionUtility.GetField(type, "sequences_").SetValue(Cub_Idle_22, cub_idle_sequences_);
        }
        {
            var type = Add_Wolfnest_24.GetType();
            // This list is configured separately from Add_Wolf_Entity_entities_, so the two entity
            // steps can add different entities.
            ReflectionUtility.GetField(type, "entities_").SetValue(Add_Wolfnest_24, Add_Wolfnest_entities_);
            ReflectionUtility.GetField(type, "verbose_").SetValue(Add_Wolfnest_24, verbose_);
        }
    }
}
