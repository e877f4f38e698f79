/*
 * Holds a box for a fixed time. Enter reads the seconds sent with event 11 and restarts the timer,
 * and Update adds the game-clock delta and pushes 12 once the total reaches the delay.
 */
using ZenraRen;
using UnityEngine;

public class DialogueBoxDelayState : State
{
    private float delay_time_;
    private float timer_;

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        delay_time_ = (float)event_parameters[0];
        timer_ = 0.0f;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    { }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    { }

    protected override void Update()
    {
        timer_ += Time.pGame.pDeltaTime;
        // With a delay of 0 or less, 12 is pushed on the first Update.
        if (timer_ >= delay_time_)
        {
            PushEvent(12, this);
        }
    }

    protected override void LateUpdate()
    { }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    { }
}
