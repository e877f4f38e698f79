/*
 * Throws eggs when the egg-throw animation raises ANIMATION_THROW. Each egg is taken from the
 * boss's pEgg handle and launched from the boss's position in a random unit direction using
 * pEggThrowEffect. It is then registered with AddEgg, and the egg-check state reads that list.
 */
using ZenraRen;
using Priterix.Boss;
using Priterix.Enemy;
using Priterix.MaterialsAndShaders;
using Priterix.Utilities;
using Priterix.VFX;
using Valrarel.Utilities;
using UnityEngine;
public class ScorpionKingEggThrowState : State
{
    [ExposeField]
    int egg_count_;

    ScorpionKing enemy_;

    public override void InitializeState()
    {
        enemy_ = pGameObjectTransform.GetComponent<ScorpionKing>();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.ScorpionKing.sEggThrow);
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        if (notification == Priterix_NotificationsEnum.ANIMATION_THROW)
        {
            ThrowEggs();
        }
    }

    void ThrowEggs()
    {
        // Each ANIMATION_THROW adds egg_count_ eggs: with egg_count_ at 3, eggs_ grows by 3 for
        // each notification.
        for(int i = 0; i < egg_count_; i++)
        {
            GameObject go = enemy_.pEgg.AcquireInstance(false);

            PriterixUtility.Throw(
                enemy_.pEggThrowEffect,
                go.transform,
                enemy_.pTransform.position,
                RandomUtility.GetRandomDirection().normalized,
                360f, 1f, 0f, 1f, 5f);

            // Every pooled egg must carry a ScorpionEgg for AddEgg to track it.
            ScorpionEgg scorpion_egg = go.GetComponent<ScorpionEgg>();

            enemy_.AddEgg(scorpion_egg);
        }

        Debug.Log("State : " + this + " Egg Count : " + enemy_.eggs_.Count);
    }
}
