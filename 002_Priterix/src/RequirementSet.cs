/*
 * One of a Gambler's possible demands: an inventory item and the range of how many of it he asks
 * for (Random.Range(minReq, maxReq), so maxReq itself is never asked).
 */
using System;
using Priterix.Inventory;

[Serializable]
public class RequirementSet
{
	public InventoryItemHandle item;

	public int minReq;

	public int maxReq;
}
