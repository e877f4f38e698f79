/*
 * Home state that ends the loading screen two updates after entry. It tells the home manager it is
 * leaving when exited.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Messaging;

using Priterix.GameManager;
using Priterix.King;
using Priterix.Home;

public class GameManager_HomeLoadedState : State 
{
    private int frame_counter_;

	public GameManager_HomeLoadedState()
	{
	}

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        frame_counter_ = 0;
    }
    
    protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
        Hermes.sSingleton.DeliverMessage(new HermesMessage("HomeManager", new object[] { Priterix.ConstValues.Messaging.HomeManager.kLeavingHome }));
    }
    
    protected override void Update()
	{
        // Enter resets the counter to 0. The first Update makes it 1, and the second makes it 2
        // and calls FinishLoading. Later updates skip the block, so FinishLoading runs once per
        // entry.
        if(frame_counter_ < 2)
        {
            frame_counter_++;

            if(frame_counter_ >= 2)
            {
                LoadingManagerComponent.sSingleton.FinishLoading();
            }
        }
	}
}
