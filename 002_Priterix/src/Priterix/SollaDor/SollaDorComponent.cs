/*
 * Keeps the list of live procedural narratives and relays every game notification to each of them.
 * Each Notify method calls Shuffle on the persistent list, copies it into a scratch list, and
 * forwards the call to every narrative in that copy. Narratives join through
 * AddActiveProceduralNarrative and leave through RemoveNarrative, which also destroys their
 * GameObject. The GetActiveNarrative lookups search the same list. The list is also the state the
 * memento system saves and restores, and a failed restore replaces it with an empty one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Priterix.Home;
using Valrarel;
using Valrarel.Data;
using Valrarel.Utilities;
using Priterix.Inventory;
using Priterix.King;
using Priterix.LevelGeneration;
using Priterix.Loot;
using Priterix.Morta;
using Priterix.Narrative;
using Priterix.Player;

namespace Priterix.SollaDor
{
  /// <summary>
  /// Reached through sSingleton. For each notification it relays, ProceduralEventBase exposes a
  /// matching method with the same arguments.
  /// </summary>
  public class SollaDorComponent : MonoBehaviour, IDataMementoCallbackReciever, IActiveNarrativeEventSupporter
  {
    public const string kLogName = "ProceduralNarrativeManager";

    /// <summary>
    /// The live narratives, serialized and tagged MementoField. Every lookup and every Notify
    /// method reads this list. Only Add, Remove, Clear and MementoLoadFailed change which
    /// narratives it holds.
    /// </summary>
    [SerializeField, MementoField]
    private List<ProceduralEventBase> active_procedural_narratives_;

    /// <summary>
    /// Scratch copy used by every Notify method. It is created in Awake, so no Notify call may
    /// arrive before Awake has run.
    /// </summary>
    private List<ProceduralEventBase> temp_procedural_narratives_;

    /// <summary>
    /// Assigned in Awake; if several instances exist, the last one to wake is the one returned.
    /// </summary>
    public static SollaDorComponent sSingleton { get; private set; }

    private void Awake()
    {
      temp_procedural_narratives_ = new List<ProceduralEventBase>();
      sSingleton = this;
    }

    /// <summary>
    /// This is the pattern every Notify method follows. Shuffle is called on the persistent list
    /// itself, so lookups and saves see whatever order it leaves. The loop then walks
    /// temp_procedural_narratives_ rather than the live list. A narrative that calls
    /// RemoveNarrative or AddActiveProceduralNarrative from its handler therefore does not shift
    /// the indices being iterated, and a narrative removed mid-loop still receives the current
    /// call. With no active narratives the loop does nothing.
    /// </summary>
    public void NotifyBeforeLoadingScene(ScenePackage scene_package)
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyBeforeLoadingScene(scene_package);
    }

    public void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyCreatingMatrix(level_design_parameters, scene_package, level_designer);
    }

    public void NotifyLevelFinished(ScenePackage scene_package)
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyLevelFinished(scene_package);
    }

    public void NotifyBeforeStartingPlaceLevels(ScenePackage scene_package)
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyBeforeStartingPlaceLevels(scene_package);
    }
    public void NotifyPlaceLevelsFinished(MortaPlacesEnum finished_place)
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyPlaceLevelsFinished(finished_place);
    }
    public void NotifySessionEndButtonClicked(MortaPlacesEnum place, GameRunFinishReasonEnum run_finish_reason)
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifySessionEndButtonClicked(place, run_finish_reason);
    }

    public void NotifyPlayerDied()
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyPlayerDied();
    }

    public void NotifyUnloadingLevel(SceneExitModeEnum exit_mode)
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyUnloadingLevel(exit_mode);
    }

    /// <summary>
    /// The same contents array goes to every narrative, so any element one narrative replaces is
    /// what the narratives after it receive.
    /// </summary>
    public void NotifyDeliverMessage(object[] contents)
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyDeliverMessage(contents);
    }

    public void NotifyEnteringHomeInitialState()
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyEnteringHomeInitialState();
    }
    public void NotifyBeforeLoadingHome()
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyBeforeLoadingHome();
    }

    public void NotifyHomeMorningStarted()
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyHomeMorningStarted();
    }

    public void NotifyBeforeHomeDayPassStateSet(DayPassSequenceStateEnum state)
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyBeforeHomeDayPassStateSet(state);
    }

    public void NotifyBeforeHomeStartScreenStateSet(StartScreenStateEnum state)
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyBeforeHomeStartScreenStateSet(state);
    }

    public void NotifyEnteringMortaMenu(ScenePackage scene_package)
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyEnteringMortaMenu(scene_package);
    }

    public void NotifyLeavingHome()
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyLeavingHome();
    }

    /// <summary>
    /// Every narrative receives this same list instance, so additions or removals by one are seen
    /// by the later ones and by the caller once this returns. The same holds for the list and
    /// container arguments of the Notify methods below.
    /// </summary>
    public void NotifyLoadingHomeEntities(List<EntityEnum> entities)
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyLoadingHomeEntities(entities);
    }

    public void NotifyShowingCharacterSelectMenu(List<PlayerCharacterEnum> players)
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyShowingCharacterSelectMenu(players);
    }

    public void NotifyShowingNextMortaMenuPlaces(List<Pair<MortaPlacesEnum, Action>> places)
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyShowingNextMortaMenuPlaces(places);
    }

    public void NotifyGettingActiveObjectives(List<string> active_objectives)
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyGettingActiveObjectives(active_objectives);
    }

    public void NotifyGettingMentalTextPackage(ActiveMentalTextPackageContainer package_container)
    {
      active_procedural_narratives_.Shuffle();
      active_procedural_narratives_.CloneListNonRecursive(temp_procedural_narratives_, true);
      for (int i = 0; i < temp_procedural_narratives_.Count; ++i)
        temp_procedural_narratives_[i].NotifyGettingMentalTextPackage(package_container);
    }

    /// <summary>
    /// RemoveNarrative deletes from the list, so always taking index 0 empties it one entry per
    /// pass. An empty list exits at once. Each entry's GameObject is destroyed along the way.
    /// </summary>
    public void ClearActiveNarratives()
    {
      while (active_procedural_narratives_.Count > 0)
        RemoveNarrative(active_procedural_narratives_[0]);
    }

    /// <summary>
    /// Removes only the first matching entry, then schedules the GameObject for destruction.
    /// Unity's Destroy takes effect after the current update, so the log line can still read
    /// pHandle. A narrative that is not in the list is still destroyed and logged.
    /// </summary>
    public void RemoveNarrative(ProceduralEventBase procedural_narrative_component)
    {
      this.active_procedural_narratives_.Remove(procedural_narrative_component);
      UnityEngine.Object.Destroy(procedural_narrative_component.gameObject);
      UnityEngine.Debug.Log("'" + procedural_narrative_component.pHandle.name + "' procedural event unloaded!");
    }

    /// <summary>
    /// There is no duplicate check: adding the same narrative twice makes it receive every
    /// notification twice.
    /// </summary>
    public void AddActiveProceduralNarrative(ProceduralEventBase procedural_narrative_component)
    {
      this.active_procedural_narratives_.Add(procedural_narrative_component);
      UnityEngine.Debug.Log("New procedural narrative loaded : '" + procedural_narrative_component.pHandle.name + "'.");
    }

    /// <summary>
    /// Matches narratives whose pHandle is the given asset. Like the other overloads, it returns a
    /// new list, which is empty when nothing matches.
    /// </summary>
    private List<ProceduralEventBase> GetActiveNarratives(ProceduralEventHandleAsset procedural_narrative_handle)
    {
      return this.active_procedural_narratives_.FindAll(narrative => narrative.pHandle == procedural_narrative_handle);
    }

    /// <summary>
    /// Uses IsAssignableFrom, so passing a base class or interface matches every narrative whose
    /// type derives from it or implements it.
    /// </summary>
    public List<ProceduralEventBase> GetActiveNarratives(System.Type procedural_narrative_component_type)
    {
      return active_procedural_narratives_.FindAll(narrative => procedural_narrative_component_type.IsAssignableFrom(narrative.GetType()));
    }

    public List<ProceduralEventBase> GetActiveNarratives(string procedural_narrative_guid)
    {
      return this.active_procedural_narratives_.FindAll(narrative => narrative.pHandle.pGUID == procedural_narrative_guid);
    }

    /// <summary>
    /// Returns the first match in current list order, or null. Because the Notify methods call
    /// Shuffle on this list, which of several narratives sharing a GUID comes back may differ
    /// between calls.
    /// </summary>
    public ProceduralEventBase GetActiveNarrative(string guid)
    {
      for (int i = 0; i < this.active_procedural_narratives_.Count; ++i)
        if (this.active_procedural_narratives_[i].pHandle.pGUID == guid)
          return this.active_procedural_narratives_[i];
      return null;
    }

    /// <summary>
    /// Behaves exactly like RemoveNarrative, including destroying the GameObject.
    /// </summary>
    public void UnloadActiveProceduralNarrative(ProceduralEventBase procedural_narrative_component)
    {
      this.RemoveNarrative(procedural_narrative_component);
    }

    // MEMENTO CALLBACK        /////////////////////////////////////////////////
    public void MementoLoadFailed()
    {
      // A failed restore leaves an empty, non-null list, so the Notify loops and lookups keep
      // working with no narratives.
      this.active_procedural_narratives_ = new List<ProceduralEventBase>();
    }

    /// <summary>
    /// Nothing needs doing after a successful restore or around saving.
    /// </summary>
    public void MementoLoadDone(DataMementoBase memento)
    {

    }

    public void BeforeCreatingMemento()
    {

    }

    public void AfterMementoCreated(DataMementoBase memento)
    {

    }
  }
}
