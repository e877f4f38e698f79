/*
 * A scene singleton that chooses a mental text for an entity from three containers. The defaults
 * are rebuilt from default_packs_. The slotted container is saved as a memento and trimmed
 * first-in-first-out to slot_capacity_. The gathered container is fetched from
 * NarrationManagerComponent on each request. GetTextData rebuilds this data and then draws one
 * weighted random number across all three containers.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Valrarel;

namespace Priterix.Narrative {

  public class MentalTextManagerComponent : MonoBehaviour {
    public static MentalTextManagerComponent sSingleton {
      get;
      private set;
    }

    [SerializeField]
    List<MentalTextEventPackage> default_packs_;
    [SerializeField]
    private ActiveMentalTextPackageContainer default_packages_;
    [Valrarel.Data.MementoField]
    [SerializeField]
    private ActiveMentalTextPackageContainer slotted_packages_;
    private ActiveMentalTextPackageContainer gathered_packages_;

    private ActiveMentalTextPackageContainer[] package_containers_;

    [SerializeField]
    uint slot_capacity_ = 1;

    void Awake() {
      sSingleton = this;
      default_packages_ = new ActiveMentalTextPackageContainer();
      gathered_packages_ = new ActiveMentalTextPackageContainer();
      // Index 0 holds the defaults, 1 the slotted packages and 2 the gathered packages. Index 2
      // starts as an empty container and is replaced in GatherData.
      package_containers_ = new ActiveMentalTextPackageContainer[] { default_packages_, slotted_packages_, gathered_packages_ };
    }

    public void AddSlottedPack(MentalTextEventPackage pack) {
      slotted_packages_.AddPackage(pack);
      slotted_packages_.RefreshWeights();
      // Evicts the oldest packages until they fit. For example, with capacity 2, packs using 1 and
      // 1 slot plus a new 1-slot pack need 3 slots, so the first pack is dropped, leaving 2.
      while(slotted_packages_.pNeededSlots > slot_capacity_) {
        slotted_packages_.RemovePackAtStart();
        slotted_packages_.RefreshWeights();
      }
    }

    void GatherData() {
      gathered_packages_ = NarrationManagerComponent.sSingleton.GetActiveMentalTextPackageContainer();
      // The narration manager returns a container object that may differ from the stored one, so
      // the array entry is replaced too.
      package_containers_[2] = gathered_packages_;

      default_packages_.Clear();
      for(int i = 0;i < default_packs_.Count;++i) {
        default_packages_.AddPackage(default_packs_[i]);
      }
      // Slotted weights are recomputed because the container may have been restored from saved
      // state without them.
      slotted_packages_.RefreshWeights();
    }

    public MentalTextData GetTextData(EntityEnum entity) {
      GatherData();

      int[] weight = new int[3];
      for(int i = 0;i < 3;++i) {
        weight[i] = MentalTextEventPackage.GetWeight(entity, package_containers_[i].pTotalWeights);
      }

      // The upper bound of the integer Range is exclusive. If all three weights are 0, rnd is 0,
      // nothing matches, and the method logs and returns null.
      int rnd = UnityEngine.Random.Range(0, weight[0] + weight[1] + weight[2]);
      // Example: weights 2, 0 and 3 with rnd 3. Container 0 fails and rnd becomes 1, container 1
      // fails, and container 2 is searched with rnd 1.
      for(int i = 0;i < weight.Length;++i) {
        if(rnd < weight[i]) {
          return package_containers_[i].FindText(entity, rnd);
        }
        rnd -= weight[i];
      }

      Valrarel.Utilities.LogUtility.Log(name, "Could not find appropriate mental text: rnd > " + rnd);
      return null;
    }
  }

}
