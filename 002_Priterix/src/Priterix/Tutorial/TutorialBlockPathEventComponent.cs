/*
 * Runs a tutorial stretch where the path stays blocked until the player clears enemies and
 * cleanses a beacon. Entering the trigger plays block_path_sequence_. When it finishes, a dark
 * claw spawns at each first-batch position, and the last of those deaths hands wave_data_ to the
 * wave manager. When the waves finish the beacon becomes interactable, and interacting arms
 * ingame_cutscene_loader_, whose start hides block_.
 */
using Priterix.Narrative;
using Priterix.Utilities;
using Priterix.UI;
using Valrarel.Handle;
using Valrarel.Spawn;
using Priterix.Enemy;

namespace Priterix.Tutorial
{
    public class TutorialBlockPathEventComponent : UnityEngine.MonoBehaviour
    {
        // Block related
        [UnityEngine.SerializeField] private UnityEngine.Transform block_ = null;
        [UnityEngine.SerializeField] private SequenceAsset block_path_sequence_ = null;
        [UnityEngine.SerializeField] private UnityEngine.Transform block_position_ = null;

        // Pre cutscene Dar Calw
        [UnityEngine.SerializeField] private PrefabHandle[] dark_claw_ = null;
        [UnityEngine.SerializeField] private UnityEngine.Transform[] pre_cutscene_claws_ = null;


        // Enemies to kill
        [UnityEngine.SerializeField] private UnityEngine.Transform[] first_batch_dark_claw_position_ = null;
        [UnityEngine.SerializeField] private WaveBasedSpawnManagerComponent wave_manager_ = null;
        [UnityEngine.SerializeField] private WavesDataAsset wave_data_ = null;     

        // Clense beacon
        [UnityEngine.SerializeField] private InGameInteractibleComponent interactible_component_ = null;
        [UnityEngine.SerializeField] private InGameCutsceneLoaderComponent ingame_cutscene_loader_ = null;

        // Data
        private int enemy_counter_ = 0;

        #region Initilzation
        void Initilization()
        {
            // The beacon stays non-interactable until OnWaveFinished_EventHandler enables it.
            interactible_component_.enabled = false;
        }
        #endregion Initilzation 

        #region EventHanlders
        void Initilzation_EventHandler(System.Object sender, System.Object paramete)
        {
            Initilization();
        }

        void TriggerOnEnter_EventHandler(System.Object sender, System.Object parameter)
        {
            CinematicUtility.StartSequence(block_path_sequence_,this.transform.position, true, null, Sequence_loader__OnFinished);
            for (int iii = 0; iii < pre_cutscene_claws_.Length; ++iii)
            {
                pre_cutscene_claws_[iii].gameObject.SetActive(false);
            }
            // The loader's circle collider stays off from here until OnInteract_EventHandler turns
            // it back on.
            ingame_cutscene_loader_.GetComponent<UnityEngine.CircleCollider2D>().enabled = false;
        }

        /// <summary>
        /// dark_claw_ is indexed by the same counter as first_batch_dark_claw_position_, so it
        /// needs at least as many entries; each spawned claw raises enemy_counter_ once.
        /// </summary>
        void Sequence_loader__OnFinished(SequenceComponent sequence_component)
        {
            for (int iii = 0; iii < first_batch_dark_claw_position_.Length; ++iii)
            {
                var tempGo_ = dark_claw_[iii].AcquireInstance();
                tempGo_.transform.position = first_batch_dark_claw_position_[iii].position;

                tempGo_.GetComponent<EnemyBase>().OnEnteredDieState -= DrkClaws_OnEnteredDieState;
                tempGo_.GetComponent<EnemyBase>().OnEnteredDieState += DrkClaws_OnEnteredDieState;
                enemy_counter_++;
            }
        }

        /// <summary>
        /// With two claws the counter goes 2, 1, 0, and only the death that reaches 0 assigns the
        /// waves. With no positions nothing spawns and this handler never runs, so the waves are
        /// not assigned from here.
        /// </summary>
        void DrkClaws_OnEnteredDieState(EnemyBase enemy)
        {
            enemy_counter_--;
            
            if(enemy_counter_ == 0)
            {
                wave_manager_.pWavesData = wave_data_;
            }
            enemy.OnEnteredDieState -= DrkClaws_OnEnteredDieState;
        }

        void OnWaveFinished_EventHandler(System.Object sender, System.Object parameter)
        {
            interactible_component_.enabled = true;
        }

        /// <summary>
        /// Initializes the loader before using pData, then removes and re-adds Cleanse_OnStarted so
        /// repeated interactions leave a single subscription; the beacon is disabled again at once.
        /// </summary>
        void OnInteract_EventHandler(System.Object sender, System.Object parameter)
        {
            ingame_cutscene_loader_.Initialize(InGameCutsceneLoaderComponent.StartMode.WaitForPlayer);
            ingame_cutscene_loader_.GetComponent<UnityEngine.CircleCollider2D>().enabled = true;
            ingame_cutscene_loader_.pData.OnStarted -= Cleanse_OnStarted;
            ingame_cutscene_loader_.pData.OnStarted += Cleanse_OnStarted;
            interactible_component_.enabled = false;
        }

        /// <summary>
        /// Hides block_ when the cleanse cutscene starts and detaches itself so it acts only once.
        /// </summary>
        private void Cleanse_OnStarted(InGameCutsceneLoaderComponent ingame_cutscene_loader)
        {
            block_.gameObject.SetActive(false);
            ingame_cutscene_loader_.pData.OnStarted -= Cleanse_OnStarted;
        }

        #endregion EventHanlders
        #region Unity functions
        /// <summary>
        /// Marks each first-batch spawn position with a 0.5 radius wire sphere in the scene view.
        /// </summary>
        public void OnDrawGizmos()
        {
            for (int iii = 0; iii < first_batch_dark_claw_position_.Length; ++iii)
            {
                UnityEngine.Gizmos.DrawWireSphere(first_batch_dark_claw_position_[iii].position, 0.5f);
            }
        }
        #endregion Unity functions       
    }
}
