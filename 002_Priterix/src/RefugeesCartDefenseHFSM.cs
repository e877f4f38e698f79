/*
 * Builds in code the hierarchical state machine for the refugees cart defense event and configures
 * its custom states. Initialization creates a parallel root holding Fail, Parent and Done. Parent
 * is itself parallel and contains Cutscene, which is initial, and Fight. The transitions run
 * Cutscene to Fight to Done, plus Parent to Fail. Just before the machine's state is set,
 * hfsm_OnBeforeSettingHFSMState copies inspector values and fixed settings into private fields of
 * the three custom states by field name. Those names must therefore match the fields declared on
 * PEDoneState and PELevelCutsceneState.
 */
using UnityEngine;
using System.Collections.Generic;
using Valrarel;
using Valrarel.Utilities;
using Valrarel.Handle;
using ZenraRen;
using Valrarel.Events;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Enemy;
using Priterix.King;
using Priterix.Narrative;
using Priterix.Utilities;
using Priterix.SollaDor;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.Morta;
using Priterix.Player;
	
	
public class RefugeesCartDefenseHFSM : HFSMComponent {
    #region Inspector
    [SerializeField]
    private bool verbose_;
    [SerializeField]
    private RoomGeneratorAsset cutscene_in_level_cutscene_room_;
    [SerializeField]
    private RoomPlacementOptionParameters cutscene_cutscene_room_placement_;
    [SerializeField]
    private TagPointAsset cutscene_cutscene_spawning_tag_;
    [SerializeField]
    private SequenceAsset cutscene_player_wait_sequence_;
    [SerializeField]
    private SequenceAsset cutscene_sequence_;
    [SerializeField]
    private PrefabHandle cutscene_replacement_prefab_;
    [SerializeField]
    private List<LevelLabelEnum> cutscene_required_level_labels_;
    [SerializeField]
    private List<MortaPlacesEnum> cutscene_supported_chapters_;
    /// <summary>
    /// Declared with an InGameCutsceneLoaderComponent "sender" argument and passed unchanged into
    /// the cutscene state's on_cutscene_finished_ field.
    /// </summary>
    [SerializeField, ValrarelEvent(typeof(InGameCutsceneLoaderComponent), "sender")]
    private ValrarelEvent Cutscene_on_cutscene_finished_;
    #endregion
    #region Pure Virtual Overrides
    protected override void Initialization() {
        Transform owner = base.transform;
        hfsm_ = new HFSM(owner);
        // The root gets id -1 and one parallel slot; every child below is added to slot 0.
        EmptyState state2 = new EmptyState();
        ((State)state2).InitializeStateBasics(owner, hfsm_, -1, "ROOT");
        ((State)state2).AddParallel();
        // Fail is a non-initial child of the root, reached only through the transition from
        // Parent.
        Fail_21 = new PEDoneState();
        ((State)Fail_21).InitializeStateBasics(owner, hfsm_, 21, "Fail");
        ((State)state2).AddChild(0, (State)Fail_21, false);
        // Parent is the initial child of the root, so the machine starts inside it.
        EmptyState state4 = new EmptyState();
        ((State)state4).InitializeStateBasics(owner, hfsm_, 23, "Parent");
        ((State)state4).AddParallel();
        ((State)state2).AddChild(0, (State)state4, true);
        // Cutscene is the initial state within Parent, and Fight is added as a non-initial
        // sibling.
        Cutscene_20 = new PELevelCutsceneState();
        ((State)Cutscene_20).InitializeStateBasics(owner, hfsm_, 20, "Cutscene");
        ((State)state4).AddChild(0, (State)Cutscene_20, true);
        EmptyState state7 = new EmptyState();
        ((State)state7).InitializeStateBasics(owner, hfsm_, 22, "Fight");
        ((State)state4).AddChild(0, (State)state7, false);
        // Done sits beside Fail under the root, so reaching it leaves Parent.
        Done_24 = new PEDoneState();
        ((State)Done_24).InitializeStateBasics(owner, hfsm_, 24, "Done");
        ((State)state2).AddChild(0, (State)Done_24, false);
        ((State)state4).AddTransition(new TransitionComponent(hfsm_, (State)state4, 3, null, (State)Fail_21, 
            new ICondition[0]));
        // Each of the three transitions is built with an empty condition array.
        Cutscene_20.AddTransition(new TransitionComponent(hfsm_, (State)Cutscene_20, 0, null, (State)state7, 
            new ICondition[0]));
        ((State)state7).AddTransition(new TransitionComponent(hfsm_, (State)state7, 0, null, (State)Done_24, 
            new ICondition[0]));
        ((State)state2).SetParentParallelIndex(null, 0);
        // The root is assigned only after the whole tree and its transitions are built.
        hfsm_.pRootState = (State)state2;
        // Subscribed last, once Fail_21, Cutscene_20 and Done_24 exist, because the handler
        // dereferences all three.
        hfsm_.OnBeforeSettingHFSMState += new HFSMDelegate(hfsm_OnBeforeSettingHFSMState);
    }
    private void hfsm_OnBeforeSettingHFSMState(HFSM hfsm) {
        System.Type fail__type = Fail_21.GetType();
        // Fail writes no save record, while Done does; both unload.
        ReflectionUtility.GetField(fail__type, "create_save_record_").SetValue(Fail_21, false);
        ReflectionUtility.GetField(fail__type, "unload_").SetValue(Fail_21, true);
        ReflectionUtility.GetField(fail__type, "verbose_").SetValue(Fail_21, verbose_);
        System.Type cutscene__type = Cutscene_20.GetType();
        // Uses the same trigger radius and offset and the same High priority as the procedural
        // event class. It also disables the busy home and room door locking, and enables room
        // reveal and splat removal.
        ReflectionUtility.GetField(cutscene__type, "busy_home_").SetValue(Cutscene_20, false);
        ReflectionUtility.GetField(cutscene__type, "in_level_cutscene_room_").SetValue(Cutscene_20, cutscene_in_level_cutscene_room_);
        ReflectionUtility.GetField(cutscene__type, "cutscene_room_placement_").SetValue(Cutscene_20, cutscene_cutscene_room_placement_);
        ReflectionUtility.GetField(cutscene__type, "cutscene_spawning_tag_").SetValue(Cutscene_20, cutscene_cutscene_spawning_tag_);
        ReflectionUtility.GetField(cutscene__type, "player_wait_sequence_").SetValue(Cutscene_20, cutscene_player_wait_sequence_);
        ReflectionUtility.GetField(cutscene__type, "sequence_").SetValue(Cutscene_20, cutscene_sequence_);
        ReflectionUtility.GetField(cutscene__type, "replacement_prefab_").SetValue(Cutscene_20, cutscene_replacement_prefab_);
        ReflectionUtility.GetField(cutscene__type, "player_trigger_radius_").SetValue(Cutscene_20, 6.8f);
        ReflectionUtility.GetField(cutscene__type, "player_trigger_offset_").SetValue(Cutscene_20, new Vector2(13.73f, -2.55f));
        ReflectionUtility.GetField(cutscene__type, "verbose_").SetValue(Cutscene_20, verbose_);
        ReflectionUtility.GetField(cutscene__type, "layout_priority_").SetValue(Cutscene_20, LayoutChoosePriority.High);
        ReflectionUtility.GetField(cutscene__type, "required_level_labels_").SetValue(Cutscene_20, cutscene_required_level_labels_);
        ReflectionUtility.GetField(cutscene__type, "lock_room_door_").SetValue(Cutscene_20, false);
        ReflectionUtility.GetField(cutscene__type, "reveal_room_").SetValue(Cutscene_20, true);
        ReflectionUtility.GetField(cutscene__type, "remove_room_splats_").SetValue(Cutscene_20, true);
        ReflectionUtility.GetField(cutscene__type, "supported_chapters_").SetValue(Cutscene_20, cutscene_supported_chapters_);
        ReflectionUtility.GetField(cutscene__type, "on_cutscene_finished_").SetValue(Cutscene_20, Cutscene_on_cutscene_finished_);
        System.Type done__type = Done_24.GetType();
        // Only the Done state creates a save record, which marks the event as completed.
        ReflectionUtility.GetField(done__type, "create_save_record_").SetValue(Done_24, true);
        ReflectionUtility.GetField(done__type, "unload_").SetValue(Done_24, true);
        ReflectionUtility.GetField(done__type, "verbose_").SetValue(Done_24, verbose_);
    }
    #region Custom States
    /// <summary>
    /// Assigned in Initialization and read by the reflection handler to configure each state.
    /// </summary>
    PEDoneState Fail_21;
    PELevelCutsceneState Cutscene_20;
    PEDoneState Done_24;
    #endregion
    #endregion
}
