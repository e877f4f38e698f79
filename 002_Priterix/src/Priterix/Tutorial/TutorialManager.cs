/*
 * Runs the tutorial scene. When the Matrix callback arrives, it announces the start, restores the
 * state machine from the last checkpoint snapshot or initializes it fresh, and spawns the relic.
 * CheckpointReached pushes the checkpoint event and snapshots the state machine into a static
 * memento kept until a save is cleared. Unloading the Matrix pushes TUTORIAL_END, and helper
 * methods place the player and camera.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Valrarel.Data;
using Valrarel.Events;
using Valrarel.Tools;
using Priterix.Utilities;
using Priterix.Stat;
using Priterix.Player;
using Priterix.Inventory;
using Priterix.DivineRelic;
using Priterix.LevelGeneration;
using Priterix.GameManager;
using Priterix.CameraManager;


namespace Priterix.Tutorial
{
    public class TutorialManager : MonoBehaviour
    {
        [SerializeField]
        private PrefabLoaderComponent relic_prefab_loader_;
        [SerializeField]
        private HFSMComponent hfsm_;
        [ValrarelEvent(typeof(TutorialManager), "sender")]
        [SerializeField]
        private ValrarelEvent on_tutorial_started_;
        [SerializeField]
        private LevelCameraManager camera_manager_;

        public static TutorialManager sSingleton { get; private set; }
        public HFSMComponent pHFSM { get { return hfsm_; } }

        void Awake()
        {
            sSingleton = this;
        }

        // Use this for initialization
        void Start()
        {
            Matrix.SendCallbackMessage(StartTutorial);
        }

        void StartTutorial(Matrix matrix)
        {
            matrix.OnUnloading += Matrix_OnUnloading;
            on_tutorial_started_.InvokeEvent(this, this);
            // A snapshot from an earlier checkpoint is written into hfsm_ in place of a fresh
            // initialization.
            if(hfst_memento_ == null)
                hfsm_.InitializeHFSM();
            else
            {
                DataMementoBase.ToObject(hfst_memento_, hfsm_, true);
            }
            SpawnRelic();
        }
        /// <summary>
        /// Static, so the checkpoint outlives this component when the scene is reloaded.
        /// </summary>
        static DataMementoBase hfst_memento_ = null;
        static void ClearSaveCallback()
        {
            hfst_memento_ = null;
        }
        // A save cleared with no tutorial loaded (a new game from the home) drops the last checkpoint too.
        static TutorialManager()
        {
            // A static constructor runs once, so this subscription is made a single time for the
            // type.
            GameManagerComponent.OnClearingSave += ClearSaveCallback;
        }

        void Matrix_OnUnloading()
        {
            hfsm_.PushEvent((int)TutorialHFSMProjectSettings_EventsEnum.TUTORIAL_END, this);
        }
        void SpawnRelic()
        {
            // Only the first loaded prefab is used, and it must carry a DivineRelicBase.
            relic_ = relic_prefab_loader_.LoadAndReturnPrefabs()[0].GetComponent<DivineRelicBase>();
            relic_.pShowText = false;
        }
        /// <summary>
        /// Gives the relic to the first player; relic_ is then cleared, so later calls do nothing.
        /// </summary>
        void AchieveRelic(object sender, object parameter)
        {
            if (relic_ != null)
            {
                var player = GameManagerComponent.sSingleton.GetPlayers(false)[0];
                relic_.Achieve(player);
                relic_ = null;
            }
        }

        DivineRelicBase relic_;
        public void CheckpointReached()
        {
            pHFSM.PushEvent((int)TutorialHFSMProjectSettings_EventsEnum.CHECKPOINT_REACHED, this);
            // The snapshot is taken after the push, so a restore starts from the state the HFSM
            // holds after that event.
            hfst_memento_ = DataMementoBase.FromObject(hfsm_, true, true);
        }
        public void InitializePlayerPosition(Vector2 position)
        {
            var player = GameManagerComponent.sSingleton.GetPlayers(true)[0];
            player.transform.position = position;
        }
        public void InitializeCameraPosition()
        {
            camera_manager_.PushHandles();
            camera_manager_.JumpToTarget();
            CameraManagerComponent.sSingleton.ForceUpdate(true);
        }
    }
}
