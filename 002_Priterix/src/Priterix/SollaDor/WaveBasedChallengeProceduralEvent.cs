/*
 * Defines a wave-based challenge event whose waves depend on the floor's place. While dormant, it
 * activates when the parallel-count check (limit 0), the level-label check and a chance roll pass,
 * in that order. When active, a matrix creation that passes the label and one-room checks reserves
 * and adds one room with placement range 0.35 to 0.7. After generation, that room's
 * ChallengeRoomComponent is given the waves listed for the current floor's place. Unload and death
 * handling match the mini-boss event: music parameter set on unload, level-busy flag released on
 * death if owned.
 */
using System;
using UnityEngine;
using Valrarel.Data;
using Valrarel.Spawn;
using Priterix.LevelGeneration;
using Priterix.Utilities;
using Priterix.King;
using Priterix.Narrative;
using Priterix.Morta;

namespace Priterix.SollaDor
{
	/// <summary>
	/// A non-generic subclass lets Unity serialize the list of place-to-waves pairs.
	/// </summary>
	[Serializable]
	public class MortaPlaceWaveDataAssetPair : Valrarel.Pair<MortaPlacesEnum, WavesDataAsset>
	{
	}

	public class WaveBasedChallengeProceduralEvent : ProceduralEventBase 
	{
		[SerializeField] private RoomGeneratorAsset tile_container_generator_asset_ = null ;
		[Valrarel.PairPropertyDrawer(1, 0.6f)]
		[SerializeField] private System.Collections.Generic.List<MortaPlaceWaveDataAssetPair> waves_ = null;
		[SerializeField] private StatNodeReference active_chance_ = null;
		[SerializeField] private LevelLabelEnum activation_level_label_ = LevelLabelEnum.InvalidLevelLabel;

		public RoomGeneratorAsset pTileContainerGeneratorAsset
		{
			get { return tile_container_generator_asset_; }
		}

		private WavesDataAsset GetWaveData(MortaPlacesEnum place)
		{
			// Returns the waves of the first pair whose place matches, so later duplicates are
			// ignored. List.Find returns null when nothing matches, and reading pPair2 then
			// throws, so every place a floor can have needs an entry.
			return waves_.Find(pair => pair.pPair1 == place).pPair2;
		}

		#region ProceduralEventBase
		public override string GetName()
		{
			return "WaveBasedChallenge";
		}

		public override void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
		{
			int max_additional_room_count;
			if(ProceduralNarrativeUtility.CheckLevelLabel(this, level_design_parameters, activation_level_label_, "AppearingCheck")
			   && ProceduralNarrativeUtility.CheckAdditionalRoom(this, level_design_parameters, 1, out max_additional_room_count, "AppearingCheck"))
			{
				level_design_parameters.pProceduralParameters.AdditionalRoomUsed(1);

				// The dynamic GUID returned here is what the post-generation callback uses to find
				// this exact room.
				var cutscene_room_dynamic_guid = level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(
					tile_container_generator_asset_,
					true,
					new RoomPlacementOptionParameters[]{
						new RoomPlacementOptionParameters(-1, new Valrarel.RangeValue(0.35f, 0.7f), true)
					},
					GetName()
				);

				level_design_parameters.OnMatrixGenerated += () =>
				{
					var cutscene_room = Matrix.sSinglton.FindTileContainerByDynamicGUID(cutscene_room_dynamic_guid);
					var challenge_room = cutscene_room.GetComponentInChildren<ChallengeRoomComponent>();
					// The place is read from pFloorData when the callback runs after generation,
					// not when it was registered.
					challenge_room.InitializeWaveBased(GetWaveData(level_design_parameters.pFloorData.pPlace));
				};
			}
		}

		public override void NotifyUnloadingLevel(SceneExitModeEnum exit_mode)
		{
			Unload();
			MusicManagerComponent.sSingleton.SetParameterValue((int)MusicManagerComponent.MusicChannel.Event, "ToEnd", 1f);
		}

		public override void NotifyPlayerDied()
		{
			// Only clears the level-busy flag when this event is the recorded owner.
			if(ProfileDataComponent.sSingleton.pLevelBusyResponsibleGUID == pHandle.pGUID)
			{
				ProfileDataComponent.sSingleton.SetLevelBusyState(pHandle.pGUID, false);
			}

			Unload();
		}

		public override void DormantNotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
		{
			// The checks stop at the first failure, so the chance value is only read when the
			// parallel-count and label checks pass.
			if(ProceduralNarrativeUtility.CheckParallelCount(this, 0, "ActivationCheck")
			   && ProceduralNarrativeUtility.CheckLevelLabel(this, level_design_parameters, activation_level_label_, "ActivationCheck")
			   && ProceduralNarrativeUtility.CheckChance(this, active_chance_.GetValue(), "ActivationCheck"))
			{
				ProceduralNarrativeUtility.Activate(this);
			}
		}

		private void AddDataToTileContainer(LevelDesignParameters level_design_parameters, RoomGeneratorAsset tile_container_generator_asset, TileContainerDataBase data)
		{
			// The data is attached only once the structure is created, on the container resolved
			// from the generator asset.
			level_design_parameters.OnMatrixStructureCreated += (MatrixStructure structure) =>
			{
				var container_id = structure.TileContainerGeneratorAssetToTileContainerID(tile_container_generator_asset);
				structure.GetTileContainerDataCollection(container_id).AddData(data);
			};
		}
		#endregion
	}
}
