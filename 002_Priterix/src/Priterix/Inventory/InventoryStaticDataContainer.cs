/*
 * Exposes the generic pickup prefab through a static instance set in Awake; item handles that have
 * no prefab of their own spawn from it.
 */
namespace Priterix.Inventory
{
    public class InventoryStaticDataContainer : UnityEngine.MonoBehaviour
    {
        public static InventoryStaticDataContainer sSingleton { get; private set; }


        public Valrarel.Handle.PrefabHandle pInventoryItemPrefabHandle
        {
            get
            {
                return inventory_item_prefab_handle_;
            }
        }


        void Awake()
        {
            sSingleton = this;
        }

        [UnityEngine.SerializeField]
        private Valrarel.Handle.PrefabHandle inventory_item_prefab_handle_;
    }
}
