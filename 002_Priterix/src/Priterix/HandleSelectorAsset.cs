/*
 * Stands in for a single prefab handle by choosing one of several per-place handles from the
 * current floor's place, read from Matrix.sSinglton.pFloorData. Prefab, light-prefab and instance
 * requests are all forwarded to the chosen handle. The place is looked up again on every call, so
 * the choice follows whatever floor is current at that moment.
 */
using System;
using Valrarel;
using Valrarel.Handle;
using System.Collections.Generic;
using Priterix.LevelGeneration;
using Priterix.Morta;

namespace Priterix {
  public class HandleSelectorAsset : PrefabInstantiatorHandle {
    [UnityEngine.SerializeField]
    [PairPropertyDrawer(1, 0.3f)]
    List<MortaPlacePrefabHandlePair> prefab_handles_;

    /// <summary>
    /// List.Find returns the first pair whose place matches, so a duplicated place uses its
    /// earliest entry. An unlisted place throws and names this asset.
    /// </summary>
    PrefabHandle GetPrefabHandle(MortaPlacesEnum place) {
      MortaPlacePrefabHandlePair pair = prefab_handles_.Find((MortaPlacePrefabHandlePair p) => { return p.pPair1 == place; });
      if(pair == null) {
        throw new Exception("No handle for '" + place + "' chapter on '" + name + "'");
      }

      return pair.pPair2;
    }

    public override UnityEngine.GameObject GetPrefab() {
      MortaPlacesEnum place = Matrix.sSinglton.pFloorData.pPlace;
      return GetPrefabHandle(place).GetPrefab();
    }

    public override UnityEngine.GameObject GetLightPrefab() {
      MortaPlacesEnum place = Matrix.sSinglton.pFloorData.pPlace;
      return GetPrefabHandle(place).GetLightPrefab();
    }

    /// <summary>
    /// Reports false whatever the current place is.
    /// </summary>
    public override bool MakeLightPrefab {
      get {
        return false;
      }
    }

    public override UnityEngine.GameObject AcquireInstance(bool pool_only_) {
      MortaPlacesEnum place = Matrix.sSinglton.pFloorData.pPlace;
      PrefabHandle handle = GetPrefabHandle(place);

      return handle.AcquireInstance(pool_only_);
    }
  }
}
