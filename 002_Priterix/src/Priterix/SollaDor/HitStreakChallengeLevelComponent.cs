/*
 * Runs a hit-streak room. Each time the waves finish they restart, so enemies keep coming until
 * the hit counter reaches streak_goal. Reaching the goal shows a message, shares experience,
 * unlocks every door in doors_, and empties, deactivates and detaches the wave manager. Each
 * spawned enemy is hidden while a pooled spawn effect plays at its position, then shown again.
 */
using UnityEngine;

using System.Collections.Generic;
using Plugins.Physics;
using Priterix.UI;
using Priterix.King;
using Priterix.LevelGeneration.KeyMaker;
using Valrarel.Spawn;
using Priterix.Utilities;
using Priterix.Narrative;
using Valrarel.Pool;
using Valrarel.Handle;
using Valrarel.Data;
using Priterix.Morta;
using Priterix.LevelGeneration;

namespace Priterix.SollaDor
{
	public class HitStreakChallengeLevelComponent : MonoBehaviour
	{
		[SerializeField] private TriggerComponent trigger_ = null;
		[SerializeField] private WaveBasedSpawnManagerComponent wave_manager_ = null;
		[SerializeField] private PrefabHandle spawn_effect_prefab_ = null;

		private int streak_goal = 0;
		private List<DoorComponentBase> doors_ = null;

		#region Event
		public void OnAcquired_EventHandler(object sender, object parameter)
		{
			// Acquiring returns the room to idle: this component is off, the trigger is enabled
			// and the waves are stopped.
			enabled = false;
			trigger_.enabled = true;
			wave_manager_.enabled = false;
		}

		public void StartChallenge_EventHandler(object sender, object parameter)
		{
		}
		#endregion

		private void Wave_manager__OnWavesFinished(WaveBasedSpawnManagerComponent spawn_manager)
		{
			// Restarting instead of ending keeps enemies coming, so the streak can still be
			// reached.
			spawn_manager.RestartCurrentWaves();
		}

		private void HitCounter_OnCounterIncreased(int value)
		{
			// Because the test is >= rather than ==, a counter that skips past the goal still
			// completes the challenge. With a goal of 0, the first increase completes it.
			if(value >= streak_goal)
			{
				ScreenTextHUDComponent.sSingleton.ShowText("Challenge Accomplished", 2f);
				ProfileDataComponent.sSingleton.ShareXPBetweenCurrentPlayers(100);
				for(int i = 0; i < doors_.Count; ++i)
				{
					doors_[i].SetLock(false);
				}

				wave_manager_.pWavesData = null;
				wave_manager_.gameObject.SetActive(false);
				// Detaching both handlers means later increases no longer pay out again, and
				// finished waves are no longer restarted.
				HitCounterComponent.sSingleton.OnCounterIncrease -= HitCounter_OnCounterIncreased;
				wave_manager_.OnWavesFinished -= new WaveBasedSpawnManagerEventDelegate(Wave_manager__OnWavesFinished);
			}
		}

		public void WaveStarted_EventHandler(object sender, object parameter)
		{
			// The wave index is shown one-based, so index 0 reads "Wave 1 Started".
			ScreenTextHUDComponent.sSingleton.ShowText("Wave " + (wave_manager_.pActiveWaveIndex + 1) + " Started", 2f);
		}


		public void OnSpawn_EventHandler(object sender, object parameter)
		{
			var spawn_object = (parameter as PooledObjectComponent);
			var spawn_object_go = spawn_object.gameObject;

			// The enemy is deactivated at once and only reactivated by the callback passed to
			// InitializeEffect.
			spawn_object_go.SetActive(false);

			var effect_go = spawn_effect_prefab_.AcquireInstance(false);
			var effect = effect_go.GetComponent<SpawnEffectComponent>();
			effect.InitializeEffect(spawn_object.transform.position, () => {
				spawn_object_go.SetActive(true);
			});
		}
	}
}
