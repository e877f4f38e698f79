/*
 * Makes a one-time choice on first update, based on the boss's egg list. With minimum_egg_ eggs or
 * fewer it throws more. Otherwise it spawns babies with chance spawn_babies_chance_, or else
 * attacks.
 */
using ZenraRen;
using Valrarel.Utilities;
using Priterix.Boss;
using Priterix.Enemy;

public class ScorpionKingCheckForEggsState : State
{
    [ExposeField]
    int minimum_egg_;

    [ExposeField]
    float spawn_babies_chance_;

    ScorpionKing enemy_;

    public override void InitializeState()
    {
        base.InitializeState();

        enemy_ = pGameObjectTransform.GetComponent<ScorpionKing>();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pAnimator.Play(EnemyAnimationStates.sStand);

        // Example: with minimum_egg_ at 2, two eggs still lead to THROWEGG, while three move on to
        // the chance roll.
        if (enemy_.eggs_.Count <= minimum_egg_)
        {
            PushEvent((int)Priterix_EventsEnum.THROWEGG);
        }

        else
        {
            if(RandomUtility.TryChance(spawn_babies_chance_))
            PushEvent((int)Priterix_EventsEnum.SPAWN);

            else
            PushEvent((int)Priterix_EventsEnum.ANIMATION_COMPLETE);
        }
    }
}
