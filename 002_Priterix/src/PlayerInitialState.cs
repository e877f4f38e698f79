/*
 * Starting state for the player. On entry it makes the player seekable and unlocks facing and the
 * ground cursor, which reverses exactly what PlayerDieState's Enter sets. Every other callback
 * does nothing.
 */
using ZenraRen;
using UnityEngine;
using Priterix;
using Priterix.Animation;
using Priterix.Player;

public class PlayerInitialState : State {
	private PlayerBase mPlayer;

	#region Implemented abstract members of State

	public PlayerInitialState ()
	{
	}

	public override void InitializeState ()
	{
		base.InitializeState ();
		mPlayer = pGameObjectTransform.GetComponent<PlayerBase>();
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		mPlayer.SetIsPlayerSeekable(true);
		mPlayer.mFaceFourDirectionComponent.Unlock();
        mPlayer.mPlayerGroundCursorArrow.Unlock();
	}
	
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
	}
	
	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{

	}
	
	protected override void Update ()
	{
	}
	
	protected override void LateUpdate ()
	{
	}
	
	public override void CheckNotification (object sender, params object[] notification_parameters)
	{
	}
	#endregion
}
