/*
 * Prefab handle that, after the base class clones a prefab, gives the clone's ChampionPowerParent
 * this asset's damage stat; a null clone is returned unchanged as null.
 */
using UnityEngine;
using Valrarel.Data;
using Priterix.Champion;
using Valrarel.Handle;
using Priterix.LevelGeneration;

public class ChampionPowerPrefabHandleAsset : PrefabHandle
{
    [SerializeField] StatAssetBase damageStats;
    public override GameObject ForceClonePrefab()
    {
        var prefab = base.ForceClonePrefab();
        if (prefab == null)
        {
            return null;
        }
        prefab.GetComponent<ChampionPowerParent>().SetDamageStat(damageStats);
        return prefab;
    }
}
