/*
 * Menu-region state "Equipments menu visible" (id 36). It shows the workshop menu on entry and
 * hides it on exit. No menu opens it on GO_TO_EQUIPMENTS, and EMPTY_STATE leads back.
 */
using UnityEngine;
using Valrarel.Utilities;
using ZenraRen;

using Priterix.Managers.King.GameManager;
using Priterix.Workshop;

public class GameManagerWorkshopMenuVisibleState : State
{
    public GameManagerWorkshopMenuVisibleState()
	{
	}
		
	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		WorkshopMenuManager.sSingleton.HFSMCall_Show();
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
		WorkshopMenuManager.sSingleton.HFSMCall_Hide();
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
}
