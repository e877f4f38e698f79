/*
 * Gives an enemy's health as the table cell at address 'E' and the configured row, scaled by the
 * shared enemy health multiplier stat. GetName labels it "Health", and both invalidate callback
 * hooks are empty.
 */
using System;

using UnityEngine;

using Priterix.Stat;

namespace Priterix.Enemy
{
    [Serializable]
    public class EnemyHealthStat : Valrarel.Data.StatAssetBase, Valrarel.Data.IEntityStat
	{
        [SerializeField] private int row = 0;
        public override float CalculateValue()
        {
            // Both factors are read on every call, so a table value of 200 with a multiplier of
            // 0.5 yields 100.
            return StatStaticDataContainer.sSingleton.pEnemiesStatCSV.GetItemByAddress('E', row) *
                StatStaticDataContainer.sSingleton.pEnemiesHealthMultiplierStat.GetValue();
        }
        public string GetName()
        {
            return "Health";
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
