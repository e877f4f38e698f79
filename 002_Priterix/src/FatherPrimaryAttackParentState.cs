/*
 * Parent state for the Father primary attack. On entry it resets the combo to attack 1, and before
 * its first update it enables the primary attack buffer for the delay between attacks. It also
 * reports cancel windows opened and closed by animation notifications.
 */
using UnityEngine;
using Priterix.Player;
using ZenraRen;

public class FatherPrimaryAttackParentState : State, ICancelableState
{
	private PlayerBase m_player;
    private bool can_cancel;

    public FatherPrimaryAttackParentState()
	{
	}
	
	public override void InitializeState ()
	{
		base.InitializeState ();
		m_player = pGameObjectTransform.GetComponent<PlayerBase>();
	}
	
	/// <summary>
	/// Each new primary attack sequence starts from attack 1, with the cancel window closed.
	/// </summary>
	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
        can_cancel = false;
        (m_player as Priterix.Player.Father).pNextAttackNumber = 1;
	}
	
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
        can_cancel = false;
    }
	
	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		m_player.pPlayerInputsController.SetPrimaryAttackBufferByDurationEnabled(m_player.GetDelayBetweenPrimaryAttacks());
	}
	
	protected override void Update ()
	{}
	
	protected override void LateUpdate ()
	{}

    /// <summary>
    /// Only the cancel enable and disable notifications change state; all others are ignored.
    /// </summary>
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        if (notification_parameters == null)
        { return; }
        Priterix_NotificationsEnum notificationEnum = (Priterix_NotificationsEnum)notification_parameters[0];
        switch (notificationEnum)
        {
            case Priterix_NotificationsEnum.ANIMATION_CANCEL_ENABLE:
                can_cancel = true;
                break;
            case Priterix_NotificationsEnum.ANIMATION_CANCEL_DISABLE:
                can_cancel = false;
                break;
        }
    }


    /// <summary>
    /// True only between a cancel-enable and a cancel-disable notification during the current
    /// entry.
    /// </summary>
    public bool CheckCanCancel()
    {
        return can_cancel;
    }
}
