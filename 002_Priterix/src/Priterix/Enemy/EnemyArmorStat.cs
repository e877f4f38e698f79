/*
 * Gives an enemy's armor value by reading the cell at address 'F' and the configured row of the
 * shared enemy stat table. GetName labels it "Armor", and both invalidate callback hooks are
 * empty.
 */
using System;

using UnityEngine;

using Priterix.Stat;

namespace Priterix.Enemy
{
    [Serializable]
    public class EnemyArmorStat : Valrarel.Data.StatAssetBase, Valrarel.Data.IEntityStat
	{
        /// <summary>
        /// Row used for the lookup; it stays 0 unless serialized data or SetRow changes it.
        /// </summary>
        [SerializeField] private int row = 0;

        public override float CalculateValue()
        {
            return StatStaticDataContainer.sSingleton.pEnemiesStatCSV.GetItemByAddress(
                'F', row);
        }
        public string GetName()
        {
            return "Armor";
        }
        public int GetRow()
        {
            return row;
        }

        public override void InitializeInvalidateCallbacks()
        {
        }

        public override void RemoveInvalidateCallbacks()
        {
        }

        public void SetRow(int row)
        {
            this.row = row;
        }
    }
}
