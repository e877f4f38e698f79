/*
 * Adds a lore room to generated levels. While dormant, during matrix creation, it activates only
 * if the parallel-count check with 0 passes and the chance roll succeeds. When later notified of
 * matrix creation, it adds the lore room if the level labels match and an additional room is free,
 * and marks one additional room as used. Unloading the level unloads the event.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Priterix.Utilities;
using Priterix.LevelGeneration;
using Valrarel.Data;

#pragma warning disable 162,219,414

namespace Priterix.SollaDor
{
	public class LoreRoomProceduralEvent : ProceduralEventBase
	{
		[SerializeField]
		private StatNodeReference active_chance_;
		[SerializeField]
		private List<LevelLabelEnum> activation_level_label_;
		[SerializeField]
		private RoomGeneratorAsset lore_tile_container_generator_asset_;

		public override void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
		{
			int count;
			if (ProceduralNarrativeUtility.CheckLevelLabels(this, level_design_parameters, activation_level_label_, "AppearingCheck") &&
				ProceduralNarrativeUtility.CheckAdditionalRoom(this, level_design_parameters, 1, out count, "AppearingCheck"))
			{
				level_design_parameters.pProceduralParameters.AdditionalRoomUsed(1);
				level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(
											lore_tile_container_generator_asset_,
											true,
											new RoomPlacementOptionParameters[] { new RoomPlacementOptionParameters(-1, new RangeValue(0.4f, 0.7f), true) },
											GetName());
			}
		}

		public override string GetName()
		{
			return "LoreRoom";
		}

		public override void NotifyUnloadingLevel(SceneExitModeEnum exit_mode)
		{
			Unload();
		}

		public override void DormantNotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
		{
			if (ProceduralNarrativeUtility.CheckParallelCount(this, 0, "ActivationAppearingCheck"))
			if (ProceduralNarrativeUtility.CheckChance(this, active_chance_.GetValue(), "ActivationAppearingCheck"))
				ProceduralNarrativeUtility.Activate(this);
		}
	}
}
