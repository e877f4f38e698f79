/*
 * Sends the boss underground. On first update it clears any orbs it holds and plays the dig
 * animation. When that animation raises ANIMATION_SHADOW, it hides the boss's shadow. Physical
 * damage is left unchanged here.
 */
using ZenraRen;
using Priterix.Boss;
using Priterix.Enemy;

public class ScorpionKingDiggingState : State
{
    ScorpionKing enemy_;

    public ScorpionKingDiggingState() : base() { }

    public override void InitializeState()
    {
        base.InitializeState();

        enemy_ = pGameObjectTransform.GetComponent<ScorpionKing>();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        if (enemy_.orbs_.Count > 0)
        {
            enemy_.RemoveAllOrbs();
        }
        
        enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.ScorpionKing.sDigg);
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        // Every notification other than ANIMATION_SHADOW is ignored.
        Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        if (notification == Priterix_NotificationsEnum.ANIMATION_SHADOW)
        {
            SetShadowState(false);
        }
    }

    void SetShadowState(bool state)
    {
        enemy_.SetShadowEnabled(state);
    }
}
