// The home's equipment cabinet and the workshop menu that it opens, built in code the way the engine's loader builds
// them from the home scene's file.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valrarel.Events;
using Valrarel.Handle;
using Priterix.Home;
using Priterix.Narrative;
using Priterix.UI;
using Priterix.Workshop;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		#region Workshop
		// The equipment cabinet: a clickable area on the house's floor and an element of the home's menu, shown once a
		// schematic is in the inventory; chosen with the accept key, it opens the workshop menu.
		private void BuildWorkshop(GameObject home)
		{
			GameObject cabinet_object = home.transform.Find(EntityEnum.EquipmentsCabinet.ToString()).gameObject;
			cabinet_object.SetActive(false);
			cabinet_object.transform.position = new Vector3(0f, -2f, 0f);
			cabinet_object.AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
			UIElement element = Fill(cabinet_object.AddComponent<UIElement>(), "navigations_", new List<UINavigationData>());
			EquipmentsCabinet cabinet = Fill(cabinet_object.AddComponent<EquipmentsCabinet>(), "ui_element_", element);
			Fill(element, "controller_", cabinet);
			GameObject area = new GameObject(cabinet_object.name + " clickable area", typeof(RectTransform));
			area.transform.SetParent(cabinet_object.transform);
			area.SetActive(false);
			Image image = area.AddComponent<Image>();
			PointerTrigger(FillAssets(Fill(area.AddComponent<WorldSpaceClickableAreaUIComponent>(), "image_", image)));
			Fill(Fill(cabinet, "clickable_area_", image), "clickable_area_ref_", cabinet_object.transform);
			// The cabinet's entity tells it when the family goes down to the den or back up, to hide or show its area.
			ManorChanged(cabinet_object.GetComponent<EntityComponent>(), cabinet);
			cabinet_object.SetActive(true);
			BuildWorkshopMenu(home.transform);
		}

		// The workshop menu, hidden until the cabinet opens it: a grid of four columns for the schematics' buttons, the
		// selected schematic's description and costs, the purchase button (a click upgrades the schematic) and the exit
		// button.
		private void BuildWorkshopMenu(Transform parent)
		{
			GameObject menu_object = new GameObject("Workshop menu", typeof(Canvas));
			menu_object.transform.SetParent(parent);
			menu_object.SetActive(false);
			menu_object.GetComponent<Canvas>().enabled = false;
			WorkshopMenuManager menu = menu_object.AddComponent<WorkshopMenuManager>();
			GameObject grid = new GameObject("Schematics", typeof(RectTransform));
			grid.transform.SetParent(menu_object.transform);
			GridLayoutGroup layout = grid.AddComponent<GridLayoutGroup>();
			layout.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
			layout.constraintCount = 4;
			Fill(Fill(menu, "items_parent_", layout), "schematic_parent_", grid.transform);
			// The purchase button lies below the grid and the exit button beside it; the arrow keys go from a schematic down to
			// the purchase button and from there to the exit button, accept chooses either.
			GameObject purchase = new GameObject("Purchase button", typeof(RectTransform));
			purchase.transform.SetParent(menu_object.transform);
			purchase.transform.position = new Vector3(0f, -3f, 0f);
			SimpleButtonUIController purchase_button = MenuButton(purchase, menu, "Purchase");
			purchase.AddComponent<Button>().onClick.AddListener(purchase_button.Selected);
			Fill(menu, "purchase_button_", purchase.transform);
			GameObject exit = new GameObject("Exit button", typeof(RectTransform));
			exit.transform.SetParent(menu_object.transform);
			exit.transform.position = new Vector3(3f, -3f, 0f);
			Fill(menu, "exit_button_", MenuButton(exit, menu, "ExitButton_EventHandler").GetUIElement());
			Link(purchase_button.GetUIElement(), Get<UIElement>(menu, "exit_button_"));
			Fill(menu, "schematic_button_prefab_", SchematicButton(menu_object.transform, purchase_button.GetUIElement()));
			// The menu's camera handle, which takes the shown camera's place while the menu shows, lies in the home's world, not
			// on the menu's screen-space canvas.
			GameObject camera = new GameObject("Workshop camera");
			camera.transform.SetParent(parent);
			Fill(menu, "camera_handle_", FillAssets(camera.AddComponent<Priterix.CameraManager.CameraHandle>()));
			FillAssets(menu);
			menu_object.SetActive(true);
		}

		// A button of the workshop menu: its element, and its controller whose selection calls the menu's handler.
		private SimpleButtonUIController MenuButton(GameObject owner, WorkshopMenuManager menu, string handler)
		{
			UIElement element = Fill(owner.AddComponent<UIElement>(), "navigations_", new List<UINavigationData>());
			SimpleButtonUIController button = Fill(Fill(owner.AddComponent<SimpleButtonUIController>(), "ui_element_", element), "menu_component_", menu);
			Fill(element, "controller_", button);
			Get<ValrarelEvent>(button, "on_selected_").AddTarget(new ValrarelEventTarget(menu, handler));
			return button;
		}

		// The schematic button prefab: the schematic's thumbnail, the overlay shown while the button is highlighted, and
		// its element of the workshop's menu, whose down arrow goes to the purchase button. The menu makes one a schematic and destroys those it no longer needs.
		private PrefabHandle SchematicButton(Transform parent, UIElement purchase)
		{
			GameObject holder = new GameObject("Schematic button (prefab)");
			holder.transform.SetParent(parent);
			holder.SetActive(false);
			GameObject prefab = new GameObject("Schematic button", typeof(RectTransform));
			prefab.transform.SetParent(holder.transform);
			UIElement element = Fill(prefab.AddComponent<UIElement>(), "navigations_", new List<UINavigationData> { new UINavigationData { target_ = purchase } });
			WorkshopSchematicButton button = Fill(prefab.AddComponent<WorkshopSchematicButton>(), "ui_element_", element);
			Fill(button, "image_", prefab.AddComponent<Image>());
			GameObject overlay = new GameObject("Hover overlay", typeof(RectTransform));
			overlay.transform.SetParent(prefab.transform);
			overlay.SetActive(false);
			Fill(button, "hover_overlay_", overlay.AddComponent<Image>());
			Fill(element, "controller_", button);
			PrefabHandle handle = ScriptableObject.CreateInstance<PrefabHandle>();
			handle.name = prefab.name;
			handle.Initialize(prefab, false);
			return handle;
		}
		#endregion
	}
}
