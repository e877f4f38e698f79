/*
 * Standing pause while a range player holds the primary attack. All the work is the animation
 * PlayerType selects at the first update, and the other hooks are empty.
 */
using UnityEngine;
using Priterix;
using Priterix.Player;
using Priterix.Player.Input;

public class RangePlayerPAttackHoldInStandPauseState : ZenraRen.State 
{
    private PlayerBase player_;

    /// <summary>
    /// Set in the state setup, this selects which character's animation plays. It is read only at
    /// the first update.
    /// </summary>
    [ZenraRen.ExposeField]
    private RangePlayers PlayerType;

    public override void InitializeState()
    {
        base.InitializeState();
        player_ = pGameObjectTransform.GetComponent<PlayerBase>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters) { }

    protected override void Exit(int event_code, object sender, params object[] event_parameters) { }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        switch (PlayerType)
        {
            case RangePlayers.Linda:
                player_.pAnimation.Play(PlayerAnimationStates.Linda.PAttStandPause);
                break;

            case RangePlayers.Lucy:
                break;
        }
    }

    protected override void Update() { }

    protected override void LateUpdate() { }

    public override void CheckNotification(object sender, params object[] notification_parameters) { }
}
