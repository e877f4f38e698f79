/*
 * Picks the boss's next move. On the first visit it clears ScorpionKing.is_first_time_ and always
 * goes to melee. After that it raises THROWPOISONORB_MELEE with probability poison_shot_probality_
 * and BEHAVIORCHOOSE_MELEE otherwise.
 */
using ZenraRen;
using Priterix.Boss;
using Valrarel.Utilities;
using UnityEngine;
public class ScorpionKingBehaviorChooseState : State
{
    ScorpionKing enemy_;

    float behavior_choose_;

    [ExposeField]
    float poison_shot_probality_;

    public ScorpionKingBehaviorChooseState() : base() { }

    public override void InitializeState()
    {
        base.InitializeState();

        enemy_ = pGameObjectTransform.GetComponent<ScorpionKing>();
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        behavior_choose_ = Random.Range(0f, 1f);
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void LateUpdate()
    {
    }

    protected override void Update()
    {
        // This runs in Update, so a fresh roll is made on every frame this state stays active.
        if (!enemy_.is_first_time_)
        {
            if (RandomUtility.TryChance(poison_shot_probality_))
            {
                PushEvent((int)Priterix_EventsEnum.DARK_WIZARD_BEHAVIOR1);
            }
            else
            {
                PushEvent((int)Priterix_EventsEnum.DARK_WIZARD_BEHAVIOR2);
            }
        }
        else
        {
            // Clearing the flag on the shared ScorpionKing makes the poison option possible on
            // every later visit.
            enemy_.is_first_time_ = false;
            PushEvent((int)Priterix_EventsEnum.DARK_WIZARD_BEHAVIOR2);
        }
    }
}
