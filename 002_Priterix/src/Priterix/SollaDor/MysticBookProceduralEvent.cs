/*
 * Runs the mystic book quest as a procedural event, tracked by a single state value. On creation
 * it listens for changes to the cipher inventory item and starts in InLevelFinding. While the
 * state is InLevelBookFound, the home gets a book stand. The next day-to-night pass then plays the
 * quest-set cutscene, draws a random level-load target and moves to InHomeQuestSet. In that state
 * a cipher added to the inventory files a report and moves to CipherFound. The following
 * day-to-night pass plays the quest-done cutscene, shares 100 XP between the current players,
 * unloads the event and sets QuestDone.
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
namespace Priterix.SollaDor
{
public class MysticBookProceduralEvent : ProceduralEventBase
{

	/// <summary>
	/// Kept as a memento field, so the quest stage is part of what the event saves and restores.
	/// </summary>
	[MementoField]
	[SerializeField]
	private MysticBookEventStateEnum state_;
	
	[SerializeField, MementoField]
	private int level_load_counter_;
	
	[SerializeField, MementoField]
	private int level_load_counter_target_;
	
	[SerializeField]
	private RangeValue cipher_spawn_level_counter_target_range_;
	
	[SerializeField]
	private SequenceAsset in_game_sequence_;
	[SerializeField]
	private SequenceAsset in_home_quest_set_sequence_;
	[SerializeField]
	private SequenceAsset in_home_quest_done_sequence_;
	
	[SerializeField]
	private PrefabHandle replacemet_prefab_;

	
	[SerializeField]
	private InventoryItemHandle cipher_inventory_item_;
	
	[SerializeField]
	public Sprite book_report_sprite_;
	
	[SerializeField]
	public Sprite cipher_report_sprite_;
	
    public override string GetName()
    {
        return "MysticBook";
    }
	
	string GetRoomOwnerText()
	{
		return GetName() + ":" + state_;
	}
	
	
    /// <summary>
    /// The inventory listener is registered before the first SetState, so it is in place from the
    /// moment the event exists.
    /// </summary>
    public override void Created()
    {
		base.Created();
    	InventoryComponent.sSingleton.RegisterOnChange(cipher_inventory_item_.pGUID,OnCipherItemStateChanged);
    	SetState(MysticBookEventStateEnum.InLevelFinding);
    }
	
    protected override void Unloading()
    {
		// Writes a procedural narrative save record keyed by this event's handle GUID when the
		// event unloads.
		ProceduralNarrativeUtility.CreateProceduralNarrativeSaveRecord(pHandle.pGUID);
    }
    
    protected override void Loaded()
    {
		// Repeats the inventory registration from Created, so the cipher listener is also present
		// when the event comes back through loading.
		InventoryComponent.sSingleton.RegisterOnChange(cipher_inventory_item_.pGUID,OnCipherItemStateChanged);
    }
    
    
    
    void OnCipherItemStateChanged( InventoryComponent inventory, InventoryItemStateChangeEnum change, InventoryItemHandle item)
    {
        // The listener fires for every change to the cipher item. Only an Added change while
        // InHomeQuestSet counts, so removals are ignored, and so is a cipher picked up before the
        // quest is set.
        if(MysticBookEventStateEnum.InHomeQuestSet == state_ && InventoryItemStateChangeEnum.Added == change)
        {
			GameManagerComponent.sSingleton.AddEventReport(new ReportItemData(cipher_report_sprite_,"You found the cipher"));
            SetState(MysticBookEventStateEnum.CipherFound);
        }
    }
    
	public override void NotifyBeforeHomeDayPassStateSet( DayPassSequenceStateEnum state)
	{
		// Both branches need a day-to-night pass. The state changes only inside the completion
		// callbacks, so the second branch cannot also run during the same call.
		if(MysticBookEventStateEnum.InLevelBookFound == state_ && DayPassSequenceStateEnum.DayToNight == state)
		{
			CinematicUtility.StartSequenceAtHome(in_home_quest_set_sequence_, GameManagerComponent.sSingleton.GetLastSelectedPlayersEntityEnum(),
                       delegate (SequenceComponent sequence)
                       {
						   level_load_counter_ = 0;
						   // GetRandomInt draws a fresh target each time the quest is set. The
						   // counter is reset to 0 in the same step so the two always start
						   // together.
						   level_load_counter_target_ = cipher_spawn_level_counter_target_range_.GetRandomInt();
			   			   SetState(MysticBookEventStateEnum.InHomeQuestSet);
                       });
		}
		else if(MysticBookEventStateEnum.CipherFound == state_ && DayPassSequenceStateEnum.DayToNight == state)
		{
			CinematicUtility.StartSequenceAtHome(in_home_quest_done_sequence_, GameManagerComponent.sSingleton.GetLastSelectedPlayersEntityEnum(),
                       delegate (SequenceComponent sequence1)
                       {
						   ProfileDataComponent.sSingleton.ShareXPBetweenCurrentPlayers(100);
						   // Unload is called before SetState in the callback, so QuestDone is
						   // assigned after unloading has been requested.
						   Unload();
			   			   SetState(MysticBookEventStateEnum.QuestDone);
                   });
		}
	}

	public override void NotifyBeforeLoadingHome()
	{
	}
	
	public override void NotifyBeforeLoadingScene( ScenePackage scene_package)
	{
	}

	public override void NotifyBeforeStartingPlaceLevels(ScenePackage scene_package)
	{
		// not used
	}
	
	public override void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
	{
		// not used
	}

	public override void NotifyDeliverMessage(object[] contents)
	{
	}
	
	public override void NotifyEnteringMortaMenu(ScenePackage scene_package)
	{ 
		// not used
	}
	
	public override void NotifyHomeMorningStarted()
	{
		// not used
	}
	
	public override void NotifyLeavingHome()
	{ 
		// not used
	}
	
	public override void NotifyLevelFinished(ScenePackage scene_package)
	{
	}
	
	public override void NotifyUnloadingLevel(SceneExitModeEnum exit_mode)
	{
	}
	
	
	public override void NotifyLoadingHomeEntities(List<EntityEnum> entities)
	{
		// The book stand is added to the home only during InLevelBookFound. It disappears once the
		// quest-set cutscene moves the state to InHomeQuestSet.
		if(MysticBookEventStateEnum.InLevelBookFound == state_)
		{
			entities.Add(EntityEnum.BookStand);
		}
	}
	
	public override void NotifyPlaceLevelsFinished( MortaPlacesEnum finished_place)
	{
		// not used
	}
	
	public override void NotifyPlayerDied()
	{
		// not used
	}
	
	public override void NotifyShowingCharacterSelectMenu(List<PlayerCharacterEnum> players)
	{ 
		// not used
	}
	
	public override void NotifyShowingNextMortaMenuPlaces(List<Pair<MortaPlacesEnum, Action>> places)
	{
		// not used
	}
	
	public override void NotifyGettingActiveObjectives(List<string> active_objectives)
	{
		// The objective is listed only while the quest is set and the cipher is missing. From
		// CipherFound onward it is no longer reported.
		if(MysticBookEventStateEnum.InHomeQuestSet == state_)
		{
			active_objectives.Add("Find the cipher for grandma Margaret to decrypting mysterious book");
		}
	}
	
	
	/// <summary>
	/// Only assigns the field, with no notification or saving, so callers that need side effects
	/// perform them around the call.
	/// </summary>
	void SetState( MysticBookEventStateEnum state)
	{
		state_ = state;
	}
}
}
