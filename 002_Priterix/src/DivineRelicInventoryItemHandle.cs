/*
 * Declares an empty InventoryItemHandle subclass; relic-removal handlers cast removed items to it.
 */
using Valrarel.Data;
using UnityEngine;
using Priterix.Inventory;
using Valrarel.Handle;

public class DivineRelicInventoryItemHandle : InventoryItemHandle
{
}
