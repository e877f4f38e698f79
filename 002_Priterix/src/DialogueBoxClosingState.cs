/*
 * Starts a box's closing animation on entry by clearing the animator's opened flag, then waits for
 * a notification.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Dialogue;

public class DialogueBoxClosingState : State
{
    private DialogueBoxComponent dialogue_box_component_;

    public override void InitializeState()
    {
        base.InitializeState();
        dialogue_box_component_ = pGameObjectTransform.GetComponent<DialogueBoxComponent>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        dialogue_box_component_.StartClosingAnimation();
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    { }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    { }

    protected override void Update()
    { }

    protected override void LateUpdate()
    { }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        // Any notification ends the closing, for example the one ClosingFinished pushes. Event 10
        // then returns the machine to Closed.
        PushEvent(10, this);
    }
}
