// The Cave's boss level, built in code the way the engine's loader builds it from the scene and prefab files: the boss
// scene's setuper, the level prefab with its boss loader, the boss's prefab (DeadBois), and the fight's shared prefabs.
using System.Collections.Generic;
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
using Priterix.MaterialsAndShaders;
using Priterix.RenderOrder;
using Priterix.Stat;
using Priterix.UI;
using Priterix.Utilities;
using Priterix.VFX;
using Priterix.Weapon;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		public const string kBossScene = "Cave Boss";

		#region Scene
		// The boss level's scene: the scene setuper that, when the game asks, puts the level's prefab in and hands the
		// setup to the boss scene setuper, which has the level designer lay the level out and the boss loader load the boss.
		public void BuildBossLevel()
		{
			GameObject level = new GameObject("Level");
			SceneSetuper scene_setuper = level.AddComponent<SceneSetuper>();
			BossSceneSetuperComponent boss_setuper = level.AddComponent<BossSceneSetuperComponent>();
			Get<ValrarelEvent>(scene_setuper, "on_scene_setup_starting_").AddTarget(new ValrarelEventTarget(boss_setuper, "StartSetupingLevel_EventHandler"));
			Get<ValrarelEvent>(scene_setuper, "on_scene_exiting_").AddTarget(new ValrarelEventTarget(boss_setuper, "ExitLevel_EventHandler"));
		}
		#endregion

		#region Prefabs
		// The boss level's data: its scene, and its pooled level prefab (one room, as the Cave's first level, with the boss
		// music) with the boss loader, which the pool's acquiring registers and which loads the boss above the players'
		// start; a boss level handle holds the level and names the boss.
		private SceneData BossLevel(GameObject managers)
		{
			GameObject level = LevelPrefab(managers.transform, kBossScene);
			LevelMusic(level, FMODEvents.Musics.Cave.Cave_Boss_Music, FMODEvents.Musics.Cave.Cave_Ambient);
			Transform boss_point = new GameObject("Boss point").transform;
			boss_point.SetParent(level.transform.Find("Room"));
			boss_point.localPosition = Architect.LocationToPosition(3, 5);
			PooledObjectComponent pooled = level.AddComponent<PooledObjectComponent>();
			Fill(Fill(level.AddComponent<PrefabLoaderComponent>(), "initialize_mode_", ActivationModeEnum.Manual), "load_points_", new List<Transform> { boss_point });
			BossPrefabLoaderComponent boss_loader = level.AddComponent<BossPrefabLoaderComponent>();
			Get<ValrarelEvent>(pooled, "on_acquired_").AddTarget(new ValrarelEventTarget(boss_loader, "OnAquired_EventHandler"));
			BossLevelHandleAsset handle = ScriptableObject.CreateInstance<BossLevelHandleAsset>();
			handle.name = kBossScene;
			handle.Initialize(level, true);
			Fill(handle, "boss_prefab_", DeadBoisPrefab(managers.transform));
			return new SceneData(new Valrarel.Scene() { pSceneName = kBossScene }, handle);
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

		// The boss's health bar: a canvas whose image fills with the boss's health.
		private PrefabHandle HealthBarPrefab(Transform parent)
		{
			GameObject bar = Prefab(parent, "Boss health bar");
			bar.AddComponent<Canvas>();
			bar.AddComponent<PooledObjectComponent>();
			Get<Image>(FillAssets(bar.AddComponent<HealthBar>()), "HPImage").type = Image.Type.Filled;
			return PooledHandle(bar);
		}

		// What the boot scene's managers hold for fights in a level: the blink that flashes a hit enemy, the damage
		// text over it on the world space canvas, the corpse's material and the sprite object that an enemy's corpse is,
		// and the camera handle that a fade clones from the active one.
		private void FightData(GameObject managers)
		{
			GameObject blinker = Prefab(managers.transform, "Enemy blinker");
			blinker.AddComponent<PooledObjectComponent>();
			Animator animator = blinker.AddComponent<Animator>();
			AnimatorOverrideController clips = new AnimatorOverrideController();
			clips["Blink"] = EventClip("Blink", 0.2f, "BlinkAnimationEnded");
			animator.runtimeAnimatorController = clips;
			Fill(Fill(blinker.AddComponent<BlinkEffectComponent>(), "animator_", animator), "blink_effect_state_name_", "Blink");
			VFXStaticDataContainer vfx = Fill(managers.AddComponent<VFXStaticDataContainer>(), "enemy_blinker_prefab_", PooledHandle(blinker));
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

			GameObject canvas = new GameObject("World space canvas", typeof(Canvas));
			canvas.transform.SetParent(managers.transform);
			Fill(managers.GetComponent<UIParliament>(), "world_space_canvas_", FillAssets(canvas.AddComponent<WorldSpaceCanvas>()));
			GameObject text = Prefab(managers.transform, "Notification text");
			PooledObjectComponent text_pooled = text.AddComponent<PooledObjectComponent>();
			text.AddComponent<Text>();
			NotificationText notification = text.AddComponent<NotificationText>();
			text_pooled.pOnCreated.AddTarget(new ValrarelEventTarget(notification, "OnCreated_EventHandler"));
			Get<ValrarelEvent>(text_pooled, "on_acquired_").AddTarget(new ValrarelEventTarget(notification, "OnAcquired_EventHandler"));
			FillAssets(Fill(managers.AddComponent<UIStaticDataContainer>(), "notification_text_", PooledHandle(text)));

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
