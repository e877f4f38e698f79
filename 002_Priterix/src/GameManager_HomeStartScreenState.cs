/*
 * Home sub-state that asks the home manager to start the start screen on entry, and pushes the
 * before-loading-home step on exit.
 */
using UnityEngine;
using Valrarel.Utilities;
using ZenraRen;
using Valrarel.Messaging;

using Priterix.GameManager;
using Priterix.King;
using Priterix.Home;

public class GameManager_HomeStartScreenState : State
{
    static public GameManager_HomeStartScreenState sSingleton = null;

    public GameManager_HomeStartScreenState()
    {
    }

    public override void InitializeState()
    {
        base.InitializeState();

        // sSingleton holds whichever instance was initialised last.
        sSingleton = this;
    }

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        Hermes.sSingleton.DeliverMessage(new HermesMessage("HomeManager", new object[] { Priterix.ConstValues.Messaging.HomeManager.kStartStartScreen }));
    }

	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
        // Runs on either exit, MORNING or CUTSCENE. It makes the push that Home initial skips when
        // it shows the start screen.
        GameFlowInterface.Scenes.Home.PushBeforeLoadingHome();
    }
}
