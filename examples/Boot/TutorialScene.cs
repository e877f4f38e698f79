// The tutorial's place of Morta: its level's scene and prefab, built in code the way the engine's loader builds them
// from the scene and prefab files.
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Data;
using Valrarel.Events;
using Valrarel.FMOD;
using Valrarel.Handle;
using Valrarel.Pool;
using Valrarel.Spawn;
using Valrarel.Tools;
using Plugins.Physics;
using Priterix.CameraManager;
using Priterix.DivineRelic;
using Priterix.LevelGeneration;
using Priterix.Morta;
using Priterix.Narrative;
using Priterix.Player;
using Priterix.Rune;
using Priterix.Stat;
using Priterix.ThirdParties.CinemaDirector;
using Priterix.Tutorial;
using Priterix.UI;
using Priterix.Utilities;
using CinemaDirector;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		public const string kTutorialScene = "Tutorial";

		#region Place
		// The tutorial's place and its one level, whose scene is set up like every level's scene.
		private MortaPlaceLevels TutorialPlace(Transform managers)
		{
			return new MortaPlaceLevels(MortaPlacesEnum.Tutorial, new List<SceneData> { new SceneData(new Valrarel.Scene() { pSceneName = kTutorialScene }, LevelAsset(TutorialLevelPrefab(managers))) });
		}
		#endregion

		#region Level
		// The tutorial level's prefab: the level's room, in which the intro cutscene brings the father to the start
		// checkpoint, each step's sign along the path with what the step needs (the spawner's dark claw, the elite claw,
		// the rune, the deer, the shrine, the relic that the tutorial spawns), the path blocks that it removes one by one,
		// the popup window, and the tutorial manager with its HFSM that runs it all.
		public GameObject TutorialLevelPrefab(Transform parent)
		{
			GameObject level = LevelPrefab(parent, kTutorialScene);
			Fill(level.GetComponent<LevelDesigner>().pLevelDesignParameters.pFloorData, "place_", MortaPlacesEnum.Tutorial);
			Transform room = level.GetComponentInChildren<RoomComponent>(true).transform;

			GameObject tutorial = new GameObject("Tutorial");
			tutorial.transform.SetParent(level.transform);
			TutorialHFSM hfsm = Fill(tutorial.AddComponent<TutorialHFSM>(), "initialize_mode_", ActivationModeEnum.Manual);
			TutorialManager manager = tutorial.AddComponent<TutorialManager>();
			Fill(manager, "hfsm_", hfsm);
			Fill(hfsm, "tutorial_manager_", manager);

			// The level's camera follows the father; the checkpoints jump it to him. While it is there, the director shows the
			// players' HUD and the world space texts (a hit's damage over the enemy).
			GameObject camera = new GameObject("Level camera");
			camera.transform.SetParent(level.transform);
			LevelCameraManager level_camera = Fill(camera.AddComponent<LevelCameraManager>(), "camera_handle_", camera.AddComponent<CameraHandle>());
			Priterix.Director.DirectorHandle director_handle = PlayersHUDShown(camera.AddComponent<Priterix.Director.DirectorHandle>());
			Fill(Get<Priterix.Director.UIParameters>(director_handle, "ui_"), "world_space_ui_", true);
			Fill(manager, "camera_manager_", Fill(level_camera, "director_handle_", director_handle));
			FollowPlayers(level_camera);

			// With no checkpoint reached yet, the intro cutscene plays and leaves the father on the start checkpoint.
			InGameCutsceneLoaderComponent intro = Place<InGameCutsceneLoaderComponent>(room, "Intro cutscene", 2, 1);
			Fill(intro, "initialize_mode_", ActivationModeEnum.Manual);
			CircleCollider2D intro_collider = intro.gameObject.AddComponent<CircleCollider2D>();
			intro_collider.isTrigger = true;
			intro_collider.enabled = false;
			Fill(intro, "collider_", intro_collider);
			InGameCutsceneLoaderData intro_data = ScriptableObject.CreateInstance<InGameCutsceneLoaderData>();
			Fill(intro_data, "sequence_asset_", IntroSequence(parent, Architect.LocationToPosition(-1, 0)));
			Fill(intro_data, "doors_action_", InGameCutsceneLoaderData.TileContainerDoorAction.DoNothing);
			Fill(intro, "data_", intro_data);
			Fill(hfsm, "no_checkpoint_cutscene_", intro);
			GameObject entities = new GameObject("Entities");
			entities.transform.SetParent(level.transform);
			entities.AddComponent<EntityContainerComponent>();
			GameObject father = new GameObject("Father entity");
			father.transform.SetParent(entities.transform);
			Fill(father.AddComponent<EntityComponent>(), "entity_enum_", EntityEnum.Father);

			// The checkpoints: each one's trigger, passed once, and the point where the father starts again from it.
			TriggerComponent start = Checkpoint(room, "Start checkpoint", 1, 1);
			Fill(hfsm, "start_checkpoint_spawn_pos_", Place<Transform>(room, "Start checkpoint spawn", 2, 1));
			Fill(hfsm, "start_checkpoint_objects_to_disable_", new List<GameObject> { intro.gameObject });
			Fill(hfsm, "start_checkpoint_components_to_disable_", new List<Behaviour> { start });
			TriggerComponent block_pass = Checkpoint(room, "Block pass checkpoint", 7, 1);
			Fill(hfsm, "block_pass_checkpoint_spawn_pos_", Place<Transform>(room, "Block pass checkpoint spawn", 7, 1));
			Fill(hfsm, "block_pass_checkpoint_components_to_disable_", new List<Behaviour> { block_pass });
			Fill(hfsm, "ambient_fmod_event_", Fill(new FMODEvent(), "path_", FMODEvents.Story.Main.Tutorial.SFX.Ambient));

			// The tutorial's path goes right along the room's bottom row, up its right column and left along its top row to
			// the end. Each step's sign lies where the step begins; its popup shows the step's text until the step is done.
			// The paths' blocks lie along it, removed one by one as the steps are done.
			Sign(room, "Move sign", 2, 1, TutorialHFSMProjectSettings_EventsEnum.MOVE_POPUP);
			Fill(hfsm, "move_tutorial_keyboard_text_", "Move with the arrow keys");
			Fill(hfsm, "move_tutorial_joystick_text_", "Move with the left stick");
			List<Animator> blocks = new List<Animator>();
			Vector2[] path = { new Vector2(4, 1), new Vector2(8, 3), new Vector2(8, 4), new Vector2(6, 4), new Vector2(6, 5), new Vector2(5, 5), new Vector2(4, 5) };
			for (int i = 0; i < path.Length; ++i)
			{
				blocks.Add(Place<Animator>(room, "Path block " + (i + 1), (int)path[i].x, (int)path[i].y));
			}
			Fill(hfsm, "block_path_animators_", blocks);

			// The attack sign: the spawner brings in a dark claw, whose death unblocks the first path.
			TriggerComponent attack_sign = Sign(room, "Attack sign", 3, 1, TutorialHFSMProjectSettings_EventsEnum.ATTACK_POPUP);
			Fill(hfsm, "attack_tutorial_keyboard_text_", "Attack with the left mouse button");
			Fill(hfsm, "attack_tutorial_joystick_text_", "Attack with X");
			PrefabHandle dark_claw = Championable(DarkClawPrefab(parent), parent);
			// The tutorial's claws give no experience: the father begins his first run at his first level.
			foreach (StatTypePair stat in dark_claw.GetNormalPrefab().GetComponent<StatComponent>().pStats)
			{
				if (stat.pStatEnum == StatEnum.DeathXPReward)
				{
					stat.pStat = new StatComponentEntry(StatNodeReference.CreateConstMode(0f));
				}
			}
			TutorialEnemySpawner spawner = Place<TutorialEnemySpawner>(room, "Enemy spawner", 3, 2);
			Fill(Fill(spawner, "prefabs_handle_", new List<IdentifiableAsset> { dark_claw }), "load_points_", new List<Transform> { spawner.transform });
			Fill(Fill(spawner, "initialize_mode_", ActivationModeEnum.Manual), "event_", TutorialHFSMProjectSettings_EventsEnum.UNBLOCK_PASS);
			Animator corruption = Place<Animator>(spawner.transform, "Corruption block", 0, 0);
			corruption.gameObject.AddComponent<MaterialPropertyBlockSetterComponent>();
			Fill(spawner, "corruption_block_animator_", corruption);
			Get<ValrarelEvent>(attack_sign, "on_enter_").AddTarget(new ValrarelEventTarget(spawner, "Initialize_EventHandler"));

			// The block pass, past the first path block: the father coming to it plays the block's sequence, in which the dark
			// claws standing before it come to life; once they are dead their wave comes, and once it is over the cleansing
			// beacon takes his interaction, after which the cleansing cutscene plays when he comes to the block, whose start
			// takes the block away. The block pass checkpoint, past it, leaves it out of a start from there.
			TutorialBlockPathEventComponent block_event = Place<TutorialBlockPathEventComponent>(room, "Block pass event", 5, 1);
			Get<ValrarelEvent>(manager, "on_tutorial_started_").AddTarget(new ValrarelEventTarget(block_event, "Initilzation_EventHandler"));
			Get<ValrarelEvent>(Trigger(block_event.transform, "Block pass zone", 0, 0), "on_enter_").AddTarget(new ValrarelEventTarget(block_event, "TriggerOnEnter_EventHandler"));
			Transform block = Place<Transform>(block_event.transform, "Corruption block", 1, 0);
			Fill(Fill(Fill(block_event, "block_", block), "block_position_", block), "block_path_sequence_", IntroSequence(parent, Vector2.zero));
			Fill(block_event, "dark_claw_", new[] { dark_claw, dark_claw });
			Fill(block_event, "pre_cutscene_claws_", new[] { Place<Transform>(block_event.transform, "Standing dark claw 1", 0, 1), Place<Transform>(block_event.transform, "Standing dark claw 2", 1, 1) });
			Fill(block_event, "first_batch_dark_claw_position_", new[] { Place<Transform>(block_event.transform, "Dark claw position 1", 0, 1), Place<Transform>(block_event.transform, "Dark claw position 2", 1, 1) });
			GameObject block_waves = Place<Transform>(block_event.transform, "Waves", 1, 1).gameObject;
			SpawnpointsManagerComponent block_spawn_points = Fill(Fill(block_waves.AddComponent<SpawnpointsManagerComponent>(), "m_spawnpoints", new[] { block_waves.transform }), "m_inOrder", true);
			PooledObjectSpawnerComponent block_spawner = block_waves.AddComponent<PooledObjectSpawnerComponent>();
			Fill(Fill(Fill(block_spawner, "spawn_check_delay_", 0.5f), "spawn_point_manager_", block_spawn_points), "spawned_objects_parent_transform_", block_waves.transform);
			WaveBasedSpawnManagerComponent block_wave_manager = Fill(block_waves.AddComponent<WaveBasedSpawnManagerComponent>(), "spawner_components_", new List<PooledObjectSpawnerComponent> { block_spawner });
			Get<ValrarelEvent>(block_wave_manager, "on_waves_finished_").AddTarget(new ValrarelEventTarget(block_event, "OnWaveFinished_EventHandler"));
			Fill(Fill(block_event, "wave_manager_", block_wave_manager), "wave_data_", WavesDataAsset.CreateData(new List<WaveData> { new WaveData(1f, new List<SpawnBatchData> { new SpawnBatchData(dark_claw, 1, 1, 1) }) }));
			InGameInteractibleComponent beacon = Place<InGameInteractibleComponent>(block_event.transform, "Cleansing beacon", 0, 2);
			CircleCollider2D beacon_trigger = beacon.gameObject.AddComponent<CircleCollider2D>();
			beacon_trigger.isTrigger = true;
			beacon_trigger.radius = 1f;
			Get<ValrarelEvent>(beacon, "on_interact_").AddTarget(new ValrarelEventTarget(block_event, "OnInteract_EventHandler"));
			Fill(block_event, "interactible_component_", beacon);
			InGameCutsceneLoaderComponent cleanse = Place<InGameCutsceneLoaderComponent>(block_event.transform, "Cleansing cutscene", 1, 0);
			CircleCollider2D cleanse_trigger = cleanse.gameObject.AddComponent<CircleCollider2D>();
			cleanse_trigger.isTrigger = true;
			cleanse_trigger.enabled = false;
			Fill(Fill(cleanse, "initialize_mode_", ActivationModeEnum.Manual), "collider_", cleanse_trigger);
			Get<ValrarelEvent>(cleanse.gameObject.AddComponent<TriggerComponent>(), "on_enter_").AddTarget(new ValrarelEventTarget(cleanse, "PlayerEnteredTrigger_EventHandler"));
			InGameCutsceneLoaderData cleanse_data = ScriptableObject.CreateInstance<InGameCutsceneLoaderData>();
			Fill(Fill(cleanse_data, "sequence_asset_", InLevelSequence("Cleansing")), "player_wait_sequence_asset_", PlayerWaitSequence("Cleansing"));
			Fill(Fill(cleanse_data, "doors_action_", InGameCutsceneLoaderData.TileContainerDoorAction.DoNothing), "player_trigger_radius_", 1f);
			Fill(block_event, "ingame_cutscene_loader_", Fill(cleanse, "data_", cleanse_data));
			Fill(hfsm, "block_pass_checkpoint_objects_to_disable_", new List<GameObject> { block_event.gameObject });

			// The roll sign, at the block pass checkpoint, and the rune sign past it, below the father's rune: picking it up
			// unblocks the second path.
			Sign(room, "Roll sign", 7, 1, TutorialHFSMProjectSettings_EventsEnum.ROLL_POPUP);
			Fill(hfsm, "roll_tutorial_keyboard_text_", "Roll with S");
			Fill(hfsm, "roll_tutorial_joystick_text_", "Roll with B");
			Sign(room, "Rune sign", 8, 1, TutorialHFSMProjectSettings_EventsEnum.RUNE_POPUP);
			Fill(hfsm, "rune_tutorial_keyboard_text_", "Walk over the rune to take it");
			Fill(hfsm, "rune_tutorial_joystick_text_", "Walk over the rune to take it");
			Fill(hfsm, "Rune_Tutorial_rune_narration_", Fill(new FMODEvent(), "path_", FMODEvents.Story.Main.Tutorial.Narrations.id_16_the_shard));
			RunePrefabHandleAsset rune = RuneHandle(parent, PlayerCharacterEnum.FATHER, RuneTypeEnum.JohnPrimaryAttackPushback);
			rune.collider_radius_ = 0.5f;
			Loader(room, "Rune", 8, 2, rune);

			// The elite claw waits in its stand till its cutscene has played, when the father comes past the rune; its death
			// unblocks the third path.
			TutorialEliteClawEventComponent elite = Place<TutorialEliteClawEventComponent>(room, "Elite claw event", 7, 3);
			Fill(Fill(elite, "dark_claw_handle_", dark_claw), "dark_calw_position_", elite.transform);
			SequenceLoaderComponent elite_cutscene = Place<SequenceLoaderComponent>(elite.transform, "Elite claw cutscene", 0, 0);
			Fill(Fill(elite_cutscene, "sequence_", IntroSequence(parent, Vector2.zero)), "position_", elite_cutscene.transform);
			Fill(elite_cutscene, "additional_entities_", new List<EntityEnum>());
			Fill(elite, "cutscene_loader_", elite_cutscene);
			Fill(elite, "tutorial_sign_component_", Fill(elite.gameObject.AddComponent<TutorialSignComponent>(), "event_", TutorialHFSMProjectSettings_EventsEnum.QUEST_COMPLETE));
			Get<ValrarelEvent>(manager, "on_tutorial_started_").AddTarget(new ValrarelEventTarget(elite, "Initilization"));
			Get<ValrarelEvent>(Trigger(room, "Elite claw zone", 8, 3), "on_enter_").AddTarget(new ValrarelEventTarget(elite_cutscene, "PlaySequence_EventHandler"));

			// The interact sign, at the deer, who tells its narration when the father interacts with it.
			Sign(room, "Interact sign", 8, 5, TutorialHFSMProjectSettings_EventsEnum.INTERACT_POPUP);
			Fill(hfsm, "interact_tutorial_keyboard_text_", "Interact with E");
			Fill(hfsm, "interact_tutorial_joystick_text_", "Interact with A");
			InGameInteractibleComponent deer = Fill(Place<InGameInteractibleComponent>(room, "Deer", 8, 5), "disable_after_interaction_", true);
			deer.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
			Get<ValrarelEvent>(deer, "on_interact_").AddTarget(new ValrarelEventTarget(deer.gameObject.AddComponent<TutorialDeerNarration>(), "OnInteract"));
			TutorialSignComponent deer_done = Fill(deer.gameObject.AddComponent<TutorialSignComponent>(), "event_", TutorialHFSMProjectSettings_EventsEnum.ESCAPE);
			Get<ValrarelEvent>(deer, "on_interact_").AddTarget(new ValrarelEventTarget(deer_done, "PushEventToTutorialHFSM"));

			// The shrine sign, at the shrine: its blessing, bought with a soul, unblocks the fourth and fifth paths, up to the relic.
			Sign(room, "Shrine sign", 7, 5, TutorialHFSMProjectSettings_EventsEnum.SHRINE_POPUP);
			Fill(hfsm, "shrine_tutorial_keyboard_text_", "Pray at the shrine with E");
			Fill(hfsm, "shrine_tutorial_joystick_text_", "Pray at the shrine with A");
			Fill(hfsm, "Shrine_Tutorial_shrine_gain_narration_", Fill(new FMODEvent(), "path_", FMODEvents.Story.Main.Tutorial.Narrations.id_15_the_shrine));
			Fill(hfsm, "Shrine_Tutorial_no_soul_narration_", Fill(new FMODEvent(), "path_", FMODEvents.Story.Main.Tutorial.Narrations.id_14_a_small));
			Fill(hfsm, "Shrine_Tutorial_soul_gain_narration_", Fill(new FMODEvent(), "path_", FMODEvents.Story.Main.Tutorial.Narrations.id_17_his_skin));
			// The tutorial's shrine takes a soul, as the step's lines tell: the one that the elite claw drops.
			PrefabHandle shrine = ShrinePrefab(parent);
			shrine.GetNormalPrefab().GetComponentInChildren<InGameInteractibleComponent>(true).needs_soul = true;
			Loader(room, "Shrine", 7, 5, shrine);

			// The shield sign, at the relic, loaded when the tutorial starts: gathering it unblocks the last paths, and the
			// relic sign past it teaches its use.
			Sign(room, "Shield sign", 6, 5, TutorialHFSMProjectSettings_EventsEnum.SHIELD_POPUP);
			Fill(hfsm, "shield_tutorial_keyboard_text_", "Raise your shield with A");
			Fill(hfsm, "shield_tutorial_joystick_text_", "Raise your shield with Y");
			PrefabLoaderComponent relic_loader = Place<PrefabLoaderComponent>(room, "Relic", 6, 5);
			Fill(relic_loader, "initialize_mode_", ActivationModeEnum.Manual);
			Fill(relic_loader, "prefabs_handle_", new List<IdentifiableAsset> { TutorialRelic(parent) });
			Fill(manager, "relic_prefab_loader_", relic_loader);
			Fill(hfsm, "Paths_unblocked_5_divine_relic_gather_narration_", Fill(new FMODEvent(), "path_", FMODEvents.Story.Main.Tutorial.Narrations.id_22_the_relic));
			Sign(room, "Relic sign", 5, 5, TutorialHFSMProjectSettings_EventsEnum.RELIC_POPUP);
			Fill(hfsm, "relic_tutorial_keyboard_text_", "Use the relic with G");
			Fill(hfsm, "relic_tutorial_joystick_text_", "Use the relic with RB");
			Fill(hfsm, "Relic_Tutorial_divine_relic_use_narration_", Fill(new FMODEvent(), "path_", FMODEvents.Story.Main.Tutorial.Narrations.id_23_the_divine));

			// The tutorial's end, past the last path block: the father walking into it starts its cutscene, after which the
			// masher goblin comes and the two waves, empty here, run; then the screen fades out and the finish
			// cutscene ends the level.
			TutorialEndSceneLoader end = Place<TutorialEndSceneLoader>(room, "Tutorial end", 3, 5);
			Get<ValrarelEvent>(manager, "on_tutorial_started_").AddTarget(new ValrarelEventTarget(end, "Initilization"));
			InGameCutsceneLoaderComponent first_loader = TutorialEndCutscene(end.transform, "End cutscene");
			Fill(first_loader.pData, "sequence_asset_", IntroSequence(parent, Vector2.zero));
			TriggerComponent end_zone = Trigger(room, "Tutorial end zone", 3, 5);
			Get<ValrarelEvent>(end_zone, "on_enter_").AddTarget(new ValrarelEventTarget(first_loader, "Initialize_JumpToMainSequence"));
			Fill(end, "first_loader_", first_loader);
			Fill(end, "finish_loader_", TutorialEndCutscene(end.transform, "Finish cutscene"));
			Fill(end, "finish_sequence_", IntroSequence(parent, Vector2.zero));
			Fill(end, "dark_claw_pos_", new Transform[0]);
			Fill(end, "masher_pos_", Place<Transform>(room, "Masher position", 4, 4));
			Fill(end, "masher_", MasherGoblinPrefab(parent));
			foreach (string part in new[] { "animals_", "block_" })
			{
				Fill(end, part, Place<Transform>(end.transform, part.TrimEnd('_'), 0, 0));
			}
			foreach (string waves in new[] { "", "second_" })
			{
				WaveBasedSpawnManagerComponent manager_waves = Fill(new GameObject(waves + "waves").AddComponent<WaveBasedSpawnManagerComponent>(), "spawner_components_", new List<PooledObjectSpawnerComponent>());
				manager_waves.transform.SetParent(end.transform);
				Get<ValrarelEvent>(manager_waves, "on_waves_finished_").AddTarget(new ValrarelEventTarget(end, waves == "" ? "OnWavesFinished_EventHandler" : "OnSecondWavesFinished_EventHandler"));
				Fill(end, waves + "wave_manager_", manager_waves);
				Fill(end, waves + "wave_data_", WavesDataAsset.CreateData(new List<WaveData>()));
			}

			// The popup window that shows each step's text.
			GameObject popup = new GameObject("Tutorial popup", typeof(Canvas));
			popup.transform.SetParent(level.transform);
			TutorialPopupWindowComponent window = FillAssets(Fill(popup.AddComponent<TutorialPopupWindowComponent>(), "canvas_", popup.GetComponent<Canvas>()));
			Fill(Fill(Get<UIElement>(window, "resume_button_"), "controller_", window), "navigations_", new List<UINavigationData>());
			popup.GetComponent<Canvas>().enabled = false;
			return level;
		}

		// A component on its own object at a tile of the room.
		private static T Place<T>(Transform room, string name, int x, int y) where T : Component
		{
			GameObject place = new GameObject(name);
			place.transform.SetParent(room);
			place.transform.localPosition = Architect.LocationToPosition(x, y);
			return typeof(T) == typeof(Transform) ? place.GetComponent<T>() : place.AddComponent<T>();
		}

		// A tile-sized trigger zone, passed once.
		private static TriggerComponent Trigger(Transform room, string name, int x, int y)
		{
			BoxCollider2D zone = Place<BoxCollider2D>(room, name, x, y);
			zone.isTrigger = true;
			zone.size = new Vector2(2f, 2f);
			return Fill(zone.gameObject.AddComponent<TriggerComponent>(), "disable_on_enter_", true);
		}

		// A tutorial sign: its trigger pushes its event to the tutorial's HFSM.
		private static TriggerComponent Sign(Transform room, string name, int x, int y, TutorialHFSMProjectSettings_EventsEnum hfsm_event)
		{
			TriggerComponent trigger = Trigger(room, name, x, y);
			TutorialSignComponent sign = Fill(trigger.gameObject.AddComponent<TutorialSignComponent>(), "event_", hfsm_event);
			Get<ValrarelEvent>(trigger, "on_enter_").AddTarget(new ValrarelEventTarget(sign, "PushEventToTutorialHFSM"));
			return trigger;
		}

		// A prefab loader at a tile of the room that puts its prefab in when the level starts.
		private static void Loader(Transform room, string name, int x, int y, IdentifiableAsset prefab)
		{
			PrefabLoaderComponent loader = Fill(Place<PrefabLoaderComponent>(room, name, x, y), "initialize_mode_", ActivationModeEnum.AtStart);
			Fill(Fill(loader, "prefabs_handle_", new List<IdentifiableAsset> { prefab }), "load_points_", new List<Transform>());
		}

		private static TriggerComponent Checkpoint(Transform room, string name, int x, int y)
		{
			TriggerComponent trigger = Trigger(room, name, x, y);
			TutorialCheckpointComponent checkpoint = trigger.gameObject.AddComponent<TutorialCheckpointComponent>();
			Get<ValrarelEvent>(trigger, "on_enter_").AddTarget(new ValrarelEventTarget(checkpoint, "OnEnter_EventHandler"));
			return trigger;
		}

		// A cutscene loader that the tutorial's end starts itself, with its own data.
		private static InGameCutsceneLoaderComponent TutorialEndCutscene(Transform parent, string name)
		{
			InGameCutsceneLoaderComponent loader = Place<InGameCutsceneLoaderComponent>(parent, name, 0, 0);
			Fill(loader, "initialize_mode_", ActivationModeEnum.Manual);
			InGameCutsceneLoaderData data = ScriptableObject.CreateInstance<InGameCutsceneLoaderData>();
			Fill(data, "doors_action_", InGameCutsceneLoaderData.TileContainerDoorAction.DoNothing);
			Fill(loader, "data_", data);
			return loader;
		}
		#endregion

		#region Prefabs
		// The intro cutscene's sequence prefab: it plays for a while with the father's entity, then gives the father back
		// at its finish position.
		private SequenceAsset IntroSequence(Transform parent, Vector2 finish)
		{
			GameObject prefab = Prefab(parent, "Tutorial intro sequence");
			prefab.AddComponent<PooledObjectComponent>();
			SequenceComponent sequence = prefab.AddComponent<SequenceComponent>();
			CinemaDirectorSequenceComponent director = prefab.AddComponent<CinemaDirectorSequenceComponent>();
			sequence.pOnStarted.AddTarget(new ValrarelEventTarget(director, "StartSequence"));
			prefab.AddComponent<Cutscene>().Duration = 2f;
			Transform start_position = new GameObject("Start").transform;
			start_position.SetParent(prefab.transform);
			Transform finish_position = new GameObject("Finish").transform;
			finish_position.SetParent(prefab.transform);
			finish_position.localPosition = finish;
			InGameCutsceneDataComponent data = prefab.AddComponent<InGameCutsceneDataComponent>();
			Fill(data, "start_positions_", new[] { start_position });
			Fill(data, "finish_positions_", new[] { finish_position });
			SequenceAsset asset = ScriptableObject.CreateInstance<SequenceAsset>();
			asset.name = prefab.name;
			asset.Initialize(prefab, true);
			return asset;
		}

		// The tutorial's relic.
		private DivineRelicInventoryItemHandle TutorialRelic(Transform parent)
		{
			return RelicItem(parent, RelicPrefab<SummonCompanionDivineRelic>(parent, "Tutorial relic"));
		}

		// A relic's item: the handle that the pool clones the relic from, in an asset collection of the managers, so that
		// the inventory holds it once a player picks the relic up.
		private DivineRelicInventoryItemHandle RelicItem(Transform parent, DivineRelicBase relic)
		{
			DivineRelicInventoryItemHandle item = ScriptableObject.CreateInstance<DivineRelicInventoryItemHandle>();
			item.name = relic.gameObject.name;
			item.UpdateGUID();
			item.Initialize(relic.gameObject, true);
			GameObject items = new GameObject(item.name + " items");
			items.transform.SetParent(parent);
			Fill(items.AddComponent<IdentifiableAssetCollectionComponent>(), "assets_", new List<IdentifiableAsset> { item });
			return item;
		}

		// A relic's prefab, as the pool hands it out: its visual, shadow and pick-up trigger.
		private T RelicPrefab<T>(Transform parent, string name) where T : DivineRelicBase
		{
			GameObject prefab = Prefab(parent, name);
			prefab.AddComponent<CircleCollider2D>().isTrigger = true;
			PooledObjectComponent pooled = prefab.AddComponent<PooledObjectComponent>();
			TriggerComponent trigger = prefab.AddComponent<TriggerComponent>();
			T relic = prefab.AddComponent<T>();
			pooled.pOnCreated.AddTarget(new ValrarelEventTarget(relic, "OnCreated_EventHandler"));
			Get<ValrarelEvent>(pooled, "on_acquired_").AddTarget(new ValrarelEventTarget(relic, "DivineRelicBase_OnAcquired_EventHandler"));
			Get<ValrarelEvent>(trigger, "on_enter_").AddTarget(new ValrarelEventTarget(relic, "TriggerComponent_OnEnter"));
			GameObject visual = new GameObject("Visual"), shadow = new GameObject("Shadow");
			visual.transform.SetParent(prefab.transform);
			shadow.transform.SetParent(prefab.transform);
			Fill(Fill(Fill(relic, "m_transform", prefab.transform), "m_visual", visual), "m_shadow", shadow);
			return relic;
		}
		#endregion
	}
}
