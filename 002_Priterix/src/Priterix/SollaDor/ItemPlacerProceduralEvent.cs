/*
 * Places story items in generated levels. During matrix creation while this event is dormant, it
 * rolls a total chance and draws an item the inventory does not yet hold. It then activates itself
 * with that index and subscribes to inventory changes for the item. In NotifyCreatingMatrix it
 * reserves one additional room and places the item in a custom room, an item tile container or a
 * random tag, provided the level labels, a free additional room and the chapter checks all pass.
 * Gathering the item adds an end-screen report and shows on-screen text; unloading the level
 * removes the narrative and unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Priterix.Utilities;
using Valrarel.Handle;
using Priterix.King;
using Valrarel.Data;
using Valrarel.Utilities;
using Priterix.Inventory;
using Priterix.GameManager;
using Priterix.LevelGeneration;
using Priterix.Castle;
using Priterix.UI;
using Priterix.CameraManager;
using Priterix.Morta;
using Priterix.SollaDor;

#pragma warning disable 162,219,414

namespace Priterix.Sollador
{
	/// <summary>
	/// Inspector settings for one placeable item: its draw chance, the level labels and chapters it
	/// may appear in, and how it is placed. roomless_item_ places it at a random tag instead of a
	/// room. Otherwise optional_tile_container_, when set, supplies the room, and
	/// optional_tag_asset_, when set, replaces the default item spawn tag.
	/// </summary>
	[System.Serializable]
	public class ItemProceduralNarrativeData
	{
		[SerializeField]
		private string data_name_;
		[SerializeField]
		private InventoryItemHandle item_asset_;
		[SerializeField]
		private StatNodeReference active_chance_;
		[SerializeField]
		private List<LevelLabelEnum> activation_level_labels_;
		[SerializeField]
		private string on_gather_text_;
		[SerializeField]
		private string end_screen_report_text_;
		[SerializeField]
		[Tooltip("Use this if the item should spawn on random tag in level instead of a room")]
		private bool roomless_item_;

		[SerializeField]
		private RangeValue room_placement_range_;

		[Tooltip("Use this if the item needs a special room")]
		[SerializeField]
		private RoomGeneratorAsset optional_tile_container_;
		[SerializeField]
		[Tooltip("Use this If the item doesn't use defualt item tag for placement")]
		private Priterix.LevelGeneration.Copenhagen.TagPointAsset optional_tag_asset_;
		[SerializeField]
		private List<MortaPlacesEnum> valid_chapters_;

		public string pDataName { get { return data_name_; } }
		public InventoryItemHandle pItemAsset { get { return item_asset_; } }
		public StatNodeReference pActiveChance { get { return active_chance_; } }
		public List<LevelLabelEnum> pActivationLevelLabels { get { return activation_level_labels_; } }
		public string pOnGatherText { get { return on_gather_text_; } }
		public string pEndScreenReportText { get { return end_screen_report_text_; } }
		public bool pRoomLessItem { get { return roomless_item_; } }
		public RangeValue pRoomPlacementRange { get { return room_placement_range_; } }
		public RoomGeneratorAsset pOptionalTileContainer { get { return optional_tile_container_; } }
		public Priterix.LevelGeneration.Copenhagen.TagPointAsset pOptionalTagAsset { get { return optional_tag_asset_; } }
		public List<MortaPlacesEnum> pValidChapters { get { return valid_chapters_; } }
	}
}

namespace Priterix.Sollador
{
	public class ItemPlacerProceduralEvent : ProceduralEventBase
	{
		[SerializeField]
		private StatNodeReference total_active_chance_;
		[SerializeField]
		private List<Sollador.ItemProceduralNarrativeData> datas_;

		/// <summary>
		/// Index into datas_; Created sets it to -1, and GetName treats negative values as no
		/// selection.
		/// </summary>
		private int selected_data_index_;
		
		public override string GetName()
		{
			string ret = "ItemPlacement";
			if (selected_data_index_ >= 0)
				ret = ret + ":" + datas_[selected_data_index_].pDataName;
			return ret;
		}
		
		public override void Created()
		{
			base.Created();
			selected_data_index_ = -1;
		}
		
		/// <summary>
		/// An item already in the inventory gets chance 0. For example, with two entries where the
		/// first is held and the second has chance 0.5, actives is [0, 0.5]. The caller logs a
		/// result of -1 as no more items.
		/// </summary>
		private static int SelectRandomData(List<Sollador.ItemProceduralNarrativeData> datas)
		{
			List<float> actives = new List<float>();
			for (int i = 0; i < datas.Count; ++i)
				if (InventoryComponent.sSingleton.GetItemCount(datas[i].pItemAsset) > 0)
					actives.Add(0.0f);
				else
					actives.Add(datas[i].pActiveChance.GetValue());
			int ret = RandomUtility.GetRandomIndexByIndipendentChances(actives);
			return ret;
		}
		
		private void SetSelectedDataIndex(int index)
		{
			selected_data_index_ = index;
		}
		
		/// <summary>
		/// Unsubscribes after removing the narrative; the handler was added by RegisterItem at
		/// activation.
		/// </summary>
		public override void NotifyUnloadingLevel(SceneExitModeEnum exit_mode)
		{
			Priterix.SollaDor.SollaDorComponent.sSingleton.RemoveNarrative(this);
			UnRegisterItem();
		}
		
		/// <summary>
		/// The checks short-circuit in the order labels, additional room, chapter, so a level with
		/// the wrong labels never queries rooms. One additional room is then marked as used even
		/// when the item goes to a random tag instead of a room.
		/// </summary>
		public override void NotifyCreatingMatrix(
				LevelDesignParameters level_design_parameters,
				ScenePackage scene_package,
				LevelDesigner level_designer)
		{
			Sollador.ItemProceduralNarrativeData data = datas_[selected_data_index_];
			int count;
			if (ProceduralNarrativeUtility.CheckLevelLabels(this, level_design_parameters, data.pActivationLevelLabels, "AppearingCheck") &&
				ProceduralNarrativeUtility.CheckAdditionalRoom(this, level_design_parameters, 1, out count, "AppearingCheck") &&
				ProceduralNarrativeUtility.CheckChapter(this, level_design_parameters, data.pValidChapters, "AppearingCheck"))
			{
				level_design_parameters.pProceduralParameters.AdditionalRoomUsed(1);

				if (!data.pRoomLessItem)
				{
					// With a custom container, a room is added at the item's placement range, and
					// the item is put into it under the label that AddRoom returns.
					if(data.pOptionalTileContainer != null)
					{
						string tile_container_label = level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(
							data.pOptionalTileContainer,
							true,
							new RoomPlacementOptionParameters[] { new RoomPlacementOptionParameters(-1, data.pRoomPlacementRange, true) },
							GetName());

						Architect.PutPrefabInRoom(
							level_design_parameters,
							tile_container_label,
							Priterix.LevelGeneration.Copenhagen.LayoutChoosePriority.High,
							(data.pOptionalTagAsset != null)?
							data.pOptionalTagAsset :
							CargoComponent.sSingleton.pItemRoomSpawningTag,
							data.pItemAsset);
					}
					else
					Architect.AddItemTileContainerToLevel(
							level_design_parameters,
							Priterix.LevelGeneration.Copenhagen.LayoutChoosePriority.High,
							data.pItemAsset,
							new RoomPlacementOptionParameters[] { new RoomPlacementOptionParameters(-1, data.pRoomPlacementRange, true) },
							null,
							GetName());
				}
				else
				{
					// When no tag asset is set, roomless items fall back to CargoComponent's item
					// room spawning tag, as the custom-room branch does.
					Architect.PutPrefabInRandomTag(
						level_design_parameters,
						Priterix.LevelGeneration.Copenhagen.LayoutChoosePriority.High,
						(data.pOptionalTagAsset != null)?
						data.pOptionalTagAsset :
						CargoComponent.sSingleton.pItemRoomSpawningTag,
						data.pItemAsset);
				}
			}
		}
		
		public override void DormantNotifyCreatingMatrix(
			LevelDesignParameters level_design_parameters,
			ScenePackage scene_package,
			LevelDesigner level_designer)
		{
			// If the total chance roll fails, nothing is drawn or activated for this level.
			if (ProceduralNarrativeUtility.CheckChance(this, total_active_chance_.GetValue(), "ActivationAppearingCheck"))
			{
				int index = SelectRandomData(datas_);
				if (index != -1)
				{
					ProceduralEventBase activated = ProceduralNarrativeUtility.Activate(this);
					(activated as ItemPlacerProceduralEvent).SetSelectedDataIndex(index);
					RegisterItem();
				}
				else Debug.LogWarning(this.name + " : No more items available.");
			}
		}

		private void RegisterItem()
		{
			Sollador.ItemProceduralNarrativeData data = datas_[selected_data_index_];
			InventoryComponent.sSingleton.RegisterOnChange(data.pItemAsset.pGUID, OnInventoryItemStateChanged);
		}
		
		private void UnRegisterItem()
		{
			Sollador.ItemProceduralNarrativeData data = datas_[selected_data_index_];
			InventoryComponent.sSingleton.UnregisterOnChange(data.pItemAsset.pGUID, OnInventoryItemStateChanged);
		}

		private void OnInventoryItemStateChanged(
			InventoryComponent inventory,
			InventoryItemStateChangeEnum change,
			InventoryItemHandle item)
		{
			Sollador.ItemProceduralNarrativeData data = datas_[selected_data_index_];
			// Only additions produce a report; removals and other changes return early, after the
			// data lookup.
			if (change != InventoryItemStateChangeEnum.Added)
				return;
			GameManagerComponent.sSingleton.AddEventReport(new ReportItemData(data.pItemAsset.pReportSprite, data.pEndScreenReportText));
			ScreenTextHUDComponent.sSingleton.ShowText(data.pOnGatherText, data.pItemAsset.pDisplayName, data.pItemAsset.pSprite, 3.0f);
		}
	}
}
