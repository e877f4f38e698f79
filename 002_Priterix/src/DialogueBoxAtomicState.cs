/*
 * Drives one dialogue line in a box. On entry it takes the DialogueAtomic sent with the event and
 * calls its Enter. Each frame it advances the atomic. Once the atomic reports ended, it runs the
 * atomic's Exit on that frame and pushes event 8 on a later frame. Entering by event 12, which is
 * how the Delay state returns, skips this setup, so the same atomic resumes with its progress
 * kept.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Dialogue;

public class DialogueBoxAtomicState : State
{
    private DialogueBoxComponent dialogue_box_component_;
    private DialogueComponent dialogue_component_;
    private DialogueAtomic atomic_;

    private bool is_exit_done_;

    public override void InitializeState()
    {
        base.InitializeState();
        dialogue_box_component_ = pGameObjectTransform.GetComponent<DialogueBoxComponent>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        if (event_code == 12)
        {
            return;
        }

        atomic_ = (DialogueAtomic)event_parameters[0];
        is_exit_done_ = false;

        dialogue_component_ = pGameObjectTransform.parent.GetComponent<DialogueComponent>();
        atomic_.Enter(dialogue_component_);
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    { }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    { }

    protected override void Update()
    {
        atomic_.Update(dialogue_box_component_);
        if (atomic_.pIsEnded)
        {
            // Exit runs a frame before 8 is pushed, so an exit event that pushes 11 can detour
            // through Delay. On the return by 12 the flag is still set, so the next Update pushes
            // 8.
            if (is_exit_done_)
            {
                PushEvent(8, this);
            }
            else
            {
                atomic_.Exit(dialogue_component_);
                is_exit_done_ = true;
            }
        }
    }

    protected override void LateUpdate()
    { }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    { }
}
