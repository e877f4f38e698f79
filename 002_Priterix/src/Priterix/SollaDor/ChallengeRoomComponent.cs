/*
 * Runs a room combat challenge in one of two modes: spawned waves, or a single enemy that may be
 * introduced by a cutscene. One of the Initialize methods must set the mode first, and the public
 * *_EventHandler methods are the entry points for outside events. Starting locks and closes the
 * room's doors and starts the fight music. Completion, when the waves finish or the enemy enters
 * its die state, shows a message, opens the reward door animation, places a chest, shares 500 XP,
 * ends the music and unlocks the doors.
 */
namespace Priterix.SollaDor {
	using UnityEngine;
	
	using Priterix.UI;
	using Priterix.Utilities;
	using Priterix.King;
	using Priterix.Enemy;
	
	public class ChallengeRoomComponent : MonoBehaviour {
		private enum Mode {
			WaveBased,
			SingleEnemy
		}

		[SerializeField]
		private GameObject trigger_;		
		[SerializeField]
		private Valrarel.Spawn.WaveBasedSpawnManagerComponent wave_manager_;
		[SerializeField]
		private InGameCutsceneLoaderComponent cutscene_loader_;
		[SerializeField]
		private Transform boss_spawn_position_;
		[SerializeField]
		private Valrarel.Handle.PrefabHandle spawn_effect_prefab_;
		[SerializeField]
		private Animator reward_door_;
		[SerializeField]
		private Valrarel.Handle.PrefabHandle chest_;
		[SerializeField]
		private Transform reward_position_;
		[SerializeField]
		private Valrarel.FMOD.FMODEvent fight_music_;

		private Mode mode_;
		private System.Collections.Generic.List<Priterix.LevelGeneration.KeyMaker.DoorComponentBase> doors_;

		/// <summary>
		/// Only selects wave mode and hands over the waves; the manager is enabled later by
		/// StartChallenge_EventHandler.
		/// </summary>
		public void InitializeWaveBased(Valrarel.Spawn.WavesDataAsset waves_data) {
			mode_ = Mode.WaveBased;
			wave_manager_.ForceSetWavesData(waves_data);
		}
		/// <summary>
		/// When the main sequence ends, the callback spawns the enemy, locks and closes the doors,
		/// and starts the music. No replacement prefab and no start callback are given.
		/// </summary>
		public void InitializeSingleEnemyWithCutscene(Valrarel.Handle.InstantiatorHandle enemy, Priterix.Narrative.SequenceAsset wait_sequence, Priterix.Narrative.SequenceAsset main_sequence) {
			mode_ = Mode.SingleEnemy;

			cutscene_loader_.enabled = true;
			InGameCutsceneLoaderData data = InGameCutsceneLoaderData.CreateData(wait_sequence, main_sequence, null, 7.0f, Vector2.zero, InGameCutsceneLoaderData.TileContainerDoorAction.CloseDoors, false, null,
			delegate(InGameCutsceneLoaderComponent ingame_cutscene_loader) {
				InitilizeEnemy(enemy);
				CloseDoor();
				StartMusic();
			}, null);
			cutscene_loader_.pData = data;
			cutscene_loader_.Initialize(InGameCutsceneLoaderComponent.StartMode.WaitForPlayer);
		}
		/// <summary>
		/// Spawns the enemy at once, with no cutscene; the doors are only closed when
		/// StartChallenge_EventHandler runs.
		/// </summary>
		public void InitializeSingleEnemy(Valrarel.Handle.InstantiatorHandle enemy) {
			mode_ = Mode.SingleEnemy;
			InitilizeEnemy(enemy);
		}
		
		/// <summary>
		/// Unsubscribes so that a reused enemy instance cannot complete the challenge a second
		/// time.
		/// </summary>
		private void Enemy_OnDie(EnemyBase enemy) {
			ChallengeDone();
			enemy.OnEnteredDieState -= Enemy_OnDie;
		}

		/// <summary>
		/// Puts the enemy at the spawn point under it. Removing the handler before adding it keeps
		/// repeated calls from subscribing twice.
		/// </summary>
		private void InitilizeEnemy(Valrarel.Handle.InstantiatorHandle enemy) {
			GameObject instance = enemy.AcquireInstance(false);
			instance.transform.position = boss_spawn_position_.position;
			instance.transform.SetParent(boss_spawn_position_.transform);
			EnemyBase enemy_base = instance.GetComponent<EnemyBase>();
			enemy_base.OnEnteredDieState -= Enemy_OnDie;
			enemy_base.OnEnteredDieState += Enemy_OnDie;
		}

		private void Wave_manager__OnWavesFinished(Valrarel.Spawn.WaveBasedSpawnManagerComponent wave_based_spawn_manager_component) {
			if (mode_ == Mode.WaveBased) {
				wave_manager_.enabled = false;
				ChallengeDone();
			}
		}

		public void WaveStarted_EventHandler(object sender, object parameter) {
			if (mode_ == Mode.WaveBased) {
				// pActiveWaveIndex counts from zero, so index 0 is shown as "Wave 1".
				ScreenTextHUDComponent.sSingleton.ShowText("Wave " + (wave_manager_.pActiveWaveIndex + 1).ToString(), 2.0f);
			}
		}
		
		/// <summary>
		/// Hides each spawned enemy until the spawn effect's callback shows it again.
		/// </summary>
		public void OnSpawn_EventHandler(object sender, object parameter) {
			if (mode_ == Mode.WaveBased) {
				Valrarel.Pool.PooledObjectComponent pooled_object_component = parameter as Valrarel.Pool.PooledObjectComponent;
				GameObject enemy = pooled_object_component.gameObject;
				enemy.SetActive(false);

				GameObject effect_object = spawn_effect_prefab_.AcquireInstance(false);
				SpawnEffectComponent effect_component = effect_object.GetComponent<SpawnEffectComponent>();
				effect_component.InitializeEffect(pooled_object_component.transform.position, delegate {
					enemy.SetActive(true);
				});
			}
		}
		
		/// <summary>
		/// In wave mode this enables the component and the wave manager, subscribes to wave
		/// completion using the same remove-then-add pattern, and starts the music. In both modes
		/// it hides the trigger and locks the doors.
		/// </summary>
		public void StartChallenge_EventHandler(object sender, object parameter) {
			if (mode_ == Mode.WaveBased) {
				enabled = true;
				cutscene_loader_.enabled = false;
				wave_manager_.enabled = true;
				wave_manager_.OnWavesFinished -= Wave_manager__OnWavesFinished;
				wave_manager_.OnWavesFinished += Wave_manager__OnWavesFinished;

				StartMusic();
			}

			trigger_.SetActive(false);
			CloseDoor();
		}

		private void ChallengeDone() {
			ScreenTextHUDComponent.sSingleton.ShowText("Challenge Accomplished", "Collect Your Reward", 2.0f);
			reward_door_.Play("Opening");

			GameObject chest = chest_.AcquireInstance(false);
			chest.transform.position = reward_position_.position;

			ProfileDataComponent.sSingleton.ShareXPBetweenCurrentPlayers(500);

			StopMusic();

			OpenDoor();
		}

		/// <summary>
		/// Stores the room's doors in doors_ for OpenDoor, then locks and closes each one and sets
		/// the reward door to Closed.
		/// </summary>
		private void CloseDoor() {
			LevelGeneration.RoomComponent room = Architect.GetRoomByParent(this);
			LevelGeneration.KeyMaker.KeyMakerMatrixPassPublicData ppd = LevelGeneration.Matrix.sSinglton.pPublicDataBase.GetItem("KeyMakerMatrixPass") as LevelGeneration.KeyMaker.KeyMakerMatrixPassPublicData;
			doors_ = ppd.GetDoors(room.pTileContainerID);
			for (int door_index = 0; door_index < doors_.Count; door_index++) {
				doors_[door_index].SetLock(true);
				doors_[door_index].CloseDoor(false);
			}
			reward_door_.Play("Closed");
		}
		/// <summary>
		/// Only unlocks the doors and does not reopen them. It uses the list that CloseDoor stored.
		/// </summary>
		private void OpenDoor() {
			for (int door_index = 0; door_index < doors_.Count; door_index++) {
				doors_[door_index].SetLock(false);
			}
		}

		private void StartMusic() {
			MusicManagerComponent.sSingleton.StartMusic((int)MusicManagerComponent.MusicChannel.Event, fight_music_.GetEventPath());
		}
		private void StopMusic() {
			// Ends the music by setting the "ToEnd" parameter to 1 on the event channel, not by
			// stopping the channel.
			MusicManagerComponent.sSingleton.SetParameterValue((int)MusicManagerComponent.MusicChannel.Event, "ToEnd", 1.0f);
		}

		/// <summary>
		/// Resets the component when it is acquired: disabled, trigger re-armed and wave manager
		/// off.
		/// </summary>
		public void OnAcquired_EventHandler(object sender, object parameter) {
			enabled = false;
			trigger_.SetActive(true);
			wave_manager_.enabled = false;
		}

		public void AnimationEvent_RewardDoorClose(object sender, object parameter) {
			reward_door_.Play("Open");
		}

		/// <summary>
		/// SingleEnemy mode unloads the cutscene loader unless it is already unloaded; wave mode
		/// clears the waves data.
		/// </summary>
		private void OnReleasing_EventHandler(object sender, object parameter) {
			if (mode_ == Mode.SingleEnemy) {
				if (!cutscene_loader_.pIsUnloaded)
					cutscene_loader_.Unload();
			}
			else if (mode_ == Mode.WaveBased) { 
				wave_manager_.pWavesData = null;
			}
		}
	}
}
