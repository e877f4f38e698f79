/*
 * Home sub-state that, on its first update, forwards the day pass sequence step from the first
 * event parameter to the home manager.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Messaging;

using Priterix.GameManager;
using Priterix.Home;

public class GameManager_HomeDayPassState : State 
{
    static public GameManager_HomeDayPassState sSingleton = null;

	public GameManager_HomeDayPassState()
	{
	}

    public override void InitializeState()
    {
        base.InitializeState();

        // sSingleton holds whichever instance was initialised last.
        sSingleton = this;
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
        // Throws if there is no first parameter or if it cannot be unboxed to
        // DayPassSequenceStateEnum.
        DayPassSequenceStateEnum state = (DayPassSequenceStateEnum)event_parameters[0];
        Hermes.sSingleton.DeliverMessage(new HermesMessage("HomeManager", new object[] { Priterix.ConstValues.Messaging.HomeManager.kStartDayPass, state }));
    }
}
