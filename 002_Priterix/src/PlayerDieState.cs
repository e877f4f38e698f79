/*
 * Dying state for the player. Entering stops the player from being seekable and locks facing and
 * the ground cursor. The first update plays the Die animation with no facing direction applied.
 * Exit undoes none of this; PlayerInitialState's Enter restores seekability and unlocks both.
 */
using ZenraRen;
using UnityEngine;
using Priterix;
using Priterix.Animation;
using Priterix.Player;

public class PlayerDieState : State {
	private PlayerBase mPlayer;

	#region Implemented abstract members of State

	public PlayerDieState ()
	{
	}

	public override void InitializeState ()
	{
		base.InitializeState ();
		mPlayer = pGameObjectTransform.GetComponent<PlayerBase>();
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		mPlayer.SetIsPlayerSeekable(false);
		mPlayer.mFaceFourDirectionComponent.Lock();
        mPlayer.mPlayerGroundCursorArrow.Lock();
	}
	
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
	}
	
	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		mPlayer.pAnimation.Play("Die", 0, FaceDirectionMode.None);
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
