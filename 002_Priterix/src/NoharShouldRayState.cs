/*
 * Decides whether the boss is close enough for the ray attack. Enter targets the nearest seekable
 * target and picks a base distance. BeforeFirstUpdate widens that distance by charge_offset_ and
 * pushes NEARBY when the target is not reached, or RANGE_READY when it is.
 */
using Valrarel;
using ZenraRen;
using Valrarel.Data;
using Priterix.AI;

class NoharShouldRayState : State
{
    private Nohar enemy_;
    private float distance_;
    [ExposeField]
    private float charge_offset_;

    public NoharShouldRayState() : base() { }

    public override void InitializeState()
    {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<Nohar>();
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {

    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pEnemySenseComponent.SetTargettingMethod(Priterix.EnemySenseComponent.RetargettingMode.Auto, (ISeekable target) => { return target.GetIsSeekableNow(); }, SeekManagerComponent.sSingleton.MostNearTargetComparison(enemy_.transform));
        distance_ = enemy_.pMinimumDistance.GetRandomFloat();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        // With a distance of 4 and an offset of 2, RANGE_READY needs IsTargetReached(6) to be
        // true.
        if (enemy_.pEnemySenseComponent.IsTargetReached(distance_ + charge_offset_) == false)
        {
            PushEvent((int)Priterix_EventsEnum.NEARBY);
        }
        else
        {
            PushEvent((int)Priterix_EventsEnum.RANGE_READY);
        }
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {

    }

    protected override void LateUpdate()
    {
       
    }

    protected override void Update()
    {
       
    }
}
