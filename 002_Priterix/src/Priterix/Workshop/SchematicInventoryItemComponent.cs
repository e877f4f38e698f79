/*
 * Pickup for a schematic. On interaction it plays the grab sound when a handler is set, adds the
 * schematic to the inventory, and reports and shows a found message. It then makes sure a
 * SchematicTutorial record exists and hides or pools the pickup.
 */
using UnityEngine;
using Priterix.Inventory;
using Priterix.Tutorial;

namespace Priterix.Workshop
{
	public class SchematicInventoryItemComponent : InventoryItemComponent 
	{
		[SerializeField] SchematicInventoryItemAsset	schematicInventoryAsset;

		protected override void OnInteract_EventHandler(object sender, object parameter)
		{
			if (items_fmod_event_handler_ != null)
			{
				items_fmod_event_handler_.FMODEvent_SchematicGrab ();
			}
			InventoryComponent.sSingleton.AddItem(schematicInventoryAsset, count_);
			GameManager.GameManagerComponent.sSingleton.AddEventReport(new CameraManager.ReportItemData(this.schematicInventoryAsset.pReportSprite, "You have found the schematic for " + schematicInventoryAsset.pDisplayName));
			UI.ScreenTextHUDComponent.sSingleton.ShowText(string.Empty,"You have found the schematic for " + schematicInventoryAsset.pDisplayName, 3.5f);


			// The record is created once with Seen set to false; later pickups find it and leave
			// it unchanged.
			var workshopRec = King.ProfileDataComponent.sSingleton.pDB.QueryFirst (r => r.pName == "SchematicTutorial");
			if (workshopRec == null)
			{
				workshopRec = new Valrarel.DB.Record ("SchematicTutorial");
				Valrarel.DB.Field seenField = new Valrarel.DB.Field ("Seen");
				seenField.SetBool (false);
				workshopRec.AddField (seenField);
				King.ProfileDataComponent.sSingleton.pDB.AddRecord (workshopRec);
			}

			in_game_interactible_.SetActive (false);


			// Either the whole object returns to the pool, or only the listed objects are switched
			// off.
			if (release_after_pick_)
			{
				Valrarel.Pool.ObjectPool.sSingleton.ReleaseInstance (this.gameObject);
			}
			else
			{
				for (int index = 0; index < objects_to_disable_.Length; ++index)
				{
					objects_to_disable_ [index].SetActive (false);
				}
			}
		}
	}
}
