/*
 * Procedural event that adds one room from tile_container_generator_asset_ to each level, owned
 * under its name. It exposes the challenge time, the room generator and the waves data through
 * properties, and unloads itself when a player dies.
 */
namespace Priterix.SollaDor {
	using UnityEngine;
	
	using Valrarel.Spawn;
	
	using Priterix.LevelGeneration;
	using Priterix.LevelGeneration.KeyMaker;
	using Priterix.Utilities;
	using Priterix.Character;
	
	public class HitAvoidingChallengeProceduralEventComponent : ProceduralEventBase {
		
		[SerializeField]
		private float m_challengeTime;
		[SerializeField]
		private RoomGeneratorAsset tile_container_generator_asset_;
		[SerializeField]
		private WavesDataAsset waves_data_;

		public float pChallengeTime {
			get { return m_challengeTime; }
			set { m_challengeTime = value; }
		}
		public RoomGeneratorAsset pTileContainerGeneratorAsset { get { return tile_container_generator_asset_; } }
		public WavesDataAsset pWavesData { get { return waves_data_; } }

		public override string GetName() { return "HitAvoidingChallenge"; }

		/// <summary>
		/// Runs no checks, so every call adds the room somewhere within the 0.1 to 0.9 placement
		/// range on the default branch index -1.
		/// </summary>
		public override void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer) {
			string cutscene_room_dynamic_guid = level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(tile_container_generator_asset_, true, new RoomPlacementOptionParameters[] { new RoomPlacementOptionParameters(-1, new Valrarel.RangeValue(0.1f, 0.9f), true) }, GetName());
		}

		public override void NotifyPlayerDied() {
			Unload();
		}
	}
}
