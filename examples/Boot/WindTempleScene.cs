// The Wind Temple's levels, built in code the way the engine's loader builds them from the scene and prefab files: its
// procedural level (the temple's rooms and environment) and its boss level, where the Wind Temple's boss encounter
// (WindBossCutsceneLoader) brings in the Scorpion King with his eggs, scorpions, sand holes, poison pools and stingers.
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Data;
using Valrarel.Events;
using Valrarel.Handle;
using Valrarel.Pool;
using Valrarel.Tools;
using Valrarel.FMOD;
using Plugins.Physics;
using Priterix.Boss;
using Priterix.Castle;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.Environment;
using Priterix.LevelGeneration.Geometry;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.LevelGeneration.Players;
using Priterix.Morta;
using Priterix.Stat;
using Priterix.Utilities;
using Priterix.Weapon;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		public const string kWindTempleScene = "Wind Temple 01";
		public const string kWindBossScene = "Wind Temple Boss";

		#region Wind Temple
		// The Wind Temple's levels, which the story opens once the Cave is won: its procedural level, then its boss level.
		private MortaPlaceLevels WindTemplePlace(GameObject managers)
		{
			GameObject level = LevelPrefab(managers.transform, kWindTempleScene);
			return new MortaPlaceLevels(MortaPlacesEnum.WindTemple, new List<SceneData> { new SceneData(new Valrarel.Scene() { pSceneName = kWindTempleScene }, LevelAsset(level)), WindBossLevel(managers) });
		}

		// The Wind Temple's level is procedural, as the Cave's is: three rooms of the temple's chunks joined by one-tile
		// doors, the start room (the players' spawning tag), a hall and the exit room (the finish door, whose guards open it
		// at their death); the key maker's doors, the environment (the Wind environment, its art blank), the geometry and
		// the layout pass.
		private void WindTempleGeneration(GameObject level, Transform parent, PlayersMatrixPassDataGenerator players)
		{
			CargoComponent cargo = parent.GetComponent<CargoComponent>();
			LevelDesignParameters parameters = level.GetComponent<LevelDesigner>().pLevelDesignParameters;
			ProceduralLevelDesignParameters procedural = parameters.pProceduralParameters;
			procedural.pDoorsWidthRange = new RangeValue(1f, 1f);
			procedural.pStructure.pMainPathLengthRange = new RangeValue(3f, 3f);
			RoomCollectionAsset rooms = ScriptableObject.CreateInstance<RoomCollectionAsset>();
			Fill(procedural.pStructure, "rooms_", rooms);
			rooms.pDefaultTileContainerGenerator = PlaceRoom(parent, "Temple hall", MortaPlacesEnum.WindTemple, CaveChunkAsset(CaveChunk(parent, "Temple hall")));
			TagPointAsset player_spawning = ScriptableObject.CreateInstance<TagPointAsset>();
			Fill(Fill(players, "mode_", PlayersMatrixPassDataGenerator.Mode.PlayerSpawningTag), "player_spawning_tag_", player_spawning);
			Chunk start = CaveChunk(parent, "Temple start");
			Fill(start.pTiles.FindTile(new Vector2(4f, 4f)), "spawning_tags_", new List<TagPointAsset> { player_spawning });
			RoomGeneratorAsset start_room = PlaceRoom(parent, "Temple start", MortaPlacesEnum.WindTemple, CaveChunkAsset(start));
			start_room.GetNormalPrefab().GetComponent<RoomGenerator>().pTileContainerTags.Add(cargo.pPlayersTileContainerTagAsset);
			rooms.AddRoom(start_room, false, new[] { new RoomPlacementOptionParameters(-1, new RangeValue(0f, 0f), false) }, string.Empty);
			Chunk exit = CaveChunk(parent, "Temple exit");
			rooms.AddRoom(PlaceRoom(parent, "Temple exit", MortaPlacesEnum.WindTemple, CaveChunkAsset(exit)), false, new[] { new RoomPlacementOptionParameters(-1, new RangeValue(1f, 1f), false) }, string.Empty);

			PrefabHandle door = CaveDoorPrefab(parent);
			Fill(Fill(level.GetComponentInChildren<KeyMakerMatrixPassDataLoader>(true), "horizontal_door_prefab_", door), "vertical_door_prefab_", door);
			GameObject environment = new GameObject("Environment pass");
			environment.transform.SetParent(level.transform);
			Fill(environment.AddComponent<EnvironmentMatrixPassDataLoader>(), "environment_", WindTempleEnvironment());
			environment.AddComponent<GeometryMatrixPassDataLoader>();
			GameObject layout = new GameObject("Copenhagen pass");
			layout.transform.SetParent(level.transform);
			layout.AddComponent<CopenhagenMatrixPassDataGenerator>();
			layout.AddComponent<CopenhagenMatrixPassDataLoader>();
			GameObject point = new GameObject("Finish door point");
			point.transform.SetParent(exit.transform);
			point.transform.localPosition = Architect.LocationToPosition(4, 6);
			Fill(point.AddComponent<LayoutPoint>(), "spawning_tag_", cargo.pFinishDoorSpawningTag);
			Fill(level.GetComponentInChildren<KeyMakerMatrixPassDataLoader>(true), "finish_door_prefab_", FinishDoorPrefab(parent));
		}

		// The temple's environment: the Wind environment, its sprites blank, its parts' prefabs blank pooled objects, no
		// splats, props, roof objects or players' foot step particles.
		private static WindEnvironment WindTempleEnvironment()
		{
			WindEnvironment environment = FillAssets(ScriptableObject.CreateInstance<WindEnvironment>());
			foreach (System.Reflection.FieldInfo field in typeof(WindEnvironment).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
			{
				if (field.FieldType == typeof(List<Sprite>))
				{
					field.SetValue(environment, new List<Sprite> { BlankSprite(16) });
				}
				else if (field.FieldType == typeof(Sprite))
				{
					field.SetValue(environment, BlankSprite(16));
				}
				else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>) && field.GetValue(environment) == null)
				{
					field.SetValue(environment, System.Activator.CreateInstance(field.FieldType));
				}
			}
			return Fill(environment, "player_foot_step_manager_prefab_", null);
		}

		// A room generator asset of a place: its prefab's structure generator lays the room out of one of its chunks.
		private RoomGeneratorAsset PlaceRoom(Transform parent, string name, MortaPlacesEnum place, params ChunkAsset[] chunks)
		{
			RoomGeneratorAsset asset = CaveRoom(parent, name, chunks);
			Fill(asset.GetNormalPrefab().GetComponent<RoomStructureGenerator>(), "supporting_chunks_", new List<ChapterChunks> { new ChapterChunks(new List<MortaPlacesEnum> { place }, new List<ChunkAsset>(chunks)) });
			return asset;
		}
		#endregion

		#region Wind Temple boss
		// The Wind Temple's boss level: the boss hall (as the Cave's, nine tiles by seventeen) with the Wind boss music and
		// the players' entities, and the boss loader, which puts the Wind Temple's boss encounter halfway up the hall.
		private SceneData WindBossLevel(GameObject managers)
		{
			return BossLevel(managers, kWindBossScene, FMODEvents.Musics.Wind.Wind_Boss, FMODEvents.Musics.Wind.Wind_Ambient, WindBossEncounter);
		}

		// The Wind Temple's boss encounter (WindBossCutsceneLoader): the players coming into the hall's bottom start it; its
		// cutscene loader walks them up and plays the boss's entrance, the Scorpion King comes in above them and the hall's
		// door (below) locks; his death ends the run, won, with the encounter's win message after the fade-out.
		private PrefabHandle WindBossEncounter(Transform parent)
		{
			GameObject root = Prefab(parent, "Wind boss encounter");
			PooledObjectComponent pooled = root.AddComponent<PooledObjectComponent>();
			WindBossCutsceneLoader encounter = root.AddComponent<WindBossCutsceneLoader>();
			Fill(encounter, "loader_", EncounterLoader(root, pooled, encounter));
			Fill(encounter, "boss_wait_player_sequence_", PlayerWaitSequence("Scorpion King"));
			Fill(encounter, "boss_sequence_", LineSequence(InLevelSequence("Scorpion King entrance"), "(The Scorpion King's entrance line: placeholder)"));
			Fill(encounter, "boss_prefab_", ScorpionKingPrefab(parent));
			Fill(encounter, "boss_spawn_position_", Part<Transform>(root, "Boss spawn position", 0f, 4f));
			PlayerOnlyDoorComponent door = Part<PlayerOnlyDoorComponent>(root, "Hall door", 0f, -16f);
			Fill(encounter, "door_", Fill(door, "animators_", new List<Animator> { door.gameObject.AddComponent<Animator>() }));
			BoxCollider2D camera_trigger = Part<BoxCollider2D>(root, "Camera trigger", 0f, 0f);
			camera_trigger.size = new Vector2(14f, 30f);
			camera_trigger.isTrigger = true;
			Fill(encounter, "camera_trigger_", camera_trigger);
			Fill(encounter, "win_session_end_message_", ConstValues.SessionEndMessages.GetChapterClearedMessage());
			return PooledHandle(root);
		}

		// The Wind Temple's boss: the Scorpion King (his own HFSM, 800 health; his second phase at half of it). In reach he
		// chooses between his tail sweep (an area attack) and his poison orbs (four over him, shot twice); out of reach,
		// between throwing eggs (each hatches a scorpion after a while) and digging: underground he moves, leaves sand holes
		// and comes up to strike. In his second phase he stings where the player stands, digs to leave poison pools, and
		// calls scorpions round the player. Each of his clips tells his HFSM when it ends; his strikes, shots, throws and
		// spawns come at their clips' events.
		private PrefabHandle ScorpionKingPrefab(Transform parent)
		{
			ScorpionKing boss = EnemyPrefab<ScorpionKing, ScorpionKingHFSM>(parent, "Scorpion King", EnemyCharacterEnum.Scorpion, 800f, 2f, 3f, "Stand", "Move", "AttackStart", "Attack", "UndergroundAttackStart", "UndergroundAttack", "UndergroundAppear", "TailSweepStart", "TailSweepAttack", "PoisonShotStart", "PoisonShoot", "Digg", "GroundMove", "Disappear", "EggThrow", "EggSpawn", "StingerAttackStart", "StingerAttack", "StingerAttackEnd", "Hit", "Die");
			GameObject root = boss.gameObject;
			// His body's sounds are his own (his hit voice among them).
			Transform body = root.transform.Find("Body");
			Object.DestroyImmediate(body.GetComponent<EnemiesFMODEventHandler>());
			Fill(body.gameObject.AddComponent<ScorpionKingFMODEventHandler>(), "sound_emitter_", body.Find("Sound").GetComponent<ValrarelSoundEmitter>());
			StatComponent stats = root.GetComponent<StatComponent>();
			stats.AddStat(StatEnum.DeathXPReward, new StatComponentEntry(StatNodeReference.CreateConstMode(200f)));
			stats.AddStat(StatEnum.PrimaryAttackDamage, new StatComponentEntry(StatNodeReference.CreateConstMode(3f)));
			stats.AddStat(StatEnum.SecondaryAttackDamage, new StatComponentEntry(StatNodeReference.CreateConstMode(2f)));
			stats.AddStat(StatEnum.SecondaryAttackPushSpeed, new StatComponentEntry(StatNodeReference.CreateConstMode(6f)));
			Fill(boss, "hpBarHandle", HealthBarPrefab(parent));
			CorpseThrow(boss);
			Fill(root.GetComponent<EnemySenseComponent>(), "can_see_player_layer_mask", (LayerMask)(1 << LayerMask.NameToLayer("PlayerHitable") | 1 << LayerMask.NameToLayer("ObstacleHigh") | 1 << LayerMask.NameToLayer("ObstacleLow")));
			Fill(boss, "m_minimum_distance_", new RangeValue(1.5f, 2f));
			CircleWeaponComponent tail = Part<CircleWeaponComponent>(root, "Tail sweep weapon", 0f, 0f);
			CircleWeaponComponent jump = Part<CircleWeaponComponent>(root, "Underground jump weapon", 0f, 0f);
			Fill(Fill(boss, "m_tailSweepMeleeWeapon", tail), "m_underGroundJumpMeleeWeapon", jump);
			Fill(Fill(boss, "m_firstPoisonOrbsRangeWeapon", Part<RangeWeaponComponent>(root, "First poison orbs weapon", 0f, 1f)), "m_secondPoisonOrbsRangeWeapon", Part<RangeWeaponComponent>(root, "Second poison orbs weapon", 0f, 1f));
			// His four poison orbs: his first shot takes two of them, his second the others.
			Fill(boss, "m_poisonOrbsPos", new List<Transform> { Part<Transform>(root, "Poison orb", -1.5f, 1f), Part<Transform>(root, "Poison orb", -0.5f, 2f), Part<Transform>(root, "Poison orb", 0.5f, 2f), Part<Transform>(root, "Poison orb", 1.5f, 1f) });
			Fill(boss, "m_poison_orb_", BlankPooled(parent, "Poison orb"));
			Fill(Fill(boss, "m_sandHole_", BlankPooled(parent, "Sand hole")), "sandhole_life_time_", 4f);
			Fill(boss, "m_poison_pool_", PoisonPoolPrefab(parent));
			Fill(boss, "poison_pool_damage_", Fill(ScriptableObject.CreateInstance<SerializableStatAsset>(), "default_value_", StatNodeReference.CreateConstMode(1f)));
			Fill(boss, "m_stinger_", StingerPrefab(parent));
			PrefabHandle baby = BabyScorpionPrefab(parent);
			Fill(Fill(boss, "baby_scorpion_", baby), "m_egg", ScorpionEggPrefab(parent, baby));
			Fill(Fill(boss, "egg_throw_effect_", ThrowArc(parent, "Scorpion egg throw", ScriptableObject.CreateInstance<PrefabHandle>())), "egg_spawn_time_", new RangeValue(6f, 8f));
			ScorpionKingHFSM hfsm = root.GetComponent<ScorpionKingHFSM>();
			Fill(Fill(hfsm, "Behavior_Phase_1_phase_health_ratio_", 2f), "Check_for_Eggs_minimum_egg_", 1);
			Fill(Fill(hfsm, "Check_for_Eggs_spawn_babies_chance_", 0.5f), "Shoot_or_Digg_Behavior_Choose_dig_probability_", 0.5f);
			Fill(Fill(hfsm, "Melee_or_Ray_Behavior_Choose_poison_shot_probality_", 0.5f), "Should_Shoot_charge_offset_", 1f);
			Fill(Fill(hfsm, "Chasing_chasing_time_", new RangeValue(3f, 3f)), "AOE_Attack_pMeleeWeapon", tail);
			Fill(Fill(hfsm, "AOE_Attack_Delay_attack_delay_", 0.5f), "Underground_Move_underground_duration_", 2f);
			Fill(Fill(hfsm, "Underground_Move_underground_change_direction_time_", new RangeValue(0.5f, 1f)), "Underground_Move_ground_speed_modifier", new StatModifier(StatModifierType.Additive, 2f));
			Fill(Fill(hfsm, "Underground_Move_follow_player_chance_", 0.5f), "Underground_Move_raycast_mask_", (LayerMask)(1 << LayerMask.NameToLayer("ObstacleHigh")));
			Fill(Fill(hfsm, "Sand_Hole_Spawn_sandhole_counts_", 3), "Underground_Attack_pMeleeWeapon", jump);
			Fill(Fill(Fill(hfsm, "Appearing_Cooldown_attack_delay_", 0.5f), "Ground_Atc_Delay_attack_delay_", 0.5f), "Shott_Cooldown_attack_delay_", 0.5f);
			Fill(Fill(hfsm, "Egg_Throw_egg_count_", 3), "Sting_or_Digg_Behavior_Choose_dig_probability_", 0.5f);
			Fill(Fill(hfsm, "Check_for_Babies_minimum_babies_count_", 2), "Check_for_Babies_spawn_babies_probability_", 0.5f);
			Fill(Fill(hfsm, "Melee_or_Sting_Behavior_Choose_poison_shot_probality_", 0.5f), "Stinger_Attack_stinger_interval_", 0.5f);
			Fill(Fill(hfsm, "Stinger_Attack_stinger_attack_count_", new RangeValue(2f, 3f)), "Poison_Pool_Spawn_poison_pool_counts_", 3);
			Fill(Fill(hfsm, "Phase_02_Spawn_Babies_babies_spawn_count_", new RangeValue(2f, 2f)), "Stinger_Cooldown_attack_delay_", 0.5f);
			Arm(root, CombatLayer.Player, 3f);
			// His underground strike also pushes the player away from him (at his secondary attack's push speed).
			Get<List<EffectAssetBase>>(Get<EffectAssetPackage>(jump, "effect_package_"), "effects_").Add(Fill(ScriptableObject.CreateInstance<PushEffectAsset>(), "pushback_power_", 1));
			// His strikes arm their weapons from a tenth of a second to four tenths; his shots come at a quarter of a second,
			// his egg throw and his spawns at a fifth, his digging's and his coming up's shadow at the same, and his
			// disappearing leaves its sand holes or pools at a fifth.
			foreach (string attack in new[] { "Attack", "TailSweepAttack", "UndergroundAttack" })
			{
				ClipEvent(boss, attack, 0.1f, "PushNotification", (int)Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ENABLE);
				ClipEvent(boss, attack, 0.4f, "PushNotification", (int)Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_DISABLE);
			}
			ClipEvent(boss, "PoisonShoot", 0.25f, "PushNotification", (int)Priterix_NotificationsEnum.ANIMATION_SHOOT);
			ClipEvent(boss, "EggThrow", 0.2f, "PushNotification", (int)Priterix_NotificationsEnum.ANIMATION_THROW);
			foreach (string spawn in new[] { "PoisonShotStart", "EggSpawn" })
			{
				ClipEvent(boss, spawn, 0.2f, "PushNotification", (int)Priterix_NotificationsEnum.ANIMATION_SPAWN);
			}
			foreach (string shadow in new[] { "Digg", "UndergroundAppear", "UndergroundAttack" })
			{
				ClipEvent(boss, shadow, 0.2f, "PushNotification", (int)Priterix_NotificationsEnum.ANIMATION_SHADOW);
			}
			ClipEvent(boss, "Disappear", 0.2f, "PushNotification", (int)Priterix_NotificationsEnum.ANIMATION_BEHAVIOR1_START);
			return PooledHandle(root);
		}

		// A pooled object with no art of its own (an orb over the boss, a sand hole).
		private PrefabHandle BlankPooled(Transform parent, string name)
		{
			GameObject prefab = Prefab(parent, name);
			prefab.AddComponent<PooledObjectComponent>();
			prefab.AddComponent<SpriteRenderer>().sprite = BlankSprite(16);
			return PooledHandle(prefab);
		}

		// A stinger that comes up where the player stood: its clip strikes along its line at a fifth of a second (a unit
		// long, half a unit wide, hurting the players) and gives it back to its pool at half a second.
		private PrefabHandle StingerPrefab(Transform parent)
		{
			GameObject root = Prefab(parent, "Scorpion stinger");
			PooledObjectComponent pooled = root.AddComponent<PooledObjectComponent>();
			Animator animator = root.AddComponent<Animator>();
			AnimationClip start = new AnimationClip() { name = "Start" };
			start.SetCurve("", typeof(Transform), "localScale.x", AnimationCurve.Linear(0f, 1f, 0.5f, 1f));
			start.AddEvent(new AnimationEvent() { time = 0.2f, functionName = "AnimationShoot" });
			start.AddEvent(new AnimationEvent() { time = 0.5f, functionName = "AnimationEnd" });
			AnimatorOverrideController clips = new AnimatorOverrideController();
			clips["Start"] = start;
			animator.runtimeAnimatorController = clips;
			LineWeapon line = Fill(Fill(Fill(root.AddComponent<LineWeapon>(), "sensible_layers_", new List<CombatLayer> { CombatLayer.Player }), "range", 1f), "radius", 0.5f);
			Fill(Fill(line, "direction", Vector2.up), "effectPackage", new EffectAssetPackage(new List<EffectAssetBase> { DamageEffectAsset.CreateEffectAsset(0f, -1f, DamageTypesEnum.Physical, 1, false, false, false, DamageRangeEnum.Melee) }));
			ScorpionStinger stinger = Fill(Fill(Fill(root.AddComponent<ScorpionStinger>(), "line_weapon_", line), "animator_", animator), "damage_stat_", StatNodeReference.CreateConstMode(2f));
			Get<ValrarelEvent>(pooled, "on_acquired_").AddTarget(new ValrarelEventTarget(stinger, "OnAqcuired_EventHandler"));
			return PooledHandle(root);
		}

		// A baby scorpion (20 health): it comes at the players and stings.
		private PrefabHandle BabyScorpionPrefab(Transform parent)
		{
			BabyScorpion baby = EnemyPrefab<BabyScorpion, BabyScorpionHFSM>(parent, "Baby scorpion", EnemyCharacterEnum.BabyScorpion, 20f, 1f, 1f, "Spawn", "AttackStart", "Attack", "Hit", "Die");
			Fill(baby, "move_around_duration_", new RangeValue(1f, 1f));
			CorpseThrow(baby);
			Fill(baby.GetComponent<BabyScorpionHFSM>(), "Melee_Attack_pMeleeWeapon", MeleeEnemyParts(baby, 2));
			return PooledHandle(baby.gameObject);
		}

		// A scorpion egg (10 health): thrown along an arc, it charges at half its hatching time and hatches a baby scorpion
		// (its spawn clip's events); hit to death first, it breaks.
		private PrefabHandle ScorpionEggPrefab(Transform parent, PrefabHandle baby)
		{
			GameObject root = Prefab(parent, "Scorpion egg");
			PooledObjectComponent pooled = root.AddComponent<PooledObjectComponent>();
			root.layer = LayerMask.NameToLayer("EnemyHitable");
			root.AddComponent<CircleCollider2D>().radius = 0.4f;
			SpriteRenderer visual = root.AddComponent<SpriteRenderer>();
			visual.sprite = BlankSprite(16);
			StatComponent stats = root.AddComponent<StatComponent>();
			stats.AddStat(StatEnum.HealthMaximum, new StatComponentEntry(StatNodeReference.CreateConstMode(10f)));
			stats.AddStat(StatEnum.HealthRegeneration, new StatComponentEntry(StatNodeReference.CreateConstMode(0f)));
			ScorpionEggHFSM hfsm = Fill(root.AddComponent<ScorpionEggHFSM>(), "initialize_mode_", ActivationModeEnum.Manual);
			HealthComponent health = root.AddComponent<HealthComponent>();
			Animator animator = root.AddComponent<Animator>();
			AnimatorOverrideController clips = new AnimatorOverrideController();
			foreach (string name in new[] { "Idle", "Charge", "Throw" })
			{
				clips[name] = EventClip(name, 0.5f);
			}
			clips["Spawn"] = EventClip("Spawn", 0.5f, "AnimationSpawn", "AnimationSpawnEnd");
			clips["Die"] = EventClip("Die", 0.3f, "AnimationDie");
			animator.runtimeAnimatorController = clips;
			Receiver(root, Clock(animator, TimeType.Enemy));
			MaterialPropertyBlockSetterComponent material_medium = Fill(root.AddComponent<MaterialPropertyBlockSetterComponent>(), "renderers_", new List<SpriteRenderer> { visual });
			ScorpionEgg egg = root.AddComponent<ScorpionEgg>();
			Fill(Fill(Fill(egg, "health_component_", health), "hfsm_component_", hfsm), "stat_component_", stats);
			Fill(Fill(Fill(egg, "animator_", animator), "material_medium_", Fill(material_medium, "initialization_mode_", ActivationModeEnum.AtAwake)), "baby_scorpion_", baby);
			FillAssets(egg);
			pooled.pOnCreated.AddTarget(new ValrarelEventTarget(egg, "Initialize_OnCreated_EventHandler"));
			Get<ValrarelEvent>(pooled, "on_acquired_").AddTarget(new ValrarelEventTarget(egg, "Initialize_OnAcquired_EventHandler"));
			return PooledHandle(root);
		}
		#endregion
	}
}
