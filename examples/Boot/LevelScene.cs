// The scenes and prefabs of the game's levels, built in code the way the engine's loader builds them from the scene and
// prefab files.
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;
using Valrarel;
using Valrarel.Data;
using Valrarel.Events;
using Valrarel.Handle;
using Valrarel.Pool;
using Valrarel.Spawn;
using Valrarel.Tools;
using Priterix.AI;
using Priterix.Animation;
using Priterix.Castle;
using Priterix.Director;
using Priterix.DivineRelic;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Stat;
using Priterix.UI;
using Priterix.Weapon;
using Priterix.CameraManager;
using Priterix.LevelGeneration.CameraManager;
using Priterix.AI.Pathfinding;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.LevelGeneration.PathFinding;
using Priterix.LevelGeneration.Players;
using Priterix.Morta;
using Priterix.Loot;
using Priterix.Shrines;
using Priterix.Sound;
using Priterix.Utilities;
using Priterix.VFX.Throw;
using ZenraRen;
using Plugins.Physics;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		// A level's scene: the scene setuper that, when the game asks, puts the level's prefab in and starts setting it up,
		// and the upgrade menu's view that the game manager's state shows in the level.
		public void BuildLevel(bool traced = false)
		{
			GameObject level = new GameObject("Level");
			SceneSetuper scene_setuper = level.AddComponent<SceneSetuper>();
			// The making of a run's level is told to the narration manager, for the dormant events that a level wakes; the
			// tutorial's isn't.
			bool run_level = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != kTutorialScene;
			LevelSceneSetuperComponent level_setuper = Fill(level.AddComponent<LevelSceneSetuperComponent>(), "notify_narration_manager_", run_level);
			Get<ValrarelEvent>(scene_setuper, "on_scene_setup_starting_").AddTarget(new ValrarelEventTarget(level_setuper, "StartSetupingLevel_EventHandler"));
			Get<ValrarelEvent>(scene_setuper, "on_scene_exiting_").AddTarget(new ValrarelEventTarget(level_setuper, "ExitLevel_EventHandler"));
			// A procedural level's generation takes a step each time its setuper hands out a step token, every fiftieth of a
			// second.
			Fill(level_setuper, "delay_", 0.02f);
			BuildUpgradeMenu(level.transform);
			if (traced && pTraceDirectory != null)
			{
				LevelTrace(level_setuper);
			}
		}

		// A level's prefab: the level designer with its floor's data and its players pass, and its rooms: the Cave's are
		// made by the game's procedural generation (CaveGeneration), the others' one room is laid out in it (a predesigned
		// level): ground tiles inside a ring of walls, the players' start point at its middle (near the bottom of the boss's
		// hall). Each wall tile holds the box physic that the geometry pass gives walls (on the high obstacle layer). The
		// level's pathfinding: the key maker pass (which puts the doors between rooms), the A* object and the Tank that grids
		// each room against the obstacle layers, and the Tank pass that has it do so on the level's first update.
		public GameObject LevelPrefab(Transform parent, string name)
		{
			GameObject level = Prefab(parent, name + " level");
			LevelDesigner designer = level.AddComponent<LevelDesigner>();
			bool wind_temple = name == kWindTempleScene || name == kWindBossScene;
			FillAssets(Fill(Get<LevelDesignParameters>(designer, "level_design_parameters_"), "mode_", name == kCaveScene || name == kWindTempleScene ? LevelDesignModeEnum.Procedural : LevelDesignModeEnum.Predesigned));
			FillAssets(designer);
			// The floor's name that the player reads: the session end's place, the minimap's title.
			Fill(designer.pLevelDesignParameters.pFloorData, "player_friendly_name_", name == kTutorialScene ? "the Tutorial" : wind_temple ? "the Wind Temple" : "the Cave");
			if (wind_temple)
			{
				Fill(designer.pLevelDesignParameters.pFloorData, "place_", MortaPlacesEnum.WindTemple);
			}
			GameObject players = new GameObject("Players pass");
			players.transform.SetParent(level.transform);
			PlayersMatrixPassDataGenerator players_generator = players.AddComponent<PlayersMatrixPassDataGenerator>();
			players.AddComponent<PlayersMatrixPassDataLoader>();
			if (name == kBossScene || name == kWindBossScene)
			{
				// The boss's room is a hall of its scene (BuildBossLevel), which the matrix takes in and moves by the map's
				// margin: the players come in at its bottom.
				int margin = designer.pLevelDesignParameters.pMapMarginSize;
				PlayersStart(level.transform, players_generator, Architect.LocationToPosition(4 + margin, 2 + margin));
			}
			else if (name != kCaveScene && name != kWindTempleScene)
			{
				// The tutorial's room is wider: its bottom row holds the block pass too.
				PredesignedRoom(level.transform, players_generator, name == kTutorialScene ? 10 : 7, 7, 3);
			}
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
			// they are placed, and their HUD.
			new GameObject("Seek manager").AddComponent<SeekManagerComponent>().transform.SetParent(level.transform);
			GameObject camera = Prefab(parent, name + " camera");
			camera.AddComponent<PooledObjectComponent>();
			LevelCameraManager level_camera = FillAssets(camera.AddComponent<LevelCameraManager>());
			LevelDirector(Get<Priterix.Director.DirectorHandle>(level_camera, "director_handle_"));
			// Its handle, with no weather, is on its own object, where the camera looks for it once it is activated.
			UnityEngine.Object.DestroyImmediate(Get<CameraHandle>(level_camera, "camera_handle_").gameObject);
			FollowPlayers(Fill(level_camera, "camera_handle_", camera.AddComponent<CameraHandle>()));
			GameObject camera_pass = new GameObject("Camera pass");
			camera_pass.transform.SetParent(level.transform);
			Fill(camera_pass.AddComponent<CameraMatrixPassDataLoader>(), "camera_prefab_handle_", PooledHandle(camera));
			if (name == kCaveScene)
			{
				CaveGeneration(level, parent, players_generator);
				LevelMusic(level, FMODEvents.Musics.Cave.Cave_Music, FMODEvents.Musics.Cave.Cave_Ambient);
			}
			else if (name == kWindTempleScene)
			{
				WindTempleGeneration(level, parent, players_generator);
				LevelMusic(level, FMODEvents.Musics.Wind.Wind_Temple_Music, FMODEvents.Musics.Wind.Wind_Ambient);
			}
			return level;
		}

		private static void PredesignedRoom(Transform parent, PlayersMatrixPassDataGenerator players, int width, int height, int start_y)
		{
			GameObject room = new GameObject("Room");
			room.transform.SetParent(parent);
			room.AddComponent<RoomComponent>();
			for (int x = 0; x < width; ++x)
			{
				for (int y = 0; y < height; ++y)
				{
					Tile tile = new GameObject("Tile " + x + "," + y).AddComponent<Tile>();
					tile.transform.SetParent(room.transform);
					tile.pLocalLocation = new Vector2(x, y);
					bool wall = x == 0 || y == 0 || x == width - 1 || y == height - 1;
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
			if (players != null)
			{
				PlayersStart(room.transform, players, Architect.LocationToPosition(width / 2, start_y));
			}
		}

		private static void PlayersStart(Transform parent, PlayersMatrixPassDataGenerator players, Vector2 position)
		{
			Transform start = new GameObject("Players start").transform;
			start.SetParent(parent);
			start.localPosition = position;
			Fill(Fill(players, "mode_", PlayersMatrixPassDataGenerator.Mode.Transform), "spawn_points_transform_", new[] { start });
		}

		#region Cave
		// The Cave's first level's way out: the layout pass, the finish door's point in the exit room's chunk, tagged as
		// the cargo's finish door points are, and the finish door that the key maker pass puts there, locked; the start
		// room's chunk holds the relic and the shrine.
		private void CaveWayOut(GameObject level, Transform parent, Transform exit, Transform start)
		{
			GameObject layout = new GameObject("Copenhagen pass");
			layout.transform.SetParent(level.transform);
			layout.AddComponent<CopenhagenMatrixPassDataGenerator>();
			layout.AddComponent<CopenhagenMatrixPassDataLoader>();
			GameObject point = new GameObject("Finish door point");
			point.transform.SetParent(exit);
			point.transform.localPosition = Architect.LocationToPosition(4, 6);
			Fill(point.AddComponent<LayoutPoint>(), "spawning_tag_", parent.GetComponent<CargoComponent>().pFinishDoorSpawningTag);
			Fill(level.GetComponentInChildren<KeyMakerMatrixPassDataLoader>(true), "finish_door_prefab_", FinishDoorPrefab(parent));
			CaveRelic(start, parent);
			CaveShrine(start, parent);
			CaveSecret(start, CaveChest(start, parent));
		}

		// The Cave's divine relic: a prefab loader in the room puts it in when the level starts, from its item.
		private void CaveRelic(Transform room, Transform parent)
		{
			SummonCompanionDivineRelic relic = RelicPrefab<SummonCompanionDivineRelic>(parent, "Cave relic");
			Fill(Fill(Fill(relic, "show_text_default_", false), "use_duration_", 1f), "cooldown_", 3f);
			DivineRelicInventoryItemHandle item = RelicItem(parent, relic);

			GameObject loader = new GameObject("Relic");
			loader.transform.SetParent(room);
			loader.transform.localPosition = Architect.LocationToPosition(6, 2);
			PrefabLoaderComponent relic_loader = Fill(loader.AddComponent<PrefabLoaderComponent>(), "initialize_mode_", ActivationModeEnum.AtStart);
			Fill(Fill(relic_loader, "prefabs_handle_", new List<IdentifiableAsset> { item }), "load_points_", new List<Transform>());
		}

		// The Cave's shrine of swiftness: a prefab loader in the room puts it in when the level starts. The pool tells the
		// shrine when it is created and acquired (which turns its interactible on), and its room's discovery puts its mark on
		// the minimap; the player who uses its interactible moves faster for ten seconds of the level's clock, the shrine's
		// name shows on the screen and its icon on his HUD, and its mark goes.
		private void CaveShrine(Transform room, Transform parent)
		{
			GameObject loader = new GameObject("Shrine");
			loader.transform.SetParent(room);
			loader.transform.localPosition = Architect.LocationToPosition(2, 2);
			PrefabLoaderComponent shrine_loader = Fill(loader.AddComponent<PrefabLoaderComponent>(), "initialize_mode_", ActivationModeEnum.AtStart);
			Fill(Fill(shrine_loader, "prefabs_handle_", new List<IdentifiableAsset> { ShrinePrefab(parent) }), "load_points_", new List<Transform>());
		}

		private PrefabHandle ShrinePrefab(Transform parent)
		{
			GameObject prefab = Prefab(parent, "Cave shrine");
			PooledObjectComponent pooled = prefab.AddComponent<PooledObjectComponent>();
			prefab.AddComponent<Animator>();
			StatUpShrine shrine = prefab.AddComponent<StatUpShrine>();
			pooled.pOnCreated.AddTarget(new ValrarelEventTarget(shrine, "OnCreated_EventHandler"));
			Get<ValrarelEvent>(pooled, "on_acquired_").AddTarget(new ValrarelEventTarget(shrine, "OnAquired"));
			MinimapIndicator(pooled, shrine, "SetMinimapIndicator");
			Fill(shrine, "fmod_event_handler_", Fill(prefab.AddComponent<GenericFMODEventHandler>(), "sound_emitter_", Emitters(prefab, "Sound", 1)));
			Fill(Fill(shrine, "shrine_Name", "Shrine of Swiftness"), "shrine_type_", ShrineTypeEnum.MovementSpeedUp);
			Fill(shrine, "icon_", BlankSprite(16));
			StatAndModifierPair speed_up = new StatAndModifierPair { pPair1 = StatEnum.MoveSpeed, pPair2 = new StatModifier(StatModifierType.Additive, 2f) };
			Fill(Fill(shrine, "statModifiers", new List<StatAndModifierPair> { speed_up }), "duration", StatNodeReference.CreateConstMode(10f));
			GameObject interactible_object = new GameObject("Interactible");
			interactible_object.transform.SetParent(prefab.transform, false);
			interactible_object.AddComponent<CircleCollider2D>().isTrigger = true;
			InGameInteractibleComponent interactible = interactible_object.AddComponent<InGameInteractibleComponent>();
			interactible.enabled = false;
			Get<ValrarelEvent>(interactible, "on_interact_").AddTarget(new ValrarelEventTarget(shrine, "OnInteration"));
			return PooledHandle(prefab);
		}

		// An object's mark on the minimap: its discovery relay, from the object's first update in the level, tells the
		// object's handler when its room is discovered.
		private static void MinimapIndicator(PooledObjectComponent pooled, MonoBehaviour target, string handler)
		{
			OnDiscoveryChangedCallBackRelayComponent discovery = pooled.gameObject.AddComponent<OnDiscoveryChangedCallBackRelayComponent>();
			Get<ValrarelEvent>(pooled, "on_first_update_").AddTarget(new ValrarelEventTarget(discovery, "OnFirstUpdate_EventHandler"));
			Get<ValrarelEvent>(discovery, "on_discovery_changed_").AddTarget(new ValrarelEventTarget(target, handler));
		}

		// The screen text HUD of the boot scene's UI, which shows a title (a shrine's name...) fading in and out over half a
		// second.
		private void BootScreenText(Transform managers)
		{
			GameObject screen_text = new GameObject("Screen text HUD", typeof(Canvas));
			screen_text.SetActive(false);
			screen_text.transform.SetParent(managers);
			ScreenTextHUDComponent hud = FillAssets(screen_text.AddComponent<ScreenTextHUDComponent>());
			Fill(Fill(hud, "fade_in_curve_", AnimationCurve.Linear(0f, 0f, 0.5f, 1f)), "fade_out_curve_", AnimationCurve.Linear(0f, 1f, 0.5f, 0f));
			screen_text.SetActive(true);
		}

		// What the boot scene's managers hold for a level's run: the list pool that the layout pass takes its lists from,
		// the interaction icon that a player's interaction manager shows over the interactible it is at, and the camera
		// manager's eyes, which stand ten units before the level's plane so that the level's renderers are seen.
		private void BootDataForLevels(Transform managers)
		{
			managers.gameObject.AddComponent<ListPoolComponent>();
			GameObject icon = Prefab(managers, "Interaction icon");
			icon.AddComponent<PooledObjectComponent>();
			icon.AddComponent<Animator>();
			icon.AddComponent<WorldSpaceIconUIComponent>();
			new GameObject("Text").AddComponent<Text>().transform.SetParent(icon.transform);
			Fill(managers.GetComponent<UIStaticDataContainer>(), "icon_ui_prefab_handle_", PooledHandle(icon));
			CameraManagerComponent camera_manager = managers.GetComponentInChildren<CameraManagerComponent>(true);
			foreach (string eye in new[] { "main_camera_eye_", "occlusion_camera_eye_" })
			{
				Get<Camera>(camera_manager, eye).transform.localPosition = new Vector3(0f, 0f, -10f);
			}
		}

		// The finish door: its lock (locked by the key maker pass) tells the door when it is locked and unlocked; its
		// interactible, which the player's interaction manager uses when the player is at it, asks the door to finish the
		// level. It holds the waves of chargers that guard it, two spawned below it a second after it is put in; when all of
		// them are dead, the door is unlocked.
		private PrefabHandle FinishDoorPrefab(Transform parent)
		{
			GameObject root = Prefab(parent, "Finish door");
			PooledObjectComponent pooled = root.AddComponent<PooledObjectComponent>();
			FinishDoorComponent door = root.AddComponent<FinishDoorComponent>();
			LockComponent door_lock = root.AddComponent<LockComponent>();
			Get<ValrarelEvent>(pooled, "on_acquired_").AddTarget(new ValrarelEventTarget(door, "OnAcquired_EventHandler"));
			Get<ValrarelEvent>(door_lock, "m_onLocked").AddTarget(new ValrarelEventTarget(door, "OnLocked_EventHandler"));
			Get<ValrarelEvent>(door_lock, "on_unlocked_").AddTarget(new ValrarelEventTarget(door, "OnUnlocked_EventHandler"));
			GameObject interactible_object = new GameObject("Interactible");
			interactible_object.transform.SetParent(root.transform, false);
			interactible_object.AddComponent<CircleCollider2D>().isTrigger = true;
			InGameInteractibleComponent interactible = interactible_object.AddComponent<InGameInteractibleComponent>();
			Get<ValrarelEvent>(interactible, "on_interact_").AddTarget(new ValrarelEventTarget(door, "OnInteraction_EventHandler"));
			Fill(door, "ingame_interactible_compnent_", interactible);

			GameObject guards = new GameObject("Guards");
			guards.transform.SetParent(root.transform, false);
			List<Transform> points = new List<Transform>();
			foreach (Vector2 offset in new[] { new Vector2(-4f, -4f), new Vector2(4f, -4f) })
			{
				Transform spawn_point = new GameObject("Spawn point").transform;
				spawn_point.SetParent(guards.transform, false);
				spawn_point.localPosition = offset;
				spawn_point.localScale = Vector3.zero;
				points.Add(spawn_point);
			}
			SpawnpointsManagerComponent spawn_points = Fill(Fill(guards.AddComponent<SpawnpointsManagerComponent>(), "m_spawnpoints", points.ToArray()), "m_inOrder", true);
			PooledObjectSpawnerComponent spawner = guards.AddComponent<PooledObjectSpawnerComponent>();
			Fill(Fill(spawner, "spawn_point_manager_", spawn_points), "spawned_objects_parent_transform_", guards.transform);
			Fill(spawner, "spawn_check_delay_", 0.1f);
			PrefabHandle charger = ChargerPrefab(parent);
			WaveBasedSpawnManagerComponent waves = Fill(guards.AddComponent<WaveBasedSpawnManagerComponent>(), "spawner_components_", new List<PooledObjectSpawnerComponent> { spawner });
			waves.pWavesData = WavesDataAsset.CreateData(new List<WaveData> { new WaveData(1f, new List<SpawnBatchData> { new SpawnBatchData(charger, 2, 2, 2) }) });
			Get<ValrarelEvent>(waves, "on_waves_finished_").AddTarget(new ValrarelEventTarget(door, "OnUnlocked_EventHandler"));
			// Each time the pool hands the door out (each visit of the level), its waves start again.
			Get<ValrarelEvent>(pooled, "on_acquired_").AddTarget(Fill(Fill(new ValrarelEventTarget(waves, "RestartCurrentWaves"), "version_", 1), "target_parameter_indices_", new List<int>()));
			return PooledHandle(root);
		}

		// An enemy's prefab: its body with the clips its HFSM plays (each tells the HFSM when it ends), stats, sense, effects
		// and effect receiver, and the enemy's component; the pool starts it when it is acquired.
		private TEnemy EnemyPrefab<TEnemy, THFSM>(Transform parent, string name, EnemyCharacterEnum kind, float health, float stat, float reach, params string[] clips)
			where TEnemy : EnemyBase where THFSM : HFSMComponent
		{
			GameObject root = Prefab(parent, name);
			GameObject body = new GameObject("Body");
			body.transform.SetParent(root.transform, false);
			SpriteRenderer visual = body.AddComponent<SpriteRenderer>();
			visual.sprite = BlankSprite(32);
			Animator animator = body.AddComponent<Animator>();
			animator.runtimeAnimatorController = BossClips(0.5f, clips);
			body.AddComponent<AnimationEventToHFSMComponent>();
			body.AddComponent<ScreenVisibilityComponent>();
			Fill(body.AddComponent<EnemiesFMODEventHandler>(), "sound_emitter_", Emitters(body, "Sound", 1));
			PooledObjectComponent pooled = root.AddComponent<PooledObjectComponent>();
			// Its body's collider gives its movement its size; its hitable child, on the layer that the players' weapons
			// hurt, holds the collider that stands in the world and the effect receiver, and its parent holds the enemy (as
			// Kevin's shadows read it).
			CircleCollider2D body_size = root.AddComponent<CircleCollider2D>();
			body_size.radius = 0.5f;
			body_size.enabled = false;
			GameObject hitable = new GameObject("Hitable");
			hitable.transform.SetParent(root.transform, false);
			hitable.layer = LayerMask.NameToLayer("EnemyHitable");
			hitable.AddComponent<CircleCollider2D>().radius = 0.5f;
			StatComponent stats = root.AddComponent<StatComponent>();
			foreach (StatEnum stat_enum in new[] { StatEnum.HealthMaximum, StatEnum.HealthRegeneration, StatEnum.MoveSpeed, StatEnum.SpeedFactor, StatEnum.PrimaryAttackSpeed, StatEnum.Damage, StatEnum.PrimaryAttackPushSpeed })
			{
				stats.AddStat(stat_enum, new StatComponentEntry(StatNodeReference.CreateConstMode(stat_enum == StatEnum.HealthMaximum ? health : stat_enum == StatEnum.HealthRegeneration ? 0f : stat)));
			}
			Fill(root.AddComponent<THFSM>(), "initialize_mode_", ActivationModeEnum.Manual);
			root.AddComponent<HealthComponent>();
			root.AddComponent<PushComponent>();
			EnemySenseComponent sense = root.AddComponent<EnemySenseComponent>();
			Fill(sense, "in_sense_event_", new EnumInt(Priterix_Event.Common_Enter_Sense));
			Fill(sense, "not_in_sense_event_", new EnumInt(Priterix_Event.Common_Leave_Sense));
			Fill(sense, "can_see_player_layer_mask", (LayerMask)(-1));
			root.AddComponent<MovementComponent>();
			Fill(root.AddComponent<FaceDirectionComponent>(), "body_", body.transform);
			root.AddComponent<StatModifierEffectHandlerComponent>();
			root.AddComponent<SlowEffectComponent>();
			root.AddComponent<PoisonEffectComponent>();
			EffectReceiver receiver = Receiver(root, Clock(animator, TimeType.Enemy), null, hitable);
			// Where a blow's spark shows: the middle of its body.
			Transform hit_point = new GameObject("Hit VFX").transform;
			hit_point.SetParent(body.transform, false);
			Fill(Fill(root.AddComponent<EffectVisualizerComponent>(), "m_effectReceiver", receiver), "m_HitVFXPos", hit_point);
			TEnemy enemy = root.AddComponent<TEnemy>();
			Fill(enemy, "enemy_character_enum_", kind);
			Fill(enemy, "visual_", visual);
			Fill(enemy, "animator_", animator);
			Fill(enemy, "effect_receivers_", new List<EffectReceiver> { receiver });
			Fill(enemy, "main_effect_receiver_", receiver);
			Fill(enemy, "reach_distance_", new RangeValue(reach, reach));
			Fill(enemy, "stand_duration_range_", new RangeValue(0.5f, 0.5f));
			Fill(enemy, "move_duration_range_", new RangeValue(0.5f, 0.5f));
			Fill(enemy, "corrupted_corpse_chance_", StatNodeReference.CreateConstMode(0f));
			MaterialPropertyBlockSetterComponent material_medium = Fill(body.AddComponent<MaterialPropertyBlockSetterComponent>(), "renderers_", new List<SpriteRenderer> { visual });
			Fill(enemy, "material_medium_", Fill(material_medium, "initialization_mode_", ActivationModeEnum.AtAwake));
			Fill(enemy, "behaviour_symbols_", Fill(root.AddComponent<EnemyBehaviourSymbolManager>(), "symbols_", new List<EnemyBehaviourSymbolEnum>()));
			Get<ValrarelEvent>(pooled, "on_acquired_").AddTarget(new ValrarelEventTarget(enemy, "Initialize_EventHandler"));
			return enemy;
		}

		// An enemy's health bar holder, over its body: the controller that places the bar on the world space canvas and
		// gives it back when the pool takes the enemy back.
		private static void EnemyHud(GameObject root)
		{
			GameObject hud = new GameObject("HUD");
			hud.transform.SetParent(root.transform, false);
			hud.transform.localPosition = new Vector3(0f, 0.8f, 0f);
			Get<ValrarelEvent>(root.GetComponent<PooledObjectComponent>(), "on_releasing_").AddTarget(new ValrarelEventTarget(hud.AddComponent<EnemyHudController>(), "OnRelease_EventHandler"));
		}

		// A charger's prefab (50 health), with its pathfinding parts, melee weapon and loot.
		private PrefabHandle ChargerPrefab(Transform parent)
		{
			Charger charger = EnemyPrefab<Charger, ChargerHFSM>(parent, "Charger", EnemyCharacterEnum.Charger, 50f, 1f, 1f, "AttackStart", "Attack", "Hit", "Die");
			charger.m_attackMeleeWeapon = MeleeEnemyParts(charger, 2);
			// Its attack lasts half a second.
			Fill(charger, "m_attackDuration", new RangeValue(0.5f, 0.5f));
			return PooledHandle(charger.gameObject);
		}

		// What the enemies that strike the players hold: their enemy parts and the melee weapon that hurts the players
		// within a unit (returned).
		private CircleWeaponComponent MeleeEnemyParts(EnemyBase enemy, int row)
		{
			GameObject weapon = new GameObject("Attack melee weapon");
			weapon.transform.SetParent(enemy.transform, false);
			CircleWeaponComponent melee_weapon = weapon.AddComponent<CircleWeaponComponent>();
			Arm(enemy.gameObject, CombatLayer.Player, 1f);
			EnemyParts(enemy, row);
			return melee_weapon;
		}

		// What the enemies that come at the players hold: their pathfinding, the stats of their row of the enemies' stat
		// table, and their loot.
		private void EnemyParts(EnemyBase enemy, int row)
		{
			GameObject root = enemy.gameObject;
			// Its pathfinding: the seeker, the Tank's agent and the wrapper that keeps its path, which its sense follows
			// while it can't see its target: it looks for the players' hitable layer past the obstacles.
			root.AddComponent<Seeker>();
			TankPathfinderWrapper pathfinder = Fill(root.AddComponent<TankPathfinderWrapper>(), "pathfinder_", root.AddComponent<TankPathfinderAgent>());
			EnemySenseComponent sense = Fill(Fill(root.GetComponent<EnemySenseComponent>(), "use_pathfinder_", true), "pathfinder_", pathfinder);
			Fill(sense, "can_see_player_layer_mask", (LayerMask)(1 << LayerMask.NameToLayer("PlayerHitable") | 1 << LayerMask.NameToLayer("ObstacleHigh") | 1 << LayerMask.NameToLayer("ObstacleLow")));
			// When the pool takes it back, it stops being a champion and its spawn area forgets it.
			Get<ValrarelEvent>(root.GetComponent<PooledObjectComponent>(), "on_releasing_").AddTarget(new ValrarelEventTarget(enemy, "EnemyBase_OnReleasing"));
			EnemyHud(root);
			// Its health, damage and move speed are those of its row of the enemies' stat table (the charger's is the
			// table's second); its death gives 10 experience.
			EnemyTableStats(root.GetComponent<StatComponent>(), row);
			root.GetComponent<StatComponent>().AddStat(StatEnum.DeathXPReward, new StatComponentEntry(StatNodeReference.CreateConstMode(10f)));
			// Its loot: it drops a health globe and a resource when it dies.
			LootDropParameterAsset health_globes = Fill(ScriptableObject.CreateInstance<LootDropParameterAsset>(), "drop_chances_", new List<LootTypeDropProbabilityPair> { new LootTypeDropProbabilityPair(LootTypeEnum.HealthGlobe, StatNodeReference.CreateConstMode(1f)) });
			List<LootDropParametersChance> drops = ResourceDrops(1f);
			drops.Insert(0, new LootDropParametersChance { pPair1 = health_globes, pPair2 = StatNodeReference.CreateRecursiveMode(HealthGlobeDropRate()) });
			Fill(root.AddComponent<LootDropperComponent>(), "drop_paramters_chance_", drops);
		}
		#endregion

		#region Loot
		// What the loot data hands out for a level's drops: the health globe, which heals a quarter of the health of the
		// player who walks onto it once it has landed, and the arc it is thrown along, whose clip lands it after half a
		// second.
		public LootStaticDataContainer LootData(LootStaticDataContainer loot)
		{
			GameObject globe = Prefab(loot.transform, "Health globe");
			globe.AddComponent<PooledObjectComponent>();
			CircleCollider2D trigger = globe.AddComponent<CircleCollider2D>();
			trigger.isTrigger = true;
			trigger.enabled = false;
			HealthGlobeComponent health_globe = Fill(Fill(globe.AddComponent<HealthGlobeComponent>(), "collider_", trigger), "heal_factor_", 0.25f);
			Fill(health_globe, "animator_", globe.AddComponent<Animator>());
			Fill(health_globe, "fmod_event_handler_", Fill(globe.AddComponent<GenericFMODEventHandler>(), "sound_emitter_", Emitters(globe, "Sound", 1)));
			Get<ValrarelEvent>(globe.AddComponent<TriggerComponent>(), "on_enter_").AddTarget(new ValrarelEventTarget(health_globe, "OnTriggerEnter_EventHandler"));
			Fill(loot, "health_globe_prefab_handle_", PooledHandle(globe));

			return Fill(loot, "health_globe_throw_handle_", ThrowArc(loot.transform, "Health globe throw", ScriptableObject.CreateInstance<PrefabHandle>()));
		}

		// A throw's arc, whose clip lands what it throws after half a second, as the handle's pooled prefab.
		private T ThrowArc<T>(Transform parent, string name, T handle) where T : PrefabHandle
		{
			GameObject arc = Prefab(parent, name);
			arc.AddComponent<PooledObjectComponent>();
			ThrowEffect effect = arc.AddComponent<ThrowEffect>();
			Animator animator = arc.AddComponent<Animator>();
			AnimatorOverrideController clips = new AnimatorOverrideController();
			clips["Throw"] = EventClip("Throw", 0.5f, "AnimationEnd");
			animator.runtimeAnimatorController = clips;
			AnimatorTimeApplierComponent time = arc.AddComponent<AnimatorTimeApplierComponent>();
			time.animator_ = animator;
			foreach (string point in new[] { "point_1_", "point_2_", "target_parent_" })
			{
				GameObject child = new GameObject(point.Trim('_'));
				child.transform.SetParent(arc.transform, false);
				Fill(effect, point, child.transform);
			}
			Fill(Fill(effect, "animator_", animator), "animator_time_applier_", time);
			Fill(effect, "states_", new List<ThrowStateLengthPair> { new ThrowStateLengthPair("Throw", 1f) });
			handle.name = name;
			handle.Initialize(arc, true);
			return handle;
		}
		#endregion

		private LevelAsset LevelAsset(GameObject level)
		{
			LevelAsset asset = ScriptableObject.CreateInstance<LevelAsset>();
			asset.Initialize(level, false);
			return asset;
		}
	}
}
