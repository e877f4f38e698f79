/*
 * Runs the end of the tutorial. After first_loader_'s cutscene, a fixed group of dark claws and a
 * masher spawns, block_ appears, animals_ hide and wave_data_ goes to the first wave manager,
 * followed by second_wave_data_. When the second set finishes, any EnemyBase still under this
 * object is forced into its dead state, unless the first group had already died. After 1.5 seconds
 * the screen fades out into finish_sequence_, whose end finishes the level. enemy_count_ and
 * first_enemies_died_ are shared by the death handler, Update and the wave handlers.
 */
using Priterix.Narrative;
using Priterix.Utilities;
using Valrarel.Handle;
using Valrarel.Spawn;
using Priterix.Enemy;
using Priterix.GameManager;
using Priterix.UI;
using System.Collections;


namespace Priterix.Tutorial
{
    public class TutorialEndSceneLoader : UnityEngine.MonoBehaviour
    {
        // Dark Claw for scene
        [UnityEngine.SerializeField] private UnityEngine.Transform[] dark_claw_pos_ = null;
        [UnityEngine.SerializeField] private UnityEngine.Transform masher_pos_ = null;
        [UnityEngine.SerializeField] private PrefabHandle dark_claw_ = null;
        [UnityEngine.SerializeField] private PrefabHandle masher_ = null;
        // Cutscene related
        [UnityEngine.SerializeField] private SequenceAsset finish_sequence_ = null;
        [UnityEngine.SerializeField] private PrefabHandle fadeout_transition_ = null;
        [UnityEngine.SerializeField] private InGameCutsceneLoaderComponent first_loader_ = null;
        [UnityEngine.SerializeField] private InGameCutsceneLoaderComponent finish_loader_ = null;
        // First wave related
        [UnityEngine.SerializeField] private PrefabHandle spawning_effect_ = null;
        [UnityEngine.SerializeField] private WaveBasedSpawnManagerComponent wave_manager_ = null;
        [UnityEngine.SerializeField] private WavesDataAsset wave_data_ = null;
        [UnityEngine.SerializeField] private WaveBasedSpawnManagerComponent second_wave_manager_ = null;
        [UnityEngine.SerializeField] private WavesDataAsset second_wave_data_ = null;

        [UnityEngine.SerializeField] private UnityEngine.Transform tree_ = null;
        [UnityEngine.SerializeField] private UnityEngine.Transform animals_ = null;
        [UnityEngine.SerializeField] private UnityEngine.Transform block_ = null;

        // Data
        private bool is_started_ = false;
        private int enemy_count_ = 0;
        
        private bool first_enemies_died_ = false;

        #region INITIALIZATION
        /// <summary>
        /// Subscribes to first_loader_'s finish and resets the fight state; animals_ stay visible
        /// and block_ hidden until the fight begins.
        /// </summary>
        void Initilization(System.Object sender, System.Object parameter)
        {
            first_loader_.pData.OnFinished += PData_OnFinished;

            is_started_ = false;
            enemy_count_ = 0;
            
            first_enemies_died_ = false;
            animals_.gameObject.SetActive(true);
            block_.gameObject.SetActive(false);
        }

        private void PData_OnFinished(InGameCutsceneLoaderComponent ingame_cutscene_loader)
        {
            OnFinish();
        }
        #endregion Initilization

        #region EventHandlers

        /// <summary>
        /// Each dark claw position gets one claw and the masher adds one more, so three positions
        /// make enemy_count_ 4.
        /// </summary>
        void OnFinish()
        {
            for (int iii = 0; iii < dark_claw_pos_.Length; ++iii)
            {
                var tempGo = dark_claw_.AcquireInstance();
                tempGo.transform.position = dark_claw_pos_[iii].position;

                tempGo.GetComponent<EnemyBase>().OnEnteredDieState -= TurialEndSceneLoader_OnEnteredDieState;
                tempGo.GetComponent<EnemyBase>().OnEnteredDieState += TurialEndSceneLoader_OnEnteredDieState;
                enemy_count_++;
            }

            var tempGo_2 = masher_.AcquireInstance();
            tempGo_2.transform.position = masher_pos_.position;
            tempGo_2.GetComponent<EnemyBase>().OnEnteredDieState -= TurialEndSceneLoader_OnEnteredDieState;
            tempGo_2.GetComponent<EnemyBase>().OnEnteredDieState += TurialEndSceneLoader_OnEnteredDieState;
            enemy_count_++;

            // is_started_ is set only after counting, so Update cannot see a zero count before the
            // enemies exist.
            is_started_ = true;

            block_.gameObject.SetActive(true);
            animals_.gameObject.SetActive(false);

            wave_manager_.pWavesData = wave_data_;
        }

        /// <summary>
        /// Expects parameter to be a PooledObjectComponent whose object has an EnemyBase; each wave
        /// spawn is flagged as spawned.
        /// </summary>
        public void OnSpawn_EventHandler(System.Object sender, System.Object parameter)
        {
            #region Pooling 
            var enemy_ = (parameter as Valrarel.Pool.PooledObjectComponent).GetComponent<EnemyBase>();

            enemy_.pIsSpawned = true;
            #endregion Pooling 
        }

        public void OnWavesFinished_EventHandler(System.Object sender, System.Object parameter)
        {
            second_wave_manager_.pWavesData = second_wave_data_;
        }

        public void OnSecondWavesFinished_EventHandler(System.Object sender, System.Object parameter)
        {
            // Only when the first group is not all dead are enemies forced to die;
            // GetComponentsInChildren skips inactive objects and finds only enemies under this
            // transform.
            if (first_enemies_died_)
            {
                StartCoroutine(WaiToFadeOut());
            }
            else
            {
                var enemies_ = GetComponentsInChildren<EnemyBase>();
                for (int iii = 0; iii < enemies_.Length; ++iii)
                {
                    enemies_[iii].pHFSM.PushEvent(EnemyHFSMEventId.ENTER_DEAD_STATE, this, null);
                }
                StartCoroutine(WaiToFadeOut());
            }
        }

        void TurialEndSceneLoader_OnEnteredDieState(EnemyBase enemy)
        {
            enemy_count_--;
            enemy.OnEnteredDieState -= TurialEndSceneLoader_OnEnteredDieState;
        }
        #endregion EventHandlers

        #region Unity functions

        /// <summary>
        /// When every counted enemy has died the flag is set once; raising the count to 1 keeps
        /// this branch from running on later frames, since no further deaths are subscribed.
        /// </summary>
        private void Update()
        {
            if(is_started_ && enemy_count_ <= 0)
            {
                first_enemies_died_ = true;
                enemy_count_ = 1;
            }
        }

        #endregion UnityFunc

        #region Functions

        void FadeOut()
        {
            CinematicUtility.FadeOut(PlayFinishCutscene);
        }

        /// <summary>
        /// Detaches the handler added in Initilization so first_loader_'s data stops calling into
        /// this destroyed component.
        /// </summary>
        private void OnDestroy()
        {
            first_loader_.pData.OnFinished -= PData_OnFinished;
        }

        /// <summary>
        /// Waits 1.5 seconds of scaled time before starting the fade.
        /// </summary>
        System.Collections.IEnumerator WaiToFadeOut()
        {
            yield return new UnityEngine.WaitForSeconds(1.5f);
            FadeOut();
            yield return null;
        }

        /// <summary>
        /// Runs when the fade completes. It hides the tutorial popup and starts finish_loader_
        /// directly at its main sequence, with no wait sequence, a value of 16, a (6.6, -1.66)
        /// offset and doors left alone. Its completion finishes the level with an empty message and
        /// true.
        /// </summary>
        void PlayFinishCutscene()
        {
            TutorialPopupWindowComponent.sSingleton.HideMenu();
            InGameCutsceneLoaderData data_ = InGameCutsceneLoaderData.CreateData(null, finish_sequence_, null, 16, new UnityEngine.Vector2(6.6f, -1.66f), InGameCutsceneLoaderData.TileContainerDoorAction.DoNothing, false, null, (ingame_loader) => 
            {
                GameFlowInterface.Scenes.Playing.LevelFinished(string.Empty, true);
            }, null);

            finish_loader_.pData = data_;
            finish_loader_.Initialize(InGameCutsceneLoaderComponent.StartMode.MainSequence);
        }

        #endregion functions
    }
}
