// The scenes and prefabs of the game's levels, built in code the way the engine's loader builds them from the scene and
// prefab files.
using UnityEngine;
using Valrarel.Events;
using Valrarel.Pool;
using Priterix.AI;
using Priterix.CameraManager;
using Priterix.LevelGeneration.CameraManager;
using Priterix.AI.Pathfinding;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.LevelGeneration.PathFinding;
using Priterix.LevelGeneration.Players;
using Priterix.Utilities;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		// A level's scene: the scene setuper that, when the game asks, puts the level's prefab in and starts setting it up.
		public void BuildLevel()
		{
			GameObject level = new GameObject("Level");
			SceneSetuper scene_setuper = level.AddComponent<SceneSetuper>();
			LevelSceneSetuperComponent level_setuper = level.AddComponent<LevelSceneSetuperComponent>();
			Get<ValrarelEvent>(scene_setuper, "on_scene_setup_starting_").AddTarget(new ValrarelEventTarget(level_setuper, "StartSetupingLevel_EventHandler"));
			Get<ValrarelEvent>(scene_setuper, "on_scene_exiting_").AddTarget(new ValrarelEventTarget(level_setuper, "ExitLevel_EventHandler"));
		}

		// A level's prefab: the level designer with its floor's data and its players pass, and one room laid out in it
		// (a predesigned level): ground tiles inside a ring of walls, the players' start point at its middle. Each wall
		// tile holds the box physic that the geometry pass gives walls (on the high obstacle layer). The level's
		// pathfinding: the key maker pass (this room has no doors to place), the A* object and the Tank that grids each
		// room against the obstacle layers, and the Tank pass that has it do so on the level's first update.
		public GameObject LevelPrefab(Transform parent, string name)
		{
			GameObject level = Prefab(parent, name + " level");
			LevelDesigner designer = level.AddComponent<LevelDesigner>();
			FillAssets(Fill(Get<LevelDesignParameters>(designer, "level_design_parameters_"), "mode_", LevelDesignModeEnum.Predesigned));
			FillAssets(designer);
			const int kSize = 7;
			GameObject room = new GameObject("Room");
			room.transform.SetParent(level.transform);
			room.AddComponent<RoomComponent>();
			for (int x = 0; x < kSize; ++x)
			{
				for (int y = 0; y < kSize; ++y)
				{
					Tile tile = new GameObject("Tile " + x + "," + y).AddComponent<Tile>();
					tile.transform.SetParent(room.transform);
					tile.pLocalLocation = new Vector2(x, y);
					bool wall = x == 0 || y == 0 || x == kSize - 1 || y == kSize - 1;
					Fill(Fill(tile, "tile_physic_enum_", wall ? TilePhysicEnum.Wall : TilePhysicEnum.Ground), "initial_tile_physic_enum_", wall ? TilePhysicEnum.Wall : TilePhysicEnum.Ground);
					if (wall)
					{
						GameObject physic = new GameObject("Box physic");
						physic.layer = LayerMask.NameToLayer("ObstacleHigh");
						physic.transform.SetParent(tile.transform, false);
						Fill(physic.AddComponent<BoxPhysicComponent>(), "collider_", physic.AddComponent<BoxCollider2D>()).InitializeBoxCollider(Vector2.one * 2f, Vector2.zero);
					}
				}
			}
			GameObject players = new GameObject("Players pass");
			players.transform.SetParent(level.transform);
			Transform start = new GameObject("Players start").transform;
			start.SetParent(room.transform);
			start.localPosition = Architect.LocationToPosition(kSize / 2, kSize / 2);
			Fill(Fill(players.AddComponent<PlayersMatrixPassDataGenerator>(), "mode_", PlayersMatrixPassDataGenerator.Mode.Transform), "spawn_points_transform_", new[] { start });
			players.AddComponent<PlayersMatrixPassDataLoader>();
			GameObject key_maker = new GameObject("KeyMaker pass");
			key_maker.transform.SetParent(level.transform);
			FillAssets(key_maker.AddComponent<KeyMakerMatrixPassDataGenerator>());
			key_maker.AddComponent<KeyMakerMatrixPassDataLoader>();
			GameObject pathfinding = new GameObject("Pathfinding");
			pathfinding.transform.SetParent(level.transform);
			pathfinding.AddComponent<AstarPath>();
			Fill(pathfinding.AddComponent<Tank>(), "obstacle_mask_", (LayerMask)(1 << LayerMask.NameToLayer("ObstacleHigh") | 1 << LayerMask.NameToLayer("ObstacleLow")));
			pathfinding.AddComponent<TankMatrixPassDataLoader>();
			// The level's seek manager, and its camera pass: the level camera, with no weather, that shows the players once
			// they are placed.
			new GameObject("Seek manager").AddComponent<SeekManagerComponent>().transform.SetParent(level.transform);
			GameObject camera = Prefab(parent, name + " camera");
			camera.AddComponent<PooledObjectComponent>();
			LevelCameraManager level_camera = Fill(FillAssets(camera.AddComponent<LevelCameraManager>()), "director_handle_", null);
			Fill(Get<CameraHandle>(level_camera, "camera_handle_"), "weather_asset_", null);
			GameObject camera_pass = new GameObject("Camera pass");
			camera_pass.transform.SetParent(level.transform);
			Fill(camera_pass.AddComponent<CameraMatrixPassDataLoader>(), "camera_prefab_handle_", PooledHandle(camera));
			return level;
		}

		private LevelAsset LevelAsset(GameObject level)
		{
			LevelAsset asset = ScriptableObject.CreateInstance<LevelAsset>();
			asset.Initialize(level, false);
			return asset;
		}
	}
}
