/*
 * Describes an item asset with a display name, world and report sprites and a grab sound, and
 * spawns its own world pickup. AcquireInstance uses the item's own prefab when one is assigned.
 * Otherwise it takes the shared generic prefab from InventoryStaticDataContainer, names the
 * instance after the display name and sets its sprite. In both cases the holder on the instance is
 * given this asset, so the pickup knows which item it grants.
 */
namespace Priterix.Inventory
{
    public class InventoryItemHandle : Valrarel.Handle.GuidPrefabHandleAsset
    {
        [UnityEngine.SerializeField]
        protected string display_name_;

        [UnityEngine.SerializeField]
        protected UnityEngine.Sprite sprite_;

        [UnityEngine.SerializeField]
        protected UnityEngine.Sprite report_sprite_;

        public string pDisplayName
        {
            get
            {
                return display_name_;
            }
        }

        public UnityEngine.Sprite pSprite
        {
            get
            {
                return sprite_;
            }
        }

        public UnityEngine.Sprite pReportSprite
        {
            get
            {
                return report_sprite_;
            }
        }

        public override UnityEngine.GameObject AcquireInstance(bool pool_only = false)
        {
            var static_data_container = InventoryStaticDataContainer.sSingleton;

            UnityEngine.GameObject instance;
            IInventoryItemHolder holder_component;
            if (HasPrefabAssigned())
            {
                instance = base.AcquireInstance(pool_only);
                // A custom prefab needs an IInventoryItemHolder component for the SetItemAsset
                // call below.
                holder_component = instance.GetComponent<IInventoryItemHolder>();
            }
            else
            {
                instance = static_data_container.pInventoryItemPrefabHandle.AcquireInstance(display_name_ + " - " + "Inventory item", pool_only);
                // The generic prefab is read as an InventoryItemComponent so that its sprite
                // renderer can take this item's sprite.
                var holder = instance.GetComponent<InventoryItemComponent>();
                holder.pSpriteRenderer.sprite = pSprite;
                holder_component = holder;
            }

            holder_component.SetItemAsset(this);

            return instance;
        }

        public Valrarel.FMOD.FMODEvent fmod_grab_event;
    }
}
