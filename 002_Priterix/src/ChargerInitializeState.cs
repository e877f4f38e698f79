/*
 * A state that switches on physical damage for the enemy's health component each time it is
 * entered. The EnemyBase is looked up once in InitializeState, and every other hook is empty.
 */
using Priterix.Enemy;
using UnityEngine;

public class ChargerInitializeState : ZenraRen.State
{
    protected EnemyBase enemy;

    public override void InitializeState()
    {
        base.InitializeState();

        // Enter depends on this cache, so InitializeState must run first and the object must carry
        // an EnemyBase.
        this.enemy = this.pGameObjectTransform.GetComponent<EnemyBase>();
    }

    #region work.

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        this.enemy.pHealthComponent.SetPhysicalDamageEnabled(true);
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {

    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {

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
