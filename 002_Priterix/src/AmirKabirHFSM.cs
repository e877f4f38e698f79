/*
 * Builds a hierarchical state machine for one quest and fills each state's private settings just
 * before the machine sets its state. Initialization creates a ROOT state and six quest states,
 * nests them, chains them with transitions in a fixed order, hands ROOT to the machine and then
 * subscribes hfsm_OnBeforeSettingHFSMState. That handler writes this component's inspector values,
 * plus several constants, into named private fields of each state through reflection. Several
 * inspector lists and assets, as well as verbose_, are handed to more than one state, so the
 * states end up sharing them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using Valrarel.Utilities;
using Valrarel.Data;
using Priterix.Utilities;

using ZenraRen;

using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.Smith;

using Priterix.Narrative;

using Priterix.Morta;
using Priterix.Home;
using Valrarel.Handle;
using Valrarel.Spawn;
using Valrarel.Events;

/// <summary>
/// Overrides Initialization from ZenraRen.HFSMComponent; hfsm_ is not declared here, so it comes
/// from that base class. The serialized fields below are grouped by the state they feed, and their
/// prefixes match the state names passed to InitializeStateBasics. They are read only in
/// hfsm_OnBeforeSettingHFSMState.
/// </summary>
public class AmirKabirHFSM : ZenraRen.HFSMComponent {
    /// <summary>
    /// Settings for the Finding_Amir_in_leve_4 state. busy_home_ and cutscene_spawning_tag_ also go
    /// to Miniboss_23, so changing them affects both states.
    /// </summary>
    [SerializeField] private bool Finding_Amir_in_leve_busy_home_;
    [SerializeField] private RoomGeneratorAsset Finding_Amir_in_leve_in_level_cutscene_room_;
    [SerializeField] private RoomPlacementOptionParameters Finding_Amir_in_leve_cutscene_room_placement_;
    [SerializeField] private TagPointAsset Finding_Amir_in_leve_cutscene_spawning_tag_ ;
    [SerializeField] private SequenceAsset Finding_Amir_in_leve_player_wait_sequence_;
    [SerializeField] private SequenceAsset Finding_Amir_in_leve_sequence_;
    [SerializeField] private PrefabHandle Finding_Amir_in_leve_replacement_prefab_;
    /// <summary>
    /// Copied into the verbose_ field of all six quest states, so one inspector toggle controls
    /// them together.
    /// </summary>
    [SerializeField] private bool verbose_;
    /// <summary>
    /// These two lists are assigned by reference to Finding_Amir_in_leve_4, Miniboss_23,
    /// Ostollab_is_Broken_25 and Broken_Cart_in_Level_27. All four states therefore hold the same
    /// list objects, and a change made through any one of them is seen by the others.
    /// </summary>
    [SerializeField] private List<LevelLabelEnum> Finding_Amir_in_leve_required_level_labels_;
    [SerializeField] private List<MortaPlacesEnum> Finding_Amir_in_leve_supported_chapters_;
    /// <summary>
    /// Settings used only by Miniboss_23. That state takes its chapters, labels, busy-home flag and
    /// spawning tag from the Finding_Amir_in_leve_ fields instead.
    /// </summary>
    [SerializeField] private RoomGeneratorAsset Miniboss_in_level_cutscene_room_;
    [SerializeField] private RoomPlacementOptionParameters Miniboss_cutscene_room_placement_;
    [SerializeField] private SequenceAsset Miniboss_player_wait_sequence_;
    [SerializeField] private SequenceAsset Miniboss_sequence_;
    /// <summary>
    /// Passed unchanged to the Miniboss state's on_cutscene_finished_ field.
    /// </summary>
    [SerializeField, ValrarelEvent(typeof(InGameCutsceneLoaderComponent), "sender")] private ValrarelEvent Miniboss_on_cutscene_finished_;
    /// <summary>
    /// Passed to the Miniboss state's room_id_ field.
    /// </summary>
    [SerializeField] private IntDataChannel Miniboss_room_id_;
    /// <summary>
    /// Settings for the escort state Ostollab_is_Broken_25. Each one is written to the state field
    /// with the same name minus the prefix. The target positions, spawn tags and wave assets come
    /// in three parallel sets, numbered 1 to 3 or first to third.
    /// </summary>
    [SerializeField] private SequenceAsset Ostollab_is_Broken_ostollab_sequence_player_wait_;
    [SerializeField] private SequenceAsset Ostollab_is_Broken_ostollab_sequence_;
    [SerializeField] private PrefabHandle Ostollab_is_Broken_ostollab_replacement_;
    [SerializeField] private SequenceAsset Ostollab_is_Broken_victory_sequence_player_wait_;
    [SerializeField] private SequenceAsset Ostollab_is_Broken_victory_sequence_;
    [SerializeField] private PrefabHandle Ostollab_is_Broken_victory_replacement_;
    [SerializeField] private RoomGeneratorAsset Ostollab_is_Broken_cutscene_room_;
    [SerializeField] private RoomGeneratorAsset Ostollab_is_Broken_escort_room_;
    [SerializeField] private PrefabHandle Ostollab_is_Broken_target_1_position_;
    [SerializeField] private PrefabHandle Ostollab_is_Broken_target_2_position_;
    [SerializeField] private PrefabHandle Ostollab_is_Broken_target_3_position_;
    [SerializeField] private TagPointAsset Ostollab_is_Broken_escortee_target_1_spawn_tag_;
    [SerializeField] private TagPointAsset Ostollab_is_Broken_escortee_target_2_spawn_tag_;
    [SerializeField] private TagPointAsset Ostollab_is_Broken_escortee_target_3_spawn_tag_;
    [SerializeField] private EnemySpawnPattern[] Ostollab_is_Broken_escort_room_enemy_patterns_;
    [SerializeField] private WavesDataAsset Ostollab_is_Broken_first_target_waves_data_;
    [SerializeField] private WavesDataAsset Ostollab_is_Broken_second_target_waves_data_;
    [SerializeField] private WavesDataAsset Ostollab_is_Broken_third_target_waves_data_;
    [SerializeField] private PrefabHandle Ostollab_is_Broken_finish_cutscene_loader_;
    /// <summary>
    /// Settings for Broken_Cart_in_Level_27; the handler gives this state its remaining options as
    /// constants.
    /// </summary>
    [SerializeField] private PrefabHandle Broken_Cart_in_Level_object_to_place_;
    [SerializeField] private TagPointAsset Broken_Cart_in_Level_object_spawning_tag_;
    /// <summary>
    /// Settings for the home cutscene state Amir_at_the_Door_28.
    /// </summary>
    [SerializeField] private SequenceAsset Amir_at_the_Door_cutscene_;
    [SerializeField] private DayPassSequenceStateEnum Amir_at_the_Door_play_time_;
    /// <summary>
    /// State objects built in Initialization and kept in fields so the handler can write to them.
    /// They are null until Initialization has run.
    /// </summary>
    private PELevelCutsceneState Finding_Amir_in_leve_4;
    private PELevelCutsceneState Miniboss_23;
    private Assets.SollaDor.AmirKabirEscortState Ostollab_is_Broken_25;
    private PEPutObjectInLevelState Broken_Cart_in_Level_27;
    private PEHomeCutsceneState Amir_at_the_Door_28;
    private PEDoneState Quest_Done_29;
    
    /// <summary>
    /// Builds the tree. ROOT holds Finding_Amir_in_leve_4 (with Miniboss_23 nested inside it),
    /// Ostollab_is_Broken_25, Broken_Cart_in_Level_27, Amir_at_the_Door_28 and Quest_Done_29.
    /// States are created and linked before the transitions that reference them. ROOT is assigned
    /// to pRootState only after the whole tree and every transition exist.
    /// </summary>
    protected override void Initialization() {
        Transform game_object = base.transform;
        // Every state below receives this same transform and machine through
        // InitializeStateBasics.
        hfsm_ = new ZenraRen.HFSM(game_object);
        EmptyState ROOT = new EmptyState();
        // ROOT is numbered -1; each quest state gets the number that ends its field name.
        ROOT.InitializeStateBasics(game_object, hfsm_, -1, "ROOT");
        // ROOT and Finding_Amir_in_leve_4 each call AddParallel once before receiving children,
        // and every AddChild call below uses index 0.
        ROOT.AddParallel();
        Finding_Amir_in_leve_4 = new PELevelCutsceneState();
        Finding_Amir_in_leve_4.InitializeStateBasics(game_object, hfsm_, 4, "Finding Amir in leve");
        Finding_Amir_in_leve_4.AddParallel();
        // Of the states added directly under ROOT, only this one is passed true. Miniboss_23 is
        // also passed true, under its own parent.
        ROOT.AddChild(0, Finding_Amir_in_leve_4, true);
        Miniboss_23 = new PELevelCutsceneState();
        Miniboss_23.InitializeStateBasics(game_object, hfsm_, 23, "Miniboss");
        // Miniboss_23 is a child of Finding_Amir_in_leve_4, not of ROOT, and no transition is
        // added from it.
        Finding_Amir_in_leve_4.AddChild(0, Miniboss_23, true);
        Ostollab_is_Broken_25 = new Assets.SollaDor.AmirKabirEscortState();
        Ostollab_is_Broken_25.InitializeStateBasics(game_object, hfsm_, 25, "Ostollab is Broken");
        ROOT.AddChild(0, Ostollab_is_Broken_25, false);
        Broken_Cart_in_Level_27 = new PEPutObjectInLevelState();
        Broken_Cart_in_Level_27.InitializeStateBasics(game_object, hfsm_, 27, "Broken Cart in Level");
        ROOT.AddChild(0, Broken_Cart_in_Level_27, false);
        Amir_at_the_Door_28 = new PEHomeCutsceneState();
        Amir_at_the_Door_28.InitializeStateBasics(game_object, hfsm_, 28, "Amir at the Door");
        ROOT.AddChild(0, Amir_at_the_Door_28, false);
        Quest_Done_29 = new PEDoneState();
        Quest_Done_29.InitializeStateBasics(game_object, hfsm_, 29, "Quest Done");
        ROOT.AddChild(0, Quest_Done_29, false);
        // The four transitions form a single chain: Finding Amir, then Ostollab is Broken, then
        // Broken Cart, then Amir at the Door, then Quest Done. Each passes null as the fourth
        // argument and an empty condition array. Quest_Done_29 has no outgoing transition, so it
        // ends the chain.
        Finding_Amir_in_leve_4.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Finding_Amir_in_leve_4, 0, null, Ostollab_is_Broken_25, new ZenraRen.ICondition[]{}));
        Ostollab_is_Broken_25.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Ostollab_is_Broken_25, 0, null, Broken_Cart_in_Level_27, new ZenraRen.ICondition[]{}));
        Broken_Cart_in_Level_27.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Broken_Cart_in_Level_27, 0, null, Amir_at_the_Door_28, new ZenraRen.ICondition[]{}));
        Amir_at_the_Door_28.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Amir_at_the_Door_28, 0, null, Quest_Done_29, new ZenraRen.ICondition[]{}));
        ROOT.SetParentParallelIndex(null, 0);
        hfsm_.pRootState = ROOT;
        // Subscribed only after all six state fields are assigned, because the handler
        // dereferences each of them.
        hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
    }

    /// <summary>
    /// Copies configuration into each state's private fields by name through reflection, handling
    /// one state at a time. The field names are plain strings, so the compiler does not catch a
    /// renamed field in a state class. FieldInfo.SetValue throws ArgumentException when a value
    /// cannot be converted to the field's type.
    /// </summary>
    private void hfsm_OnBeforeSettingHFSMState(ZenraRen.HFSM hfsm) {
        // GetType returns the runtime type of the instance, so the fields are looked up on the
        // concrete state class.
        Type finding_amir_in_leve_4_type = Finding_Amir_in_leve_4.GetType();
        System.Reflection.FieldInfo finding_amir_in_leve_4_field;
        
        // busy_home_ comes from the inspector for this state and Miniboss_23. The escort and
        // broken-cart states get fixed values instead.
        finding_amir_in_leve_4_field = ReflectionUtility.GetField(finding_amir_in_leve_4_type, "busy_home_");
        finding_amir_in_leve_4_field.SetValue(Finding_Amir_in_leve_4, Finding_Amir_in_leve_busy_home_);
        
        finding_amir_in_leve_4_field = ReflectionUtility.GetField(finding_amir_in_leve_4_type, "in_level_cutscene_room_");
        finding_amir_in_leve_4_field.SetValue(Finding_Amir_in_leve_4, Finding_Amir_in_leve_in_level_cutscene_room_);
        
        finding_amir_in_leve_4_field = ReflectionUtility.GetField(finding_amir_in_leve_4_type, "cutscene_room_placement_");
        finding_amir_in_leve_4_field.SetValue(Finding_Amir_in_leve_4, Finding_Amir_in_leve_cutscene_room_placement_);
        
        finding_amir_in_leve_4_field = ReflectionUtility.GetField(finding_amir_in_leve_4_type, "cutscene_spawning_tag_");
        finding_amir_in_leve_4_field.SetValue(Finding_Amir_in_leve_4, Finding_Amir_in_leve_cutscene_spawning_tag_);
        
        finding_amir_in_leve_4_field = ReflectionUtility.GetField(finding_amir_in_leve_4_type, "player_wait_sequence_");
        finding_amir_in_leve_4_field.SetValue(Finding_Amir_in_leve_4, Finding_Amir_in_leve_player_wait_sequence_);
        
        finding_amir_in_leve_4_field = ReflectionUtility.GetField(finding_amir_in_leve_4_type, "sequence_");
        finding_amir_in_leve_4_field.SetValue(Finding_Amir_in_leve_4, Finding_Amir_in_leve_sequence_);
        
        finding_amir_in_leve_4_field = ReflectionUtility.GetField(finding_amir_in_leve_4_type, "replacement_prefab_");
        finding_amir_in_leve_4_field.SetValue(Finding_Amir_in_leve_4, Finding_Amir_in_leve_replacement_prefab_);
        
        finding_amir_in_leve_4_field = ReflectionUtility.GetField(finding_amir_in_leve_4_type, "player_trigger_radius_");
        // The trigger radius and offset are fixed here, not exposed in the inspector. Miniboss_23
        // gets the same radius of 8 but a zero offset.
        finding_amir_in_leve_4_field.SetValue(Finding_Amir_in_leve_4, 8f);
        
        finding_amir_in_leve_4_field = ReflectionUtility.GetField(finding_amir_in_leve_4_type, "player_trigger_offset_");
        finding_amir_in_leve_4_field.SetValue(Finding_Amir_in_leve_4, new Vector2(0.69f, -6.53f));
        
        finding_amir_in_leve_4_field = ReflectionUtility.GetField(finding_amir_in_leve_4_type, "verbose_");
        finding_amir_in_leve_4_field.SetValue(Finding_Amir_in_leve_4, verbose_);
        
        // Finding_Amir_in_leve_4 gets LayoutChoosePriority.High, while Miniboss_23 and
        // Broken_Cart_in_Level_27 get VeryHigh.
        finding_amir_in_leve_4_field = ReflectionUtility.GetField(finding_amir_in_leve_4_type, "layout_priority_");
        finding_amir_in_leve_4_field.SetValue(Finding_Amir_in_leve_4, LayoutChoosePriority.High);
        
        finding_amir_in_leve_4_field = ReflectionUtility.GetField(finding_amir_in_leve_4_type, "required_level_labels_");
        finding_amir_in_leve_4_field.SetValue(Finding_Amir_in_leve_4, Finding_Amir_in_leve_required_level_labels_);
        
        // The door is left unlocked for this state, whereas Miniboss_23 sets lock_room_door_ to
        // true. Both states set reveal_room_ and remove_room_splats_ to true.
        finding_amir_in_leve_4_field = ReflectionUtility.GetField(finding_amir_in_leve_4_type, "lock_room_door_");
        finding_amir_in_leve_4_field.SetValue(Finding_Amir_in_leve_4, false);
        
        finding_amir_in_leve_4_field = ReflectionUtility.GetField(finding_amir_in_leve_4_type, "reveal_room_");
        finding_amir_in_leve_4_field.SetValue(Finding_Amir_in_leve_4, true);
        
        finding_amir_in_leve_4_field = ReflectionUtility.GetField(finding_amir_in_leve_4_type, "remove_room_splats_");
        finding_amir_in_leve_4_field.SetValue(Finding_Amir_in_leve_4, true);
        
        finding_amir_in_leve_4_field = ReflectionUtility.GetField(finding_amir_in_leve_4_type, "supported_chapters_");
        finding_amir_in_leve_4_field.SetValue(Finding_Amir_in_leve_4, Finding_Amir_in_leve_supported_chapters_);
        
        // Miniboss_23 reuses the chapters, labels, busy-home flag and spawning tag of
        // Finding_Amir_in_leve_4. It takes its room, placement and both sequences from the
        // Miniboss_ fields.
        Type miniboss_23_type = Miniboss_23.GetType();
        System.Reflection.FieldInfo miniboss_23_field;
        
        miniboss_23_field = ReflectionUtility.GetField(miniboss_23_type, "supported_chapters_");
        miniboss_23_field.SetValue(Miniboss_23, Finding_Amir_in_leve_supported_chapters_);
        
        miniboss_23_field = ReflectionUtility.GetField(miniboss_23_type, "required_level_labels_");
        miniboss_23_field.SetValue(Miniboss_23, Finding_Amir_in_leve_required_level_labels_);
        
        miniboss_23_field = ReflectionUtility.GetField(miniboss_23_type, "busy_home_");
        miniboss_23_field.SetValue(Miniboss_23, Finding_Amir_in_leve_busy_home_);
        
        miniboss_23_field = ReflectionUtility.GetField(miniboss_23_type, "in_level_cutscene_room_");
        miniboss_23_field.SetValue(Miniboss_23, Miniboss_in_level_cutscene_room_);
        
        miniboss_23_field = ReflectionUtility.GetField(miniboss_23_type, "cutscene_room_placement_");
        miniboss_23_field.SetValue(Miniboss_23, Miniboss_cutscene_room_placement_);
        
        miniboss_23_field = ReflectionUtility.GetField(miniboss_23_type, "cutscene_spawning_tag_");
        miniboss_23_field.SetValue(Miniboss_23, Finding_Amir_in_leve_cutscene_spawning_tag_);
        
        miniboss_23_field = ReflectionUtility.GetField(miniboss_23_type, "player_wait_sequence_");
        miniboss_23_field.SetValue(Miniboss_23, Miniboss_player_wait_sequence_);
        
        miniboss_23_field = ReflectionUtility.GetField(miniboss_23_type, "sequence_");
        miniboss_23_field.SetValue(Miniboss_23, Miniboss_sequence_);
        
        miniboss_23_field = ReflectionUtility.GetField(miniboss_23_type, "lock_room_door_");
        miniboss_23_field.SetValue(Miniboss_23, true);
        
        miniboss_23_field = ReflectionUtility.GetField(miniboss_23_type, "reveal_room_");
        miniboss_23_field.SetValue(Miniboss_23, true);
        
        miniboss_23_field = ReflectionUtility.GetField(miniboss_23_type, "remove_room_splats_");
        miniboss_23_field.SetValue(Miniboss_23, true);
        
        miniboss_23_field = ReflectionUtility.GetField(miniboss_23_type, "player_trigger_radius_");
        miniboss_23_field.SetValue(Miniboss_23, 8f);
        
        miniboss_23_field = ReflectionUtility.GetField(miniboss_23_type, "player_trigger_offset_");
        miniboss_23_field.SetValue(Miniboss_23, new Vector2(0f, 0f));
        
        miniboss_23_field = ReflectionUtility.GetField(miniboss_23_type, "layout_priority_");
        miniboss_23_field.SetValue(Miniboss_23, LayoutChoosePriority.VeryHigh);
        
        miniboss_23_field = ReflectionUtility.GetField(miniboss_23_type, "on_cutscene_finished_");
        miniboss_23_field.SetValue(Miniboss_23, Miniboss_on_cutscene_finished_);
        
        miniboss_23_field = ReflectionUtility.GetField(miniboss_23_type, "verbose_");
        miniboss_23_field.SetValue(Miniboss_23, verbose_);
        
        miniboss_23_field = ReflectionUtility.GetField(miniboss_23_type, "room_id_");
        miniboss_23_field.SetValue(Miniboss_23, Miniboss_room_id_);
        
        // The escort state has busy_home_ fixed to false. It receives its chapters and labels from
        // the shared Finding_Amir_in_leve_ lists.
        Type ostollab_is_broken_25_type = Ostollab_is_Broken_25.GetType();
        System.Reflection.FieldInfo ostollab_is_broken_25_field;
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "supported_chapters_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Finding_Amir_in_leve_supported_chapters_);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "required_level_labels_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Finding_Amir_in_leve_required_level_labels_);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "busy_home_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, false);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "verbose_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, verbose_);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "ostollab_sequence_player_wait_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Ostollab_is_Broken_ostollab_sequence_player_wait_);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "ostollab_sequence_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Ostollab_is_Broken_ostollab_sequence_);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "ostollab_replacement_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Ostollab_is_Broken_ostollab_replacement_);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "victory_sequence_player_wait_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Ostollab_is_Broken_victory_sequence_player_wait_);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "victory_sequence_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Ostollab_is_Broken_victory_sequence_);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "victory_replacement_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Ostollab_is_Broken_victory_replacement_);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "cutscene_room_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Ostollab_is_Broken_cutscene_room_);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "escort_room_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Ostollab_is_Broken_escort_room_);
        
        // Each numbered inspector field goes to the state field with the same number, so the sets
        // stay aligned by number.
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "target_1_position_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Ostollab_is_Broken_target_1_position_);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "target_2_position_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Ostollab_is_Broken_target_2_position_);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "target_3_position_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Ostollab_is_Broken_target_3_position_);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "escortee_target_1_spawn_tag_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Ostollab_is_Broken_escortee_target_1_spawn_tag_);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "escortee_target_2_spawn_tag_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Ostollab_is_Broken_escortee_target_2_spawn_tag_);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "escortee_target_3_spawn_tag_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Ostollab_is_Broken_escortee_target_3_spawn_tag_);
        
        // The enemy pattern array is assigned by reference, like the shared lists.
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "escort_room_enemy_patterns_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Ostollab_is_Broken_escort_room_enemy_patterns_);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "first_target_waves_data_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Ostollab_is_Broken_first_target_waves_data_);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "second_target_waves_data_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Ostollab_is_Broken_second_target_waves_data_);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "third_target_waves_data_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Ostollab_is_Broken_third_target_waves_data_);
        
        ostollab_is_broken_25_field = ReflectionUtility.GetField(ostollab_is_broken_25_type, "finish_cutscene_loader_");
        ostollab_is_broken_25_field.SetValue(Ostollab_is_Broken_25, Ostollab_is_Broken_finish_cutscene_loader_);
        
        // Broken_Cart_in_Level_27 gets busy_home_ fixed to true, place_in_generated_room_ set to
        // false and objective_text_ set to an empty string. It also receives the shared chapters
        // and labels.
        Type broken_cart_in_level_27_type = Broken_Cart_in_Level_27.GetType();
        System.Reflection.FieldInfo broken_cart_in_level_27_field;
        
        broken_cart_in_level_27_field = ReflectionUtility.GetField(broken_cart_in_level_27_type, "object_to_place_");
        broken_cart_in_level_27_field.SetValue(Broken_Cart_in_Level_27, Broken_Cart_in_Level_object_to_place_);
        
        broken_cart_in_level_27_field = ReflectionUtility.GetField(broken_cart_in_level_27_type, "supported_chapters_");
        broken_cart_in_level_27_field.SetValue(Broken_Cart_in_Level_27, Finding_Amir_in_leve_supported_chapters_);
        
        broken_cart_in_level_27_field = ReflectionUtility.GetField(broken_cart_in_level_27_type, "required_level_labels_");
        broken_cart_in_level_27_field.SetValue(Broken_Cart_in_Level_27, Finding_Amir_in_leve_required_level_labels_);
        
        broken_cart_in_level_27_field = ReflectionUtility.GetField(broken_cart_in_level_27_type, "busy_home_");
        broken_cart_in_level_27_field.SetValue(Broken_Cart_in_Level_27, true);
        
        broken_cart_in_level_27_field = ReflectionUtility.GetField(broken_cart_in_level_27_type, "objective_text_");
        broken_cart_in_level_27_field.SetValue(Broken_Cart_in_Level_27, "");
        
        broken_cart_in_level_27_field = ReflectionUtility.GetField(broken_cart_in_level_27_type, "layout_priority_");
        broken_cart_in_level_27_field.SetValue(Broken_Cart_in_Level_27, LayoutChoosePriority.VeryHigh);
        
        broken_cart_in_level_27_field = ReflectionUtility.GetField(broken_cart_in_level_27_type, "object_spawning_tag_");
        broken_cart_in_level_27_field.SetValue(Broken_Cart_in_Level_27, Broken_Cart_in_Level_object_spawning_tag_);
        
        broken_cart_in_level_27_field = ReflectionUtility.GetField(broken_cart_in_level_27_type, "place_in_generated_room_");
        broken_cart_in_level_27_field.SetValue(Broken_Cart_in_Level_27, false);
        
        broken_cart_in_level_27_field = ReflectionUtility.GetField(broken_cart_in_level_27_type, "verbose_");
        broken_cart_in_level_27_field.SetValue(Broken_Cart_in_Level_27, verbose_);
        
        // The home cutscene state takes its sequence and play time from the inspector, with
        // use_last_selected_players_ fixed to false.
        Type amir_at_the_door_28_type = Amir_at_the_Door_28.GetType();
        System.Reflection.FieldInfo amir_at_the_door_28_field;
        
        amir_at_the_door_28_field = ReflectionUtility.GetField(amir_at_the_door_28_type, "cutscene_");
        amir_at_the_door_28_field.SetValue(Amir_at_the_Door_28, Amir_at_the_Door_cutscene_);
        
        amir_at_the_door_28_field = ReflectionUtility.GetField(amir_at_the_door_28_type, "play_time_");
        amir_at_the_door_28_field.SetValue(Amir_at_the_Door_28, Amir_at_the_Door_play_time_);
        
        amir_at_the_door_28_field = ReflectionUtility.GetField(amir_at_the_door_28_type, "use_last_selected_players_");
        amir_at_the_door_28_field.SetValue(Amir_at_the_Door_28, false);
        
        amir_at_the_door_28_field = ReflectionUtility.GetField(amir_at_the_door_28_type, "verbose_");
        amir_at_the_door_28_field.SetValue(Amir_at_the_Door_28, verbose_);
        
        // The final state gets create_save_record_ and unload_ both fixed to true. ROOT, an
        // EmptyState, receives no values at all in this handler.
        Type quest_done_29_type = Quest_Done_29.GetType();
        System.Reflection.FieldInfo quest_done_29_field;
        
        quest_done_29_field = ReflectionUtility.GetField(quest_done_29_type, "create_save_record_");
        quest_done_29_field.SetValue(Quest_Done_29, true);
        
        quest_done_29_field = ReflectionUtility.GetField(quest_done_29_type, "unload_");
        quest_done_29_field.SetValue(Quest_Done_29, true);
        
        quest_done_29_field = ReflectionUtility.GetField(quest_done_29_type, "verbose_");
        quest_done_29_field.SetValue(Quest_Done_29, verbose_);
        
    }
}
