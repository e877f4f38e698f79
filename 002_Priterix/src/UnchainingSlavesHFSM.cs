/*
 * Builds a small hierarchical state machine for an in-level cutscene encounter and pushes
 * inspector values into its states by reflection. Initialization creates a parallel root holding
 * Fail, a Parent state with Cutscene and Fight as children, and Done. Parent and Cutscene are
 * added with true. It wires Parent to Fail with argument 3, Cutscene to Fight and Fight to Done
 * with argument 0. Before the machine's state is set, hfsm_OnBeforeSettingHFSMState writes private
 * fields of the Fail, Cutscene and Done states by name, so those names must match the state
 * classes exactly.
 */
using UnityEngine;
using System.Collections.Generic;
using ZenraRen;
using Valrarel.Events;
using Valrarel.Utilities;
using Priterix.Utilities;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Narrative;
using Valrarel.Handle;
using Priterix.Morta;

public class UnchainingSlavesHFSM : HFSMComponent
{
    /// <summary>
    /// Cutscene_-prefixed fields are inspector values copied into the same-named fields of the
    /// states; the verbose flag is given to all three states.
    /// </summary>
    [SerializeField]
    private bool
        Cutscene_verbose_;
    [SerializeField]
    private RoomGeneratorAsset
        Cutscene_in_level_cutscene_room_;
    [SerializeField]
    private RoomPlacementOptionParameters
        Cutscene_cutscene_room_placement_;
    [SerializeField]
    private TagPointAsset
        Cutscene_cutscene_spawning_tag_;
    [SerializeField]
    private SequenceAsset
        Cutscene_player_wait_sequence_;
    [SerializeField]
    private SequenceAsset
        Cutscene_sequence_;
    [SerializeField]
    private PrefabHandle
        Cutscene_replacement_prefab_;
    [SerializeField]
    private List< LevelLabelEnum >
        Cutscene_required_level_labels_;
    [SerializeField]
    private List<MortaPlacesEnum>
        Cutscene_supported_chapters_;
    [SerializeField, ValrarelEvent(typeof(InGameCutsceneLoaderComponent), "sender")]
    private ValrarelEvent
        Cutscene_on_cutscene_finished_;
    
    /// <summary>
    /// Kept as fields so the reflection handler can reach them; each suffix matches the id passed
    /// to InitializeStateBasics.
    /// </summary>
    private PEDoneState
        Fail_21;
    
    private PELevelCutsceneState
        Cutscene_20;
    
    private PEDoneState
        Done_24;
    protected override void Initialization()
    {
        Transform _hfsm_transform = transform;
        // A new HFSM is built on each Initialization and bound to this component's transform.
        hfsm_ = new HFSM( _hfsm_transform );
        EmptyState _root_state = new EmptyState();
        // The root gets id -1, outside the ids 20 to 24 used by the other states.
        _root_state.InitializeStateBasics( _hfsm_transform, hfsm_, -1, "ROOT" );
        _root_state.AddParallel();
        
        Fail_21 = new PEDoneState();
        Fail_21.InitializeStateBasics( _hfsm_transform, hfsm_, 21, "Fail" );
        // Fail, Parent and Done all go under the root with index 0; of the three, only Parent is
        // added with true.
        _root_state.AddChild( 0, Fail_21 , false );
        
        EmptyState _state_23 = new EmptyState();
        _state_23.InitializeStateBasics( _hfsm_transform, hfsm_, 23, "Parent" );
        _state_23.AddParallel();
        _root_state.AddChild( 0, _state_23 , true );
        
        Cutscene_20 = new PELevelCutsceneState();
	    Cutscene_20.InitializeStateBasics( _hfsm_transform, hfsm_, 20, "Cutscene" );
        _state_23.AddChild( 0, Cutscene_20 , true );
        
        EmptyState _state_22 = new EmptyState();
        _state_22.InitializeStateBasics( _hfsm_transform, hfsm_, 22, "Fight" );
        _state_23.AddChild( 0, _state_22 , false );
        
        Done_24 = new PEDoneState();
        Done_24.InitializeStateBasics( _hfsm_transform, hfsm_, 24, "Done" );
        _root_state.AddChild( 0, Done_24 , false );
        
        // Attached to Parent rather than to Cutscene or Fight, so this transition belongs to the
        // state that contains both.
        _state_23.AddTransition( new TransitionComponent( hfsm_, _state_23, 3, null, Fail_21));
        
        Cutscene_20.AddTransition( new TransitionComponent( hfsm_, Cutscene_20, 0, null, _state_22));
        
        _state_22.AddTransition( new TransitionComponent( hfsm_, _state_22, 0, null, Done_24));
        
        // The root has no parent, so null is passed before it is installed as the machine's root.
        _root_state.SetParentParallelIndex( null, 0 );
        hfsm_.pRootState = _root_state;
        
        // Subscribing here makes the reflection handler run before the machine's state is set, so
        // the states see configured fields.
        hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
    }
    
    private void hfsm_OnBeforeSettingHFSMState( HFSM hfsm )
	{
        System.Type _type = null;
        _type = Fail_21.GetType(); 	
        
        // Fields are looked up by string name on the runtime type; renaming any of them in the
        // state class breaks this lookup.
        ReflectionUtility.GetField( _type, "create_save_record_" ).SetValue( Fail_21 , false );
        
        ReflectionUtility.GetField( _type, "unload_" ).SetValue( Fail_21 , true );
        
        ReflectionUtility.GetField( _type, "verbose_" ).SetValue( Fail_21 , Cutscene_verbose_ );
        _type = Cutscene_20.GetType(); 	
        
        ReflectionUtility.GetField( _type, "busy_home_" ).SetValue( Cutscene_20 , false );
        
        ReflectionUtility.GetField( _type, "in_level_cutscene_room_" ).SetValue( Cutscene_20 , Cutscene_in_level_cutscene_room_ );
        
        ReflectionUtility.GetField( _type, "cutscene_room_placement_" ).SetValue( Cutscene_20 , Cutscene_cutscene_room_placement_ );
        
        ReflectionUtility.GetField( _type, "cutscene_spawning_tag_" ).SetValue( Cutscene_20 , Cutscene_cutscene_spawning_tag_ );
        
        ReflectionUtility.GetField( _type, "player_wait_sequence_" ).SetValue( Cutscene_20 , Cutscene_player_wait_sequence_ );
        
        ReflectionUtility.GetField( _type, "sequence_" ).SetValue( Cutscene_20 , Cutscene_sequence_ );
        
        ReflectionUtility.GetField( _type, "replacement_prefab_" ).SetValue( Cutscene_20 , Cutscene_replacement_prefab_ );
        
        // The trigger radius of 6 and offset (9, -2) are fixed here rather than taken from the
        // inspector.
        ReflectionUtility.GetField( _type, "player_trigger_radius_" ).SetValue( Cutscene_20 , 6f );
        
        ReflectionUtility.GetField( _type, "player_trigger_offset_" ).SetValue( Cutscene_20 , new Vector2(  9f ,  -2f ) );
        
        ReflectionUtility.GetField( _type, "verbose_" ).SetValue( Cutscene_20 , Cutscene_verbose_ );
        
        // Layout priority is fixed at High, as are the true flags for locking the door, revealing
        // the room and removing splats.
        ReflectionUtility.GetField( _type, "layout_priority_" ).SetValue( Cutscene_20 , LayoutChoosePriority.High );
        
        ReflectionUtility.GetField( _type, "required_level_labels_" ).SetValue( Cutscene_20 , Cutscene_required_level_labels_ );
        
        ReflectionUtility.GetField( _type, "lock_room_door_" ).SetValue( Cutscene_20 , true );
        
        ReflectionUtility.GetField( _type, "reveal_room_" ).SetValue( Cutscene_20 , true );
        
        ReflectionUtility.GetField( _type, "remove_room_splats_" ).SetValue( Cutscene_20 , true );
        
        ReflectionUtility.GetField( _type, "supported_chapters_" ).SetValue( Cutscene_20 , Cutscene_supported_chapters_ );
        
        ReflectionUtility.GetField( _type, "on_cutscene_finished_" ).SetValue( Cutscene_20 , Cutscene_on_cutscene_finished_ );
        _type = Done_24.GetType(); 	
        
        // Done creates a save record while Fail does not; both unload.
        ReflectionUtility.GetField( _type, "create_save_record_" ).SetValue( Done_24 , true );
        
        ReflectionUtility.GetField( _type, "unload_" ).SetValue( Done_24 , true );
        
        ReflectionUtility.GetField( _type, "verbose_" ).SetValue( Done_24 , Cutscene_verbose_ );
	}
}
