/*
 * Runs a timed endurance challenge. While enabled, Update counts down from start_time plus
 * challenge_time, shows the seconds left, and on expiry grants 100 XP. Waves restart whenever they
 * finish, so enemies keep coming until the timer runs out or a player is hit. Either ending
 * removes the hit handlers, unsubscribes from the waves, unlocks the doors, clears the waves data,
 * hides the manager and countdown text, and disables the component.
 */
namespace Priterix.SollaDor {
	using UnityEngine;
	using UnityEngine.UI;

	using Plugins.Physics;

	using Valrarel.Spawn;
	
	using Priterix.Player;
	using Priterix.GameManager;
	using Priterix.King;
	using Priterix.UI;
	
	public class HitAvoidingChallengeLevelComponent : MonoBehaviour {

		[SerializeField]
		private TriggerComponent trigger_;		
		[SerializeField]
		private WaveBasedSpawnManagerComponent wave_manager_;
		[SerializeField]
		private Valrarel.Handle.PrefabHandle spawn_effect_prefab_;
		[SerializeField]
		private Text count_down_text_;

		private float start_time;
		private float challenge_time;
		private System.Collections.Generic.List<Priterix.LevelGeneration.KeyMaker.DoorComponentBase> doors_;

		/// <summary>
		/// Resets the component on acquisition: disabled, trigger enabled, waves off and countdown
		/// hidden.
		/// </summary>
		public void OnAcquired_EventHandler(object sender, object parameter) {
			enabled = false;
			trigger_.enabled = true;
			wave_manager_.enabled = false;
			count_down_text_.gameObject.SetActive(false);
		}

		public void StartChallenge_EventHandler(object sender, object parameter) {
		}

		private void Update() {
			// The countdown rounds up, so with challenge_time 30 and 12.4 seconds elapsed it shows
			// 18.
			if (global::Time.pLevel.pTime >= start_time + challenge_time) {
				ChallengeAccomplished();
			}
			else {
				count_down_text_.text = "Time to Endure: " + Mathf.CeilToInt(challenge_time - (global::Time.pLevel.pTime - start_time));
			}
		}

		private void ChallengeAccomplished() {
			ScreenTextHUDComponent.sSingleton.ShowText("Challenge Accomplished", 2.0f);
			ProfileDataComponent.sSingleton.ShareXPBetweenCurrentPlayers(100);
			EndChallenge();
		}
		private void EndChallenge() {
			// Removes OnPlayerHit from every player that GetPlayers(false) returns, so later hits
			// do not end the challenge again.
			PlayerBase[] players = GameManagerComponent.sSingleton.GetPlayers(false).ToArray();
			for (int i = 0; i < players.Length; i++) {
				players[i].RemoveOnHitMethod(OnPlayerHit);
			}

			wave_manager_.OnWavesFinished -= Wave_manager__OnWavesFinished;

			for (int door_index = 0; door_index < doors_.Count; door_index++) {
				doors_[door_index].SetLock(false);
			}

			wave_manager_.pWavesData = null;
			wave_manager_.gameObject.SetActive(false);
			count_down_text_.gameObject.SetActive(false);
			enabled = false;
		}

		/// <summary>
		/// Restarting the current waves each time they finish keeps the pressure on for the whole
		/// challenge.
		/// </summary>
		private void Wave_manager__OnWavesFinished(WaveBasedSpawnManagerComponent spawn_manager) {
			spawn_manager.RestartCurrentWaves();
		}

		/// <summary>
		/// A hit ends the challenge early with no message and no XP.
		/// </summary>
		private void OnPlayerHit(PlayerBase player) {
			EndChallenge();
		}

		public void WaveStarted_EventHandler(object sender, object parameter) {
			ScreenTextHUDComponent.sSingleton.ShowText("Wave " + (wave_manager_.pActiveWaveIndex + 1) + " Started", 2.0f);
		}
		
		/// <summary>
		/// Hides each spawned enemy until its spawn effect finishes, then shows it.
		/// </summary>
		public void OnSpawn_EventHandler(object sender, object parameter) {
			Valrarel.Pool.PooledObjectComponent pooled_object_component = parameter as Valrarel.Pool.PooledObjectComponent;
			GameObject enemy = pooled_object_component.gameObject;
			enemy.SetActive(false);

			GameObject effect_object = spawn_effect_prefab_.AcquireInstance(false);
			Priterix.Utilities.SpawnEffectComponent effect_component = effect_object.GetComponent<Priterix.Utilities.SpawnEffectComponent>();
			effect_component.InitializeEffect(pooled_object_component.transform.position, delegate {
				enemy.SetActive(true);
			});
		}
	}
}
