/*
 * Opens the box. On entry it keeps the atomic sent with the event and sets the animator's opened
 * flag. When a notification arrives it pushes 7 with that atomic, so the Atomic state receives it
 * as its first parameter.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Dialogue;

// State which is called at start of the dialogue box.
public class DialogueBoxOpeningState : State
{
    private DialogueBoxComponent dialogue_box_component_;
    private DialogueAtomic atomic_;

    public override void InitializeState()
    {
        base.InitializeState();
        dialogue_box_component_ = pGameObjectTransform.GetComponent<DialogueBoxComponent>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        atomic_ = (DialogueAtomic)event_parameters[0];
        dialogue_box_component_.StartOpeningAnimation();
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    { }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    { }

    protected override void LateUpdate()
    { }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        // Any notification counts as the end of opening, such as notification 0 from
        // OpeningFinished.
        PushEvent(7, this, atomic_);
    }

    protected override void Update()
    { }
}
