// The fighting values of the characters' and enemies' prefabs, set in code the way a designer sets them in the prefab
// files: the weapons' reach, layers and effects, the effects that a body takes, and the clock that its animations run on.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valrarel;
using Valrarel.Events;
using Valrarel.Pool;
using Priterix.Director;
using Priterix.Effect;
using Priterix.King;
using Priterix.Player.Input;
using Priterix.UI;
using Priterix.Weapon;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		#region Combat
		// Every weapon of a prefab: its melee weapons hit the target layer within the reach, starting off until an attack
		// enables them; its range weapons shoot one shot at a time, which flies eight units and hits the target layer.
		// Each deals physical damage, whose amount its user's stats give.
		public static void Arm(GameObject root, CombatLayer target, float reach)
		{
			foreach (MeleeWeaponComponentBase weapon in root.GetComponentsInChildren<MeleeWeaponComponentBase>(true))
			{
				Fill(Fill(weapon, "circle_radius_", reach), "sensible_layers_", new List<CombatLayer> { target });
				if (weapon is ConeWeaponComponent)
				{
					Fill(weapon, "cone_angle_", 90f);
				}
				Fill(weapon, "effect_package_", Damage(DamageRangeEnum.Melee));
				weapon.enabled = false;
			}
			foreach (RangeWeaponComponent weapon in root.GetComponentsInChildren<RangeWeaponComponent>(true))
			{
				if (Get<int>(weapon, "m_count") > 0)
				{
					// A weapon whose shot the character sets itself (Linda's sky arrow).
					continue;
				}
				Fill(Fill(Fill(weapon, "m_count", 1), "m_startSpeed", 12f), "m_distance", new RangeValue(8f, 8f));
				Fill(Fill(weapon, "m_sensibleLayers", new List<CombatLayer> { target }), "m_shootable", ShotPrefab(root.transform.parent));
				Fill(Fill(weapon, "m_effectPackage", Damage(DamageRangeEnum.Range)), "NoRuneEffectPackage", Damage(DamageRangeEnum.Range));
				if (Get<List<Transform>>(weapon, "m_points") == null || Get<List<Transform>>(weapon, "m_points").Count == 0)
				{
					Fill(weapon, "m_points", new List<Transform> { weapon.transform });
				}
			}
		}

		private static EffectAssetPackage Damage(DamageRangeEnum range)
		{
			return new EffectAssetPackage(new List<EffectAssetBase> { DamageEffectAsset.CreateEffectAsset(0f, -1f, DamageTypesEnum.Physical, 1, false, false, false, range) });
		}

		// A range weapon's shot: a pooled shootable, a fifth of a unit wide, beside its user's prefab.
		private static Valrarel.Handle.PrefabHandle ShotPrefab(Transform parent)
		{
			GameObject shot = new GameObject("Shot", typeof(PooledObjectComponent));
			shot.SetActive(false);
			shot.transform.SetParent(parent);
			Shootable shootable = Fill(shot.AddComponent<Shootable>(), "radius", 0.2f);
			Get<ValrarelEvent>(shot.GetComponent<PooledObjectComponent>(), "on_created_").AddTarget(new ValrarelEventTarget(shootable, "OnCreatedInitialize"));
			return PooledHandle(shot);
		}

		// The effects that a body takes (the others are dropped; on its hitable child, if it has one), and its halt, which
		// stops its animations and turning (and a character's input).
		public static EffectReceiver Receiver(GameObject root, AnimatorTimeApplierComponent clock, NormalPlayerInputControllerComponent input = null, GameObject hitable = null)
		{
			HaltEffectComponent halt = root.AddComponent<HaltEffectComponent>();
			Fill(Fill(halt, "animators_go_to_state_", new AnimatorStateNamePair[0]), "animator_time_appliers_", new[] { clock });
			Fill(Fill(halt, "components_", new List<MonoBehaviour>()), "disable_components_", new List<MonoBehaviour>());
			Fill(halt, "face_direction_component_", root.GetComponent<FaceDirectionComponent>());
			if (input != null)
			{
				// A halted character shows the frozen or corrupted look on its body.
				Fill(Fill(halt, "player_input_controller_", input), "player_sprite_renderer_", clock.gameObject.AddComponent<SpriteRenderer>());
				foreach (string look in new[] { "player_frozen_effect_", "player_corruption_effect_" })
				{
					Valrarel.Handle.PrefabHandle handle = ScriptableObject.CreateInstance<Valrarel.Handle.PrefabHandle>();
					handle.name = look.Trim('_');
					BlankPrefab(handle);
					Fill(halt, look, handle);
				}
			}
			return Fill((hitable ?? root).AddComponent<EffectReceiver>(), "applicable_effect_types_", new List<EffectEnum> { EffectEnum.Damage, EffectEnum.Push, EffectEnum.Slow, EffectEnum.Halt, EffectEnum.Poison });
		}

		// The clock that an animator runs on: it stops when the game's clock of that type stops (pause, session end).
		public static AnimatorTimeApplierComponent Clock(Animator animator, TimeType type)
		{
			AnimatorTimeApplierComponent clock = Fill(animator.gameObject.AddComponent<AnimatorTimeApplierComponent>(), "time_type_", type);
			clock.animator_ = animator;
			return clock;
		}
		#endregion

		#region Pause menu
		// The pause menu's return-home button, below its resume button (it shows in a level's run): choosing it gives up
		// the run and goes home.
		private static void PauseMenuReturnHome(PauseMenuComponent menu, UIElement resume)
		{
			GameObject home = new GameObject("Return home button", typeof(RectTransform));
			home.transform.SetParent(menu.transform);
			home.SetActive(false);
			UIElement element = home.AddComponent<UIElement>();
			SimpleButtonUIController button = Fill(Fill(home.AddComponent<SimpleButtonUIController>(), "menu_component_", menu), "ui_element_", element);
			Get<ValrarelEvent>(button, "on_selected_").AddTarget(new ValrarelEventTarget(menu, "GoHome_EventHandler"));
			element.navigations_ = new List<UINavigationData> { new UINavigationData { target_ = resume, manual_direction_ = true, direction_ = Vector2.up } };
			resume.navigations_ = new List<UINavigationData> { new UINavigationData { target_ = element, manual_direction_ = true, direction_ = Vector2.down } };
			Fill(menu, "return_home_button_", home.AddComponent<Button>());
			home.SetActive(true);
			// Below it the buttons that show the tutorial menu, reset the save and quit to the desktop; at home, where the
			// return-home button hides, the down arrow goes from the resume button to the tutorial's.
			UIElement tutorial = PauseMenuButton(menu, "Tutorial button", "Tutorial_EventHandler");
			UIElement reset = PauseMenuButton(menu, "Reset save button", "ResetSave_EventHandler");
			Column(element, tutorial);
			Column(resume, tutorial);
			Column(tutorial, reset);
			Column(reset, PauseMenuButton(menu, "Exit button", "ExitToDesktop_EventHandler"));
		}

		private static UIElement PauseMenuButton(PauseMenuComponent menu, string name, string handler)
		{
			GameObject owner = new GameObject(name, typeof(RectTransform));
			owner.transform.SetParent(menu.transform);
			owner.SetActive(false);
			UIElement element = Fill(owner.AddComponent<UIElement>(), "navigations_", new List<UINavigationData>());
			SimpleButtonUIController button = Fill(Fill(owner.AddComponent<SimpleButtonUIController>(), "menu_component_", menu), "ui_element_", element);
			Get<ValrarelEvent>(button, "on_selected_").AddTarget(new ValrarelEventTarget(menu, handler));
			owner.SetActive(true);
			return element;
		}

		// The down arrow goes from the upper element to the lower one, the up arrow back (after those listed before).
		private static void Column(UIElement upper, UIElement lower)
		{
			upper.navigations_.Add(new UINavigationData { target_ = lower, manual_direction_ = true, direction_ = Vector2.down });
			lower.navigations_.Add(new UINavigationData { target_ = upper, manual_direction_ = true, direction_ = Vector2.up });
		}

		// The tutorial menu that the pause menu's tutorial button shows: its canvas, its page (the cargo's tutorial pages, one
		// blank page) and the element that holds the focus while it shows; any key turns the page, and past the last one it
		// goes back to the pause menu.
		private static void BuildTutorialMenu(Transform parent)
		{
			GameObject window_object = new GameObject("Tutorial menu", typeof(Canvas));
			window_object.transform.SetParent(parent);
			window_object.GetComponent<Canvas>().enabled = false;
			window_object.SetActive(false);
			TutorialWindowComponent window = window_object.AddComponent<TutorialWindowComponent>();
			GameObject page = new GameObject("Page", typeof(RectTransform));
			page.transform.SetParent(window_object.transform);
			GameObject focus = new GameObject("Resume button", typeof(RectTransform));
			focus.transform.SetParent(window_object.transform);
			UIElement element = Fill(Fill(focus.AddComponent<UIElement>(), "navigations_", new List<UINavigationData>()), "controller_", window);
			Fill(Fill(Fill(window, "canvas_", window_object.GetComponent<Canvas>()), "image_", page.AddComponent<Image>()), "resume_button_", element);
			window_object.SetActive(true);
		}
		#endregion

		#region Level director
		// What a level's camera asks of the director while the level is played: the players' and loot HUDs, the world
		// space texts, the minimap, the pause (whose menu the UI manager runs).
		private static void LevelDirector(DirectorHandle handle)
		{
			UIParameters ui = Fill(Get<UIParameters>(Fill(handle, "is_pause_alowed_", true), "ui_"), "players_hud", true);
			Fill(Fill(Fill(Fill(ui, "loots_hud", true), "world_space_ui_", true), "ui_manager_enabled_", true), "minimap_", true);
		}
		#endregion
	}
}
