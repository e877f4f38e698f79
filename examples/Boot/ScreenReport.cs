// What the screen shows, read as the engine would draw it: the texts and bars (sliders, filled or scaled images) of the
// visible canvases' active objects, the menus' highlighted item, the minimap's marks, and where the shown camera looks.
// Each is printed on the frame where it changes.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Priterix.CameraManager;
using Priterix.UI;
using Priterix.Utilities;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		#region Screen
		// What each canvas, text, bar and highlight showed at the last frame: its canvas, its label and its value, blank when
		// nothing shows (a canvas shows when something on it does).
		private Dictionary<UnityEngine.Object, (Canvas canvas, string label, string value)> shown_ = new Dictionary<UnityEngine.Object, (Canvas, string, string)>();
		private Vector3? shown_camera_position_;
		private string shown_inventory_ = string.Empty;

		private void ReportScreen(int frame)
		{
			Dictionary<UnityEngine.Object, (Canvas canvas, string label, string value)> now = new Dictionary<UnityEngine.Object, (Canvas, string, string)>();
			foreach (Canvas canvas in UnityEngine.Object.FindObjectsOfType<Canvas>())
			{
				if (canvas.isActiveAndEnabled && canvas.isRootCanvas)
				{
					// A bare canvas object is named after its owner's field: the owner's name tells it.
					string label = (canvas.GetComponents<Component>().Length <= 2 && canvas.transform.parent != null ? canvas.transform.parent.name + "/" : "") + canvas.name;
					// The canvas comes first, before what lies on it; it shows when something on it does.
					now[canvas] = (canvas, label, string.Empty);
					now[canvas] = (canvas, label, ReadScreen(canvas, canvas.transform, label + "/", now) ? "shown" : string.Empty);
				}
			}
			foreach (KeyValuePair<UnityEngine.Object, (Canvas canvas, string label, string value)> last in shown_)
			{
				// What is no longer there: a whole canvas at once, or a part of a canvas that stays.
				if (!now.ContainsKey(last.Key) && last.Value.value.Length > 0 && (last.Key is Canvas || Shown(now, last.Value.canvas)))
				{
					Console.WriteLine("[screen] frame " + frame + " " + last.Value.label + ": hidden");
				}
			}
			foreach (KeyValuePair<UnityEngine.Object, (Canvas canvas, string label, string value)> shown in now)
			{
				(Canvas canvas, string label, string value) last;
				string value = shown.Value.value;
				if ((shown.Key is Canvas || Shown(now, shown.Value.canvas)) && value != (shown_.TryGetValue(shown.Key, out last) ? last.value : string.Empty))
				{
					Console.WriteLine("[screen] frame " + frame + " " + shown.Value.label + ": " + (value.Length > 0 ? value : shown.Key is Canvas ? "hidden" : "\"\""));
				}
			}
			shown_ = now;

			CameraManagerComponent camera = CameraManagerComponent.sSingleton;
			if (camera != null && camera.pMainCameraEye != null && camera.pMainCameraEye.isActiveAndEnabled)
			{
				Vector3 position = camera.GetCurrentTransformPosition();
				if (shown_camera_position_ == null || Vector2.Distance(position, shown_camera_position_.Value) > Architect.DistanceLocationToPosition(1f))
				{
					shown_camera_position_ = position;
					Console.WriteLine("[camera] frame " + frame + " at (" + Number(position.x) + ", " + Number(position.y) + ")");
				}
			}

			// The inventory's items and counts, a schematic with its level: no screen shows them all (the loot HUD's count is
			// written by nothing).
			Priterix.Inventory.InventoryComponent inventory = Priterix.Inventory.InventoryComponent.sSingleton;
			if (inventory != null)
			{
				List<string> items = new List<string>();
				foreach (Priterix.Inventory.InventoryItemHandle item in inventory.GetItemsOfType<Priterix.Inventory.InventoryItemHandle>())
				{
					Priterix.Workshop.SchematicInventoryItemAsset schematic = item as Priterix.Workshop.SchematicInventoryItemAsset;
					items.Add(item.name + " x" + inventory.GetItemCount(item) + (schematic != null ? " (level " + schematic.pItemLevel + ")" : ""));
				}
				string shown = string.Join(", ", items);
				if (shown != shown_inventory_)
				{
					shown_inventory_ = shown;
					Console.WriteLine("[inventory] frame " + frame + " " + (shown.Length > 0 ? shown : "empty"));
				}
			}
			ReportEnemies(frame);
		}

		// Where each enemy of a level stands, whether it sees its target, and if not, whether it has a path from the Tank's
		// pathfinder, and whether a slow effect is on it (its move speed lowered); printed when it has moved by more than a
		// tile or its sight or slow changes.
		private Dictionary<Priterix.Enemy.EnemyBase, (Vector3 position, string sight)> shown_enemies_ = new Dictionary<Priterix.Enemy.EnemyBase, (Vector3, string)>();

		private void ReportEnemies(int frame)
		{
			foreach (Priterix.Enemy.EnemyBase enemy in UnityEngine.Object.FindObjectsOfType<Priterix.Enemy.EnemyBase>())
			{
				Vector3 position = enemy.transform.position;
				Priterix.EnemySenseComponent sense = enemy.GetComponent<Priterix.EnemySenseComponent>();
				string sight = (sense == null || sense.pSelectedTarget == null ? string.Empty : sense.CanSeeTarget() ? ", sees its target" : ", out of sight of its target" + (enemy.pPathfinder != null && enemy.pPathfinder.pHasPath ? ", on its path" : string.Empty))
					+ (enemy.pMainEffectReceiver != null && enemy.pMainEffectReceiver.ContainsEffectType(Priterix.Effect.EffectEnum.Slow) ? ", slowed" : string.Empty);
				(Vector3 position, string sight) last;
				if (!shown_enemies_.TryGetValue(enemy, out last) || last.sight != sight || Vector2.Distance(position, last.position) > Architect.DistanceLocationToPosition(1f))
				{
					shown_enemies_[enemy] = (position, sight);
					Console.WriteLine("[enemy] frame " + frame + " " + enemy.name + " at (" + Number(position.x) + ", " + Number(position.y) + ")" + sight);
				}
			}
		}

		// The shown values under a canvas's object, in the hierarchy's order, each named by its path below the canvas; an
		// inactive object or a disabled canvas hides what lies under it.
		private static bool ReadScreen(Canvas canvas, Transform part, string prefix, Dictionary<UnityEngine.Object, (Canvas canvas, string label, string value)> now)
		{
			bool shows = false;
			foreach (Component component in part.GetComponents<Component>())
			{
				string value = null;
				Text text = component as Text;
				Slider slider = component as Slider;
				Image image = component as Image;
				UIElement element = component as UIElement;
				CharacterEquipmentSlotComponent slot = component as CharacterEquipmentSlotComponent;
				Priterix.LevelGeneration.Link.MinimapGizmoComponent mark = component as Priterix.LevelGeneration.Link.MinimapGizmoComponent;
				if (text != null && text.enabled)
				{
					value = "\"" + text.text.Replace("\r", "").Replace("\n", " / ") + "\"";
					value = value == "\"\"" ? string.Empty : value;
				}
				else if (slider != null && slider.enabled)
				{
					value = Number(slider.normalizedValue);
				}
				else if (image != null && image.enabled && image.type == Image.Type.Filled)
				{
					value = Number(image.fillAmount);
				}
				else if (image != null && image.enabled && part.localScale.x != 1f)
				{
					// A bar drawn at a share of its width (an enemy's health bar).
					value = Number(part.localScale.x);
				}
				else if (element != null && UIManager.sSingleton != null && UIManager.sSingleton.pHighlightedElement == element)
				{
					value = "highlighted";
				}
				else if (slot != null)
				{
					// An equipment slot's icon is its schematic's (blank) thumbnail: the schematic's name tells it.
					value = slot.pSchematic != null ? "\"" + slot.pSchematic.pDisplayName + "\"" : string.Empty;
				}
				else if (mark != null)
				{
					// A mark on the minimap (a blank sprite): its name tells it.
					value = "mark";
				}
				if (value != null)
				{
					now[component] = (canvas, prefix.TrimEnd('/'), value);
					shows |= value.Length > 0;
				}
			}
			for (int i = 0; i < part.childCount; ++i)
			{
				Transform child = part.GetChild(i);
				Canvas nested = child.GetComponent<Canvas>();
				if (child.gameObject.activeSelf && (nested == null || nested.enabled))
				{
					shows |= ReadScreen(canvas, child, prefix + child.name + "/", now);
				}
			}
			return shows;
		}

		private static bool Shown(Dictionary<UnityEngine.Object, (Canvas canvas, string label, string value)> now, Canvas canvas)
		{
			(Canvas canvas, string label, string value) entry;
			return now.TryGetValue(canvas, out entry) && entry.value.Length > 0;
		}

		// A level's director handle, that shows the players' HUD while the level's camera is there.
		public static Priterix.Director.DirectorHandle PlayersHUDShown(Priterix.Director.DirectorHandle handle)
		{
			Fill(Get<Priterix.Director.UIParameters>(handle, "ui_"), "players_hud", true);
			return handle;
		}

		private static string Number(float value)
		{
			return value.ToString("0.###", CultureInfo.InvariantCulture);
		}
		#endregion
	}
}
