/*
 * Runs the poison maggot's death. Entering plays the die animation, the first update spawns four
 * offspring, and leaving spawns a hazard, all placed at the maggot's current position. In
 * PoisonMaggotHFSM this state is reached from Attack on event 11 and left for Dead on event 11.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Enemy;

public class PoisonMaggotDieState : State
{
    protected PoisonMaggot enemy { get; private set; }

    #region //STATE_OVERRIDE
    public override void InitializeState()
    {
        base.InitializeState();
        // The component is cached once here, and every hook below assumes the GameObject has a
        // PoisonMaggot component.
        enemy = pGameObjectTransform.GetComponent<PoisonMaggot>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        enemy.pAnimator.Play(EnemyAnimationStates.sDie, 0, 0f);
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {

        // The hazard is placed on exit, so it appears as Die hands over to Dead rather than when
        // the die animation starts.
        var hazzard = enemy.spawningHazzard.AcquireInstance(false);
        hazzard.transform.position = enemy.transform.position;
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        // All four offspring come from the same handle and are stacked on one point.
        var spawn1 = enemy.spawningPrefab.AcquireInstance(false);
        var spawn2 = enemy.spawningPrefab.AcquireInstance(false);
        var spawn3 = enemy.spawningPrefab.AcquireInstance(false);
        var spawn4 = enemy.spawningPrefab.AcquireInstance(false);

        spawn1.transform.position = enemy.transform.position;
        spawn2.transform.position = enemy.transform.position;
        spawn3.transform.position = enemy.transform.position;
        spawn4.transform.position = enemy.transform.position;
    }

    protected override void Update()
    {
    }

    protected override void LateUpdate()
    {
    }



    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }
    #endregion
}
