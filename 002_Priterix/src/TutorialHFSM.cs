/*
 * Builds a tutorial state machine and fills its states with settings from the Inspector.
 * Initialization creates the state tree. Under ROOT, a container state runs three regions side by
 * side: one for tutorial popups, one for a chain of path-unblocking steps, and one for
 * checkpoints. A TUTORIAL_END event moves from that container to an unloading state. Each state
 * has a number id and a display name, and each transition is keyed by an event-enum value. When
 * the HFSM raises OnBeforeSettingHFSMState, hfsm_OnBeforeSettingHFSMState copies the serialized
 * fields into private fields of the state objects through reflection, by field name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZenraRen;
using Valrarel.Utilities;
using Valrarel.Events;
using Valrarel.FMOD;
using Priterix.Tutorial;
using Priterix.Utilities;

/// <summary>
/// The hfsm_ field assigned in Initialization is not declared here, so it comes from HFSMComponent.
/// This class only builds the tree and supplies the state data.
/// </summary>
public class TutorialHFSM : HFSMComponent
{
  /// <summary>
  /// Each popup state gets four values: a keyboard text and sprite, and a joystick text and sprite.
  /// The handler writes them into that state's keyboard_text_, keyboard_sprite_, joystick_text_ and
  /// joystick_sprite_ fields. Which pair is shown is decided inside the state classes.
  /// </summary>
  [SerializeField][Multiline] private string move_tutorial_keyboard_text_;
  [SerializeField] private Sprite move_tutorial_keyboard_sprite_;
  [SerializeField][Multiline] private string move_tutorial_joystick_text_;
  [SerializeField] private Sprite move_tutorial_joystick_sprite_;
  [SerializeField][Multiline] private string attack_tutorial_keyboard_text_;
  [SerializeField] private Sprite attack_tutorial_keyboard_sprite_;
  [SerializeField][Multiline] private string attack_tutorial_joystick_text_;
  [SerializeField] private Sprite attack_tutorial_joystick_sprite_;
  [SerializeField][Multiline] private string roll_tutorial_keyboard_text_;
  [SerializeField] private Sprite roll_tutorial_keyboard_sprite_;
  [SerializeField][Multiline] private string roll_tutorial_joystick_text_;
  [SerializeField] private Sprite roll_tutorial_joystick_sprite_;
  [SerializeField][Multiline] private string rune_tutorial_keyboard_text_;
  [SerializeField] private Sprite rune_tutorial_keyboard_sprite_;
  [SerializeField][Multiline] private string rune_tutorial_joystick_text_;
  [SerializeField] private Sprite rune_tutorial_joystick_sprite_;
  /// <summary>
  /// This goes only to the rune popup state, as its rune_narration_ field.
  /// </summary>
  [SerializeField] private FMODEvent Rune_Tutorial_rune_narration_;
  [SerializeField][Multiline] private string interact_tutorial_keyboard_text_;
  [SerializeField] private Sprite interact_tutorial_keyboard_sprite_;
  [SerializeField][Multiline] private string interact_tutorial_joystick_text_;
  [SerializeField] private Sprite interact_tutorial_joystick_sprite_;
  [SerializeField][Multiline] private string shrine_tutorial_keyboard_text_;
  [SerializeField] private Sprite shrine_tutorial_keyboard_sprite_;
  [SerializeField][Multiline] private string shrine_tutorial_joystick_text_;
  [SerializeField] private Sprite shrine_tutorial_joystick_sprite_;
  /// <summary>
  /// These three narration events go to the shrine popup state as shrine_gain_narration_,
  /// no_soul_narration_ and soul_gain_narration_.
  /// </summary>
  [SerializeField] private FMODEvent Shrine_Tutorial_shrine_gain_narration_;
  [SerializeField] private FMODEvent Shrine_Tutorial_no_soul_narration_;
  [SerializeField] private FMODEvent Shrine_Tutorial_soul_gain_narration_;
  [SerializeField][Multiline] private string shield_tutorial_keyboard_text_;
  [SerializeField] private Sprite shield_tutorial_keyboard_sprite_;
  [SerializeField][Multiline] private string shield_tutorial_joystick_text_;
  [SerializeField] private Sprite shield_tutorial_joystick_sprite_;
  [SerializeField][Multiline] private string relic_tutorial_keyboard_text_;
  [SerializeField] private Sprite relic_tutorial_keyboard_sprite_;
  [SerializeField][Multiline] private string relic_tutorial_joystick_text_;
  [SerializeField] private Sprite relic_tutorial_joystick_sprite_;
  [SerializeField] private FMODEvent Relic_Tutorial_divine_relic_use_narration_;
  /// <summary>
  /// The handler gives this one list object to all seven path-unblocking states. Each state gets a
  /// different index_ from 0 to 6, so the list needs at least seven entries if the states use that
  /// index on it.
  /// </summary>
  [SerializeField] private List<Animator> block_path_animators_;
  /// <summary>
  /// This goes only to the fifth unblocking state, the TutorialRelicUnblockPathState, as
  /// divine_relic_gather_narration_.
  /// </summary>
  [SerializeField] private FMODEvent Paths_unblocked_5_divine_relic_gather_narration_;
  /// <summary>
  /// The cutscene, the on-enter event below and tutorial_manager_ are copied into the No Checkpoint
  /// state.
  /// </summary>
  [SerializeField] private InGameCutsceneLoaderComponent no_checkpoint_cutscene_;
  /// <summary>
  /// The attribute names TutorialNoCheckpointState and "sender". The event itself is handed to that
  /// state's on_enter_ field by the handler.
  /// </summary>
  [SerializeField][ValrarelEvent(typeof(TutorialNoCheckpointState), "sender")] private ValrarelEvent no_checkpoint_on_enter_;
  [SerializeField] private TutorialManager tutorial_manager_;
  /// <summary>
  /// The start checkpoint's spawn transform, its objects and behaviours to disable, and its
  /// on-enter event all go to Start_Checkpoint_33. The block-pass fields below fill the same field
  /// names on Block_Pass_Checkpoint_34.
  /// </summary>
  [SerializeField] private Transform start_checkpoint_spawn_pos_;
  [SerializeField] private List<GameObject> start_checkpoint_objects_to_disable_;
  [SerializeField] private List<Behaviour> start_checkpoint_components_to_disable_;
  /// <summary>
  /// One ambient event value is given to both checkpoint states as ambient_event_.
  /// </summary>
  [SerializeField] private FMODEvent ambient_fmod_event_;
  [SerializeField][ValrarelEvent(typeof(TutorialCheckpointState), "sender")] private ValrarelEvent start_checkpoint_on_enter_;
  /// <summary>
  /// These mirror the start-checkpoint fields, for the second checkpoint state.
  /// </summary>
  [SerializeField] private Transform block_pass_checkpoint_spawn_pos_;
  [SerializeField] private List<GameObject> block_pass_checkpoint_objects_to_disable_;
  [SerializeField] private List<Behaviour> block_pass_checkpoint_components_to_disable_;
  [SerializeField][ValrarelEvent(typeof(TutorialCheckpointState), "sender")] private ValrarelEvent block_pass_checkpoint_on_enter_;


  /// <summary>
  /// The states that get data from the handler are kept as fields, because the handler runs after
  /// Initialization returns. Idle, State29, All paths blocked and Unloading are locals, since
  /// nothing reads them later. The number suffix matches the id passed to InitializeStateBasics,
  /// not the order of declaration; for example, Rune is 16 and Roll is 17.
  /// </summary>
  private TutorialMovePopupState Move_Tutorial_14;
  private TutorialAttackPopupState Attack_Tutorial_15;
  private TutorialRollPopupState Roll_Tutorial_17;
  private TutorialRunePopupState Rune_Tutorial_16;
  private TutorialPopupState Interact_Tutorial_18;
  private TutorialShrinePopupState Shrine_Tutorial_19;
  private TutorialShieldPopupState Shield_Tutorial_21;
  private TutorialRelicPopupState Relic_Tutorial_22;
  /// <summary>
  /// There are seven unblocking states, advanced one by one by the transitions set up in
  /// Initialization. Their ids (24 to 31, without 29) do not match the index_ they receive (0 to
  /// 6).
  /// </summary>
  private TutorialUnblockPathState Paths_unblocked_1_24;
  private TutorialUnblockPathState Paths_unblocked_2_25;
  private TutorialUnblockPathState Paths_unblocked_3_26;
  private TutorialUnblockPathState Paths_unblocked_4_27;
  private TutorialRelicUnblockPathState Paths_unblocked_5_28;
  private TutorialUnblockPathState Paths_unblocked_6_30;
  private TutorialUnblockPathState Paths_unblocked_7_31;
  /// <summary>
  /// The checkpoint region uses the same CHECKPOINT_REACHED event for both of its forward steps.
  /// </summary>
  private TutorialNoCheckpointState No_Checkpoint_32;
  private TutorialCheckpointState Start_Checkpoint_33;
  private TutorialCheckpointState Block_Pass_Checkpoint_34;

  /// <summary>
  /// The order matters: every state is created and attached before any transition names it as a
  /// target. ROOT is set as pRootState only after the whole tree and its transitions exist. The
  /// handler is subscribed last.
  /// </summary>
  protected override void Initialization()
  {
    Transform owner = transform;
    // The owner transform is passed to the HFSM and to every state, so all of them share this
    // GameObject's transform.
    hfsm_ = new HFSM(owner);

    // ROOT gets id -1 and a single parallel region. Its two children, State29 and Unloading, both
    // sit in region 0, so only one of them is active at a time.
    EmptyState ROOT = new EmptyState();
    ROOT.InitializeStateBasics(owner, hfsm_, -1, "ROOT");
    ROOT.AddParallel();

      // State29 opens three regions. The first argument of AddChild below picks the region: 0 for
      // popups, 1 for path unblocking, 2 for checkpoints. Each region has its own initial child,
      // so all three run at once while State29 is active.
      EmptyState State29 = new EmptyState();
      State29.InitializeStateBasics(owner, hfsm_, 29, "State29");
      State29.AddParallel();
      State29.AddParallel();
      State29.AddParallel();
      ROOT.AddChild(0, State29, is_initial: true);

        // Idle is the initial popup state. From here each *_POPUP event leads to its matching
        // popup.
        EmptyState Idle_13 = new EmptyState();
        Idle_13.InitializeStateBasics(owner, hfsm_, 13, "Idle");
        State29.AddChild(0, Idle_13, is_initial: true);

        // The popup states hold no data at this point. Their texts, sprites and narrations arrive
        // later through hfsm_OnBeforeSettingHFSMState.
        Move_Tutorial_14 = new TutorialMovePopupState();
        Move_Tutorial_14.InitializeStateBasics(owner, hfsm_, 14, "Move Tutorial");
        State29.AddChild(0, Move_Tutorial_14);

        Attack_Tutorial_15 = new TutorialAttackPopupState();
        Attack_Tutorial_15.InitializeStateBasics(owner, hfsm_, 15, "Attack Tutorial");
        State29.AddChild(0, Attack_Tutorial_15);

        Roll_Tutorial_17 = new TutorialRollPopupState();
        Roll_Tutorial_17.InitializeStateBasics(owner, hfsm_, 17, "Roll Tutorial");
        State29.AddChild(0, Roll_Tutorial_17);

        // Rune is created after Roll, but both live in region 0. Only the transitions decide the
        // order in which they can be reached.
        Rune_Tutorial_16 = new TutorialRunePopupState();
        Rune_Tutorial_16.InitializeStateBasics(owner, hfsm_, 16, "Rune Tutorial");
        State29.AddChild(0, Rune_Tutorial_16);

        // Interact uses the base TutorialPopupState rather than a subclass. Its fields are still
        // found by name, because the handler looks them up on the runtime type.
        Interact_Tutorial_18 = new TutorialPopupState();
        Interact_Tutorial_18.InitializeStateBasics(owner, hfsm_, 18, "Interact Tutorial");
        State29.AddChild(0, Interact_Tutorial_18);

        Shrine_Tutorial_19 = new TutorialShrinePopupState();
        Shrine_Tutorial_19.InitializeStateBasics(owner, hfsm_, 19, "Shrine Tutorial");
        State29.AddChild(0, Shrine_Tutorial_19);

        Shield_Tutorial_21 = new TutorialShieldPopupState();
        Shield_Tutorial_21.InitializeStateBasics(owner, hfsm_, 21, "Shield Tutorial");
        State29.AddChild(0, Shield_Tutorial_21);

        Relic_Tutorial_22 = new TutorialRelicPopupState();
        Relic_Tutorial_22.InitializeStateBasics(owner, hfsm_, 22, "Relic Tutorial");
        State29.AddChild(0, Relic_Tutorial_22);

        // All paths blocked is the initial state of region 1. It leaves only on UNBLOCK_PASS.
        EmptyState All_paths_blocked_23 = new EmptyState();
        All_paths_blocked_23.InitializeStateBasics(owner, hfsm_, 23, "All paths blocked");
        State29.AddChild(1, All_paths_blocked_23, is_initial: true);

        // Each unblocking state is identical except for the index_ it receives from the handler.
        // Paths unblocked 5 is a different subclass that also takes a narration.
        Paths_unblocked_1_24 = new TutorialUnblockPathState();
        Paths_unblocked_1_24.InitializeStateBasics(owner, hfsm_, 24, "Paths unblocked 1");
        State29.AddChild(1, Paths_unblocked_1_24);

        Paths_unblocked_2_25 = new TutorialUnblockPathState();
        Paths_unblocked_2_25.InitializeStateBasics(owner, hfsm_, 25, "Paths unblocked 2");
        State29.AddChild(1, Paths_unblocked_2_25);

        Paths_unblocked_3_26 = new TutorialUnblockPathState();
        Paths_unblocked_3_26.InitializeStateBasics(owner, hfsm_, 26, "Paths unblocked 3");
        State29.AddChild(1, Paths_unblocked_3_26);

        Paths_unblocked_4_27 = new TutorialUnblockPathState();
        Paths_unblocked_4_27.InitializeStateBasics(owner, hfsm_, 27, "Paths unblocked 4");
        State29.AddChild(1, Paths_unblocked_4_27);

        // This is the only TutorialRelicUnblockPathState. The handler sets one extra field on it,
        // divine_relic_gather_narration_.
        Paths_unblocked_5_28 = new TutorialRelicUnblockPathState();
        Paths_unblocked_5_28.InitializeStateBasics(owner, hfsm_, 28, "Paths unblocked 5");
        State29.AddChild(1, Paths_unblocked_5_28);

        Paths_unblocked_6_30 = new TutorialUnblockPathState();
        Paths_unblocked_6_30.InitializeStateBasics(owner, hfsm_, 30, "Paths unblocked 6");
        State29.AddChild(1, Paths_unblocked_6_30);

        Paths_unblocked_7_31 = new TutorialUnblockPathState();
        Paths_unblocked_7_31.InitializeStateBasics(owner, hfsm_, 31, "Paths unblocked 7");
        State29.AddChild(1, Paths_unblocked_7_31);

        // No Checkpoint is the initial state of region 2. Start and Block Pass Checkpoint are
        // reached in that order.
        No_Checkpoint_32 = new TutorialNoCheckpointState();
        No_Checkpoint_32.InitializeStateBasics(owner, hfsm_, 32, "No Checkpoint");
        State29.AddChild(2, No_Checkpoint_32, is_initial: true);

        Start_Checkpoint_33 = new TutorialCheckpointState();
        Start_Checkpoint_33.InitializeStateBasics(owner, hfsm_, 33, "Start Checkpoint");
        State29.AddChild(2, Start_Checkpoint_33);

        Block_Pass_Checkpoint_34 = new TutorialCheckpointState();
        Block_Pass_Checkpoint_34.InitializeStateBasics(owner, hfsm_, 34, "Block Pass Checkpoint");
        State29.AddChild(2, Block_Pass_Checkpoint_34);

      // Unloading is a sibling of State29 with is_initial false. It is only entered through the
      // TUTORIAL_END transition declared on State29.
      EmptyState Unloading_36 = new EmptyState();
      Unloading_36.InitializeStateBasics(owner, hfsm_, 36, "Unloading");
      ROOT.AddChild(0, Unloading_36, is_initial: false);

    // Every popup state has an ESCAPE transition back to Idle. From Idle any popup can be opened
    // by its own event.
    Move_Tutorial_14.AddTransition(new TransitionComponent(hfsm_, Move_Tutorial_14, (int)TutorialHFSMProjectSettings_EventsEnum.ESCAPE, null, Idle_13));

    // Idle has one outgoing transition for each of the eight popup events, so any popup can be
    // opened from Idle.
    Idle_13.AddTransition(new TransitionComponent(hfsm_, Idle_13, (int)TutorialHFSMProjectSettings_EventsEnum.RUNE_POPUP, null, Rune_Tutorial_16));
    Idle_13.AddTransition(new TransitionComponent(hfsm_, Idle_13, (int)TutorialHFSMProjectSettings_EventsEnum.ATTACK_POPUP, null, Attack_Tutorial_15));
    Idle_13.AddTransition(new TransitionComponent(hfsm_, Idle_13, (int)TutorialHFSMProjectSettings_EventsEnum.MOVE_POPUP, null, Move_Tutorial_14));

    Attack_Tutorial_15.AddTransition(new TransitionComponent(hfsm_, Attack_Tutorial_15, (int)TutorialHFSMProjectSettings_EventsEnum.ESCAPE, null, Idle_13));
    Rune_Tutorial_16.AddTransition(new TransitionComponent(hfsm_, Rune_Tutorial_16, (int)TutorialHFSMProjectSettings_EventsEnum.ESCAPE, null, Idle_13));

    Idle_13.AddTransition(new TransitionComponent(hfsm_, Idle_13, (int)TutorialHFSMProjectSettings_EventsEnum.ROLL_POPUP, null, Roll_Tutorial_17));

    Roll_Tutorial_17.AddTransition(new TransitionComponent(hfsm_, Roll_Tutorial_17, (int)TutorialHFSMProjectSettings_EventsEnum.ESCAPE, null, Idle_13));

    Idle_13.AddTransition(new TransitionComponent(hfsm_, Idle_13, (int)TutorialHFSMProjectSettings_EventsEnum.INTERACT_POPUP, null, Interact_Tutorial_18));

    Interact_Tutorial_18.AddTransition(new TransitionComponent(hfsm_, Interact_Tutorial_18, (int)TutorialHFSMProjectSettings_EventsEnum.ESCAPE, null, Idle_13));

    Idle_13.AddTransition(new TransitionComponent(hfsm_, Idle_13, (int)TutorialHFSMProjectSettings_EventsEnum.SHRINE_POPUP, null, Shrine_Tutorial_19));

    Shrine_Tutorial_19.AddTransition(new TransitionComponent(hfsm_, Shrine_Tutorial_19, (int)TutorialHFSMProjectSettings_EventsEnum.ESCAPE, null, Idle_13));

    Idle_13.AddTransition(new TransitionComponent(hfsm_, Idle_13, (int)TutorialHFSMProjectSettings_EventsEnum.SHIELD_POPUP, null, Shield_Tutorial_21));

    Shield_Tutorial_21.AddTransition(new TransitionComponent(hfsm_, Shield_Tutorial_21, (int)TutorialHFSMProjectSettings_EventsEnum.ESCAPE, null, Idle_13));

    Idle_13.AddTransition(new TransitionComponent(hfsm_, Idle_13, (int)TutorialHFSMProjectSettings_EventsEnum.RELIC_POPUP, null, Relic_Tutorial_22));

    Relic_Tutorial_22.AddTransition(new TransitionComponent(hfsm_, Relic_Tutorial_22, (int)TutorialHFSMProjectSettings_EventsEnum.ESCAPE, null, Idle_13));

    // Region 1 moves forward one state per event, using a different event at each step:
    // UNBLOCK_PASS, VISIT_ALL_ONCE, QUEST_COMPLETE, CheckMartyre, then the -1 step,
    // ALL_NODES_VISITED and CheckRelic. Paths unblocked 7 has no outgoing transition.
    All_paths_blocked_23.AddTransition(new TransitionComponent(hfsm_, All_paths_blocked_23, (int)TutorialHFSMProjectSettings_EventsEnum.UNBLOCK_PASS, null, Paths_unblocked_1_24));

    Paths_unblocked_1_24.AddTransition(new TransitionComponent(hfsm_, Paths_unblocked_1_24, (int)TutorialHFSMProjectSettings_EventsEnum.VISIT_ALL_ONCE, null, Paths_unblocked_2_25));

    Paths_unblocked_2_25.AddTransition(new TransitionComponent(hfsm_, Paths_unblocked_2_25, (int)TutorialHFSMProjectSettings_EventsEnum.QUEST_COMPLETE, null, Paths_unblocked_3_26));

    // There is no transition out of Paths unblocked 4 on an enum event. Its only exit is the -1
    // transition added further down.
    Paths_unblocked_5_28.AddTransition(new TransitionComponent(hfsm_, Paths_unblocked_5_28, (int)TutorialHFSMProjectSettings_EventsEnum.ALL_NODES_VISITED, null, Paths_unblocked_6_30));

    Paths_unblocked_6_30.AddTransition(new TransitionComponent(hfsm_, Paths_unblocked_6_30, (int)TutorialHFSMProjectSettings_EventsEnum.CheckRelic, null, Paths_unblocked_7_31));

    // These add shortcuts from one popup straight to the next, without going back to Idle. For
    // example, in Move Tutorial ATTACK_POPUP leads directly to Attack Tutorial. If ROLL_POPUP
    // arrives while in Move Tutorial, no transition here matches. Relic Tutorial has no forward
    // shortcut; it only has ESCAPE.
    Move_Tutorial_14.AddTransition(new TransitionComponent(hfsm_, Move_Tutorial_14, (int)TutorialHFSMProjectSettings_EventsEnum.ATTACK_POPUP, null, Attack_Tutorial_15));
    Attack_Tutorial_15.AddTransition(new TransitionComponent(hfsm_, Attack_Tutorial_15, (int)TutorialHFSMProjectSettings_EventsEnum.ROLL_POPUP, null, Roll_Tutorial_17));
    Roll_Tutorial_17.AddTransition(new TransitionComponent(hfsm_, Roll_Tutorial_17, (int)TutorialHFSMProjectSettings_EventsEnum.RUNE_POPUP, null, Rune_Tutorial_16));
    Rune_Tutorial_16.AddTransition(new TransitionComponent(hfsm_, Rune_Tutorial_16, (int)TutorialHFSMProjectSettings_EventsEnum.INTERACT_POPUP, null, Interact_Tutorial_18));
    Interact_Tutorial_18.AddTransition(new TransitionComponent(hfsm_, Interact_Tutorial_18, (int)TutorialHFSMProjectSettings_EventsEnum.SHRINE_POPUP, null, Shrine_Tutorial_19));
    Shrine_Tutorial_19.AddTransition(new TransitionComponent(hfsm_, Shrine_Tutorial_19, (int)TutorialHFSMProjectSettings_EventsEnum.SHIELD_POPUP, null, Shield_Tutorial_21));
    Shield_Tutorial_21.AddTransition(new TransitionComponent(hfsm_, Shield_Tutorial_21, (int)TutorialHFSMProjectSettings_EventsEnum.RELIC_POPUP, null, Relic_Tutorial_22));

    // The first CHECKPOINT_REACHED moves No Checkpoint to Start Checkpoint. A second one moves
    // Start to Block Pass.
    No_Checkpoint_32.AddTransition(new TransitionComponent(hfsm_, No_Checkpoint_32, (int)TutorialHFSMProjectSettings_EventsEnum.CHECKPOINT_REACHED, null, Start_Checkpoint_33));

    // Block Pass Checkpoint has no outgoing transition here, so further CHECKPOINT_REACHED events
    // have no target in region 2.
    Start_Checkpoint_33.AddTransition(new TransitionComponent(hfsm_, Start_Checkpoint_33, (int)TutorialHFSMProjectSettings_EventsEnum.CHECKPOINT_REACHED, null, Block_Pass_Checkpoint_34));

    Paths_unblocked_3_26.AddTransition(new TransitionComponent(hfsm_, Paths_unblocked_3_26, (int)TutorialHFSMProjectSettings_EventsEnum.CheckMartyre, null, Paths_unblocked_4_27));
    // This transition uses -1 instead of an event-enum value. It is the only one here not tied to
    // a member of TutorialHFSMProjectSettings_EventsEnum.
    Paths_unblocked_4_27.AddTransition(new TransitionComponent(hfsm_, Paths_unblocked_4_27, -1, null, Paths_unblocked_5_28));
    // The transition is declared on State29 itself. Taking it leaves the container, and with it
    // all three regions, for Unloading.
    State29.AddTransition(new TransitionComponent(hfsm_, State29, (int)TutorialHFSMProjectSettings_EventsEnum.TUTORIAL_END, null, Unloading_36));

    // ROOT is passed a null parent and region index 0, because it has no parent state.
    ROOT.SetParentParallelIndex(null, 0);

    // The tree is handed to the HFSM only after all states and transitions exist.
    hfsm_.pRootState = ROOT;

    // Subscribing at the end of Initialization means that when the handler runs, every state field
    // it reads has already been assigned.
    hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
  }

  /// <summary>
  /// The handler copies the serialized values into the states, each through a field found by name.
  /// The type is taken with GetType(), so a lookup sees the concrete subclass, for example
  /// TutorialShrinePopupState. The names are plain strings, so the compiler will not catch a field
  /// renamed in a state class. Only this handler writes these values into the states, each time the
  /// event is raised.
  /// </summary>
  private void hfsm_OnBeforeSettingHFSMState(HFSM hfsm)
  {
    Type t;

    // For each state, t is reassigned before its fields are set. Reusing t from a previous state
    // would look up fields on the wrong type.
    t = Move_Tutorial_14.GetType();
    ReflectionUtility.GetField(t, "keyboard_text_").SetValue(Move_Tutorial_14, move_tutorial_keyboard_text_);
    ReflectionUtility.GetField(t, "keyboard_sprite_").SetValue(Move_Tutorial_14, move_tutorial_keyboard_sprite_);
    ReflectionUtility.GetField(t, "joystick_text_").SetValue(Move_Tutorial_14, move_tutorial_joystick_text_);
    ReflectionUtility.GetField(t, "joystick_sprite_").SetValue(Move_Tutorial_14, move_tutorial_joystick_sprite_);
    t = Attack_Tutorial_15.GetType();
    ReflectionUtility.GetField(t, "keyboard_text_").SetValue(Attack_Tutorial_15, attack_tutorial_keyboard_text_);
    ReflectionUtility.GetField(t, "keyboard_sprite_").SetValue(Attack_Tutorial_15, attack_tutorial_keyboard_sprite_);
    ReflectionUtility.GetField(t, "joystick_text_").SetValue(Attack_Tutorial_15, attack_tutorial_joystick_text_);
    ReflectionUtility.GetField(t, "joystick_sprite_").SetValue(Attack_Tutorial_15, attack_tutorial_joystick_sprite_);
    t = Roll_Tutorial_17.GetType();
    ReflectionUtility.GetField(t, "keyboard_text_").SetValue(Roll_Tutorial_17, roll_tutorial_keyboard_text_);
    ReflectionUtility.GetField(t, "keyboard_sprite_").SetValue(Roll_Tutorial_17, roll_tutorial_keyboard_sprite_);
    ReflectionUtility.GetField(t, "joystick_text_").SetValue(Roll_Tutorial_17, roll_tutorial_joystick_text_);
    ReflectionUtility.GetField(t, "joystick_sprite_").SetValue(Roll_Tutorial_17, roll_tutorial_joystick_sprite_);
    t = Rune_Tutorial_16.GetType();
    ReflectionUtility.GetField(t, "keyboard_text_").SetValue(Rune_Tutorial_16, rune_tutorial_keyboard_text_);
    ReflectionUtility.GetField(t, "keyboard_sprite_").SetValue(Rune_Tutorial_16, rune_tutorial_keyboard_sprite_);
    ReflectionUtility.GetField(t, "joystick_text_").SetValue(Rune_Tutorial_16, rune_tutorial_joystick_text_);
    ReflectionUtility.GetField(t, "joystick_sprite_").SetValue(Rune_Tutorial_16, rune_tutorial_joystick_sprite_);
    // Rune is the only TutorialRunePopupState here, so only it receives rune_narration_.
    ReflectionUtility.GetField(t, "rune_narration_").SetValue(Rune_Tutorial_16, Rune_Tutorial_rune_narration_);
    // Interact's type is the base TutorialPopupState. It gets only the four shared popup fields,
    // with no narration.
    t = Interact_Tutorial_18.GetType();
    ReflectionUtility.GetField(t, "keyboard_text_").SetValue(Interact_Tutorial_18, interact_tutorial_keyboard_text_);
    ReflectionUtility.GetField(t, "keyboard_sprite_").SetValue(Interact_Tutorial_18, interact_tutorial_keyboard_sprite_);
    ReflectionUtility.GetField(t, "joystick_text_").SetValue(Interact_Tutorial_18, interact_tutorial_joystick_text_);
    ReflectionUtility.GetField(t, "joystick_sprite_").SetValue(Interact_Tutorial_18, interact_tutorial_joystick_sprite_);
    t = Shrine_Tutorial_19.GetType();
    ReflectionUtility.GetField(t, "keyboard_text_").SetValue(Shrine_Tutorial_19, shrine_tutorial_keyboard_text_);
    ReflectionUtility.GetField(t, "keyboard_sprite_").SetValue(Shrine_Tutorial_19, shrine_tutorial_keyboard_sprite_);
    ReflectionUtility.GetField(t, "joystick_text_").SetValue(Shrine_Tutorial_19, shrine_tutorial_joystick_text_);
    ReflectionUtility.GetField(t, "joystick_sprite_").SetValue(Shrine_Tutorial_19, shrine_tutorial_joystick_sprite_);
    ReflectionUtility.GetField(t, "shrine_gain_narration_").SetValue(Shrine_Tutorial_19, Shrine_Tutorial_shrine_gain_narration_);
    ReflectionUtility.GetField(t, "no_soul_narration_").SetValue(Shrine_Tutorial_19, Shrine_Tutorial_no_soul_narration_);
    ReflectionUtility.GetField(t, "soul_gain_narration_").SetValue(Shrine_Tutorial_19, Shrine_Tutorial_soul_gain_narration_);
    t = Shield_Tutorial_21.GetType();
    ReflectionUtility.GetField(t, "keyboard_text_").SetValue(Shield_Tutorial_21, shield_tutorial_keyboard_text_);
    ReflectionUtility.GetField(t, "keyboard_sprite_").SetValue(Shield_Tutorial_21, shield_tutorial_keyboard_sprite_);
    ReflectionUtility.GetField(t, "joystick_text_").SetValue(Shield_Tutorial_21, shield_tutorial_joystick_text_);
    ReflectionUtility.GetField(t, "joystick_sprite_").SetValue(Shield_Tutorial_21, shield_tutorial_joystick_sprite_);
    t = Relic_Tutorial_22.GetType();
    ReflectionUtility.GetField(t, "keyboard_text_").SetValue(Relic_Tutorial_22, relic_tutorial_keyboard_text_);
    ReflectionUtility.GetField(t, "keyboard_sprite_").SetValue(Relic_Tutorial_22, relic_tutorial_keyboard_sprite_);
    ReflectionUtility.GetField(t, "joystick_text_").SetValue(Relic_Tutorial_22, relic_tutorial_joystick_text_);
    ReflectionUtility.GetField(t, "joystick_sprite_").SetValue(Relic_Tutorial_22, relic_tutorial_joystick_sprite_);
    ReflectionUtility.GetField(t, "divine_relic_use_narration_").SetValue(Relic_Tutorial_22, Relic_Tutorial_divine_relic_use_narration_);
    // Each unblocking state gets the same animator list and a different index_, counting 0 to 6 in
    // chain order. For example, Paths unblocked 6 has id 30 but index 5. The ints are boxed by
    // SetValue.
    t = Paths_unblocked_1_24.GetType();
    ReflectionUtility.GetField(t, "block_path_animators_").SetValue(Paths_unblocked_1_24, block_path_animators_);
    ReflectionUtility.GetField(t, "index_").SetValue(Paths_unblocked_1_24, 0);
    t = Paths_unblocked_2_25.GetType();
    ReflectionUtility.GetField(t, "block_path_animators_").SetValue(Paths_unblocked_2_25, block_path_animators_);
    ReflectionUtility.GetField(t, "index_").SetValue(Paths_unblocked_2_25, 1);
    t = Paths_unblocked_3_26.GetType();
    ReflectionUtility.GetField(t, "block_path_animators_").SetValue(Paths_unblocked_3_26, block_path_animators_);
    ReflectionUtility.GetField(t, "index_").SetValue(Paths_unblocked_3_26, 2);
    t = Paths_unblocked_4_27.GetType();
    ReflectionUtility.GetField(t, "block_path_animators_").SetValue(Paths_unblocked_4_27, block_path_animators_);
    ReflectionUtility.GetField(t, "index_").SetValue(Paths_unblocked_4_27, 3);
    // The fifth step gets index 4, like the other unblocking states, plus the relic-gather
    // narration that only its subclass declares.
    t = Paths_unblocked_5_28.GetType();
    ReflectionUtility.GetField(t, "block_path_animators_").SetValue(Paths_unblocked_5_28, block_path_animators_);
    ReflectionUtility.GetField(t, "index_").SetValue(Paths_unblocked_5_28, 4);
    ReflectionUtility.GetField(t, "divine_relic_gather_narration_").SetValue(Paths_unblocked_5_28, Paths_unblocked_5_divine_relic_gather_narration_);
    t = Paths_unblocked_6_30.GetType();
    ReflectionUtility.GetField(t, "block_path_animators_").SetValue(Paths_unblocked_6_30, block_path_animators_);
    ReflectionUtility.GetField(t, "index_").SetValue(Paths_unblocked_6_30, 5);
    t = Paths_unblocked_7_31.GetType();
    ReflectionUtility.GetField(t, "block_path_animators_").SetValue(Paths_unblocked_7_31, block_path_animators_);
    ReflectionUtility.GetField(t, "index_").SetValue(Paths_unblocked_7_31, 6);
    // No Checkpoint gets the cutscene, its on-enter event and the shared tutorial_manager_. The
    // two checkpoint states below get the same tutorial_manager_ value.
    t = No_Checkpoint_32.GetType();
    ReflectionUtility.GetField(t, "cutscene_").SetValue(No_Checkpoint_32, no_checkpoint_cutscene_);
    ReflectionUtility.GetField(t, "on_enter_").SetValue(No_Checkpoint_32, no_checkpoint_on_enter_);
    ReflectionUtility.GetField(t, "tutorial_manager_").SetValue(No_Checkpoint_32, tutorial_manager_);
    // Both checkpoint states get the same six field names. Only the spawn transform, disable lists
    // and on-enter event differ between them.
    t = Start_Checkpoint_33.GetType();
    ReflectionUtility.GetField(t, "spawn_pos_").SetValue(Start_Checkpoint_33, start_checkpoint_spawn_pos_);
    ReflectionUtility.GetField(t, "objects_to_disable_").SetValue(Start_Checkpoint_33, start_checkpoint_objects_to_disable_);
    ReflectionUtility.GetField(t, "components_to_disable_").SetValue(Start_Checkpoint_33, start_checkpoint_components_to_disable_);
    // Both checkpoints receive the same ambient_fmod_event_ value.
    ReflectionUtility.GetField(t, "ambient_event_").SetValue(Start_Checkpoint_33, ambient_fmod_event_);
    ReflectionUtility.GetField(t, "on_enter_").SetValue(Start_Checkpoint_33, start_checkpoint_on_enter_);
    ReflectionUtility.GetField(t, "tutorial_manager_").SetValue(Start_Checkpoint_33, tutorial_manager_);
    // This block mirrors the start checkpoint, using the block-pass fields.
    t = Block_Pass_Checkpoint_34.GetType();
    ReflectionUtility.GetField(t, "spawn_pos_").SetValue(Block_Pass_Checkpoint_34, block_pass_checkpoint_spawn_pos_);
    ReflectionUtility.GetField(t, "objects_to_disable_").SetValue(Block_Pass_Checkpoint_34, block_pass_checkpoint_objects_to_disable_);
    ReflectionUtility.GetField(t, "components_to_disable_").SetValue(Block_Pass_Checkpoint_34, block_pass_checkpoint_components_to_disable_);
    ReflectionUtility.GetField(t, "ambient_event_").SetValue(Block_Pass_Checkpoint_34, ambient_fmod_event_);
    ReflectionUtility.GetField(t, "on_enter_").SetValue(Block_Pass_Checkpoint_34, block_pass_checkpoint_on_enter_);
    ReflectionUtility.GetField(t, "tutorial_manager_").SetValue(Block_Pass_Checkpoint_34, tutorial_manager_);
  }
}
