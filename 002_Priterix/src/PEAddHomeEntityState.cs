/*
 * Merges the configured entities_ into the home entity list given to NotifyLoadingHomeEntities,
 * skipping any already present, and logs the additions when verbose.
 */
using System.Collections.Generic;
using Priterix.Narrative;
using Priterix.Utilities;
using Priterix.Player;
using ZenraRen;
using Valrarel.Utilities;

public class PEAddHomeEntityState : HFSMProceduralEventStateBase
{
  protected override string GetActionName()
  {
    return "AddHomeEntity";
  }






  [ExposeField]
  private List<EntityEnum> entities_;






  public override void NotifyLoadingHomeEntities(List<EntityEnum> entities)
  {
    base.NotifyLoadingHomeEntities(entities);

    // Example: entities_ {A, B} and an incoming {B} leave the list as {B, A}; the log reports all
    // of entities_, skipped ones included.
    Log("Adding {0} to home entities.", LogUtility.GetLogReport(entities_));

    // Add entities if they don't already exist in the given list of home entities.
    for (int entity_index = 0; entity_index < entities_.Count; ++entity_index)
      if (!entities.Contains(entities_[entity_index]))
        entities.Add(entities_[entity_index]);
  }

}
