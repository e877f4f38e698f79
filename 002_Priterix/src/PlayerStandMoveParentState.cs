/*
 * Parent state that controls sprint eligibility from the time since the latest primary, secondary
 * or ability start on the player clock. On entry, a gap of at least 3 seconds enables sprint; a
 * shorter gap disables it.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Player;
using Priterix;
using Priterix.Animation;
using Priterix.Player.Input;

public class PlayerStandMoveParentState : State {
	
	private PlayerBase player_;
	
	public override void InitializeState ()
	{
		base.InitializeState ();
		player_ = pGameObjectTransform.GetComponent<PlayerBase>();
	}
	
	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{

		float latest_attack = Mathf.Max(player_.pLatestPrimaryAttackStartTime, player_.pLatestSecondaryAttackStartTime, player_.pLatestAbilityStartTime);
		if(Time.pPlayer.pTime - latest_attack >= 3) {
			player_.SetSprintEnabled(true);
		}
		else {
			player_.SetSprintEnabled(false);
		}
	}
	
	protected override void Update ()
	{
		if(!player_.pSprintEnabled) {
 
			float latest_attack = Mathf.Max(player_.pLatestPrimaryAttackStartTime, player_.pLatestSecondaryAttackStartTime, player_.pLatestAbilityStartTime);
			// While sprint is disabled, a 4.5-second gap enables it and pushes
			// Player_PlayerCanSprint once. Example: with the last attack at 10 s and entry at 12
			// s, sprint re-enables at 14.5 s.
			if(Time.pPlayer.pTime - latest_attack >= 4.5f) {
				PushEvent((int)Priterix_EventsEnum.Player_PlayerCanSprint);
				player_.SetSprintEnabled(true);
			}
		}
	}
}
