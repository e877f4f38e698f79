/*
 * Runs the dark shaman's resurrect action as one state: entry stores the corpse passed with the
 * event and the entry time, the first update starts the resurrect animation, and an animation
 * notification spawns a fresh minion at the corpse and hands the corpse back to the game manager.
 * Update ends the state on time alone, whether or not that notification came.
 */
using ZenraRen;
using UnityEngine;

public class DarkShamanResurrectState : State
{
    protected Priterix.Enemy.DarkShaman enemy;

    /// <summary>
    /// Set by Enter from the event's first parameter, which must be an EnemyCorpseData or the cast
    /// throws.
    /// </summary>
    protected Priterix.GameManager.EnemyCorpseData deadMinion;

    private float pEnteringTime
    {
        get;
        set;
    }

    public override void InitializeState()
    {
        base.InitializeState();

        enemy = pGameObjectTransform.GetComponent<Priterix.Enemy.DarkShaman>();
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        // The first notification parameter must be a boxed int; it is unboxed as int before the
        // enum cast.
        Priterix_NotificationsEnum notificationType = (Priterix_NotificationsEnum)((int)notification_parameters[0]);

        switch(notificationType)
        {
        case Priterix_NotificationsEnum.ANIMATION_BEHAVIOR1_START:
            Priterix.Utilities.PriterixUtility.SpawnEnemyWithEffect(
                enemy.minionPrefab,
                (Vector2)deadMinion.pCorpseGameObject.transform.position
            );

            // Released only after the spawn call has read the corpse position.
            Priterix.GameManager.GameManagerComponent.sSingleton.ReleaseEnemyCorpse(deadMinion);
            break;
        }
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        enemy.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.DarkShaman.sResurrect, 0, 0f);
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        pEnteringTime = Time.pEnemy.pTime;
        deadMinion = (Priterix.GameManager.EnemyCorpseData)event_parameters[0];
        return;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        return;
    }

    protected override void LateUpdate()
    {
        return;
    }

    protected override void Update()
    {
        // Strictly more than two seconds: entered at 10.0, the event is first pushed above 12.0,
        // then again each update until the state is left.
        if(Time.pEnemy.pTime - pEnteringTime > 2.0f)
        {
            PushEvent(
                (int)Priterix_EventsEnum.ANIMATION_COMPLETE
                );
        }
    }
}
