/*
 * Callback signature that receives an equipment asset and its rank when an equipment collection
 * changes.
 */
using UnityEngine;
using Priterix;
using Priterix.LevelGeneration;
using Priterix.Enemy;
using Priterix.Player;
using Priterix.Effect;

namespace Priterix.DeprecatedEquipment {
		public delegate void EquipmentCollectionChangedDelegate( EquipmentAsset equipment_asset, int rank );
}
