/*
 * Represents a world pickup for one inventory item. SetAsset records the item's GUID, count and
 * grab sound and switches its visuals back on. Interacting plays that sound, adds the count to the
 * inventory singleton, hides the interactible and spawns an optional pickup effect. Afterwards the
 * object is either released to the object pool or left in place with its extra objects disabled,
 * as release_after_pick_ decides. Entering and leaving the trigger hide and show the exclamation
 * mark.
 */
namespace Priterix.Inventory
{
	public class InventoryItemComponent : UnityEngine.MonoBehaviour, IInventoryItemHolder
	{
		[UnityEngine.SerializeField]
		protected UnityEngine.GameObject in_game_interactible_;
		[UnityEngine.SerializeField]
		protected UnityEngine.SpriteRenderer sprite_renderer_;

		[UnityEngine.SerializeField]
		protected UnityEngine.GameObject[] objects_to_disable_;

		[UnityEngine.SerializeField]
		protected bool release_after_pick_ = true;

		[UnityEngine.SerializeField]
		protected UnityEngine.Collider2D trigger_;

		[UnityEngine.SerializeField]
		protected Sound.ItemsFMODEventHandler items_fmod_event_handler_;

		[UnityEngine.SerializeField]
		private UnityEngine.SpriteRenderer exclemation_mark_;

		[UnityEngine.SerializeField]
		protected Valrarel.Handle.PrefabHandle pickup_effect_handle;

		public UnityEngine.SpriteRenderer pSpriteRenderer
		{
			get
			{
				return sprite_renderer_;
			}
		}

		/// <summary>
		/// Starts at 1, the same amount SetItemAsset passes; SetAsset overwrites it.
		/// </summary>
		protected int count_ = 1;

		protected Valrarel.FMOD.FMODEvent fmod_grab_event;

		/// <summary>
		/// Re-enables everything the interact handler switched off, so a pooled or reused instance
		/// can show a new item.
		/// </summary>
		public virtual void SetAsset(InventoryItemHandle asset, int count)
		{
			item_guid_ = asset.pGUID;
			count_ = count;

			in_game_interactible_.SetActive(true);
			for (int x = 0; x < objects_to_disable_.Length; x++)
			{
				objects_to_disable_[x].SetActive(true);
			}

			if (exclemation_mark_ != null)
			{
				exclemation_mark_.enabled = true; 
			}
				
			fmod_grab_event = asset.fmod_grab_event;

		}

		public void SetItemAsset(InventoryItemHandle asset)
		{
			SetAsset(asset, 1);
		}

		protected virtual void OnInteract_EventHandler(object sender, object parameter)
		{
			// The grab sound plays only when an event with a non-empty path is set.
			if (fmod_grab_event != null && fmod_grab_event.GetEventPath() != string.Empty)
			{
				Valrarel.Utilities.FMODUtility.PlayFMODOneShot(transform.position, fmod_grab_event.GetEventPath());
			}
			// Adds by GUID, so the inventory resolves the handle through the asset manager instead
			// of using the asset passed to SetAsset.
			InventoryComponent.sSingleton.AddItem(item_guid_, count_);
			in_game_interactible_.SetActive(false);

			if (pickup_effect_handle != null)
			{
				var effect = pickup_effect_handle.AcquireInstance(false);
				effect.transform.position = transform.position;
			}
			if (release_after_pick_)
			{
				Valrarel.Pool.ObjectPool.sSingleton.ReleaseInstance(gameObject, false);
			}
			else
			{
				for (int x = 0; x < objects_to_disable_.Length; x++)
				{
					objects_to_disable_[x].SetActive(false);
				}
			}
		}


		/// <summary>
		/// Hides the mark while something is inside the trigger and shows it again on exit.
		/// </summary>
		protected void OnTriggerEnter_EventHandler(object sender, object paramete)
		{
			if(exclemation_mark_ != null)
			{
				exclemation_mark_.enabled = false;
			}
		}

		protected void OnTriggerExit_EventHandler(object sender, object paramete)
		{
			if (exclemation_mark_ != null)
			{
				exclemation_mark_.enabled = true;
			}
		}
		/// <summary>
		/// Set only by SetAsset, so SetAsset must run before the interact handler adds anything.
		/// </summary>
		protected string item_guid_;
	}
}
