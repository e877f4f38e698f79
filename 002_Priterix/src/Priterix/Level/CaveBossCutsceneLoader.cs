/*
 * Sets up the cave boss room and chains its cutscenes, choosing between two fights by whether the
 * profile database holds an AnaeedSaved record. Without the record, loader_ waits for the player,
 * plays the main boss sequences and spawns the main boss. Its death plays stairs_sequence_, opens
 * the stairs, swaps camera triggers and places a final cutscene loader whose completion writes the
 * record and finishes the level. With the record, loader_ leads to the normal boss, whose death
 * fades out straight to the level finish. Initialize_EventHandler must run first, since it loads
 * the db_ and record_ that the final loader callback reuses.
 */
using Valrarel.Handle;
using Priterix.GameManager;
using Priterix.Utilities;

namespace Priterix.Level
{
    public class CaveBossCutsceneLoader : UnityEngine.MonoBehaviour
    {
        #region Editor Data        
        #region Main_Boss
        [UnityEngine.SerializeField] private InGameCutsceneLoaderComponent loader_ = null;
        [UnityEngine.SerializeField] private Narrative.SequenceAsset boss_wait_player_sequence_ = null;
        [UnityEngine.SerializeField] private Narrative.SequenceAsset boss_sequence_ = null;
        [UnityEngine.SerializeField] private UnityEngine.Transform boss_spawn_position_ = null;
        [UnityEngine.SerializeField] private PrefabHandle main_boss_prefab_ = null;
        #endregion

        #region Normal_Boss
        [UnityEngine.SerializeField] private PrefabHandle normal_boss_prefab_ = null;
        [UnityEngine.SerializeField] private Narrative.SequenceAsset normal_boss_wait_player_sequence_ = null;
        [UnityEngine.SerializeField] private Narrative.SequenceAsset normal_boss_sequence_ = null;
        #endregion

        #region Stairs
        [UnityEngine.SerializeField] private PrefabHandle stairs_cutsceneloader_ = null;
        [UnityEngine.SerializeField] private Narrative.SequenceAsset stairs_wait_sequence_ = null;
        [UnityEngine.SerializeField] private Narrative.SequenceAsset stairs_sequence_ = null;
        #endregion

        #region Final
        [UnityEngine.SerializeField] private PrefabHandle final_cutsceneloader_ = null;
        [UnityEngine.SerializeField] private Narrative.SequenceAsset final_wait_sequence_ = null;
        [UnityEngine.SerializeField] private Narrative.SequenceAsset final_sequnce_ = null;
        #endregion

        [UnityEngine.SerializeField] private LevelGeneration.KeyMaker.DoorComponentBase door_ = null;
        [UnityEngine.SerializeField] private UnityEngine.Collider2D level_camera_trigger_ = null;
        [UnityEngine.SerializeField] private UnityEngine.Collider2D finish_camera_trigger_ = null;
        [UnityEngine.SerializeField] private UnityEngine.Collider2D stair_wall_ = null;
        [UnityEngine.SerializeField] private UnityEngine.GameObject nohar_place_ = null;
        [UnityEngine.SerializeField] private UnityEngine.GameObject revealed_stairs_ = null;
        [UnityEngine.SerializeField] private UnityEngine.GameObject[] to_disable_objects_ = null;
        #endregion

        #region common
        /// <summary>
        /// Message passed to LevelFinished on both the fade-out ending and the final-cutscene
        /// ending.
        /// </summary>
        [UnityEngine.SerializeField] private string win_session_end_message_ = null;

        private UnityEngine.GameObject stairs_loader_ = null;
        private InGameCutsceneLoaderComponent stairs_loader_component_ = null;
        private UnityEngine.GameObject final_loader_ = null;
        private UnityEngine.Collider2D stairs_loader_trigger_ = null;
        /// <summary>
        /// The AnaeedSaved record looked up in Initialize; null selects the main boss path and also
        /// tells the final callback that the record still has to be added.
        /// </summary>
        private Valrarel.DB.Record record_ = null;
        Valrarel.DB.DataBase db_ = null;
        #endregion

        #region UnityFunc
        /// <summary>
        /// Configures loader_ first, then restores the room's starting layout: both camera triggers
        /// off, the stair wall enabled, nohar_place_ shown and every object in to_disable_objects_
        /// active.
        /// </summary>
        public void Initialize_EventHandler(System.Object sender, System.Object paramter)
        {
            Initialize();
            level_camera_trigger_.enabled = false;
            finish_camera_trigger_.enabled = false;
            nohar_place_.SetActive(true);
            stair_wall_.enabled = true;

            for(int iii = 0; iii < to_disable_objects_.Length; ++iii)
            {
                to_disable_objects_[iii].SetActive(true);
            }
        }


        void Initialize()
        {
            db_ = King.ProfileDataComponent.sSingleton.pDB;
            record_ = db_.QueryByName("AnaeedSaved");

            #region WaitForBoss
            if (record_ is null)
            {
                // Both paths pass the same 8.0 value, the same (0, -12.6) offset and
                // close-and-lock doors; only the sequences, the third argument and the spawned
                // prefab differ.
                InGameCutsceneLoaderData cutscene_data = InGameCutsceneLoaderData.CreateData(boss_wait_player_sequence_ , boss_sequence_ , stairs_cutsceneloader_, 8.0f, new UnityEngine.Vector2(0, -12.6f), InGameCutsceneLoaderData.TileContainerDoorAction.CloseAndLockDoors, false, null, (e) => 
                {
                    // Removing before adding keeps MainBoss_OnEnteredDieState from being attached
                    // twice if the spawned instance already carries it.
                    var asd = SpawnBoss(main_boss_prefab_);
                    var qwe = asd.GetComponent<Enemy.EnemyBase>();
                      qwe.OnEnteredDieState -= MainBoss_OnEnteredDieState;
                      qwe.OnEnteredDieState += MainBoss_OnEnteredDieState;
                }, null);

                loader_.pData = cutscene_data;
                loader_.Initialize(InGameCutsceneLoaderComponent.StartMode.WaitForPlayer);

            }
            #endregion WaitForBoss
            #region WaitForNormalBoss

            else
            {
                InGameCutsceneLoaderData o_cutscene_data = InGameCutsceneLoaderData.CreateData(normal_boss_wait_player_sequence_, normal_boss_sequence_,null , 8f, new UnityEngine.Vector2(0, -12.6f), InGameCutsceneLoaderData.TileContainerDoorAction.CloseAndLockDoors, false, null, (e) =>
                {
                    var asd = SpawnBoss(normal_boss_prefab_);
                    var qwe = asd.GetComponent<Enemy.EnemyBase>();
                    qwe.OnEnteredDieState -= NormalBoss_OnEnteredDieState;
                    qwe.OnEnteredDieState += NormalBoss_OnEnteredDieState;
                }, null);

                // The GetComponent result is used directly, so each object in to_disable_objects_
                // needs an Animator with a Clean state.
                for (int iii = 0; iii < to_disable_objects_.Length; ++iii)
                {
                    to_disable_objects_[iii].GetComponent<UnityEngine.Animator>().Play("Clean");
                }

                loader_.pData = o_cutscene_data;
                loader_.Initialize(InGameCutsceneLoaderComponent.StartMode.WaitForPlayer);
            }
            #endregion WaitForNormalBoss
        }

        #endregion UnityFunc

        #region EventHandlers
        private void NormalBoss_OnEnteredDieState(Enemy.EnemyBase enemy)
        {
            Priterix.Utilities.CinematicUtility.FadeOut(OnFadeOutFinished);
        }

        /// <summary>
        /// Unsubscribes right after starting the stairs sequence, so a second entry into the die
        /// state cannot start it again. When the sequence ends, the stair wall is removed, the
        /// stairs revealed, the camera moved from the level trigger to the finish trigger and the
        /// final loader acquired at loader_'s position.
        /// </summary>
        private void MainBoss_OnEnteredDieState(Enemy.EnemyBase enemy)
        {
            nohar_place_.SetActive(false);
            Priterix.Utilities.CinematicUtility.StartSequence(stairs_sequence_, loader_.transform.position, false, null, (sequence_component) =>
            {
                stair_wall_.enabled = false;
                revealed_stairs_.SetActive(true);
                level_camera_trigger_.enabled = false;
                finish_camera_trigger_.enabled = true;

                UnityEngine.GameObject final_cutscene_loader = final_cutsceneloader_.AcquireInstance();

                final_cutscene_loader.transform.position = this.loader_.transform.position;

                OnPlaceFinalLoader(final_cutscene_loader);
            });

            enemy.OnEnteredDieState -= MainBoss_OnEnteredDieState;
        }
        #endregion EventHandlers

        #region functions

        /// <summary>
        /// Arms the final loader to wait for the player, with a 4.6 value and a (0, 14.22) offset.
        /// One callback deactivates every object in to_disable_objects_. The other adds AnaeedSaved
        /// only when record_ is still null, so a record is not added twice, and then finishes the
        /// level.
        /// </summary>
        void OnPlaceFinalLoader(UnityEngine.GameObject replacement)
        {
            final_loader_ = replacement;


            InGameCutsceneLoaderData data_ = InGameCutsceneLoaderData.CreateData(final_wait_sequence_, final_sequnce_, null, 4.6f, new UnityEngine.Vector2(0, 14.22f), InGameCutsceneLoaderData.TileContainerDoorAction.CloseAndLockDoors, false, (ingame_loader) => 
            {
                for (int iii = 0; iii < to_disable_objects_.Length; ++iii)
                {
                    to_disable_objects_[iii].SetActive(false);
                }
            }, (ingame_loader) => 
            {
                if(record_ is null)
                {
                    record_ = db_.AddRecord("AnaeedSaved");
                }

                GameFlowInterface.Scenes.Playing.LevelFinished(this.win_session_end_message_, false);
            }, null);

            InGameCutsceneLoaderComponent final_loader_component__ = final_loader_.GetComponent<InGameCutsceneLoaderComponent>();

            final_loader_component__.pData = data_;
            final_loader_component__.Initialize(InGameCutsceneLoaderComponent.StartMode.WaitForPlayer);
        }

        /// <summary>
        /// Places the acquired boss at boss_spawn_position_, locks and closes door_, and enables
        /// the level camera trigger that Initialize_EventHandler turned off.
        /// </summary>
        UnityEngine.GameObject SpawnBoss(PrefabHandle boss_handle)
        {
            UnityEngine.GameObject boss = boss_handle.AcquireInstance();

            boss.transform.position = boss_spawn_position_.position;

            door_.SetLock(true);
            door_.CloseDoor(true);
            level_camera_trigger_.enabled = true;

            return boss;
        }

        /// <summary>
        /// Fade-out callback for the normal boss; ends the level with the same message as the final
        /// cutscene but leaves the record untouched.
        /// </summary>
        void OnFadeOutFinished()
        {
            GameFlowInterface.Scenes.Playing.LevelFinished(win_session_end_message_, false);
        }
        #endregion functions
    }
}
