/*
 * Plays the animation that takes the boss from its ray pose back to standing when the state begins
 * updating.
 */
using ZenraRen;
using Priterix.Enemy;

class NoharRayToStandState : State
{
    private Nohar enemy_;

    public NoharRayToStandState() : base() { }

    public override void InitializeState()
    {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<Nohar>();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pAnimator.Play(EnemyAnimationStates.Nohar.sRayToStand);
    }
}
