/*
 * Procedural level event that may place a gambler during level generation. While dormant, it
 * activates when no parallel instance is running, the level labels match and the spawn_chance_
 * roll succeeds. Once active, it checks the labels again, picks one gambler prefab by independent
 * chances and, if an extra room is allowed, adds a gambler room and puts the prefab at that room's
 * spawn tag. Unloading the level unloads the event.
 */
using UnityEngine;
using System.Collections.Generic;
using Valrarel;
using Valrarel.Handle;
using Valrarel.Data;
using Valrarel.Utilities;
using Priterix;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.Exploration;
using Priterix.Utilities;
using Priterix.Sound;
using Priterix.Stat;
using Priterix.Enemy;
using Priterix.SollaDor;

public class GamblerProceduralEvent : ProceduralEventBase
{
	#region fields

	[SerializeField]
	private StatNodeReference spawn_chance_;
	[SerializeField]
	private List<LevelLabelEnum> spawn_level_label_;
	[SerializeField]
	[PairPropertyDrawer(1, 0.6f)]
	private List<PrefabHandleProbabilityPair> gamblers_;
	[SerializeField]
	private RoomGeneratorAsset gambler_rooms_;
	/// <summary>
	/// Range handed to the room placement options of the added gambler room.
	/// </summary>
	[SerializeField]
	private RangeValue roome_placement_range;
	[SerializeField]
	private TagPointAsset gambler_spawn_tag_;

	#endregion

	#region override

	public override string GetName() {
		return "Gambler";
	}

	public override void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer) {
		if(ProceduralNarrativeUtility.CheckLevelLabels(this, level_design_parameters, spawn_level_label_, "AppearingCheck")) {
			int additioanl;
			// The gambler is drawn before the room check, so a draw happens even when no room is
			// added.
			InstantiatorHandle gambler = GetRandomGambler();
			if(ProceduralNarrativeUtility.CheckAdditionalRoom(this, level_design_parameters, 1, out additioanl, "AppearingCheck")) {
				// AddRoom returns a handle to the new room's tile container, which the next call
				// uses to put the gambler in that room and not in another one.
				string unique_handle_for_tile_container = level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(gambler_rooms_, true,
					new RoomPlacementOptionParameters[] { new RoomPlacementOptionParameters(-1, roome_placement_range, true) }, GetName());
				Architect.PutPrefabInRoom(level_design_parameters, unique_handle_for_tile_container, LayoutChoosePriority.High, gambler_spawn_tag_, gambler, null);
				// The room's discovery, as the exploration pass tells it, lets the gambler pick his first demand.
				level_design_parameters.OnMatrixGenerated += () =>
				{
					RoomComponent room = Matrix.sSinglton.FindTileContainerByDynamicGUID(unique_handle_for_tile_container);
					ExplorationMatrixPassDataLoader.sSingleton.RegisterOnTileContainerDiscoveryModified(room.pTileContainerID, (x, y, discovery) => { room.GetComponentInChildren<Gambler>().OnDiscoveryChanged(this, true); return true; });
				};
				Log("Gambler loaded in unique room by chance");
			}
		}
	}

	public override void NotifyUnloadingLevel(SceneExitModeEnum exit_mode) {
        Unload();
	}

	public override void DormantNotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer) {
		if(ProceduralNarrativeUtility.CheckParallelCount(this, 0, "ActivationCheck") && ProceduralNarrativeUtility.CheckLevelLabels(this, level_design_parameters, spawn_level_label_, "ActivationCheck") && ProceduralNarrativeUtility.CheckChance(this, spawn_chance_.GetValue(), "ActivationCheck")) {
			ProceduralNarrativeUtility.Activate(this);
		}
    }

	#endregion override

	/// <summary>
	/// Puts the gambler at a random matching spawn tag in the level instead of a dedicated room.
	/// </summary>
	private void PutGamblerInStart(
	LevelDesignParameters level_design_parameters,
	Valrarel.Handle.IInstantiator gambler)
	{
		Architect.PutPrefabInRandomTag(level_design_parameters, LayoutChoosePriority.High,
			gambler_spawn_tag_, gambler);
	}

	private InstantiatorHandle GetRandomGambler()
	{
		// The returned index selects the pair whose first element is the prefab handle.
		int index = RandomUtility.GetRandomIndexByIndipendentChances(gamblers_);
		return gamblers_[index].pPair1;
	}
}
