/*
 * Holds the scene data and behaviour for the pet-finding narrative event, placed next to an
 * HFSMProceduralEvent on the same object. Initilize publishes the component as a singleton and
 * hooks two HFSM states found by configured ids. When the finding-pet cutscene is replaced, dark
 * claws are placed at spawner positions. When the last medicine item is placed in a level, a
 * miniboss encounter is armed in that item's room. PetFindingEnemySpawner calls back in to unlock
 * the cutscene room's doors and to start the saving cutscene, whose completion advances the
 * procedural event. The miniboss fight disables the item and locks its room; the boss's death
 * reverses both and signals the event music to end.
 */
using Valrarel.Handle;
using ZenraRen;
using Priterix.GameManager;
using Priterix.UI;
using Priterix.King;
using Priterix.Inventory;
using Priterix.Player;
using Valrarel;
using Priterix.Utilities;
using Priterix.Narrative;
using Priterix.Home;
using System.Collections.Generic;
using Priterix.Enemy;
using Priterix.Morta;
using Priterix.LevelGeneration;
using Priterix.CameraManager;
using Priterix.SollaDor;
using System;
using Valrarel.Events;
using Valrarel.DB;
using Priterix;
using UnityEngine;
using Valrarel.Data;
using Valrarel.Pool;
using Valrarel.FMOD;
using Valrarel.Spawn;
using Priterix.LevelGeneration.KeyMaker;

namespace Priterix.SollaDor
{
public class PetFindingData : MonoBehaviour,IActiveNarrativeEventSupporter
{
	[SerializeField]
	private WavesDataAsset waves_data_;

	[SerializeField]
	private PrefabHandle saving_cutscene_loader_;

	[SerializeField]
	private SequenceAsset in_game_save_player_wait_sequence_;

	[SerializeField]
	public SequenceAsset in_game_saving_sequence_;

	[SerializeField]
	private PrefabHandle second_replacement_prefabe_;
	
	[SerializeField]
	private PrefabHandle dark_claw_;

	/// <summary>
	/// Id passed to FindState for the cutscene state. It must name a PELevelCutsceneState, because
	/// the `as` cast yields null otherwise and the member access that follows depends on it.
	/// </summary>
	[SerializeField]
	private int finding_pet_cutscene_state_id_;

	/// <summary>
	/// Id of the HFSM state that places the last medicine item. It must name a
	/// PEPutInventoryItemInLevelState for the same reason.
	/// </summary>
	[SerializeField]
	private int last_medicine_state_id_;
	
	[SerializeField]
	public Sprite wolf_cub_report_sprite_;

	//Mini-Boss fields

	[SerializeField]
	private SequenceAsset miniboss_wait_player_sequence_;

	[SerializeField]
	private SequenceAsset miniboss_intro_sequence_;
	
	[SerializeField]
	private PrefabHandle miniboss_;

	[SerializeField]
	private FMODEvent miniboss_fight_music_;

	/// <summary>
	/// Assigned when the miniboss intro completes. The boss death handler re-enables it, so it must
	/// be set before the boss can die.
	/// </summary>
	InGameInteractibleComponent miniboss_item_interactible_component_;

	/// <summary>
	/// Set in the miniboss intro callback and read by ItemDoorManager. Both the lock and the unlock
	/// therefore act on the same room.
	/// </summary>
	int item_room_id_;

	/// <summary>
	/// Overwritten with a fresh door list on every ItemDoorManager call rather than accumulated.
	/// </summary>
	List<DoorComponentBase> doors_;

	HFSMProceduralEvent procedural_event_;

	bool is_wolf_sick_=false;

	/// <summary>
	/// Assigned only in Initilize. PetFindingEnemySpawner.Start reads it, so Initilize must run
	/// before any spawner starts.
	/// </summary>
	public static PetFindingData sSingleton
	{
		get;
		private set;
	}

	public WavesDataAsset pWavesData
	{
		get { return waves_data_;}
	}

	void Initilize(object sender, object parameter)
	{
		sSingleton = this;
		procedural_event_ = GetComponent<HFSMProceduralEvent>();

		PEPutInventoryItemInLevelState item_in_level_state = procedural_event_.pHFSM.FindState(last_medicine_state_id_) as PEPutInventoryItemInLevelState;
		// Removing before adding keeps a single subscription even if Initilize runs more than
		// once.
		item_in_level_state.OnItemSpawned -= State_OnItemSpawned;
		item_in_level_state.OnItemSpawned += State_OnItemSpawned;

		PELevelCutsceneState level_cutscene_state = procedural_event_.pHFSM.FindState(finding_pet_cutscene_state_id_) as PELevelCutsceneState;
		level_cutscene_state.OnCutsceneReplaced -= Save_state_OnCutsceneReplaced;
		level_cutscene_state.OnCutsceneReplaced += Save_state_OnCutsceneReplaced;
	}
	
	void Save_state_OnCutsceneReplaced(InGameCutsceneLoaderComponent ingame_cutscene_loader,GameObject replacement)
	{
		PetFindingEnemySpawner pet_finding_enemy_spawner = replacement.GetComponentInChildren<PetFindingEnemySpawner>();
		// Spawns one dark claw per position transform exposed by the spawner inside the
		// replacement object. With three positions, three claws are acquired.
		for(int i=0;i<pet_finding_enemy_spawner.pDarkClawPosition.Length;++i)
		{
			GameObject dark_claw = dark_claw_.AcquireInstance(false);
        	dark_claw.transform.position = pet_finding_enemy_spawner.pDarkClawPosition[i].position;
			// Each claw is parented to its position transform, so it lives in the replacement
			// object's hierarchy.
			dark_claw.transform.SetParent(pet_finding_enemy_spawner.pDarkClawPosition[i]);
		}
	}
	
	void State_OnItemSpawned(GameObject obj)
	{
		PlaceMiniboss();
	}

	/// <summary>
	/// Closes and locks every door of the room recorded by the finding-pet cutscene state. The room
	/// id comes from that state, not from the loader argument.
	/// </summary>
	[EventTarget]
	public void CloseDoors(InGameCutsceneLoaderComponent cutscene_loader)
	{
		PELevelCutsceneState level_cutscene_state = procedural_event_.pHFSM.FindState(finding_pet_cutscene_state_id_) as PELevelCutsceneState;
		int room_id = level_cutscene_state.pRoomID;

		KeyMakerMatrixPassPublicData keymaker_matrix_pass_public_data = (KeyMakerMatrixPassPublicData)Matrix.sSinglton.pPublicDataBase.GetItem("KeyMakerMatrixPass");
		List<DoorComponentBase> doors = keymaker_matrix_pass_public_data.GetDoors( room_id);
		for(int i = 0; i < doors.Count; ++i)
		{
			doors[i].CloseDoor(false);
			doors[i].SetLock(true);
		}
	}

	/// <summary>
	/// Only unlocks the cutscene room's doors. Unlike CloseDoors, it does not change whether they
	/// are open.
	/// </summary>
	public void ChunkDoorOpen()
	{
		PELevelCutsceneState level_cutscene_state = procedural_event_.pHFSM.FindState(finding_pet_cutscene_state_id_) as PELevelCutsceneState;
		int room_id = level_cutscene_state.pRoomID;

		KeyMakerMatrixPassPublicData keymaker_matrix_pass_public_data = (KeyMakerMatrixPassPublicData)Matrix.sSinglton.pPublicDataBase.GetItem("KeyMakerMatrixPass");
		List<DoorComponentBase> doors = keymaker_matrix_pass_public_data.GetDoors( room_id);
		for(int i = 0; i < doors.Count; ++i)
			doors[i].SetLock(false);
	}
	
	/// <summary>
	/// Builds a new cutscene loader at the given position and parents it to the cutscene room. The
	/// position passed in by the spawner is its parent's position.
	/// </summary>
	public void PlaySavingCutscene(Vector2 position)
	{
		PELevelCutsceneState level_cutscene_state = procedural_event_.pHFSM.FindState(finding_pet_cutscene_state_id_) as PELevelCutsceneState;
		int room_id = level_cutscene_state.pRoomID;

		GameObject saving_cutscene_loader = saving_cutscene_loader_.AcquireInstance(false);
        saving_cutscene_loader.transform.position = position;
		RoomComponent room_component = Matrix.sSinglton.FindTileContainerByID(room_id);
		saving_cutscene_loader.transform.SetParent(room_component.transform);
		InGameCutsceneLoaderComponent cutscene_loader = saving_cutscene_loader.GetComponent<InGameCutsceneLoaderComponent>();
		CircleCollider2D area_collider = cutscene_loader.GetComponent<CircleCollider2D>();
		InGameCutsceneLoaderData cutscene_data = InGameCutsceneLoaderData.CreateData(in_game_save_player_wait_sequence_,
            in_game_saving_sequence_, second_replacement_prefabe_, 9.8f, Vector2.zero, InGameCutsceneLoaderData.TileContainerDoorAction.CloseDoors, true, null,
            delegate (InGameCutsceneLoaderComponent ingame_cutscene_loader)
            {
				// The completion callback shows the rescue text and then advances the procedural
				// event, so the next state begins only after the saving sequence finishes.
				is_wolf_sick_ = true;
				ScreenTextHUDComponent.sSingleton.ShowText("You saved the cub",string.Empty,wolf_cub_report_sprite_,4.0f);
				procedural_event_.GotoNextState();
            });
        // Data is assigned before Initialize, and the area collider is enabled last, so the loader
        // is fully set up before the collider is switched on.
        cutscene_loader.pData = cutscene_data;
        cutscene_loader.Initialize(InGameCutsceneLoaderComponent.StartMode.WaitForPlayer);
		area_collider.enabled = true;
	}

	public void PlaceMiniboss()
	{
		PEPutInventoryItemInLevelState put_item_state = procedural_event_.pHFSM.FindState(last_medicine_state_id_) as PEPutInventoryItemInLevelState;
        // The item room is located through the put-item state's room GUID, and the loader already
        // inside that room is reused rather than a new one being acquired.
        string room_guid = put_item_state.pOptionalItemRoomGUID;
        GameObject item_object = put_item_state.pPlacedItemGameobject;
        RoomComponent item_room = Matrix.sSinglton.FindTileContainerByDynamicGUID(room_guid);
		InGameCutsceneLoaderComponent cutscene_loader = item_room.GetComponentInChildren<InGameCutsceneLoaderComponent>();
		// Unlike the saving cutscene, no replacement prefab is passed here. The completion
		// delegate captures cutscene_loader, item_room, item_object and room_guid from this call.
		InGameCutsceneLoaderData cutscene_data = InGameCutsceneLoaderData.CreateData(miniboss_wait_player_sequence_,
            miniboss_intro_sequence_, null, 9.5f, new Vector2(0, -4.88f), InGameCutsceneLoaderData.TileContainerDoorAction.CloseDoors, true, null,
            delegate (InGameCutsceneLoaderComponent ingame_cutscene_loader)
            {
                GameObject boss = miniboss_.AcquireInstance(false);
                // The boss appears at the loader's position and is parented to the item room.
                boss.transform.position = cutscene_loader.transform.position;
                boss.transform.SetParent(item_room.transform);
                // Removing before adding keeps one death subscription per boss instance.
                boss.GetComponent<EnemyBase>().OnEnteredDieState -= PetFindingData_BossOnEnteredDieState;
                boss.GetComponent<EnemyBase>().OnEnteredDieState += PetFindingData_BossOnEnteredDieState;

                miniboss_item_interactible_component_ = item_object.GetComponentInChildren<InGameInteractibleComponent>();
                // The placed item cannot be interacted with until the boss dies.
                miniboss_item_interactible_component_.enabled = false;

                // The dynamic GUID is converted to the numeric room id that KeyMakerMatrixPass
                // GetDoors expects.
                item_room_id_ = Matrix.sSinglton.TileContainerDynamicGUIDToID( room_guid);

                ItemDoorManager(true);

                MusicManagerComponent.sSingleton.StartMusic((int)MusicManagerComponent.MusicChannel.Event, miniboss_fight_music_.GetEventPath());
            }
        );
        cutscene_loader.pData = cutscene_data;
        cutscene_loader.Initialize(InGameCutsceneLoaderComponent.StartMode.WaitForPlayer);
	}

    /// <summary>
    /// Undoes the fight setup in order: re-enables the item, unlocks the item room, sets the music
    /// ToEnd parameter, then unsubscribes itself from this enemy.
    /// </summary>
    private void PetFindingData_BossOnEnteredDieState(EnemyBase enemy)
    {
        miniboss_item_interactible_component_.enabled = true;

        ItemDoorManager(false);
        
        MusicManagerComponent.sSingleton.SetParameterValue((int)MusicManagerComponent.MusicChannel.Event, "ToEnd", 1);
        
        enemy.OnEnteredDieState -= PetFindingData_BossOnEnteredDieState;
    }
    
    /// <summary>
    /// Sets every door of item_room_id_ to the given lock state and closes it. Doors end up closed
    /// whether they are being locked or unlocked.
    /// </summary>
    void ItemDoorManager(bool door_lock)
	{
		KeyMakerMatrixPassPublicData keymaker_matrix_pass_public_data = (KeyMakerMatrixPassPublicData)Matrix.sSinglton.pPublicDataBase.GetItem("KeyMakerMatrixPass");
		doors_ = keymaker_matrix_pass_public_data.GetDoors( item_room_id_);
		for(int i = 0; i < doors_.Count; ++i)
		{
			doors_[i].SetLock(door_lock);
			doors_[i].CloseDoor(false);
		}
	}

	public void NotifyBeforeLoadingScene( ScenePackage scene_package)
	{
		// not used
	}
	public void NotifyCreatingMatrix( LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
	{
		// not used
	}
	public void NotifyLevelFinished( ScenePackage scene_package)
	{
		// not used
	}
	public void NotifyPlayerDied()
	{
		// not used
	}
	public void NotifyUnloadingLevel( SceneExitModeEnum exit_mode)
	{
		// Sets the same music ToEnd parameter as the boss death handler, so leaving the level also
		// signals the end of the fight music.
		MusicManagerComponent.sSingleton.SetParameterValue((int)MusicManagerComponent.MusicChannel.Event, "ToEnd", 1);
	}
	public void NotifyBeforeStartingPlaceLevels(ScenePackage scene_package)
	{
		// not used
	}
	public void NotifyPlaceLevelsFinished(MortaPlacesEnum finished_place)
	{
		// not used
	}
	public void NotifySessionEndButtonClicked( MortaPlacesEnum place, GameRunFinishReasonEnum run_finish_reason)
	{
		// not used
	}
	public void NotifyDeliverMessage(object[] contents)
	{
		// not used
	}
	public void NotifyEnteringHomeInitialState()
	{
		// not used
	}
	public void NotifyBeforeLoadingHome()
	{
		// not used
	}
	public void NotifyHomeMorningStarted()
	{
		// not used
	}
	public void NotifyBeforeHomeDayPassStateSet( DayPassSequenceStateEnum state)
	{
		// not used
	}
	public void NotifyBeforeHomeStartScreenStateSet( StartScreenStateEnum state)
	{
		// not used
	}
	public void NotifyLeavingHome()
	{
		// not used
	}
	public void NotifyEnteringMortaMenu(ScenePackage scene_package)
	{
		// not used
	}
	public void NotifyLoadingHomeEntities(List<EntityEnum> entities)
	{
		// not used
	}
	public void NotifyShowingCharacterSelectMenu(List<PlayerCharacterEnum> players)
	{
		// not used
	}
	public void NotifyShowingNextMortaMenuPlaces(List<Pair<MortaPlacesEnum, Action>> places)
	{
		// not used
	}
	public void NotifyGettingActiveObjectives(List<string> active_objectives)
	{
		// not used
	}
	public void NotifyGettingMentalTextPackage( ActiveMentalTextPackageContainer package_container)
	{
		// not used
	}
}
}
