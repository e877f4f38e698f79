/*
 * Holds the settings of a hit-streak challenge: the goal, the room generator and the wave data.
 * Whenever the level matrix is created, it adds one room from that generator to the level
 * structure, tagged with the event's name and given a single placement option with range 0.1 to
 * 0.9. The event unloads itself when the player dies.
 */
using UnityEngine;
using Valrarel.Data;
using Priterix.LevelGeneration;
using Valrarel.Spawn;

namespace Priterix.SollaDor
{
	public class HitStreakChallengeProceduralEventComponent : ProceduralEventBase
	{
		[SerializeField] private int m_hitStreakGoal = 0;
		[SerializeField] private RoomGeneratorAsset tile_container_generator_asset_ = null;
		[SerializeField] private WavesDataAsset waves_data_ = null;
		
		public int pHitStreakGoal {
			get { return m_hitStreakGoal; }
			set { m_hitStreakGoal = value; }
		}

		public RoomGeneratorAsset pTileContainerGeneratorAsset
		{
			get { return tile_container_generator_asset_; }
		}

		public WavesDataAsset pWavesData
		{
			get { return waves_data_; }
		}

		#region Narrativeeventbase
		public override string GetName()
		{
			// The same name is passed to AddRoom, so it also tags the added room.
			return "HitStreakChallenge";
		}

		public override void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
		{
			// No level-label or additional-room check guards this call, so the room is added on
			// every matrix creation without AdditionalRoomUsed being called.
			var cutscene_room_dynamic_guid = level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(
				tile_container_generator_asset_,
				true,
				new RoomPlacementOptionParameters[]{
					new RoomPlacementOptionParameters(-1, new Valrarel.RangeValue(0.1f, 0.9f), true)
				},
				GetName()
			);
			level_design_parameters.OnMatrixStructureCreated += (MatrixStructure structure) =>
			{
				var container_id = structure.TileContainerDynamicGUIDToTileContainerID(cutscene_room_dynamic_guid);
			};
		}

		public override void NotifyPlayerDied()
		{
			Unload();
		}
		#endregion
	}
}
