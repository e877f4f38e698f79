/*
 * Runs an in-room cutscene in stages driven by pCurrentState: a looping wait sequence with a
 * trigger collider, a phase where AI-driven players walk to start marks, the main sequence, and
 * finally a replacement object. Initialize picks the entry stage from a StartMode;
 * PlayerEnteredTrigger and Ai_OnJobDone move the flow from waiting to the main sequence by
 * clearing the wait loop's condition, whose finish callback calls StartMainCutscene. The main
 * sequence's finish callback restores the players and calls DoTheReplacement. Unload tears down
 * whatever the current state owns and returns to Unloaded.
 */
using Priterix.Castle;
using Priterix.GameManager;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Exploration;
using Priterix.Narrative;
using Priterix.Player;
using Priterix.Player.AI;
using Priterix.ThirdParties.CinemaDirector;

using Valrarel;
using Valrarel.Utilities;
using CinemaDirector;
using System;
using System.Collections.Generic;
using UnityEngine;

using Debug = UnityEngine.Debug;

namespace Priterix.Utilities
{
    public class InGameCutsceneLoaderComponent : MonoBehaviour
    {
        /// <summary>
        /// Entry stage for Initialize: WaitForPlayer starts at the trigger phase, MainSequence
        /// skips straight to the main sequence, Replacement skips all cutscenes.
        /// </summary>
        public enum StartMode
        {
            WaitForPlayer,
            MainSequence,
            Replacement,
        }


        /// <summary>
        /// Awake and Start both initialize in WaitForPlayer mode; any other value leaves
        /// initialization to the public event handlers.
        /// </summary>
        [SerializeField] private ActivationModeEnum initialize_mode_;

        /// <summary>
        /// When left null, Initialize fills it from the room's data collection.
        /// </summary>
        [SerializeField] private InGameCutsceneLoaderData data_;

        public InGameCutsceneLoaderData pData
        {
            get { return data_; }
            set { data_ = value; }
        }


        /// <summary>
        /// Its radius, offset and enabled flag are set by StartTriggerCutscene and it is disabled
        /// again once a player enters.
        /// </summary>
        [SerializeField] private CircleCollider2D collider_;

        [SerializeField] private bool release_on_unload_ = true;

        public bool pReleaseOnUnload
        {
            get { return release_on_unload_; }
            set { release_on_unload_ = value; }
        }


        public InGameCutsceneLoaderState pCurrentState
        {
            get;
            private set;
        } = InGameCutsceneLoaderState.Unloaded;

        #region Editor
        /// <summary>
        /// When set, Initialize subscribes Unload to the matrix's unloading event.
        /// </summary>
        [SerializeField] private bool add_unload_callback_ = true;
        #endregion

        public bool pIsUnloaded
        {
            get
            {
                return pCurrentState == InGameCutsceneLoaderState.Unloaded;
            }
        }


        private RoomComponent tile_container_;

        /// <summary>
        /// Counts AI arrivals at the start marks; compared against current_players_count_, the
        /// player count captured when the trigger phase began.
        /// </summary>
        private int reached_players_count_;
        private int current_players_count_;
        private SequenceComponent main_sequence_;
        private SequenceComponent player_wait_sequence_;
        private GameObject replacement_;

        void Awake()
        {
            if (initialize_mode_ == ActivationModeEnum.AtAwake)
            {
                Initialize(StartMode.WaitForPlayer);
            }
        }

        void Start()
        {
            if (initialize_mode_ == ActivationModeEnum.AtStart)
            {
                Initialize(StartMode.WaitForPlayer);
            }
        }

        /// <summary>
        /// Called once per player whose AI reaches its start mark. With two players the counter
        /// goes 1, then 2; at 2 the wait loop's condition is cleared so the loop ends and its
        /// finish callback starts the main cutscene.
        /// </summary>
        private void Ai_OnJobDone()
        {
            ++reached_players_count_;

            if (reached_players_count_ >= current_players_count_)
            {
                ConditionalLoopCinemaActorAction endlessCondition =
                    player_wait_sequence_.GetComponentInChildren
                        <ConditionalLoopCinemaActorAction>();

                endlessCondition.SetCondition(false);
            }
        }

        /// <summary>
        /// Runs only once per trigger phase: the state check plus disabling the collider stop
        /// repeated entries.
        /// </summary>
        private void PlayerEnteredTrigger()
        {
            if (pCurrentState == InGameCutsceneLoaderState.WaitingForPlayer &&
                isActiveAndEnabled)
            {
                pCurrentState = InGameCutsceneLoaderState.PlayerIsWaiting;

                collider_.enabled = false;

                GameManagerComponent gameManager = GameManagerComponent.sSingleton;

                List<PlayerBase> players =
                    gameManager.GetPlayers(false);

                CinemaDirectorPlayerWaitComponent playerCinemaDirector =
                    player_wait_sequence_.
                        GetComponentInChildren<CinemaDirectorPlayerWaitComponent>();

                // Player i is sent to start position i, so the wait sequence needs at least as
                // many start positions as there are players.
                for (int index = 0;
                    index < players.Count;
                    ++index)
                {
                    AIPlayerInputControllerComponent fakePlayerComponent =
                        players[index].GetComponentInChildren<AIPlayerInputControllerComponent>();

                    fakePlayerComponent.GoToTarget(
                        playerCinemaDirector.pStartPositions[index].position,
                        new AIJobDoneDelegate(Ai_OnJobDone));
                }

                var room = Architect.GetRoomByParent(this);

                // Doors are closed only for the two closing actions, and locked as well only for
                // CloseAndLockDoors; nothing happens when the component is not inside a room.
                if (data_.pDoorsAction == InGameCutsceneLoaderData.TileContainerDoorAction.CloseAndLockDoors ||
                    data_.pDoorsAction == InGameCutsceneLoaderData.TileContainerDoorAction.CloseDoors)
                {
                    if (room != null)
                    {
                        Architect.CloseTileContainerDoors(
                            room.pTileContainerID,
                            false,
                            data_.pDoorsAction == InGameCutsceneLoaderData.TileContainerDoorAction.CloseAndLockDoors);
                    }
                }

                if (data_.pRevealRoom)
                {
                    ExplorationMatrixPassDataLoader.sSingleton.RevealRoom(tile_container_);
                }
            }
        }

        /// <summary>
        /// Final stage, reached either after the main sequence finishes or directly via
        /// StartMode.Replacement.
        /// </summary>
        private void DoTheReplacement()
        {
            pCurrentState = InGameCutsceneLoaderState.Replaced;

            if (data_.pReplacementObjectPrefabHandle != null)
            {
                // The replacement is parented to this object at local zero so it appears where the
                // cutscene ran and is owned by this loader until Unload releases it.
                replacement_ = data_.pReplacementObjectPrefabHandle.AcquireInstance(false);

                replacement_.transform.SetParent(transform);
                replacement_.transform.localPosition = Vector2.zero;

                data_.RaiseOnReplaced(this, replacement_);
            }
            else
            {
                replacement_ = null;
            }

            var room = Architect.GetRoomByParent(this);

            // Mirrors the door closing in PlayerEnteredTrigger: for either closing action the
            // room's doors lock flag is set to false.
            if (data_.pDoorsAction == InGameCutsceneLoaderData.TileContainerDoorAction.CloseAndLockDoors ||
                data_.pDoorsAction == InGameCutsceneLoaderData.TileContainerDoorAction.CloseDoors)
            {
                if (room != null)
                {
                    Architect.SetTileContainerDoorsLock(room.pTileContainerID, false);
                }
            }
        }

        /// <summary>
        /// start_positions comes from the wait sequence when reached through the trigger phase;
        /// null means the main sequence's own start positions are used.
        /// </summary>
        private void StartMainCutscene(Transform[] start_positions)
        {
            pCurrentState = InGameCutsceneLoaderState.CutsceneStarted;

            data_.RaiseOnStarted(this);

            var mainSequenceAsset = data_.pSequenceAsset;

            List<PlayerBase> current_players =
                GameManagerComponent.sSingleton.GetPlayers(false);

            List<EntityEnum> current_player_types =
                GameManagerComponent.sSingleton.GetLastSelectedPlayersEntityEnum();

            // The finish callback runs later, when the sequence ends: it reactivates each player,
            // takes it out of AI control, moves it to finish position i, then performs the
            // replacement and raises OnFinished, in that order.
            main_sequence_ =
                CinematicUtility.StartSequence(
                    mainSequenceAsset, false,
                    GameManagerComponent.sSingleton.GetLastSelectedPlayersEntityEnum(),
                    (SequenceComponent sequence) =>
                    {
                        InGameCutsceneDataComponent main_sequece_data_component =
                            sequence.GetComponent<InGameCutsceneDataComponent>();

                        for (int index = 0; index < current_players.Count; ++index)
                        {
                            PlayerBase real_player =
                                current_players[index].GetComponent<PlayerBase>();

                            real_player.gameObject.SetActive(true);

                            AIPlayerInputControllerComponent fake_player =
                                real_player.GetComponentInChildren<AIPlayerInputControllerComponent>();

                            fake_player.ExitAI();

                            current_players[index].transform.position =
                                main_sequece_data_component.pFinishPositions[index].position;
                        }

                        DoTheReplacement();
                        data_.RaiseOnFinished(this);
                    });

            main_sequence_.transform.position = transform.position;

            InGameCutsceneDataComponent main_sequence_data_component;

            if (start_positions == null)
            {
                main_sequence_data_component =
                    main_sequence_.GetComponent<InGameCutsceneDataComponent>();

                start_positions = main_sequence_data_component.pStartPositions;
            }

            EntityContainerComponent entityContainer = EntityContainerComponent.sSingleton;

            // Players are hidden for the cutscene while their matching entities are placed on the
            // start marks; index i of the player list, the last selected entity types and
            // start_positions are assumed to line up.
            for (int index = 0; index < current_players.Count; index++)
            {
                current_players[index].gameObject.SetActive(false);

                EntityComponent entity =
                    entityContainer.GetEntity(current_player_types[index]);

                entity.transform.position =
                    start_positions[index].position;
            }
        }

        /// <summary>
        /// Sets up the waiting stage: the wait sequence loops while its condition is true, and the
        /// trigger collider waits for a player.
        /// </summary>
        private void StartTriggerCutscene()
        {
            pCurrentState = InGameCutsceneLoaderState.WaitingForPlayer;

            List<PlayerBase> current_players = GameManagerComponent.sSingleton.GetPlayers(false);

            SequenceAsset wait_sequence = data_.pPlayerWaitSequenceAsset;

            player_wait_sequence_ =
                CinematicUtility.StartSequence(wait_sequence, false, null, null);

            ConditionalLoopCinemaActorAction endlessCondition =
                player_wait_sequence_.GetComponentInChildren<ConditionalLoopCinemaActorAction>();

            CinemaDirectorPlayerWaitComponent wait_component =
                player_wait_sequence_.GetComponentInChildren<CinemaDirectorPlayerWaitComponent>();

            collider_.radius = data_.pPlayerTriggerRadius;
            collider_.offset = data_.pPlayerTriggerOffset;
            collider_.enabled = true;

            // Counters are reset here so a restart of the trigger phase does not carry over
            // earlier arrivals.
            reached_players_count_ = 0;
            current_players_count_ = current_players.Count;

            endlessCondition.SetCondition(true);

            // When the loop ends (after the last AI arrival clears the condition), the wait
            // sequence is finished and the main cutscene begins from the wait sequence's start
            // positions.
            endlessCondition.SetOnFinish(() =>
                {
                    player_wait_sequence_.FinishSequence(false);
                    StartMainCutscene(wait_component.pStartPositions);
                });

            player_wait_sequence_.transform.position = transform.position;
        }

        /// <summary>
        /// Resets all sequence and replacement references before entering the chosen stage; the
        /// room lookup runs first because a null data_ is read from that room.
        /// </summary>
        public void Initialize(StartMode start_mode)
        {
            tile_container_ = Architect.GetRoomByParent(this);

            if (data_ == null)
            {
                data_ =
                    tile_container_.pDataCollection.GetData<InGameCutsceneLoaderData>();
            }

            player_wait_sequence_ = null;
            main_sequence_ = null;
            replacement_ = null;

            switch (start_mode)
            {
                case StartMode.Replacement:
                    DoTheReplacement();
                    // Replacement and WaitForPlayer re-enable the component here; MainSequence
                    // leaves enabled unchanged.
                    enabled = true;
                    break;
                case StartMode.WaitForPlayer:
                    StartTriggerCutscene();
                    enabled = true;
                    break;
                case StartMode.MainSequence:
                    StartMainCutscene(null);
                    break;
                default:
                    // Any StartMode value without a case throws, naming the value.
                    throw new NotImplementedException(start_mode.ToString());
            }

            if (add_unload_callback_)
            {
                Matrix.sSinglton.OnUnloading += Unload;
            }
        }

        /// <summary>
        /// Each state releases only what it owns: the wait sequence for both waiting states, the
        /// main sequence once started, the replacement instance if one was created; Unloaded needs
        /// nothing.
        /// </summary>
        public void Unload()
        {
            switch (pCurrentState)
            {
                case InGameCutsceneLoaderState.WaitingForPlayer:
                case InGameCutsceneLoaderState.PlayerIsWaiting:
                    player_wait_sequence_.AbortSequece();
                    break;
                case InGameCutsceneLoaderState.CutsceneStarted:
                    main_sequence_.AbortSequece();
                    break;
                case InGameCutsceneLoaderState.Replaced:
                    if (replacement_ != null)
                    {
                        GameObjectUtility.Release(replacement_);
                    }
                    break;
            }

            // With pReleaseOnUnload the loader's own object is released as well, after its
            // sequences and replacement.
            if (release_on_unload_)
            {
                GameObjectUtility.Release(gameObject, true);
            }

            pCurrentState = InGameCutsceneLoaderState.Unloaded;
        }

        /// <summary>
        /// Event-handler signatures for wiring; sender and parameter are ignored and each handler
        /// only chooses the stage or forwards the call.
        /// </summary>
        public void Initialize_JumpToReplacement_EventHandler(object sender, object parameter)
        {
            Initialize(StartMode.Replacement);
        }

        public void Initialize_EventHandler(object sender, object parameter)
        {
            Initialize(StartMode.WaitForPlayer);
        }

        private void Initialize_JumpToMainSequence(object sender, object parameter)
        {
            Initialize(StartMode.MainSequence);
        }

        public void PlayerEnteredTrigger_EventHandler(object sender, object parameter)
        {
            PlayerEnteredTrigger();
        }

        /// <summary>
        /// Disabling the component makes PlayerEnteredTrigger ignore later triggers, since it
        /// requires isActiveAndEnabled.
        /// </summary>
        public void OnReleasing_EventHandler(object sender, object parameter)
        {
            enabled = false;
        }
    }
}
