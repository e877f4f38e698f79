/*
 * Defines a mini-boss challenge event and the per-boss entries it chooses from. While dormant, the
 * event activates itself when the parallel-count check (limit 0), the level-label check and a
 * chance roll all pass. Once active, each matrix creation that passes the label and spare-room
 * checks reserves one extra room and adds it from the room generator. After generation, it picks a
 * random boss and hands the boss's spawner and both sequences to that room's
 * ChallengeRoomComponent. Level unload or player death unloads the event; death also clears the
 * level-busy flag when this event holds it.
 */
using System;
using UnityEngine;
using Valrarel.Data;
using Priterix.LevelGeneration;
using Priterix.Utilities;
using Priterix.King;
using Priterix.Narrative;

namespace Priterix.SollaDor
{
	/// <summary>
	/// One selectable boss: the spawner handle, the sequence for waiting on the player and the main
	/// sequence. The name is only exposed through pBossName.
	/// </summary>
	[Serializable]
	public class ChallengeMiniBossSelectData
	{
		[SerializeField] private string boss_name_ = "";
		[SerializeField] private Valrarel.Handle.InstantiatorHandle boss_ = null;
		[SerializeField] private SequenceAsset player_wait_sequence_ = null;
		[SerializeField] private SequenceAsset main_sequence_ = null;

		public string pBossName
		{
			get { return boss_name_; }
		}

		public Valrarel.Handle.InstantiatorHandle pBoss
		{
			get { return boss_; }
		}

		public SequenceAsset pPlayeWaitSequence
		{
			get { return player_wait_sequence_; }
		}

		public SequenceAsset pMainSequence
		{
			get { return main_sequence_; }
		}
	}

	public class MiniBossChallengeProceduralEvent : ProceduralEventBase 
	{
		[SerializeField] private RoomGeneratorAsset tile_container_generator_asset_ = null ;
		/// <summary>
		/// Must hold at least one entry. Random.Range with int bounds excludes the upper one, so
		/// with 3 entries indices 0 to 2 are picked, and an empty list cannot be indexed.
		/// </summary>
		[SerializeField] private System.Collections.Generic.List<ChallengeMiniBossSelectData> mini_boss_ = null;
		[SerializeField] private StatNodeReference active_chance_ = null;
		[SerializeField] private LevelLabelEnum activation_level_label_ = LevelLabelEnum.InvalidLevelLabel;

		public RoomGeneratorAsset pTileContainerGeneratorAsset
		{
			get { return tile_container_generator_asset_; }
		}

		#region ProceduralEventBase
		public override string GetName()
		{
			return "MiniBossChallenge";
		}

		public override void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
		{
			int max_additional_room_count;
			// The checks short-circuit, so the spare-room check, which asks for one room, only
			// runs when the label matches.
			if(ProceduralNarrativeUtility.CheckLevelLabel(this, level_design_parameters, activation_level_label_, "AppearingCheck")
			   && ProceduralNarrativeUtility.CheckAdditionalRoom(this, level_design_parameters, 1, out max_additional_room_count, "AppearingCheck"))
			{
				// Counts the one room just allowed by the check as used in the procedural
				// parameters.
				level_design_parameters.pProceduralParameters.AdditionalRoomUsed(1);

				var cutscene_room_dynamic_guid = level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(
					tile_container_generator_asset_,
					true,
					new RoomPlacementOptionParameters[]{
						new RoomPlacementOptionParameters(-1, new Valrarel.RangeValue(0.35f, 0.7f), true)
					},
					GetName()
				);

				// The room only exists as a tile container after generation, so the boss is chosen
				// and set up in this callback, found through the dynamic GUID that AddRoom
				// returned.
				level_design_parameters.OnMatrixGenerated += () =>
				{
					var rand_boss = mini_boss_[UnityEngine.Random.Range(0, mini_boss_.Count)];

					var cutscene_room = Matrix.sSinglton.FindTileContainerByDynamicGUID(cutscene_room_dynamic_guid);
					var challenge_room = cutscene_room.GetComponentInChildren<ChallengeRoomComponent>();
					challenge_room.InitializeSingleEnemyWithCutscene(rand_boss.pBoss, rand_boss.pPlayeWaitSequence, rand_boss.pMainSequence);
				};
			}
		}

		public override void NotifyUnloadingLevel(SceneExitModeEnum exit_mode)
		{
			Unload();
			// Sets the Boss chorus parameter "ToEnd" to 1 on every level unload, whatever the exit
			// mode.
			MusicManagerComponent.sSingleton.SetParameterValue((int)MusicManagerComponent.MusicChannel.Event, "ToEnd", 1f);
		}

		public override void NotifyPlayerDied()
		{
			// The level-busy state is cleared only when this event's GUID is recorded as
			// responsible, so a flag owned by another event is left alone.
			if(ProfileDataComponent.sSingleton.pLevelBusyResponsibleGUID == pHandle.pGUID)
			{
				ProfileDataComponent.sSingleton.SetLevelBusyState(pHandle.pGUID, false);
			}

			Unload();
		}

		public override void DormantNotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
		{
			// The checks run in order and stop at the first failure, so the chance roll only
			// happens when the parallel-count and label checks have passed.
			if(ProceduralNarrativeUtility.CheckParallelCount(this, 0, "ActivationCheck")
			   && ProceduralNarrativeUtility.CheckLevelLabel(this, level_design_parameters, activation_level_label_, "ActivationCheck")
			   && ProceduralNarrativeUtility.CheckChance(this, active_chance_.GetValue(), "ActivationCheck"))
			{
				ProceduralNarrativeUtility.Activate(this);
			}
		}

		private void AddDataToTileContainer(LevelDesignParameters level_design_parameters, RoomGeneratorAsset tile_container_generator_asset, TileContainerDataBase data)
		{
			// Adding the data waits until the structure exists, then finds the container by its
			// generator asset rather than by a GUID.
			level_design_parameters.OnMatrixStructureCreated += (MatrixStructure structure) =>
			{
				var container_id = structure.TileContainerGeneratorAssetToTileContainerID(tile_container_generator_asset);
				structure.GetTileContainerDataCollection(container_id).AddData(data);
			};
		}
		#endregion
	}
}
