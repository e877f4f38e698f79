/*
 * Gives an enemy's damage as the table cell at address 'C' and the configured row, scaled by the
 * shared enemy damage multiplier stat. GetName labels it "Damage", and both invalidate callback
 * hooks are empty.
 */
using System;

using UnityEngine;

using Priterix.Stat;

namespace Priterix.Enemy
{
    [Serializable]
    public class EnemyDamageStat : Valrarel.Data.StatAssetBase, Valrarel.Data.IEntityStat
	{
        [SerializeField] private int row = 0;

        public override float CalculateValue()
        {
            // Both factors are read on every call, so a table value of 10 with a multiplier of 1.5
            // yields 15.
            return StatStaticDataContainer.sSingleton.pEnemiesStatCSV.GetItemByAddress('C', row) *
                StatStaticDataContainer.sSingleton.pEnemiesDamageMultiplierStat.GetValue();
        }
        public string GetName()
        {
            return "Damage";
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
