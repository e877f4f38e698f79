// The Cave's boss level, built in code the way the engine's loader builds it from the scene and prefab files: the boss
// scene's setuper, the level prefab with its boss loader, the Cave's boss encounter with its bosses' prefabs (Nohar, and
// DeadBois on later visits), and the fight's shared prefabs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Valrarel;
using Valrarel.Data;
using Valrarel.Events;
using Valrarel.Handle;
using Valrarel.Pool;
using Valrarel.Tools;
using Priterix.AI;
using Priterix.Animation;
using Priterix.Boss.DeadBois;
using Priterix.CameraManager;
using Priterix.Castle;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.King;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.CameraManager;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.Level;
using Priterix.Narrative;
using Plugins.Physics;
using Priterix.MaterialsAndShaders;
using Priterix.RenderOrder;
using Priterix.Stat;
using Priterix.UI;
using Priterix.Utilities;
using Priterix.VFX;
using Priterix.VFX.HitEffect;
using Priterix.VFX.Corpse;
using Priterix.VFX.Throw;
using Priterix.Weapon;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		public const string kBossScene = "Cave Boss";

		#region Scene
		// The boss level's scene: the boss's hall (nine tiles by seventeen: the boss waits halfway up, and the stairs that
		// its death reveals lead on to its top), a room of the scene that the level's matrix takes in and that goes with the
		// scene, and the scene setuper that, when the game asks, puts the level's prefab in and hands the setup to the boss
		// scene setuper, which has the level designer lay the level out and the boss loader load the boss; and the upgrade
		// menu's view, as a level's scene.
		public void BuildBossLevel()
		{
			GameObject level = new GameObject("Level");
			PredesignedRoom(level.transform, null, 9, 17, 0);
			SceneSetuper scene_setuper = level.AddComponent<SceneSetuper>();
			BossSceneSetuperComponent boss_setuper = level.AddComponent<BossSceneSetuperComponent>();
			Get<ValrarelEvent>(scene_setuper, "on_scene_setup_starting_").AddTarget(new ValrarelEventTarget(boss_setuper, "StartSetupingLevel_EventHandler"));
			Get<ValrarelEvent>(scene_setuper, "on_scene_exiting_").AddTarget(new ValrarelEventTarget(boss_setuper, "ExitLevel_EventHandler"));
			BuildUpgradeMenu(level.transform);
		}
		#endregion

		#region Prefabs
		// The boss level's data: its scene, and its pooled level prefab (the boss hall, with the boss music and the players'
		// entities for its cutscenes) with the boss loader, which the pool's acquiring registers and which loads the level's
		// boss prefab halfway up the hall; a boss level handle holds the level and names that prefab: the Cave's boss
		// encounter, which brings its bosses in itself.
		private SceneData BossLevel(GameObject managers)
		{
			return BossLevel(managers, kBossScene, FMODEvents.Musics.Cave.Cave_Boss_Music, FMODEvents.Musics.Cave.Cave_Ambient, CaveBossEncounter);
		}

		// A place's boss level (the Cave's, the Wind Temple's): its hall with its music, whose boss loader puts the place's
		// boss encounter halfway up it.
		private SceneData BossLevel(GameObject managers, string scene, string music, string ambient, System.Func<Transform, PrefabHandle> encounter)
		{
			GameObject level = LevelPrefab(managers.transform, scene);
			LevelMusic(level, music, ambient);
			PlayerEntities(level);
			int margin = level.GetComponent<LevelDesigner>().pLevelDesignParameters.pMapMarginSize;
			Transform boss_point = new GameObject("Boss point").transform;
			boss_point.SetParent(level.transform);
			boss_point.localPosition = Architect.LocationToPosition(4 + margin, 8 + margin);
			PooledObjectComponent pooled = level.AddComponent<PooledObjectComponent>();
			Fill(Fill(level.AddComponent<PrefabLoaderComponent>(), "initialize_mode_", ActivationModeEnum.Manual), "load_points_", new List<Transform> { boss_point });
			BossPrefabLoaderComponent boss_loader = level.AddComponent<BossPrefabLoaderComponent>();
			Get<ValrarelEvent>(pooled, "on_acquired_").AddTarget(new ValrarelEventTarget(boss_loader, "OnAquired_EventHandler"));
			// Each time the pool hands the level out, its level designer, which leaving the level unregisters, registers
			// again, and its A* object and Tank, whose level-wide instances the other levels' took over since, are the
			// pathfinding's again.
			Transform pathfinding = level.transform.Find("Pathfinding");
			foreach ((MonoBehaviour component, string method) in new (MonoBehaviour, string)[] { (level.GetComponent<LevelDesigner>(), "Start"), (pathfinding.GetComponent<AstarPath>(), "Awake"), (pathfinding.GetComponent<Priterix.AI.Pathfinding.Tank>(), "Awake") })
			{
				Get<ValrarelEvent>(pooled, "on_acquired_").AddTarget(Fill(Fill(new ValrarelEventTarget(component, method), "version_", 1), "target_parameter_indices_", new List<int>()));
			}
			BossLevelHandleAsset handle = ScriptableObject.CreateInstance<BossLevelHandleAsset>();
			handle.name = scene;
			handle.Initialize(level, true);
			Fill(handle, "boss_prefab_", encounter(managers.transform));
			return new SceneData(new Valrarel.Scene() { pSceneName = scene }, handle);
		}

		// The Cave's boss encounter (CaveBossCutsceneLoader), which the boss loader puts in and the players start as they
		// come into the hall: its cutscene loader waits for them at the hall's bottom (its trigger lies 12.6 units below
		// it), walks them up to it and plays the boss's entrance; the boss then comes in above them, the hall's door (below) locked.
		// Until the Cave's captive is saved (the profile's record AnaeedSaved), the boss is Nohar, whose place it holds:
		// his death reveals the stairs behind the stair wall, where the final cutscene's loader waits for the players at
		// the hall's top (14.22 units above the loader); its cutscene takes the corruption away, records the saving and
		// ends the level, won. On later visits DeadBois comes in his stead (the corruption is shown cleansed), and his
		// death fades out to the same end. The cutscenes are blank, the entrance's and the final one's with their line's
		// placeholder.
		private PrefabHandle CaveBossEncounter(Transform parent)
		{
			GameObject root = Prefab(parent, "Cave boss encounter");
			PooledObjectComponent pooled = root.AddComponent<PooledObjectComponent>();
			CaveBossCutsceneLoader encounter = root.AddComponent<CaveBossCutsceneLoader>();
			Fill(encounter, "loader_", EncounterLoader(root, pooled, encounter));
			Fill(encounter, "boss_wait_player_sequence_", PlayerWaitSequence("Nohar"));
			Fill(encounter, "boss_sequence_", LineSequence(InLevelSequence("Nohar entrance"), "(Nohar's entrance line: placeholder)"));
			Fill(encounter, "main_boss_prefab_", NoharPrefab(parent));
			Fill(encounter, "normal_boss_prefab_", DeadBoisPrefab(parent));
			Fill(encounter, "normal_boss_wait_player_sequence_", PlayerWaitSequence("Dead Bois"));
			Fill(encounter, "normal_boss_sequence_", InLevelSequence("Dead Bois entrance"));
			GameObject stairs_loader = Prefab(parent, "Stairs cutscene loader");
			stairs_loader.AddComponent<PooledObjectComponent>();
			Fill(encounter, "stairs_cutsceneloader_", PooledHandle(stairs_loader));
			Fill(encounter, "stairs_wait_sequence_", PlayerWaitSequence("Stairs"));
			Fill(encounter, "stairs_sequence_", BlankSequence("Nohar platform stairway"));
			Fill(encounter, "final_cutsceneloader_", InGameCutsceneLoaderPrefab(parent));
			// The final cutscene plays at the hall's top, past the stairs.
			SequenceAsset final_wait = PlayerWaitSequence("Final");
			SequenceAsset final_sequence = LineSequence(InLevelSequence("Final"), "(The Cave's final line: placeholder)");
			foreach (Transform position in final_wait.GetPrefab().GetComponentsInChildren<Transform>(true).Concat(final_sequence.GetPrefab().GetComponentsInChildren<Transform>(true)))
			{
				if (position.name.StartsWith("Start ") || position.name.StartsWith("Finish "))
				{
					position.localPosition += new Vector3(0f, 14f);
				}
			}
			Fill(Fill(encounter, "final_wait_sequence_", final_wait), "final_sequnce_", final_sequence);

			Fill(encounter, "boss_spawn_position_", Part<Transform>(root, "Boss spawn position", 0f, 4f));
			PlayerOnlyDoorComponent door = Part<PlayerOnlyDoorComponent>(root, "Hall door", 0f, -16f);
			Fill(encounter, "door_", Fill(door, "animators_", new List<Animator> { door.gameObject.AddComponent<Animator>() }));
			BoxCollider2D level_camera_trigger = Part<BoxCollider2D>(root, "Level camera trigger", 0f, 0f);
			level_camera_trigger.size = new Vector2(14f, 30f);
			BoxCollider2D finish_camera_trigger = Part<BoxCollider2D>(root, "Finish camera trigger", 0f, 14f);
			finish_camera_trigger.size = new Vector2(14f, 4f);
			level_camera_trigger.isTrigger = finish_camera_trigger.isTrigger = true;
			Fill(Fill(encounter, "level_camera_trigger_", level_camera_trigger), "finish_camera_trigger_", finish_camera_trigger);
			// The stair wall closes the hall's top row off, on the layer that stops the players, until the stairs show.
			BoxCollider2D stair_wall = Part<BoxCollider2D>(root, "Stair wall", 0f, 8f);
			stair_wall.gameObject.layer = LayerMask.NameToLayer("ObstacleHigh");
			Fill(stair_wall.gameObject.AddComponent<BoxPhysicComponent>(), "collider_", stair_wall).InitializeBoxCollider(new Vector2(14f, 2f), Vector2.zero);
			Fill(encounter, "stair_wall_", stair_wall);
			Fill(encounter, "nohar_place_", Part<SpriteRenderer>(root, "Nohar place", 0f, 4f).gameObject);
			GameObject stairs = Part<SpriteRenderer>(root, "Revealed stairs", 0f, 8f).gameObject;
			stairs.SetActive(false);
			Fill(encounter, "revealed_stairs_", stairs);
			Fill(encounter, "to_disable_objects_", new[] { Part<Animator>(root, "Corruption", -4f, 2f).gameObject, Part<Animator>(root, "Corruption", 4f, 2f).gameObject });
			Fill(encounter, "win_session_end_message_", ConstValues.SessionEndMessages.GetChapterClearedMessage());
			return PooledHandle(root);
		}

		// A boss encounter's start: the players coming into the hall's bottom start it, once a visit (the pool's acquiring
		// turns the trigger on), and its cutscene loader, whose trigger covers the hall's bottom and takes the players in as
		// soon as it is on.
		private static InGameCutsceneLoaderComponent EncounterLoader(GameObject root, PooledObjectComponent pooled, MonoBehaviour encounter)
		{
			BoxCollider2D entrance = Part<BoxCollider2D>(root, "Hall entrance", 0f, -12f);
			entrance.size = new Vector2(14f, 8f);
			entrance.isTrigger = true;
			TriggerComponent entrance_trigger = Fill(Fill(entrance.gameObject.AddComponent<TriggerComponent>(), "call_on_enter_in_enabling_", true), "disable_on_enter_", true);
			Get<ValrarelEvent>(entrance_trigger, "on_enter_").AddTarget(new ValrarelEventTarget(encounter, "Initialize_EventHandler"));
			Get<ValrarelEvent>(pooled, "on_acquired_").AddTarget(new ValrarelEventTarget(entrance_trigger, "EnableTrigger"));

			GameObject loader_object = new GameObject("Boss cutscene loader");
			loader_object.transform.SetParent(root.transform, false);
			CircleCollider2D trigger = loader_object.AddComponent<CircleCollider2D>();
			trigger.isTrigger = true;
			InGameCutsceneLoaderComponent loader = Fill(Fill(loader_object.AddComponent<InGameCutsceneLoaderComponent>(), "initialize_mode_", ActivationModeEnum.Manual), "collider_", trigger);
			Fill(loader, "release_on_unload_", false);
			TriggerComponent trigger_component = Fill(loader_object.AddComponent<TriggerComponent>(), "call_on_enter_in_enabling_", true);
			Get<ValrarelEvent>(trigger_component, "on_enter_").AddTarget(new ValrarelEventTarget(loader, "PlayerEnteredTrigger_EventHandler"));
			return loader;
		}

		// A part of a prefab, at its offset from the prefab's root.
		private static T Part<T>(GameObject root, string name, float x, float y) where T : Component
		{
			GameObject part = new GameObject(name);
			part.transform.SetParent(root.transform, false);
			part.transform.localPosition = new Vector2(x, y);
			return typeof(T) == typeof(Transform) ? part.GetComponent<T>() : part.AddComponent<T>();
		}

		// A sequence whose narrator says a line while it plays.
		private static SequenceAsset LineSequence(SequenceAsset sequence, string line)
		{
			Narrator(sequence.GetPrefab(), 1f, line);
			return sequence;
		}

		// The Cave's main boss: Nohar (his own HFSM, 600 health), with his shield and his weapons. Out of reach (4 units)
		// he chooses, even chances, between a stun attack (a ring that grows round him, halting and pushing the players,
		// then a stun shot) and a plain shot; in reach, between chasing the player to strike (his area attack, after which
		// he goes on between a ray attack and chasing) and his ray attack: his shield comes round him, his body can't be
		// hit, and he shoots rays all round twice (his clip's two shots), then stands again, or, his shield broken first,
		// cools down. Each of his clips tells his HFSM when it ends; the shots and strikes come at their clips' events.
		private PrefabHandle NoharPrefab(Transform parent)
		{
			Nohar boss = EnemyPrefab<Nohar, NoharHFSM>(parent, "Nohar", EnemyCharacterEnum.Nohar, 600f, 2f, 4f, "AttackStart", "Attack", "StunStart", "Stun", "StunRangeStart", "StunRange", "Range", "RayStart", "Ray", "RayEnd", "RayCoolDownStart", "RayCoolDown", "RayToStand", "Hit", "Die");
			GameObject root = boss.gameObject;
			StatComponent stats = root.GetComponent<StatComponent>();
			stats.AddStat(StatEnum.DeathXPReward, new StatComponentEntry(StatNodeReference.CreateConstMode(150f)));
			stats.AddStat(StatEnum.PrimaryAttackDamage, new StatComponentEntry(StatNodeReference.CreateConstMode(3f)));
			stats.AddStat(StatEnum.SecondaryAttackDamage, new StatComponentEntry(StatNodeReference.CreateConstMode(2f)));
			Fill(boss, "hpBarHandle", HealthBarPrefab(parent));
			// His death throws his corpse along an arc.
			CorpseThrow(boss);
			// He looks for the players' hitable layer past the obstacles.
			Fill(root.GetComponent<EnemySenseComponent>(), "can_see_player_layer_mask", (LayerMask)(1 << LayerMask.NameToLayer("PlayerHitable") | 1 << LayerMask.NameToLayer("ObstacleHigh") | 1 << LayerMask.NameToLayer("ObstacleLow")));
			Fill(boss, "m_minimum_distance_", new RangeValue(1.5f, 2f));
			Fill(boss, "body_collider_", boss.pMainEffectReceiver.GetComponent<CircleCollider2D>());
			Fill(boss, "shield_", NoharShieldPrefab(parent));
			Fill(boss, "shield_position_", Part<Transform>(root, "Shield position", 0f, 0f));
			Fill(boss, "aurora_", Part<Animator>(root, "Aurora", 0f, 0f));
			Fill(boss, "ray_weapon_", Part<RangeWeaponComponent>(root, "Ray weapon", 0f, 0f));
			Fill(boss, "stun_range_weapon_", Part<RangeWeaponComponent>(root, "Stun range weapon", 0f, 0f));
			NoharHFSM hfsm = root.GetComponent<NoharHFSM>();
			Fill(Fill(hfsm, "Stun_or_Ray_Behavior_Choose_ray_probality_", 0.5f), "Melee_or_Ray_Behavior_Choose_ray_probality_", 0.5f);
			Fill(Fill(hfsm, "AOE_Attack_pMeleeWeapon", Part<CircleWeaponComponent>(root, "AOE weapon", 0f, 0f)), "Stun_Attack_pMeleeWeapon", Part<CircleWeaponComponent>(root, "Stun weapon", 0f, 0f));
			Fill(Fill(hfsm, "Should_Ray_charge_offset_", 1f), "Attack_Delay_attack_delay_", 0.5f);
			Fill(hfsm, "Chasing_chasing_time_", new RangeValue(3f, 3f));
			Fill(Fill(hfsm, "Ray_Attack_ray_count_", new RangeValue(6f, 6f)), "Ray_Attack_attack_count_", new RangeValue(2f, 2f));
			Fill(Fill(hfsm, "Ray_Attack_move_around_speed_", 1f), "Ray_Attack_move_around_duration_", 0.5f);
			Fill(Fill(hfsm, "Stun_Attack_halt_duration_stat_", StatNodeReference.CreateConstMode(1f)), "Stun_Attack_stun_push_speed_", StatNodeReference.CreateConstMode(8f));
			Fill(Fill(hfsm, "Stun_Attack_ground_effect_", new Transform[0]), "Stun_Attack_circle_thickness_", 1f);
			Fill(hfsm, "Stun_Attack_weapon_move_curve_", AnimationCurve.Linear(0f, 1f, 0.3f, 4f));
			Fill(hfsm, "Ray_Cooldown_ray_cooldown_duration_", new RangeValue(1f, 1f));
			Arm(root, CombatLayer.Player, 3f);
			AnimatorOverrideController clips = (AnimatorOverrideController)boss.transform.Find("Body").GetComponent<Animator>().runtimeAnimatorController;
			// His area and stun attacks arm their weapons from a tenth of a second to four tenths; his shots come at a
			// quarter of a second, his rays at a tenth and three tenths.
			foreach (string attack in new[] { "Attack", "Stun" })
			{
				clips[attack].AddEvent(new AnimationEvent() { time = 0.1f, functionName = "PushNotification", intParameter = (int)Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ENABLE });
				clips[attack].AddEvent(new AnimationEvent() { time = 0.4f, functionName = "PushNotification", intParameter = (int)Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_DISABLE });
			}
			foreach (string shot in new[] { "Range", "StunRange" })
			{
				clips[shot].AddEvent(new AnimationEvent() { time = 0.25f, functionName = "PushNotification", intParameter = (int)Priterix_NotificationsEnum.ANIMATION_SHOOT });
			}
			clips["Ray"].AddEvent(new AnimationEvent() { time = 0.1f, functionName = "PushNotification", intParameter = (int)Priterix_NotificationsEnum.ANIMATION_SHOOT });
			clips["Ray"].AddEvent(new AnimationEvent() { time = 0.3f, functionName = "PushNotification", intParameter = (int)Priterix_NotificationsEnum.ANIMATION_SHOOT });
			return PooledHandle(root);
		}

		// Nohar's shield (100 health): it stands round him through his ray attack and breaks when the players destroy it,
		// or at the attack's end; its own animator's death clip gives it back to the pool.
		private PrefabHandle NoharShieldPrefab(Transform parent)
		{
			NoharShield shield = EnemyPrefab<NoharShield, NoharShieldHFSM>(parent, "Nohar shield", EnemyCharacterEnum.NoharShield, 100f, 0f, 1f, "Hit");
			Animator main = shield.gameObject.AddComponent<Animator>();
			AnimatorOverrideController clips = new AnimatorOverrideController();
			clips["Die"] = EventClip("Die", 0.5f, "AnimationEvent_Die");
			main.runtimeAnimatorController = clips;
			Fill(shield, "main_animator_", main);
			// A hit breaks into its stand whatever its power (no hit cancel resist); its death gives no experience.
			shield.GetComponent<StatComponent>().AddStat(StatEnum.HitCancelResist, new StatComponentEntry(StatNodeReference.CreateConstMode(0f)));
			shield.GetComponent<StatComponent>().AddStat(StatEnum.DeathXPReward, new StatComponentEntry(StatNodeReference.CreateConstMode(0f)));
			return PooledHandle(shield.gameObject);
		}

		// The boss's prefab: DeadBois with its body, stats (1000 health: its first phase lasts down to 800), sense, effects,
		// its branch and slide attacks' weapons and the health bar it shows; the pool starts it when the boss loader
		// acquires it. Its clips, one a state that its HFSM plays (its attacks' wind-ups, and the common attack that follows
		// each, and its second phase's dig and root attack), tell its HFSM when they end.
		private PrefabHandle DeadBoisPrefab(Transform parent)
		{
			DeadBois boss = EnemyPrefab<DeadBois, DeadBoisHFSM>(parent, "Dead Bois", EnemyCharacterEnum.DeadBois, 1000f, 2f, 2.5f, "PullOut", "BranchAttackStart", "SlideAttack01Start", "SlideAttack02Start", "Attack", "Dig", "RootAttack", "Die");
			GameObject root = boss.gameObject;
			Fill(boss, "m_moveAwayDuration", new RangeValue(1f, 1f));
			root.GetComponent<StatComponent>().AddStat(StatEnum.DeathXPReward, new StatComponentEntry(StatNodeReference.CreateConstMode(100f)));
			Fill(boss, "hpBarHandle", HealthBarPrefab(parent));
			foreach (string weapon in new[] { "m_branchAttackMeleeWeapon", "m_slideAttackMeleeWeapon" })
			{
				GameObject weapon_object = new GameObject(weapon.Substring(2));
				weapon_object.transform.SetParent(root.transform, false);
				Fill(boss, weapon, weapon_object.AddComponent<CircleWeaponComponent>());
			}
			Arm(root, CombatLayer.Player, 3f);
			// Its common attack enables the attack's weapon from a tenth of a second to four tenths.
			AnimationClip attack = ((AnimatorOverrideController)boss.transform.Find("Body").GetComponent<Animator>().runtimeAnimatorController)["Attack"];
			attack.AddEvent(new AnimationEvent() { time = 0.1f, functionName = "PushNotification", intParameter = (int)Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ENABLE });
			attack.AddEvent(new AnimationEvent() { time = 0.4f, functionName = "PushNotification", intParameter = (int)Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_DISABLE });
			// Its second phase's root attack: a root bursts out under the player for a second.
			GameObject attacker_root = Prefab(parent, "Attacker root");
			attacker_root.AddComponent<PooledObjectComponent>();
			attacker_root.AddComponent<Animator>();
			AttackerRoot root_component = Fill(attacker_root.AddComponent<AttackerRoot>(), "life_duration_", 1f);
			Fill(root_component, "m_meleeWeapon", attacker_root.AddComponent<CircleWeaponComponent>());
			Arm(attacker_root, CombatLayer.Player, 1f);
			Fill(boss, "m_attackRootSpawningPrefab", PooledHandle(attacker_root));
			return PooledHandle(root);
		}

		// The boss's health bar: a canvas whose image fills with the boss's health, full again each time the pool hands it out.
		private PrefabHandle HealthBarPrefab(Transform parent)
		{
			GameObject bar = Prefab(parent, "Boss health bar");
			bar.AddComponent<Canvas>();
			HealthBar health_bar = FillAssets(bar.AddComponent<HealthBar>());
			Get<ValrarelEvent>(bar.AddComponent<PooledObjectComponent>(), "on_acquired_").AddTarget(new ValrarelEventTarget(health_bar, "OnAcquired"));
			Get<Image>(health_bar, "HPImage").type = Image.Type.Filled;
			return PooledHandle(bar);
		}

		// A spark that a player's blow makes where it hits an enemy (the enemy's hit effect point): turned along the blow and
		// tinted, it plays its clip (blank art) and goes back to its pool when the clip ends.
		private PrefabHandle SparkPrefab(Transform parent, string name)
		{
			GameObject spark = Prefab(parent, name);
			spark.AddComponent<PooledObjectComponent>();
			GameObject visual = new GameObject("Visual");
			visual.transform.SetParent(spark.transform, false);
			Animator animator = spark.AddComponent<Animator>();
			AnimatorOverrideController clips = new AnimatorOverrideController();
			clips["Spark"] = EventClip("Spark", 0.2f, "AnimationEnded");
			animator.runtimeAnimatorController = clips;
			CriticalSparkComponent component = Fill(Fill(spark.AddComponent<CriticalSparkComponent>(), "visual_transform_", visual.transform), "sprite_renderer_", visual.AddComponent<SpriteRenderer>());
			Fill(Fill(component, "animator_", animator), "state_names_", new List<string> { "Spark" });
			return PooledHandle(spark);
		}

		// What the boot scene's managers hold for fights in a level: the blink that flashes a hit enemy, the sparks of the
		// blows, the damage text and the enemies' health bars over them on the world space canvas, the corpse's material and
		// the sprite object that an enemy's corpse is, and the camera handle that a fade clones from the active one.
		private void FightData(GameObject managers)
		{
			GameObject blinker = Prefab(managers.transform, "Enemy blinker");
			blinker.AddComponent<PooledObjectComponent>();
			Animator animator = blinker.AddComponent<Animator>();
			AnimatorOverrideController clips = new AnimatorOverrideController();
			clips["Blink"] = EventClip("Blink", 0.2f, "BlinkAnimationEnded");
			animator.runtimeAnimatorController = clips;
			Fill(Fill(blinker.AddComponent<BlinkEffectComponent>(), "animator_", animator), "blink_effect_state_name_", "Blink");
			// The same blink flashes a hit egg (the explosive blinker).
			VFXStaticDataContainer vfx = Fill(Fill(managers.AddComponent<VFXStaticDataContainer>(), "enemy_blinker_prefab_", PooledHandle(blinker)), "explosive_blinker_prefab_", PooledHandle(blinker));
			FillAssets(Fill(Fill(vfx, "hit_spark_prefab_", SparkPrefab(managers.transform, "Hit spark")), "critical_spark_prefab_", SparkPrefab(managers.transform, "Critical spark")));
			// The corpse that an enemy's death throws (the enemies whose HFSM has a corpse throw): its sprite, with its
			// material medium, and its shadow.
			GameObject corpse = Prefab(managers.transform, "Enemy throwable corpse");
			corpse.AddComponent<PooledObjectComponent>();
			SpriteRenderer corpse_sprite = corpse.AddComponent<SpriteRenderer>();
			MaterialPropertyBlockSetterComponent corpse_medium = Fill(corpse.AddComponent<MaterialPropertyBlockSetterComponent>(), "renderers_", new List<SpriteRenderer> { corpse_sprite });
			Priterix.VFX.Corpse.EnemyCorpseComponent corpse_component = Fill(corpse.AddComponent<Priterix.VFX.Corpse.EnemyCorpseComponent>(), "sprite_renderer_", corpse_sprite);
			Transform shadow = new GameObject("Shadow").transform;
			shadow.SetParent(corpse.transform, false);
			Fill(Fill(corpse_component, "material_medium_", Fill(corpse_medium, "initialization_mode_", ActivationModeEnum.AtAwake)), "shadow_transform_", shadow);
			FillAssets(Fill(vfx, "enemy_throwable_corpse_prefab_", PooledHandle(corpse)));
			// The secret finder's effect: it moves to the secret it is given and goes back to its pool there.
			GameObject finder = Prefab(managers.transform, "Secret finder");
			finder.AddComponent<PooledObjectComponent>();
			Fill(vfx, "secret_finder_prefab_", PooledHandle(Fill(finder.AddComponent<SecretFinderComponent>(), "move_speed_", 4f).gameObject));

			GameObject canvas = new GameObject("World space canvas", typeof(Canvas));
			canvas.transform.SetParent(managers.transform);
			Fill(managers.GetComponent<UIParliament>(), "world_space_canvas_", FillAssets(canvas.AddComponent<WorldSpaceCanvas>()));
			GameObject text = Prefab(managers.transform, "Notification text");
			PooledObjectComponent text_pooled = text.AddComponent<PooledObjectComponent>();
			text.AddComponent<Text>();
			NotificationText notification = text.AddComponent<NotificationText>();
			text_pooled.pOnCreated.AddTarget(new ValrarelEventTarget(notification, "OnCreated_EventHandler"));
			Get<ValrarelEvent>(text_pooled, "on_acquired_").AddTarget(new ValrarelEventTarget(notification, "OnAcquired_EventHandler"));
			// An enemy's health bar: its frame, and the bar that its controller scales to the enemy's health.
			GameObject health = Prefab(managers.transform, "Enemy health bar");
			health.AddComponent<PooledObjectComponent>();
			health.AddComponent<Image>();
			GameObject bar = new GameObject("Bar", typeof(RectTransform));
			bar.transform.SetParent(health.transform, false);
			bar.AddComponent<Image>();
			UIStaticDataContainer ui_data = Fill(managers.AddComponent<UIStaticDataContainer>(), "notification_text_", PooledHandle(text));
			FillAssets(Fill(ui_data, "enemy_health_handle_", PooledHandle(health)));

			FillAssets(managers.AddComponent<MaterialStaticDataContainer>());
			GameObject sprite_object = Prefab(managers.transform, "Sprite object");
			sprite_object.AddComponent<PooledObjectComponent>();
			sprite_object.AddComponent<SpriteRenderer>();
			sprite_object.AddComponent<SpriteRendererDynamicOrderSetter>();
			sprite_object.AddComponent<SpriteRendererStaticOrderSetter>();
			sprite_object.AddComponent<SpriteObjectComponent>();
			GameObject camera_handle = Prefab(managers.transform, "Camera handle");
			camera_handle.AddComponent<PooledObjectComponent>();
			Fill(FillAssets(camera_handle.AddComponent<CameraHandle>()), "weather_asset_", null);
			CargoComponent cargo = managers.GetComponent<CargoComponent>();
			Fill(Fill(cargo, "sprite_object_prefab_handle_", PooledHandle(sprite_object)), "enemy_corpse_sprites_", new List<EnemyEnumSpritePair>());
			Fill(cargo, "camera_handle_prefab_", PooledHandle(camera_handle));
		}

		// Clips that each last the given time and, at their end, tell the HFSM that their animation has ended.
		private static AnimatorOverrideController BossClips(float length, params string[] names)
		{
			AnimatorOverrideController clips = new AnimatorOverrideController();
			foreach (string name in names)
			{
				AnimationClip clip = new AnimationClip() { name = name };
				clip.SetCurve("", typeof(Transform), "localScale.x", AnimationCurve.Linear(0f, 1f, length, 1f));
				clip.AddEvent(new AnimationEvent() { time = length, functionName = "PushEvent", intParameter = (int)Priterix_EventsEnum.ANIMATION_END });
				clips[name] = clip;
			}
			return clips;
		}

		public static PrefabHandle PooledHandle(GameObject prefab)
		{
			PrefabHandle handle = ScriptableObject.CreateInstance<PrefabHandle>();
			handle.name = prefab.name;
			handle.Initialize(prefab, true);
			return handle;
		}
		#endregion
	}
}
