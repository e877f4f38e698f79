/*
 * Plays the animation that closes the ray attack, restarting it from its first frame when the
 * state begins updating.
 */
using ZenraRen;
using Priterix.Enemy;

class NoharRayAttackEndState : State
{
    private Nohar enemy_;

    public NoharRayAttackEndState() : base() { }

    public override void InitializeState()
    {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<Nohar>();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pAnimator.Play(EnemyAnimationStates.Nohar.sRayEnd, 0, 0f);
    }
}
