/*
 * Home sub-state that shows the splash window on entry. Its only exit is START_SCREEN to Start
 * screen.
 */
using UnityEngine;
using Valrarel.Utilities;
using ZenraRen;

using Priterix.King;

public class GameManager_HomeSplashState : State
{
    public GameManager_HomeSplashState()
    {
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        SplashWindowComponent.sSingleton.ShowWindow_HFSMCall();
    }
}
