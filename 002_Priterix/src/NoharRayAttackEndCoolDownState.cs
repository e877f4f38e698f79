/*
 * Plays the animation that starts the ray cooldown. Its only work is restarting that clip from its
 * beginning when the state begins updating.
 */
using ZenraRen;
using Priterix.Enemy;

class NoharRayAttackEndCoolDownState : State
{
    private Nohar enemy_;

    public NoharRayAttackEndCoolDownState() : base() { }

    public override void InitializeState()
    {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<Nohar>();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pAnimator.Play(EnemyAnimationStates.Nohar.sRayCoolDownStart, 0, 0f);
    }
}
