/*
 * After more than half a second in the stand animation, chooses between throwing a spear and
 * walking toward the target, and caps consecutive throws with shoot_weight.
 */
using UnityEngine;
using System;

using Valrarel;
using ZenraRen;
using Valrarel.Utilities;
using Priterix.Enemy;
using Priterix.Effect;

public class SpearSoldierBehaviorChooseState : State
{
    protected EnemyBase pEnemy;
    /// <summary>
    /// Persists across visits because Enter never resets it. It grows by 1 per throw and drops by
    /// 2, never below 0, per walk.
    /// </summary>
    private float shoot_weight;

    float pEnteringTime;

    public SpearSoldierBehaviorChooseState()
    {
    }

    public override void InitializeState()
    {
        base.InitializeState();
        this.pEnemy = pGameObjectTransform.GetComponent<EnemyBase>();
		
    }

    /// <summary>
    /// Enter
    /// </summary>
    protected override void Enter(int event_code, System.Object sender, params object[] event_parameters)
    {
        pEnteringTime = Time.pWorld.pTime;
        pEnemy.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.sStand, 0, 0.0f);
    }


    /// <summary>
    /// Exit
    /// </summary>
    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
		
    }

    protected override void Update()
    {
        if (Time.pWorld.pTime - pEnteringTime > 0.5f)
        {

            // Throws only when the target is visible, a 50 percent roll passes and shoot_weight is
            // at most 2. Starting from 0, three throws take the weight to 1, 2 and 3, so the next
            // choice must be a walk (3 becomes 1). At most three throws come in a row.
            if (pEnemy.pEnemySenseComponent.CanSeeTarget () //能看见目标
                && UnityEngine.Random.Range(0f, 1f) < 0.5f //加个随机因子
                && shoot_weight <= 2f) //如果连续投矛3次 防止投死的UI卡死 而且打起来不好玩
            {
                shoot_weight += 1f;
                PushEvent((int)Priterix_EventsEnum.DARK_WIZARD_BEHAVIOR2);
            }
            else
            {
                shoot_weight = Mathf.Max (shoot_weight - 2f, 0f);
                PushEvent((int)Priterix_EventsEnum.DARK_WIZARD_BEHAVIOR1);
            }

        }
    }

    protected override void LateUpdate()
    {
    }

    public override void CheckNotification (object sender, params object[] notification_parameters)
    {
    }
}
