/*
 * Dead state for the player. Entering makes the player unhitable and raises the death callbacks
 * with false. The first update raises them with true and reports the death to the playing scene
 * flow. Leaving fires the death-finished audio event and makes the player hitable again.
 */
using ZenraRen;
using UnityEngine;
using static Priterix.GameManager.GameFlowInterface.Scenes;
using Priterix.Player;

public class PlayerDeadState : State {

	private PlayerBase m_player;

	public override void InitializeState ()
	{
		base.InitializeState ();
		m_player = pGameObjectTransform.GetComponent<PlayerBase>();
	}
	
	#region Implemented abstract members of State
	
	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		m_player.RaiseOnDeathMethods(false);
		m_player.SetPlayerHitable(false);
	}
	
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		PlayerFMODEventHandler.FMODEvent_DeathFinished();
		m_player.SetPlayerHitable(true);
	}
	
	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		m_player.RaiseOnDeathMethods(true);
		Playing.PlayerDied();
	}
	#endregion
}
