/*
 * Runs the waves of a WavesDataAsset over a fixed list of spawners. Update restarts from the first
 * wave whenever waves_data_ differs from the active set. Each wave opens with a prewave: all
 * spawners are disabled while a timer counts up to pPrewaveTime, then StartWave gives batch i to
 * spawner i. Each spawner's OnAllDead counts one finished batch. When the count reaches the wave's
 * batch count, the wave ends and the next prewave begins; after the last wave, waves-finished is
 * raised. The Update path and the OnAllDead handler share the active data, wave index, prewave
 * flag and batch count.
 */
using UnityEngine;
using System.Collections.Generic;
using Valrarel.Events;
using Valrarel.Utilities;

namespace Valrarel.Spawn
{
    public class WaveBasedSpawnManagerComponent : MonoBehaviour
    {
        #region Fields
        [SerializeField]
        List<PooledObjectSpawnerComponent> spawner_components_;

        /// <summary>
        /// The requested waves; a change through the inspector, pWavesData or ForceSetWavesData is
        /// applied on the next Update.
        /// </summary>
        [SerializeField]
        WavesDataAsset waves_data_;

        /// <summary>
        /// Set to -1 by Initialize and equals pWaves.Count once every wave is done, which stops
        /// both Update and the handler.
        /// </summary>
        int active_wave_index_;
        /// <summary>
        /// Null means no run is active; compared by reference with waves_data_.
        /// </summary>
        WavesDataAsset active_waves_data_;

        bool is_prewave_;
        float prewave_timer_;

        /// <summary>
        /// Number of OnAllDead calls counted during the current wave.
        /// </summary>
        int done_batches_count_;

        // Events
        [SerializeField]
        [ValrarelEvent(typeof(WaveBasedSpawnManagerComponent), "sender")]
        ValrarelEvent on_initialized_;
        [SerializeField]
        [ValrarelEvent(typeof(WaveBasedSpawnManagerComponent), "sender")]
        ValrarelEvent on_prewave_started_;
        [SerializeField]
        [ValrarelEvent(typeof(WaveBasedSpawnManagerComponent), "sender")]
        ValrarelEvent on_wave_started_;
        [SerializeField]
        [ValrarelEvent(typeof(WaveBasedSpawnManagerComponent), "sender")]
        ValrarelEvent on_wave_finished_;
        [SerializeField]
        [ValrarelEvent(typeof(WaveBasedSpawnManagerComponent), "sender")]
        ValrarelEvent on_waves_finished_;
        #endregion

        #region C# Events
        public event WaveBasedSpawnManagerEventDelegate OnInitialized;
        public event WaveBasedSpawnManagerEventDelegate OnPrewaveStarted;
        public event WaveBasedSpawnManagerEventDelegate OnWaveStarted;
        public event WaveBasedSpawnManagerEventDelegate OnWaveFinished;
        public event WaveBasedSpawnManagerEventDelegate OnWavesFinished;
        #endregion

        #region Properties
        public List<PooledObjectSpawnerComponent> pSpawnerComponents
        {
            get { return spawner_components_; }
        }
        public WavesDataAsset pWavesData
        {
            get { return waves_data_; }
            set { waves_data_ = value; }
        }
        public int pActiveWaveIndex
        {
            get { return active_wave_index_; }
        }
        #endregion

        #region Methods
        public void RaiseOnInitialized()
        {
            // Valrarel Event
            on_initialized_.InvokeEvent(this, this);
            // C# Event
            if (OnInitialized != null)
                OnInitialized(this);
        }
        public void RaiseOnPrewaveStarted()
        {
            // Valrarel Event
            on_prewave_started_.InvokeEvent(this, this);

            // C# Event
            if (OnPrewaveStarted != null)
                OnPrewaveStarted(this);
        }
        public void RaiseOnWaveStarted()
        {
            // Valrarel Event
            on_wave_started_.InvokeEvent(this, this);

            // C# Event
            if (OnWaveStarted != null)
                OnWaveStarted(this);
        }
        public void RaiseOnWaveFinished()
        {
            // Valrarel Event
            on_wave_finished_.InvokeEvent(this, this);

            // C# Event
            if (OnWaveFinished != null)
                OnWaveFinished(this);
        }
        public void RaiseOnWavesFinished()
        {
            // Valrarel Event
            on_waves_finished_.InvokeEvent(this, this);

            // C# Event
            if (OnWavesFinished != null)
                OnWavesFinished(this);
        }
        #endregion

        #region MonoBehaviour Methods
        /// <summary>
        /// Subscribes once, so only spawners in the list at Awake report to this manager.
        /// </summary>
        void Awake()
        {
            for (int i = 0; i < spawner_components_.Count; i++)
                spawner_components_[i].OnAllDead += WaveBasedSpawnManagerComponent_OnAllDead;

        }
        //Update is seperated so initilization happens before on_all_dead_ to prevent last wave getting too small.
        void WaveBasedSpawnManagerComponent_OnAllDead(PooledObjectSpawnerComponent spawner_component)
        {
            // Ignored with no active data, after the last wave, or during prewave, when the
            // disabled spawners can raise all-dead as their leftover objects are released.
            if (active_waves_data_ != null && active_wave_index_ < active_waves_data_.pWaves.Count && !is_prewave_)
            {
                done_batches_count_++;

                WaveData current_wave_data = active_waves_data_.pWaves[active_wave_index_];

                // Example: with 3 batches, the third OnAllDead finishes the wave; using >= means
                // extra calls still count as finished.
                if (done_batches_count_ >= current_wave_data.pSpawnBatches.Count)
                {
                    RaiseOnWaveFinished();
                    GoToNextWave();
                }
            }
        }
        void Update()
        {
            // Runs first so a changed asset is applied before this frame's prewave timing.
            CheckForInitialization();

            if (active_waves_data_ != null && active_wave_index_ < active_waves_data_.pWaves.Count)
            {
                WaveData current_wave_data = active_waves_data_.pWaves[active_wave_index_];

                if (is_prewave_)
                {
                    prewave_timer_ += Time.deltaTime2;

                    // Example: with a prewave time of 3, the wave starts on the first frame the
                    // timer reaches 3; a time of 0 starts it on the next Update.
                    if (prewave_timer_ >= current_wave_data.pPrewaveTime)
                        StartWave();
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Clearing the active set makes the next Update re-initialize from the first wave with
        /// waves_data_, unless waves_data_ is itself null.
        /// </summary>
        public void RestartCurrentWaves()
        {
            active_waves_data_ = null; //Hack hack for restarting
        }
        /// <summary>
        /// A non-null argument that differs from waves_data_ is replaced by waves_data_ on the next
        /// Update through CheckForInitialization.
        /// </summary>
        public void Initialize(WavesDataAsset waves_data)
        {
            active_waves_data_ = waves_data;
            if (active_waves_data_ != null)
            {
                // The increment in GoToNextWave then lands on wave 0.
                active_wave_index_ = -1;
                RaiseOnInitialized();
                GoToNextWave();
            }
        }
        /// <summary>
        /// Clearing the active set forces a restart on the next Update even when the same asset was
        /// already running.
        /// </summary>
        public void ForceSetWavesData(WavesDataAsset waves_data)
        {
            waves_data_ = waves_data;
            active_waves_data_ = null;
        }
        void CheckForInitialization()
        {

            if (active_waves_data_ != waves_data_)
                Initialize(waves_data_);
        }
        void GoToNextWave()
        {
            active_wave_index_++;
            // With an empty wave list, waves-finished is raised straight after initialized.
            if (active_wave_index_ < active_waves_data_.pWaves.Count)
            {
                StartPrewave();
            }
            else
            {
                RaiseOnWavesFinished();
            }
        }
        void StartPrewave()
        {
            // Disabling stops every spawner from spawning; objects already alive stay tracked by
            // their spawner.
            is_prewave_ = true;
            prewave_timer_ = 0.0f;
            //Stop spawners
            for (int i = 0; i < spawner_components_.Count; i++)
                spawner_components_[i].enabled = false;
            RaiseOnPrewaveStarted();
        }
        void StartWave()
        {
            is_prewave_ = false;
            // Reset before spawners restart so every batch of this wave is counted from zero.
            done_batches_count_ = 0;

            WaveData current_wave_data = active_waves_data_.pWaves[active_wave_index_];
            // Spawners beyond the batch count stay disabled. If there are fewer spawners than
            // batches, an error is logged and the remaining batches are skipped.
            for (int i = 0; i < current_wave_data.pSpawnBatches.Count; i++)
            {
                if (i < spawner_components_.Count)
                {
                    SpawnBatchData active_spawn_batch = current_wave_data.pSpawnBatches[i];

                    PooledObjectSpawnerComponent spawner_component = spawner_components_[i];
                    spawner_component.InitializeParameters(
                        active_spawn_batch.pSpawningObjectPrefabHandleAsset,
                        active_spawn_batch.pTotalSpawnCount,
                        active_spawn_batch.pLessThanToSpawn,
                        active_spawn_batch.pNumberToSpawn);
                }
                else
                {
                    LogUtility.Log(name, "Doesn't have " + current_wave_data.pSpawnBatches.Count + " spawner components!", LogTypeEnum.Error, this);
                    break;
                }
            }
            RaiseOnWaveStarted();
        }
        #endregion

    }

}
