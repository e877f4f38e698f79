/*
 * Pause state. It plays the Pause animation on entry, then pushes ANIMATION_COMPLETE itself on the
 * first update instead of waiting for the clip to report completion. Its remaining callbacks do
 * nothing.
 */
using ZenraRen;
using UnityEngine;
using Priterix;
using Priterix.Animation;
using Priterix.Player;
using Priterix.Player.Input;

public class PlayerPauseState : State {

	private PlayerBase m_player;
	
	#region implemented abstract members of state
	
	public override void InitializeState ()
	{
		base.InitializeState ();
		m_player = pGameObjectTransform.GetComponent<PlayerBase>();
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		m_player.pAnimation.Play("Pause", FaceDirectionMode.None);
	}
	
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
	}
	
	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		PushEvent((int)Priterix_EventsEnum.ANIMATION_COMPLETE);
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
