/*
 * Brings the boss up from underground. On entry its shadow and physical damage are turned off, and
 * the appear animation plays on first update. When the animation raises ANIMATION_SHADOW both are
 * turned back on, so the boss takes no physical damage until then.
 */
using ZenraRen;
using Priterix.Boss;
using Priterix.Enemy;

public class ScorpionKingAppearState : State
{
    ScorpionKing enemy_;

    public ScorpionKingAppearState() : base() { }

    public override void InitializeState()
    {
        base.InitializeState();

        enemy_ = pGameObjectTransform.GetComponent<ScorpionKing>();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.ScorpionKing.sUndergroundAppear);
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);

        SetShadowAndDamageState(false);
    }

    /// <summary>
    /// Shadow and physical damage are always switched together here, so physical damage is off
    /// exactly while the shadow is hidden.
    /// </summary>
    void SetShadowAndDamageState(bool state)
    {
        enemy_.SetShadowEnabled(state);
        enemy_.pHealthComponent.SetPhysicalDamageEnabled(state);
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        // Other notifications are ignored, so both stay off if the animation never raises
        // ANIMATION_SHADOW.
        if (notification == Priterix_NotificationsEnum.ANIMATION_SHADOW)
        {
            SetShadowAndDamageState(true);
        }
    }
}
