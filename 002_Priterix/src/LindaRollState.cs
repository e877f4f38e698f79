/*
 * Linda's roll, extending the shared roll state. Entering resets steady aim. Animation
 * notifications then set the roll's flags and decide how it ends.
 */
using UnityEngine;
using Priterix;
using Priterix.Player;

public class LindaRollState : PlayerRollState
{
    public LindaRollState() { }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);

        (mPlayer as Linda).ResetSteadyAim();
    }


    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        // The mid-roll notification clears is_in_state_. The break-destructibles start and end
        // notifications switch break_obstacles_ on and off for the span between them.
        Priterix_NotificationsEnum notification_type = (Priterix_NotificationsEnum)(int)notification_parameters[0];
        if (notification_type == Priterix_NotificationsEnum.PLAYER_MID_ROLL)
        {
            is_in_state_ = false;
        }
        if (notification_type == Priterix_NotificationsEnum.PLAYER_ROLL_BREAK_DESTRUCTIBLES_START)
        {
            break_obstacles_ = true;
        }
        if (notification_type == Priterix_NotificationsEnum.PLAYER_ROLL_BREAK_DESTRUCTIBLES_END)
        {
            break_obstacles_ = false;
        }
        if (notification_type == Priterix_NotificationsEnum.ANIMATION_CACHE_ENABLE)
        {
            // On the cache-enable notification, a held primary attack chains straight into the
            // primary attack event. Otherwise the roll-end event is pushed.
            if (mPlayer.pPlayerInputsController.isPrimaryAttackInSense)
            {
                PushEvent(GetPrimaryAttackEventToPush(), this, null);
            }
            else
            {
                PushEvent((int)Priterix_EventsEnum.INTERNAL_ROLL_END, this, null);
            }
        }
    }
}
