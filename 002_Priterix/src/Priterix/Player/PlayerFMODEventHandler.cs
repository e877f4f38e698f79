/*
 * Plays the players' sounds, each public method naming one event of FMODEvents.Characters.Players.
 * Loops (Kevin's vanish, Linda's rain of arrows, the death snapshot) play on the inherited sound
 * emitter and stop by the same path. The death snapshot runs from a player's death until the
 * death screen is over, so its stop is static: the dead player's handler is remembered.
 */
using Players = FMODEvents.Characters.Players;

namespace Priterix.Player
{
	public class PlayerFMODEventHandler : Valrarel.FMOD.FMODEventHandlerComponent
	{
		#region <static>

		private static PlayerFMODEventHandler sDeathSnapshotOwner;

		public static void FMODEvent_DeathFinished()
		{
			if (sDeathSnapshotOwner != null)
			{
				sDeathSnapshotOwner.pSoundEmitter.StopEvent(Players.Common.Death_Snapshot);
				sDeathSnapshotOwner = null;
			}
		}

		#endregion </static>

		#region <common>

		public void FMODEvent_Death()
		{
			this.PlayFMODOneShotEvent(Players.Common.Death);
			this.pSoundEmitter.Play(1, Players.Common.Death_Snapshot, false, null);
			sDeathSnapshotOwner = this;
		}

		public void FMODEvent_LowMana()
		{
			this.PlayFMODOneShotEvent(Players.Common.Low_Mana);
		}

		public void FMODEvent_FreezEffect()
		{
			this.PlayFMODOneShotEvent(Players.Common.Freeze_Effect);
		}

		#endregion </common>

		#region <Player 01>

		public void FMODEvent_Player01_ShieldHit()
		{
			this.PlayFMODOneShotEvent(Players.Player_01.Shield_Hit);
		}

		public void FMODEvent_Player01_ShieldGrab()
		{
			this.PlayFMODOneShotEvent(Players.Player_01.Shield_Grab);
		}

		#endregion </Player 01>

		#region <Player 02>

		public void FMODEvent_Player02_FocusActivate()
		{
			this.PlayFMODOneShotEvent(Players.Player_02.Focus_Activation);
		}

		public void FMODEvent_Player02_ExplosiveArrowImpact()
		{
			this.PlayFMODOneShotEvent(Players.Player_02.Explosive_Arrow_Impact);
		}

		public void FMODEvent_Player02_RainOfArrowStop()
		{
			this.pSoundEmitter.StopEvent(Players.Player_02.Rain_Of_Arrow);
		}

		#endregion </Player 02>

		#region <Player 03>

		public void FMODEvent_Player03_VanishExit()
		{
			this.pSoundEmitter.StopEvent(Players.Player_03.Vanish);
		}

		#endregion </Player 03>
	}
}
