/*
 * Finishing state that, on its first entry, optionally writes a procedural narrative save record
 * for this event's GUID and then optionally unloads the event, logging each step.
 */
using UnityEngine;
using Valrarel.Data;
using ZenraRen;
using Priterix.Utilities;
using Priterix.SollaDor;

public class PEDoneState : HFSMProceduralEventStateBase
{
  protected override void Enter(int event_code, object sender, params object[] event_parameters)
  {
    base.Enter(event_code, sender, event_parameters);

    if (!is_done_)
      DoIt();
  }

  protected override string GetActionName()
  {
    return "Done";
  }
  






  [ExposeField]
  private bool create_save_record_;
  [ExposeField]
  private bool unload_;






  /// <summary>
  /// Set once DoIt has run; while it stays true, entering the state again skips the job.
  /// </summary>
  [MementoField]
  private bool is_done_;








  private void DoIt()
  {
    Log("Starting job.");

    if (create_save_record_)
    {
      Log("Creating save record.");

      ProceduralNarrativeUtility.CreateProceduralNarrativeSaveRecord(pProceduralEvent.pHandle.pGUID);
    }

    if (unload_)
    {
      Log("Unloading.");

      pProceduralEvent.Unload();
    }

    is_done_ = true;
  }

}
