/*
 * Plays a room's music while the player is inside it. Entering the trigger starts the event on
 * emitter slot 0 with TriggerParameter 0. Leaving the trigger or being released to the pool sets
 * the parameter to 100, but only after an entry.
 */
using Valrarel.FMOD;
using UnityEngine;
using Priterix;

namespace Priterix.LevelGeneration
{
	public class RoomMusicComponent : MonoBehaviour
	{
		#region Private Variables
		[SerializeField]
		ValrarelSoundEmitter emitter_;

		[SerializeField]
		FMODEvent music_fmod_event_;

		bool is_entered_;
		#endregion

		#region Public Properties
		public FMODEvent pMusicFMODEvent { get { return music_fmod_event_; } }
		#endregion

		#region Local Methods
		void EnteredRoom()
		{
			is_entered_ = true;
			// Entering again while already inside calls Play a second time.
			emitter_.Play(0, music_fmod_event_.GetEventPath());
			emitter_.SetParameterValue(0, "TriggerParameter", 0);
		}

		void ExitedRoom()
		{
			// The flag makes exit run once per entry, so a pool release right after a trigger exit
			// changes nothing.
			if(is_entered_)
			{
				is_entered_ = false;
				emitter_.SetParameterValue(0, "TriggerParameter", 100);
			}
		}
		#endregion

		#region Event Handlers
		public void Trigger_OnEnter_EventHandler(object sender, object parameter)
		{
			EnteredRoom();
		}

		public void Trigger_OnExit_EventHandler(object sender, object parameter)
		{
			ExitedRoom();
		}
		
		void Pool_OnRelease_EventHandler(object sender, object parameter)
		{
			ExitedRoom();
		}
		#endregion
	} // RoomMusicComponent class
} // Priterix.LevelGeneration namespace
