/*
 * Picks mental text lines by per-entity weighted random choice. A MentalTextEventPackage holds
 * texts and child packages. CalculateWeights sums weights per entity over its own texts and then,
 * recursively, over its children. FindText walks the same order, subtracting weights until the
 * random number falls inside one text's share. ActiveMentalTextPackageContainer groups packages,
 * merges their totals and counts the freshness slots they need. MentalTextGathererProceduralEvent
 * fills a container from profile database records and from a static, reference-counted package
 * list. Weights must be calculated before FindText, because lookups in child packages read their
 * stored totals.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Priterix.Narrative {
  public class MentalTextEventPackage : Valrarel.Data.IdentifiableAsset {
    [UnityEngine.SerializeField]
    private MentalTextData[] content_datas_;

    [UnityEngine.SerializeField]
    List<MentalTextEventPackage> children_;

    /// <summary>
    /// Created on the first CalculateWeights. pTotalWeights wraps this same list, so clearing and
    /// refilling it keeps the read-only view current. Before that first call, pTotalWeights is
    /// null.
    /// </summary>
    private List<Valrarel.Pair<EntityEnum, int>> total_weights_;

    public ReadOnlyCollection<Valrarel.Pair<EntityEnum, int>> pTotalWeights {
      get;
      private set;
    }

    [UnityEngine.SerializeField]
    uint freshness_slot_ = 1;
    public uint pFreshnessSlots {
      get {
        return freshness_slot_;
      }
    }

    public void CalculateWeights() {
      if(total_weights_ == null) {
        total_weights_ = new List<Valrarel.Pair<EntityEnum, int>>();
        pTotalWeights = new ReadOnlyCollection<Valrarel.Pair<EntityEnum, int>>(total_weights_);
      } else {
        total_weights_.Clear();
      }

      // Own texts come before children, the same order FindText uses, so each random value maps to
      // the same text both times.
      for(int i = 0;i < content_datas_.Length;++i) {
        AddWeightPair(total_weights_, new Valrarel.Pair<EntityEnum, int>(content_datas_[i].pCharacter, content_datas_[i].GetWeight()));
      }

      for(int i = 0;i < children_.Count;++i) {
        // Children are recalculated before their totals are merged. A package that lists itself,
        // directly or through a descendant, would recurse without end.
        children_[i].CalculateWeights();
        AddWeightList(total_weights_, children_[i].pTotalWeights);
      }
    }

    /// <summary>
    /// rnd must be in [0, total weight for entity). Example: own texts for the entity weigh 3 and
    /// 2, and the children total 5. For rnd 4, the first text fails and rnd becomes 1, then 1 &lt;
    /// 2 returns the second text. For rnd 7, the value 7 - 3 - 2 = 2 is passed to the children.
    /// </summary>
    public MentalTextData FindText(EntityEnum entity, int rnd) {
      for(int i = 0;i < content_datas_.Length;++i) {
        if(content_datas_[i].pCharacter == entity) {
          int weight = content_datas_[i].GetWeight();
          if(rnd < weight) {
            return content_datas_[i];
          } else {
            rnd -= weight;
          }

        }
      }

      // Texts for other entities were skipped without changing rnd, so only this entity's weights
      // were subtracted.
      return FindText(children_, entity, rnd);
    }

    public static MentalTextData FindText(List<MentalTextEventPackage> packages, EntityEnum entity, int rnd) {
      for(int i = 0;i < packages.Count;++i) {
        // Each package's stored total for the entity decides whether rnd falls inside it, so those
        // totals must be up to date.
        int weight = GetWeight(entity, packages[i].pTotalWeights);
        if(rnd < weight) {
          return packages[i].FindText(entity, rnd);
        } else {
          rnd -= weight;
        }
      }
      // Reached when rnd is at least the summed weight of all packages. The message shows what
      // remains of rnd.
      throw new Exception("Could not find appropriate mental text: rnd > " + rnd);
    }

    public static void AddWeightList(List<Valrarel.Pair<EntityEnum, int>> target, ReadOnlyCollection<Valrarel.Pair<EntityEnum, int>> source) {
      for(int i = 0;i < source.Count;++i) {
        AddWeightPair(target, source[i]);
      }
    }

    static void AddWeightPair(List<Valrarel.Pair<EntityEnum, int>> target, Valrarel.Pair<EntityEnum, int> source) {
      // Entries for the same entity are merged by adding their weights in place.
      Valrarel.Pair<EntityEnum, int> pair = target.Find(p => p.pPair1 == source.pPair1);
      if(pair != null) {
        pair.pPair2 += source.pPair2;
      } else {
        // A new pair is added instead of the source pair, so later merges into target do not
        // change the source package's totals.
        target.Add(new Valrarel.Pair<EntityEnum, int>(source.pPair1, source.pPair2));
      }
    }

    /// <summary>
    /// An entity with no entry weighs 0, which makes callers skip that package.
    /// </summary>
    public static int GetWeight(EntityEnum entity, ReadOnlyCollection<Valrarel.Pair<EntityEnum, int>> weights) {
      for(int i = 0;i < weights.Count;++i) {
        if(weights[i].pPair1 == entity) {
          return weights[i].pPair2;
        }
      }
      return 0;
    }
  }

  [System.Serializable]
  public class ActiveMentalTextPackageContainer {
    /// <summary>
    /// Sum of pFreshnessSlots over the packages counted since the last RefreshWeights.
    /// </summary>
    public uint pNeededSlots {
      get;
      private set;
    }

    List<MentalTextEventPackage> packages_;
    public ReadOnlyCollection<MentalTextEventPackage> pPackes {
      get;
      private set;
    }

    List<Valrarel.Pair<EntityEnum, int>> total_weights_;
    public ReadOnlyCollection<Valrarel.Pair<EntityEnum, int>> pTotalWeights {
      get;
      private set;
    }

    public ActiveMentalTextPackageContainer() {
      total_weights_ = new List<Valrarel.Pair<EntityEnum, int>>();
      pTotalWeights = new ReadOnlyCollection<Valrarel.Pair<EntityEnum, int>>(total_weights_);

      if(packages_ == null) {
        packages_ = new List<MentalTextEventPackage>();
      }
      pPackes = new ReadOnlyCollection<MentalTextEventPackage>(packages_);
    }

    public void Clear() {
      total_weights_.Clear();
      packages_.Clear();
    }

    /// <summary>
    /// Rebuilds totals and slot count from scratch, which is needed after packages are removed.
    /// </summary>
    public void RefreshWeights() {
      total_weights_.Clear();
      pNeededSlots = 0;
      for(int i = 0;i < packages_.Count;++i) {
        AddWeight(packages_[i]);
        pNeededSlots += packages_[i].pFreshnessSlots;
      }
    }

    /// <summary>
    /// Adds incrementally. AddWeight recalculates the new package's tree before merging it.
    /// </summary>
    public void AddPackage(MentalTextEventPackage event_package) {
      packages_.Add(event_package);
      AddWeight(event_package);
      pNeededSlots += event_package.pFreshnessSlots;
    }

    public void AddWeight(MentalTextEventPackage event_package) {
      event_package.CalculateWeights();
      MentalTextEventPackage.AddWeightList(total_weights_, event_package.pTotalWeights);
    }

    /// <summary>
    /// Drops the oldest package but leaves totals and slot count unchanged, so callers must call
    /// RefreshWeights afterwards.
    /// </summary>
    public void RemovePackAtStart() {
      packages_.RemoveAt(0);
    }

    /// <summary>
    /// rnd must lie below this container's total for the entity.
    /// </summary>
    public MentalTextData FindText(EntityEnum entity, int rnd) {
      return MentalTextEventPackage.FindText(packages_, entity, rnd);
    }
  }

  [System.Serializable]
  public class MentalRecordEnumPackagePair : Valrarel.Pair<RecordBasedMentalPackageEnum, MentalTextEventPackage> {
    [UnityEngine.SerializeField]
    string condition;
    public string pCondition {
      get {
        return condition;
      }
    }
  }

  public class MentalTextGathererProceduralEvent : Priterix.SollaDor.ProceduralEventBase {
    [UnityEngine.SerializeField]
    List<MentalRecordEnumPackagePair> packages_;
    bool[] added_packages_;

    /// <summary>
    /// Shared by every instance of the event. Each package carries a count: adding a package that
    /// is already listed increments its count, and a removal decrements it and drops the entry at
    /// 0. Removing a package that is not listed does nothing.
    /// </summary>
    private static List<Valrarel.Pair<MentalTextEventPackage, int>> sPackages {
      get;
      set;
    }


    static MentalTextGathererProceduralEvent() {
      sPackages = new List<Valrarel.Pair<MentalTextEventPackage, int>>();
    }

    public static void AddPackage(MentalTextEventPackage package) {
      for(int i = 0;i < sPackages.Count;++i) {
        if(sPackages[i].pPair1 == package) {
          sPackages[i].pPair2++;
          return;
        }
      }

      sPackages.Add(new Valrarel.Pair<MentalTextEventPackage, int>(package, 1));
    }

    public static void RemovePackage(MentalTextEventPackage package) {
      for(int i = 0;i < sPackages.Count;++i) {
        if(sPackages[i].pPair1 == package) {
          sPackages[i].pPair2--;
          if(sPackages[i].pPair2 == 0) {
            sPackages.RemoveAt(i);
          }
          return;
        }
      }
    }

    public override void Created() {
      base.Created();
    }

    public override string GetName() {
      return "Conditional Mental Bubble";
    }

    /// <summary>
    /// Flags are rebuilt on every call. Each profile record whose name starts with "MentalRecord"
    /// is scanned for its enum field and its condition field, in either order. The matching package
    /// is flagged when its condition is empty or equals the record's condition.
    /// </summary>
    public override void NotifyGettingMentalTextPackage(ActiveMentalTextPackageContainer package_container) {
      added_packages_ = new bool[packages_.Count];
      for(int i = 0;i < added_packages_.Length;++i) {
        added_packages_[i] = false;
      }

      System.Collections.ObjectModel.ReadOnlyCollection<Valrarel.DB.Record> records = King.ProfileDataComponent.sSingleton.pDB.pRecords;
      for(int i = 0;i < records.Count;++i) {
        if(records[i].pName.StartsWith("MentalRecord")) {
          List<Valrarel.DB.Field> fields = records[i].pFields;

          int package_idx = -1;
          string condition = null;
          for(int j = 0;j < fields.Count;++j) {
            if(fields[j].pName == "MentalRecordEnum") {
              RecordBasedMentalPackageEnum mental_record_enum = (RecordBasedMentalPackageEnum)fields[j].GetEnum();

              for(int k = 0;k < packages_.Count;++k) {
                // There is no break here, so when packages_ has duplicate enum values the last one
                // wins.
                if(packages_[k].pPair1 == mental_record_enum) {
                  package_idx = k;
                }
              }
              // Scanning stops once both the package and the condition are known. For example,
              // with fields Enum then Condition and a pair condition "X", the Condition field
              // triggers the break, and the check below compares "X" with the read value.
              if(package_idx != -1 && string.IsNullOrEmpty(packages_[package_idx].pCondition)) added_packages_[package_idx] = true;
              else if(package_idx != -1 && condition != null) break;
            } else if(fields[j].pName == "MentalRecordCondition") {
              condition = fields[j].GetString();
              if(package_idx != -1) break;
            }
          }
          if(package_idx != -1) {
            if(string.IsNullOrEmpty(packages_[package_idx].pCondition) || packages_[package_idx].pCondition == condition) {
              added_packages_[package_idx] = true;
            }
          }
        }
      }

      // Flagged packages are added in list order, each at most once.
      for(int i = 0;i < packages_.Count;++i) {
        if(added_packages_[i]) {
          package_container.AddPackage(packages_[i].pPair2);
        }
      }

      // Each statically registered package is added once, whatever its reference count.
      for(int i = 0;i < sPackages.Count;++i) {
        package_container.AddPackage(sPackages[i].pPair1);
      }
    }

    public override void DormantNotifyEnteringHomeInitialState() {
      // Activates the event only when the shared parallel-count check passes.
      if(Utilities.ProceduralNarrativeUtility.CheckParallelCount(this, 0,"ActivationCheck")) {
        Utilities.ProceduralNarrativeUtility.Activate(this);
      }
    }
  }
}
