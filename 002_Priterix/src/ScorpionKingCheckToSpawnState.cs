/*
 * Makes a one-time choice on first update. While the boss has at most minimum_babies_count_
 * babies, it spawns more with probability spawn_babies_probability_ and otherwise attacks. With
 * more babies than that, it always attacks.
 */
using ZenraRen;
using Valrarel.Utilities;
using Priterix.Boss;
using Priterix.Enemy;

public class ScorpionKingCheckToSpawnState : State
{
    [ExposeField]
    int minimum_babies_count_;

    [ExposeField]
    float spawn_babies_probability_;

    ScorpionKing enemy_;

    public override void InitializeState()
    {
        base.InitializeState();

        enemy_ = pGameObjectTransform.GetComponent<ScorpionKing>();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pAnimator.Play(EnemyAnimationStates.sStand);

        // Example: with a limit of 1, one baby still allows the spawn roll, while two babies force
        // ATTACK.
        if (enemy_.babies_.Count <= minimum_babies_count_)
        {
            if (RandomUtility.TryChance(spawn_babies_probability_))
                PushEvent((int)Priterix_EventsEnum.SPAWN);
            else
                PushEvent((int)Priterix_EventsEnum.ANIMATION_COMPLETE);
        }

        else
        {
            PushEvent((int)Priterix_EventsEnum.ANIMATION_COMPLETE);
        }
    }
}
