// The Cave level's minimap, as the level's prefab and the link pass's parameters asset hold it: the link pass that
// draws the rooms on the minimap, the minimap's canvas prefab and the gizmo prefab of its marks, with blank sprites and
// plain colours; built in code the way the engine's loader builds them from the prefab and asset files.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valrarel.Pool;
using Priterix.LevelGeneration.Link;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		#region Minimap
		// The link pass: the minimap (a canvas of 40 by 40 units, two pixels a unit) with the rooms drawn in grey on it,
		// the doors white, and a gizmo for each player, green; the other marks (the escortee's yellow) come from the
		// level's objects.
		private void CaveMinimap(GameObject level, Transform parent)
		{
			LinkParametersAsset parameters = ScriptableObject.CreateInstance<LinkParametersAsset>();
			parameters.name = "Cave link parameters";
			Fill(Fill(parameters, "minimap_prefab", MinimapPrefab(parent)), "gizmo_prefab_", MinimapGizmoPrefab(parent));
			Fill(parameters, "pixels_per_unit", 2);
			Fill(Fill(parameters, "ground_tile_color_", Color.gray), "door_tile_color_", Color.white);
			Fill(Fill(parameters, "wall_tile_color_", new Color(0.25f, 0.25f, 0.25f, 1f)), "wall_tile_color_2_", new Color(0.2f, 0.2f, 0.2f, 1f));
			List<GizmoSpritePair> sprites = new List<GizmoSpritePair>();
			foreach (GizmoSpriteEnum gizmo in new[] { GizmoSpriteEnum.Player, GizmoSpriteEnum.Escortee, GizmoSpriteEnum.Shrine, GizmoSpriteEnum.Chest, GizmoSpriteEnum.HPPotion })
			{
				sprites.Add(Fill(Fill(new GizmoSpritePair(), "pair1_", gizmo), "pair2_", BlankSprite(4)));
			}
			List<GizmoColorPair> colors = new List<GizmoColorPair>
			{
				Fill(Fill(new GizmoColorPair(), "pair1_", GizmoColorEnum.Player), "pair2_", Color.green),
				Fill(Fill(new GizmoColorPair(), "pair1_", GizmoColorEnum.Escortee), "pair2_", Color.yellow),
			};
			Fill(Fill(parameters, "gizmos_sprite_", sprites), "gizmos_color_", colors);
			GameObject link = new GameObject("Link pass");
			link.transform.SetParent(level.transform);
			Fill(link.AddComponent<LinkMatrixPassDataLoader>(), "parameters_", parameters);
		}

		// The minimap's canvas: the map's container, moved to keep the camera's point in its middle, holding the
		// discovery mask, the rooms and the gizmos, and the floor's name.
		private Valrarel.Handle.PrefabHandle MinimapPrefab(Transform parent)
		{
			GameObject minimap = Prefab(parent, "Minimap");
			minimap.AddComponent<RectTransform>();
			Canvas canvas = minimap.AddComponent<Canvas>();
			minimap.AddComponent<PooledObjectComponent>();
			MinimapComponent component = minimap.AddComponent<MinimapComponent>();
			Fill(Fill(component, "canvas_", canvas), "canvas_scaler_", minimap.AddComponent<CanvasScaler>());
			Fill(Fill(component, "map_width_", 40), "map_height_", 40);
			RectTransform map = MinimapPart(minimap.transform, "Map");
			Fill(component, "minimap_object_container_parent_", map);
			Fill(component, "discovery_mask_image_", MinimapPart(map, "Discovery mask").gameObject.AddComponent<Image>());
			Fill(Fill(component, "tile_containers_parent_", MinimapPart(map, "Rooms")), "gizmos_parent_", MinimapPart(map, "Gizmos"));
			Fill(component, "text_component_", MinimapPart(minimap.transform, "Floor name").gameObject.AddComponent<Text>());
			return PooledHandle(minimap);
		}

		private static RectTransform MinimapPart(Transform parent, string name)
		{
			GameObject part = new GameObject(name, typeof(RectTransform));
			part.transform.SetParent(parent, false);
			return (RectTransform)part.transform;
		}

		// A mark on the minimap: an image that its gizmo places, tints and gives its sprite.
		private Valrarel.Handle.PrefabHandle MinimapGizmoPrefab(Transform parent)
		{
			GameObject gizmo = Prefab(parent, "Minimap gizmo");
			gizmo.AddComponent<RectTransform>();
			gizmo.AddComponent<Image>();
			gizmo.AddComponent<PooledObjectComponent>();
			gizmo.AddComponent<MinimapGizmoComponent>();
			return PooledHandle(gizmo);
		}
		#endregion
	}
}
