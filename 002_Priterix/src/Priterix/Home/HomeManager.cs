/*
 * Runs the home scene: it registers for game-wide messages, keeps the list of residents, starts
 * and stops their idles, and hands its resident list to the save system. Messages arrive through
 * the HomeManager box as an object array whose first element selects the action. Start performs
 * the entering setup; LeavingHome reverses it, releases the residents and destroys this object,
 * after which sSingleton returns null during play. Resident data flows in through
 * LoadFromSaveData, usually via the game manager's proxy, and back out through GetSaveData.
 */
using UnityEngine;
using System.Collections.Generic;
using Priterix.GameManager;
using Priterix.Family;
using Priterix.CameraManager;
using Priterix.Director;
using Priterix.Narrative;
using Priterix.Save;
using Valrarel.Messaging;
using Priterix.Utilities;
using System;
using Priterix.UI;

namespace Priterix.Home{
    public class HomeManager : MonoBehaviour, IHermesMessageReciever, ISaveDataContainer<HomeManagerSaveData>, IMenu{

        #region Singleton_Implementation
            private static HomeManager sPrivateSingleton;
            /// <summary>
            /// During play, returns the instance stored in Awake; outside play mode it searches the
            /// scene, so editor code can reach it without Awake having run.
            /// </summary>
            public static HomeManager sSingleton{
                get{
                    HomeManager sSingleton = null;
                    if(Application.isPlaying){
                        sSingleton = sPrivateSingleton;
                    }
                    else{
                        sSingleton = FindObjectOfType<HomeManager>();
                    }
                    return sSingleton;
                }
            }
        #endregion

        [SerializeField] private HomeLoiteringManager camera_manager_;
        [SerializeField] private ManorComponent objects_manager_;
        [SerializeField] private SequenceAsset day_pass_sequence_;
        [SerializeField] private SequenceAsset start_screen_sequece_;

    #region Getters

        public HomeLoiteringManager pCameraManager{get{ return camera_manager_; }}

        public ManorComponent pObjectsManager{get{ return objects_manager_; }}

        /// <summary>
        /// Null until save data is loaded; StartIdleSequences loads it through the proxy while it
        /// is still null.
        /// </summary>
        public List<EntityEnum> pCurrentHomeResidents{get; set;}

    #endregion

        /// <summary>
        /// Subscribes or unsubscribes the same handler and pushes or pops the same handles, so
        /// calls must alternate true then false; a second true would subscribe the pause handler
        /// twice.
        /// </summary>
        private void SetInitializationParameters(bool is_entering){
            if(is_entering){
                HomeLoiteringManager.sSingleton.SetHomeState(true);
                GameManagerComponent.sSingleton.OnPauseStateChanged += game_state_manager_component__OnPauseStateChanged;
                Hermes.sSingleton.RegisterMessageBox("HomeManager", this);
            }
            else{
                HomeLoiteringManager.sSingleton.SetHomeState(false);
                GameManagerComponent.sSingleton.OnPauseStateChanged -= game_state_manager_component__OnPauseStateChanged;
                Hermes.sSingleton.UnRegisterMessageBox("HomeManager", this);
            }
        }

    #region System_Messages

        private void game_state_manager_component__OnPauseStateChanged(bool is_paused) {

            // Pausing hides the character select, potions and workshop menus; unpausing does
            // nothing.
            if (is_paused) {
                GameFlowInterface.Scenes.Home.HideCharacterSelectMenu();
                GameFlowInterface.Scenes.HidePotionsMenu();
                GameFlowInterface.Scenes.Home.HideWorkshopMenu();
            }
        }

        private void Awake(){
            sPrivateSingleton = this;
        }

        private void Start(){
            SetInitializationParameters(true);
        }

    #endregion

    #region IHermesMessageReciever_Implementation
        public void HermesMessageRecieved(HermesMessage message){
            // contents must be an object[] whose first element is a boxed int: 0 starts the
            // morning with a bool, 1 starts a day pass with a boxed int state, 2 the start screen,
            // 3 leaving, and 4 runs a supplied Action on this manager; other codes are ignored.
            object[] contents = (object[])message.pContents;
            switch((int)contents[0]){
                case 0: HomeMorningStarted((bool)contents[1]); break;
                case 3: LeavingHome(); break;
                case 1: StartDayPassSequence((DayPassSequenceStateEnum)(int)contents[1]); break;
                case 2: StartStartScreenSequence(); break;
                case 4: ((Action<HomeManager>)contents[1]).Invoke(this); break;
            }
        }
    #endregion

        public void StartIdleSequences(){

            // Loading through the proxy sets pCurrentHomeResidents, to an empty list when the
            // proxy holds no data.
            if(pCurrentHomeResidents == null) GameManagerComponent.sSingleton.pHomeManagerProxy.EnteringHome(this);

            FamilyStaticDataContainer family_data = FamilyStaticDataContainer.sSingleton;

            // With mood_factor at 0, happiness is 0, the mood stays Normal and the special idle
            // limit works out to ceil(0 × count) = 0.
            float mood_factor = 0f;

            float happiness = Mathf.Abs(mood_factor);

            // The entity containers all the references to different character entities available.
            EntityContainerComponent entity_container = EntityContainerComponent.sSingleton;

            // Build a list of entities from a list of entity enums.
            // These are the entities which are currently in the house.
            List<EntityComponent> currentHomeResidents_entities = new List<EntityComponent>();
            for (int i = 0; i < pCurrentHomeResidents.Count; i++) {
                EntityComponent entity = entity_container.GetEntity(pCurrentHomeResidents[i]);
                EntityEmotionComponent emotion = entity.GetComponent<EntityEmotionComponent>();
                // Only residents with an emotion component take part in the random idles.
                if (emotion != null) {
                    currentHomeResidents_entities.Add(entity);
                }
            }

            // Set up idle mood enum.
            AnimationMoodEnum specialMood = AnimationMoodEnum.Normal;
            if (mood_factor > 0f) {
                specialMood = AnimationMoodEnum.Happy;
            }
            else if (mood_factor < 0f) {
                specialMood = AnimationMoodEnum.Sad;
            }

            // This is used to limit the amount of characters who play moody idles.
            int special_idle_limit = Mathf.CeilToInt(happiness * currentHomeResidents_entities.Count);

            // Start moody idles.
            family_data.StartRandomIdles(
                    currentHomeResidents_entities,
                    new List<AnimationMoodEnum> { specialMood },
                    special_idle_limit
                );

            // Start normal idles.
            family_data.StartRandomIdles(
                    currentHomeResidents_entities,
                    new List<AnimationMoodEnum> { AnimationMoodEnum.Normal },
                    currentHomeResidents_entities.Count
                );

            // Passes the full resident enum list, not the filtered entity list, together with
            // every home-object idle sequence.
            EntityContainerComponent.sSingleton.
                StartSequencesAndReturnFreeEntities(
                    pCurrentHomeResidents,
                    FamilyStaticDataContainer.sSingleton.pHomeObjectsIdleCollection.GetAll<SequenceAsset>(),
                    null
                );
        }

        public void StopAllIdleSequences(){
            // Does nothing before residents are loaded.
            if (pCurrentHomeResidents != null) {
                EntityContainerComponent.sSingleton.ReleaseEntities(pCurrentHomeResidents, true);
            }
        }


        /// <summary>
        /// Does nothing when the entity or its emotion component is missing.
        /// </summary>
        private void SetEmotion(EntityEnum entity, EmotionAsset emotion){
            EntityComponent entity_component = EntityContainerComponent.sSingleton.GetEntity(entity);
            if(entity_component != null){
                EntityEmotionComponent entity_emotion_component = entity_component.GetComponent<EntityEmotionComponent>();
                if(entity_emotion_component != null){
                    entity_emotion_component.SetEmotion(emotion);
                }
            }
        }

        public void HomeMorningStarted(bool set_idles){
            // Residents must be loaded by the idle step or earlier before the save at the end; if
            // set_idles is false and nothing was loaded, the saved list is null.
            Priterix.GameManager.GameManagerComponent.sSingleton.EnteredHome();

            Priterix.Utilities.CinematicUtility.SetMusic(Priterix.Family.FamilyStaticDataContainer.sSingleton.GetHomeMusic().GetEventPath());
            Priterix.Narrative.NarrationManagerComponent.sSingleton.HomeMorningStarted();

            if(set_idles){
                StartIdleSequences();
            }

            // if we've successfully loaded this then we can update the save data owner for manor and save again
            Priterix.GameManager.GameManagerComponent.sSingleton.pHomeManagerProxy.SetSaveData(GetSaveData());
            Priterix.GameManager.GameManagerComponent.sSingleton.Save();
        }

        private void LeavingHome(){
            // Before release, each idling entity keeps its visibility and collider only if its
            // idle floor is House, and is hidden otherwise.
            Priterix.Narrative.EntityContainerComponent.sSingleton.BatchExecOnHomeIdles(delegate(EntityComponent entity, Priterix.Family.HomeIdleSequenceComponent idle){ entity.SetVisibilitiesAndCollider(idle.pFloor == HomeIdleFloorEnum.House); });

            Priterix.GameManager.GameManagerComponent.sSingleton.LeavingHome();
            StopAllIdleSequences();

            Priterix.Narrative.NarrationManagerComponent.sSingleton.LeavingHome();
            // Unregistering comes before Destroy, which Unity carries out at the end of the frame;
            // the singleton is cleared right away so sSingleton returns null during play.
            SetInitializationParameters(false);


            Destroy(gameObject);
            sPrivateSingleton = null;
        }

    #region Cinematics
        private void StartDayPassSequence(DayPassSequenceStateEnum state) {
            Priterix.Utilities.CinematicUtility.SetMusic(null);

            // some states don't need sequence components beceause they don't care about date accretion etc.
            if(DayPassSequenceComponent.NotifyNarrationManagerFromStateChange(state)) {
                DayPassSequenceComponent begin_component = DayPassSequenceComponent.sSingleton;
                // Reuses a running day-pass sequence; otherwise it starts one for the last
                // selected player's entity, whose completion requests a morning.
                if (begin_component == null) {
                    begin_component = CinematicUtility.StartSequence(day_pass_sequence_, false, GameManagerComponent.sSingleton.GetLastSelectedPlayersEntityEnum(), delegate(SequenceComponent sequence) {
                            GameFlowInterface.Scenes.Home.RequestMorning(false);
                        }).GetComponent<DayPassSequenceComponent>();
                }
                begin_component.SetState(state);
            }
        }

        private void StartStartScreenSequence() {
            // Starts with no entities; finishing it requests a morning, just as the day pass does.
            var startScreenSequence = CinematicUtility.StartSequence(start_screen_sequece_, false, (List<EntityEnum>)null, delegate (SequenceComponent sequence) {
                GameFlowInterface.Scenes.Home.RequestMorning(false);
            });
        }

        public void DayPass_ShowStatScreen() {
            Priterix.Utilities.CinematicUtility.SetMusic(null);
        }
    #endregion

    #region ISaveDataContainer_Implementation

        public void LoadFromSaveData(HomeManagerSaveData data){
            // A missing save becomes an empty resident list; narration is told about the residents
            // before they are stored.
            if(data == null){ data = new HomeManagerSaveData(new List<EntityEnum>()); }

            NarrationManagerComponent.sSingleton.LoadingHomeEntities(data.pLastResidentEntities);
            pCurrentHomeResidents = data.pLastResidentEntities;
        }

        public HomeManagerSaveData GetSaveData(){
            // Wraps the live list rather than a copy, so later changes to the residents show in
            // this save data.
            return new HomeManagerSaveData(pCurrentHomeResidents);
        }

    #endregion

    #region IMenu_Implementation

        public void MenuCameUnderFocus(){
        }

        public void MenuExitedFocus(){
        }

        public bool ActiveMenuUpdate(){
            return true;
        }
        #endregion
    }
}
