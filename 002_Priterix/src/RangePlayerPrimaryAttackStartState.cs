/*
 * Start phase of a range player's primary attack. For Linda, the first update plays the
 * stand-start animation. For Lucy, it pushes an animation-end event at once, so the start phase
 * passes without a clip.
 */
using UnityEngine;
using Priterix;
using Priterix.Player;
using Priterix.Player.Input;

public class RangePlayerPrimaryAttackStartState : ZenraRen.State 
{
    private PlayerBase player_;

    [ZenraRen.ExposeField]
    private RangePlayers PlayerType;

    public override void InitializeState()
    {
        base.InitializeState();
        player_ = pGameObjectTransform.GetComponent<PlayerBase>();
    }

    public override void CheckNotification(object sender, params object[] notification_parameters) { }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        switch (PlayerType)
        {
            case RangePlayers.Linda:
                player_.pAnimation.Play(PlayerAnimationStates.Linda.PAttStandStart);
                break;
            case RangePlayers.Lucy:
                // No clip plays for Lucy, so the end event is pushed from the very first update of
                // the state.
                PushEvent((int)Priterix_EventsEnum.ANIMATION_END, this, null);
                break;

        }

    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters) { }

    protected override void Exit(int event_code, object sender, params object[] event_parameters) { }

    protected override void LateUpdate() { }

    protected override void Update() { }


}
