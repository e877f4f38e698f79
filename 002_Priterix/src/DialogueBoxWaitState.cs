/*
 * Parks a box after its line ends and tells the parent DialogueComponent. That component's
 * AtomicFinished either starts the next line or sends 9 to close boxes that have no lines left.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Dialogue;

public class DialogueBoxWaitState : State
{
    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        DialogueComponent dialogue_component = pGameObjectTransform.parent.GetComponent<DialogueComponent>();
        // Called on entry, so the next line starts as soon as a box reaches Wait.
        dialogue_component.AtomicFinished();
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
    { }
}
