/*
 * Static helpers that set up cutscenes and the camera and music around them. A sequence is spawned
 * from an asset and started with a list of entity enums built from the injected entities and, if
 * asked, the current players; the home and custom-scene variants first stop music with a message
 * to the music manager. In-game cutscene loaders are either spawned at once or scheduled into
 * level generation, where a layout job picks a tagged point in a room and the loader is created
 * when layout is done. The camera helpers push and pop temporary handles on the camera and manor
 * handle stacks. Fades clone the active camera handle into a transition whose pooled objects are
 * released when it ends.
 */
using Valrarel;
using Valrarel.Handle;
using Valrarel.Utilities;
using UnityEngine.UI;
using Priterix.CameraManager;
using Priterix.Narrative;
using Priterix.Player;
using Priterix.Castle;
using System;
using System.Collections.Generic;
using UnityEngine;
using Priterix.Home;
using Priterix.GameManager;
using Priterix.Family;

using Valrarel.Messaging;
using Priterix.InputHandling;
using Priterix.King;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Copenhagen;
namespace Priterix.Utilities
{
    static public class CinematicUtility
    {
        public const string kLogName = "CutsceneUtility";


        /// <summary>
        /// A null or empty path sends the stop message and returns the string the handler put in
        /// the message result, or null when no result was set or the result is not a string. Any
        /// other path sends a play message with that path and returns the same path. The sequence
        /// starters call it with null.
        /// </summary>
        static public string SetMusic(string music_event_path)
        {
            if (string.IsNullOrEmpty(music_event_path))
            {
                HermesMessage get_music_message = new HermesMessage(
                                                           "MusicManager",
                                                           ConstValues.Messaging.MusicManager.kStop,
                                                           0
                                                           );

                Hermes.sSingleton.DeliverMessage(get_music_message);
                if (get_music_message.pHaveResult == true)
                {
                    return get_music_message.pResult as string;
                }

                return null;

            }
            else
            {
                HermesMessage start_music_message = new HermesMessage("MusicManager",
                                                ConstValues.Messaging.MusicManager.kPlayMusic,
                                                0,
                                                music_event_path,
                                                false);
                Hermes.sSingleton.DeliverMessage(start_music_message);


                return music_event_path;
            }
        }

        /// <summary>
        /// Stops music and requests the home cutscene from the game flow before spawning the
        /// sequence. Current players are not added, so the cast is only the additional entities.
        /// </summary>
        static public SequenceComponent StartSequenceAtHome(SequenceAsset sequence_asset, List<EntityEnum> additional_entities
                                                              , SequenceFinishedDelegate on_finished)
        {
            HomeLoiteringManager home_manager = HomeLoiteringManager.sSingleton;

            SetMusic(null);
            GameFlowInterface.Scenes.Home.RequestHomeCutscene();

            SequenceComponent sequence = StartSequence(sequence_asset, false, additional_entities, on_finished);

            return sequence;
        }

        /// <summary>
        /// Stops music, then behaves like StartSequence; players are added only when
        /// add_current_players is true.
        /// </summary>
        static public SequenceComponent StartSequenceAtCustomScene(SequenceAsset sequence_asset, bool add_current_players, List<EntityEnum> additional_entities
                                                              , SequenceFinishedDelegate on_finished)
        {
            SetMusic(null);

            return StartSequence(sequence_asset, add_current_players, additional_entities, on_finished);
        }

        static public SequenceComponent StartSequence(SequenceAsset sequence_asset, Vector2 position, bool add_current_players, List<EntityEnum> additional_entities
                                                      , SequenceFinishedDelegate on_finished)
        {
            // The position is set after StartSequence has run on the instance, so anything the
            // sequence does at start sees the position the instance had before this assignment.
            SequenceComponent sequence = StartSequence(sequence_asset, add_current_players, additional_entities, on_finished);
            sequence.gameObject.transform.position = position;

            return sequence;
        }

        /// <summary>
        /// Acquires an instance from the asset, builds the cast list and starts the sequence with
        /// on_finished. Additional entities come first, then one entry per player in
        /// pPlayersDescription order, so additional [A] with two players gives [A, P1, P2];
        /// duplicates are not removed and a null list adds nothing.
        /// </summary>
        static public SequenceComponent StartSequence(SequenceAsset sequence_asset, bool add_current_players = false, List<EntityEnum> additional_entities = null
                                                      , SequenceFinishedDelegate on_finished = null)
        {
            GameManagerComponent manager = GameManagerComponent.sSingleton;

            GameObject sequence_go = sequence_asset.AcquireInstance(false);
            SequenceComponent sequence = sequence_go.GetComponent<SequenceComponent>();

            // Gather entities
            List<EntityEnum> entities = new List<EntityEnum>();

            // Add injected entities
            if (additional_entities != null)
            {
                entities.AddRange(additional_entities);
            }

            // Add players
            if (add_current_players)
            {
                for (int i = 0; i < manager.pPlayersDescription.Count; i++)
                {
                    PlayerDescription player_description = manager.pPlayersDescription[i];
                    EntityEnum entity = player_description.pPlayerCharacterEnum.GetEntityEnum();

                    entities.Add(entity);
                }
            }

            sequence.StartSequence(entities, on_finished);

            return sequence;
        }

        /// <summary>
        /// Parents the pooled loader and then sets its world position. pData is assigned before
        /// Initialize is called with the start mode.
        /// </summary>
        static public InGameCutsceneLoaderComponent StartInGameCutscene(InGameCutsceneLoaderData data, InGameCutsceneLoaderComponent.StartMode start_mode, Transform parent, Vector2 position)
        {
            GameObject instance = CargoComponent.sSingleton.pIngameCutsceneLoaderPrefabHandle.AcquireInstance(false);
            instance.transform.SetParent(parent);
            instance.transform.position = (Vector3)position;

            InGameCutsceneLoaderComponent loader = instance.GetComponent<InGameCutsceneLoaderComponent>();
            loader.pData = data;
            loader.Initialize(start_mode);

            return loader;
        }

        static public void AddIngameCutsceneLoaderToLevel(LevelDesignParameters level_design_parameters, LayoutChoosePriority layout_priority, InGameCutsceneLoaderData data, 
                                                          InGameCutsceneLoaderComponent.StartMode start_mode, TileContainerFindDelegate tile_container_finder, TagPointAsset spawning_tag)
        {
            // Nothing is spawned here. Each time the level raises this event, the handler
            // registers one layout job on the Copenhagen data with the given priority, and each
            // call of this method adds another subscription.
            level_design_parameters.OnMatrixPassDataCollectionGenerated += (MatrixPassDataCollection data_collection) =>
            {
                // The room is looked up when the event fires, not when this method is called, and
                // both delegates below share it.
                RoomComponent tile_container = tile_container_finder();
                CopenhagenMatrixPassData copenhagen_data = data_collection.GetData(typeof(CopenhagenMatrixPassData)) as CopenhagenMatrixPassData;

                // Captured by both delegates: the choose delegate fills it and the done delegate
                // reads it, so the layout system has to run choose before done for this job.
                LayoutPointNode point = null;

                // This function will be delegated when this LayoutJob will be chosen
                LayoutChooseDelegate choose_delegate = (CopenhagenMatrixPassData d) =>
                {
                    // Picks a random point whose tag equals spawning_tag and whose tile container
                    // id matches the room's, then calls Used on it.
                    point = copenhagen_data.GetRandomPoint((item) => item.pTag == spawning_tag && item.pTileContainerID == tile_container.pTileContainerID, null);
                    point.Used();
                };

                // This function will be delegated when this LayoutJob is finished and the final choices are distributed
                LayoutDoneDelegate done_delegate = () =>
                {
                    // Spawns the loader as a child of the room, at the chosen point's position.
                    InGameCutsceneLoaderComponent loader = StartInGameCutscene(data, start_mode, tile_container.transform, point.pPosition);
                };

                copenhagen_data.RegisterLayoutJob(layout_priority, choose_delegate, done_delegate);
            };
        }

        static void OnHomeSequenceFinished(SequenceComponent sequence)
        {
            HomeLoiteringManager home_manager = HomeLoiteringManager.sSingleton;
            ProfileDataComponent profile_data = ProfileDataComponent.sSingleton;

            FamilyStaticDataContainer family_data = FamilyStaticDataContainer.sSingleton;

            // Plays the home music event taken from the family static data.
            SetMusic(family_data.GetHomeMusic().GetEventPath());
        }

        #region ManorManager

        /// <summary>
        /// Calls MimicManager on the prefab's MimicManor component before the handle is pushed.
        /// </summary>
        static public void PushMimicManorHandle()
        {
            GameObject instance = CargoComponent.sSingleton.pMimicManorHandlePrefab.AcquireInstance(false);
            ManorManagerHandle handle = instance.GetComponent<ManorManagerHandle>();

            MimicManor mimic_manor_manager = handle.GetComponent<MimicManor>();
            mimic_manor_manager.MimicManager();

            handle.Push();
        }

        // This function does break the stack if a real ManorManagerHandle was pushed on top of it.
        // The scenario where this might happen is unlikely so we decided not to check for it.
        static public void PopMimicManorHandle()
        {
            // Asks the manor's handle stack, through GetHandle with 0 and a filter, for a handle
            // that carries ManorManagerHandle, pops it and releases its object.
            ManorManagerHandle handle = ManorComponent.sSingleton.pControlHandleStack.GetHandle(0, (h) => h.GetComponent<ManorManagerHandle>() != null);
            handle.Pop();

            GameObjectUtility.Release(handle.gameObject);
        }

        #endregion

        #region CameraManager

        /// <summary>
        /// Acquires a new camera handle and copies the source into it with CloneFromHandle; FadeOut
        /// and FadeIn release the clone when their transition ends.
        /// </summary>
        static public CameraHandle CloneCameraHandle(CameraHandle source)
        {
            GameObject clone = CargoComponent.sSingleton.pCameraHandlePrefab.AcquireInstance(false);

            CameraHandle clone_handle = clone.GetComponent<CameraHandle>();
            clone_handle.CloneFromHandle(source);

            return clone_handle;
        }

        static public CameraHandle CloneActiveCameraHandle()
        {
            // A null active handle makes this return null, which FadeOut and FadeIn check for.
            CameraHandle handle = CameraManagerComponent.sSingleton.pHandleStack.pActiveHandle;
            if (handle == null)
            {
                return null;
            }

            return CloneCameraHandle(handle);
        }

        static public void StartCameraTransition(CameraHandle target_handle, Valrarel.Handle.PrefabInstantiatorHandle transition_handle
                                                 , TransitionCameraFinishedDelegate on_finished = null)
        {
            GameObject instance = transition_handle.AcquireInstance(false);
            TransitionCamera transition = instance.GetComponent<TransitionCamera>();

            // The caller's on_finished is combined with a release of the transition object. A
            // combined delegate runs on_finished first and the release after it, and a null
            // on_finished leaves only the release.
            transition.StartTransition(target_handle, on_finished + (TransitionCameraFinishedDelegate)((TransitionCamera t) =>
            {
                GameObjectUtility.Release(t.gameObject);
            }));
        }

        static public void StartCameraTransition(CameraHandle initial_handle, CameraHandle target_handle, Valrarel.Handle.PrefabInstantiatorHandle transition_handle
                                                 , TransitionCameraFinishedDelegate on_finished = null)
        {
            GameObject instance = transition_handle.AcquireInstance(false);
            TransitionCamera transition = instance.GetComponent<TransitionCamera>();
            // Same steps as the other overload, but initial_handle is also passed to
            // StartTransition.
            transition.StartTransition(initial_handle, target_handle, on_finished + (TransitionCameraFinishedDelegate)((TransitionCamera t) =>
            {
                GameObjectUtility.Release(t.gameObject);
            }));
        }

        static public void PushMimicCamera()
        {
            GameObject instance = CargoComponent.sSingleton.pMimicCameraPrefab.AcquireInstance(false);
            CameraHandle handle = instance.GetComponent<CameraHandle>();

            // Mirrors PushMimicManorHandle for the camera stack: MimicManager runs on the
            // MimicCamera component before the push.
            MimicCamera mimic_camera_manager = handle.GetComponent<MimicCamera>();
            mimic_camera_manager.MimicManager();
            handle.Push();
        }

        // This function does break the stack if a real CameraHandle was pushed on top of it.
        // The scenario where this might happen is unlikely so we decided not to check for it.
        static public void PopMimicCamera()
        {
            // Pops the handle the stack returns for a MimicCamera filter and releases its object;
            // PopBlackCamera and PopMimicOrBlackCamera do the same with other filters.
            CameraHandle handle = CameraManagerComponent.sSingleton.pHandleStack.GetHandle(0, (h) => h.GetComponent<MimicCamera>() != null);
            handle.Pop();

            GameObjectUtility.Release(handle.gameObject);
        }

        static public void PushBlackCamera()
        {
            GameObject instance = CargoComponent.sSingleton.pBlackCameraPrefab.AcquireInstance(false);
            CameraHandle handle = instance.GetComponent<CameraHandle>();

            // The black camera handle is pushed with no setup; PopBlackCamera finds it again
            // through its BlackCamera component.
            handle.Push();
        }

        static public void PopBlackCamera()
        {
            CameraHandle handle = CameraManagerComponent.sSingleton.pHandleStack.GetHandle(0, (h) => h.GetComponent<BlackCamera>() != null);
            handle.Pop();

            GameObjectUtility.Release(handle.gameObject);
        }

        static public void PopMimicOrBlackCamera()
        {
            // Accepts either component, so it can undo PushMimicCamera or PushBlackCamera.
            CameraHandle handle = CameraManagerComponent.sSingleton.pHandleStack.GetHandle(0, (h) => (h.GetComponent<MimicCamera>() != null || h.GetComponent<BlackCamera>() != null));
            handle.Pop();

            GameObjectUtility.Release(handle.gameObject);
        }

        #endregion

        #region Camera & Overlay

        static public void FadeOut(Action on_faded_out = null)
        {
            // Uses the default transition prefab held by CargoComponent.
            FadeOut(CargoComponent.sSingleton.pTransitionCameraPrefab, on_faded_out);
        }

        static public void FadeOut(PrefabInstantiatorHandle transition_handle, Action on_faded_out = null)
        {
            // Clones the active camera, darkens the clone's overlay and transitions into that
            // clone. When there is no active camera, it logs an error and still invokes the
            // callback, so a caller waiting on it goes on.
            CameraHandle clone_camera = CloneActiveCameraHandle();
            if (clone_camera == null)
            {
                Debug.LogError("Fade out failed: No active camera found!");
                if (on_faded_out != null)
                {
                    on_faded_out();
                }

                return;
            }

            clone_camera.SetScreenOverlayToDark();
            StartCameraTransition(clone_camera, transition_handle, delegate (TransitionCamera transition)
            { // Make sure the cloned camera is discarded
                // This runs before the transition object itself is released: the clone is released
                // first, then on_faded_out is called.
                GameObjectUtility.Release(clone_camera.gameObject);
                if (on_faded_out != null)
                {
                    on_faded_out();
                }
            });
        }

        static public void FadeIn(Action on_faded_in = null)
        {
            FadeIn(CargoComponent.sSingleton.pTransitionCameraPrefab, on_faded_in);
        }

        static public void FadeIn(PrefabInstantiatorHandle transition_handle, Action on_faded_in = null)
        {
            // The active handle is read before cloning, so the transition runs from the dark clone
            // back to the camera that was active.
            CameraHandle active_camera = CameraManagerComponent.sSingleton.pHandleStack.pActiveHandle;
            CameraHandle clone_camera = CloneActiveCameraHandle();
            if (clone_camera == null)
            {
                Debug.LogError("Fade in failed: No active camera found!");
                if (on_faded_in != null)
                {
                    on_faded_in();
                }

                return;
            }

            clone_camera.SetScreenOverlayToDark();
            StartCameraTransition(clone_camera, active_camera, transition_handle, delegate (TransitionCamera transition)
            { // Make sure the cloned camera is discarded
                GameObjectUtility.Release(clone_camera.gameObject);
                if (on_faded_in != null)
                {
                    on_faded_in();
                }
            });
        }

    #endregion


    #region Inputs  
        /// <summary>
        /// Returns false without reading input when not skippable. Both buttons share the UICancel
        /// cooldown check; pause is tested first and starts the pause cooldown, and cancel starts
        /// the cancel cooldown. If both are just pressed in one frame, only the pause branch runs.
        /// </summary>
        static public bool GetIsSkipped(bool is_skippable) // Making it static so we can use it anywhere
        {
            if (is_skippable)
            {
                bool cancel_pressed = InputFoundationComponent.sSingleton.pUIPackage.pCancelButton.pJustPressed;
                bool standard_cancel_pressed = InputFoundationComponent.sSingleton.pUIPackage.pPauseButton.pJustPressed;

                if (standard_cancel_pressed == true && !CooldownUtility.CoolingDown("UICancel"))
                {                    
                    CooldownUtility.StartUIPauseCooldown();
                    return true;
                }
                else if(cancel_pressed == true && !CooldownUtility.CoolingDown("UICancel"))
                {                    
                    CooldownUtility.StartUICancelCooldown();
                    return true;
                }
            }

            return false;
        } 
    #endregion
    }
}
