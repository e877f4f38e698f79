/*
 * Runs a procedural escort event. While the level is being created, it claims an extra two-room
 * branch, puts an intro cutscene in the first room and three target prefabs in the second, and
 * hooks matrix events to tag rooms, fill spawn areas and clear splats. When the intro cutscene
 * hands over its replacement object, the escortee walks to target one; each arrival starts waves
 * on that target, and the end of those waves sends it to the next target. After the third target's
 * waves, the screen fades, players are moved beside the escortee, and a victory cutscene pushes
 * event 0 to the state machine. Room IDs, targets and the escort door are stored by earlier
 * callbacks and read by later ones, so those callbacks must have run first.
 */
using UnityEngine;
using Valrarel;
using Valrarel.Utilities;
using Priterix;
using Priterix.LevelGeneration;
using Priterix.Utilities;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.Smith;
using System.Collections.Generic;
using Valrarel.Spawn;
using Priterix.UI;
using Priterix.AI;
using Valrarel.Handle;

namespace Assets.SollaDor
{
    /// <summary>
    /// Fields marked ExposeField are configured data; the unmarked fields below them hold runtime
    /// state written by the callbacks in this class.
    /// </summary>
    public class AmirKabirEscortState : HFSMProceduralEventStateBase
    {
        /// <summary>
        /// The chapter list and the level label list are both checked in NotifyCreatingMatrix
        /// before anything is reserved.
        /// </summary>
        [ZenraRen.ExposeField]
        private List<Priterix.Morta.MortaPlacesEnum> supported_chapters_;

        [ZenraRen.ExposeField]
        private List<LevelLabelEnum> required_level_labels_;

        /// <summary>
        /// The intro cutscene's replacement prefab must carry an EscorteeComponent in its children,
        /// because OnEscorteeReplacement reads it from there.
        /// </summary>
        [ZenraRen.ExposeField]
        private Priterix.Narrative.SequenceAsset ostollab_sequence_player_wait_;

        [ZenraRen.ExposeField]
        private Priterix.Narrative.SequenceAsset ostollab_sequence_;

        [ZenraRen.ExposeField]
        private Valrarel.Handle.PrefabHandle ostollab_replacement_;

        /// <summary>
        /// The player-wait prefab of the victory sequence also supplies the start positions used to
        /// place players in PlayFinishCutscene.
        /// </summary>
        [ZenraRen.ExposeField]
        private Priterix.Narrative.SequenceAsset victory_sequence_player_wait_;

        [ZenraRen.ExposeField]
        private Priterix.Narrative.SequenceAsset victory_sequence_;

        [ZenraRen.ExposeField]
        private Valrarel.Handle.PrefabHandle victory_replacement_;

        /// <summary>
        /// The cutscene room is pinned to the start of the new branch and the escort room to its
        /// end.
        /// </summary>
        [ZenraRen.ExposeField]
        private RoomGeneratorAsset cutscene_room_;

        [ZenraRen.ExposeField]
        private RoomGeneratorAsset escort_room_;

        /// <summary>
        /// Each target prefab becomes an escort destination and must have a
        /// WaveBasedSpawnManagerComponent, which the success callbacks fetch and drive.
        /// </summary>
        [ZenraRen.ExposeField]
        private Valrarel.Handle.PrefabHandle target_1_position_;

        [ZenraRen.ExposeField]
        private Valrarel.Handle.PrefabHandle target_2_position_;

        [ZenraRen.ExposeField]
        private Valrarel.Handle.PrefabHandle target_3_position_;

        /// <summary>
        /// Each tag is the spot in the escort room where the matching target prefab is placed.
        /// </summary>
        [ZenraRen.ExposeField]
        private TagPointAsset escortee_target_1_spawn_tag_;

        [ZenraRen.ExposeField]
        private TagPointAsset escortee_target_2_spawn_tag_;

        [ZenraRen.ExposeField]
        private TagPointAsset escortee_target_3_spawn_tag_;

        /// <summary>
        /// When true, the home must also be free, and it is marked busy together with the level.
        /// </summary>
        [ZenraRen.ExposeField]
        private bool busy_home_;

        /// <summary>
        /// One pattern is picked at random for each spawn area in the rooms prepared by the
        /// generation hook.
        /// </summary>
        [ZenraRen.ExposeField]
        private EnemySpawnPattern[] escort_room_enemy_patterns_;

        /// <summary>
        /// These waves start on each target once the escortee reaches it; when the third set ends,
        /// the finish sequence begins.
        /// </summary>
        [ZenraRen.ExposeField]
        private Valrarel.Spawn.WavesDataAsset first_target_waves_data_;

        [ZenraRen.ExposeField]
        private Valrarel.Spawn.WavesDataAsset second_target_waves_data_;

        [ZenraRen.ExposeField]
        private Valrarel.Spawn.WavesDataAsset third_target_waves_data_;

        /// <summary>
        /// At runtime, this prefab's InGameCutsceneLoaderComponent is given the victory cutscene
        /// data.
        /// </summary>
        [ZenraRen.ExposeField]
        private PrefabHandle finish_cutscene_loader_;


        /// <summary>
        /// Room components collected in path order, walking the main path from the first room once
        /// the matrix is generated.
        /// </summary>
        List<RoomComponent> claimed_rooms_;
        /// <summary>
        /// Set only when the intro cutscene finishes, so it is null before that; EndEscortFailed
        /// checks for this.
        /// </summary>
        List<DoorComponentBase> first_chunk_doors_;
        /// <summary>
        /// Resolved from dynamic GUIDs when the matrix structure is created, so these IDs are valid
        /// only after that event has fired.
        /// </summary>
        int first_room_id_;
        int second_room_id_;

        /// <summary>
        /// Set by the RegisterTarget methods from the placement callbacks; each escort leg reads
        /// one of them.
        /// </summary>
        GameObject escort_target_01_;
        GameObject escort_target_02_;
        GameObject escort_target_03_;

        /// <summary>
        /// The replacement object is released to the pool in PlayFinishCutscene; escortee_ is found
        /// in its children.
        /// </summary>
        GameObject escortee_replacement_;
        EscorteeComponent escortee_;
        /// <summary>
        /// Locked when the replacement appears and unlocked at the start of each leg.
        /// </summary>
        DoorComponentBase escort_room_door_;
        /// <summary>
        /// True from a leg's start until its success callback runs.
        /// </summary>
        bool is_escorting_;

        // ----------------------------------------------------------------------------

        protected override string GetActionName()
        {
            return "AmirKabirEscort";
        }

        // ----------------------------------------------------------------------------

        public override void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
        {
            int branch_index;

            // Each check returns early on failure before any state changes, so the busy flags and
            // the additional room are claimed only when every check passes.
            if (!ProceduralNarrativeUtility.CheckChapter(this, level_design_parameters, supported_chapters_, "AppearingCheck"))
                return;

            if (!ProceduralNarrativeUtility.CheckLevelLabels(this, level_design_parameters, required_level_labels_, "AppearingCheck"))
                return;

            if (!ProceduralNarrativeUtility.CheckAdditionalRoom(this, level_design_parameters, 1, out branch_index, "AppearingCheck"))
                return;

            if (!ProceduralNarrativeUtility.CheckLevelNotBusy(this, "AppearingCheck"))
                return;

            if (busy_home_ && !ProceduralNarrativeUtility.CheckHomeNotBusy(this, "AppearingCheck"))
                return;
             
            if(busy_home_)
            {
                Log("Setting home busy.");
                Priterix.King.ProfileDataComponent.sSingleton.SetHomeBusyState(pProceduralEvent.pHandle.pGUID, true);
            }

            Log("Setting level busy.");
            // Both busy flags are keyed by this event's handle GUID, and one additional room is
            // consumed to pay for the branch added next.
            Priterix.King.ProfileDataComponent.sSingleton.SetLevelBusyState(pProceduralEvent.pHandle.pGUID, true);
            level_design_parameters.pProceduralParameters.AdditionalRoomUsed(1);

            // Created here because the generation hook appends to it later.
            claimed_rooms_ = new List<RoomComponent>();

            // ---------------------------------------------------------------------------------

            Log("Creating branch for 2 rooms");
            // The branch index returned here is what places both rooms below into the new branch;
            // the log ties the fixed second range to those two rooms.
            int branch = level_design_parameters.pProceduralParameters.pStructure.AddBranch(
                new BranchParameters(-1,
                    new RangeValue(0.3f, 0.7f),
                    new RangeValue(2.0f, 2.0f))
            );

            Log("Adding start and end rooms in the created branch");
            // The range 0.0 to 0.0 pins this room to the branch start, and 1.0 to 1.0 pins the
            // next one to its end. The returned dynamic GUIDs are the only handles to these rooms
            // until the structure exists.
            string first_room_dynamic_guid =
                level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(
                cutscene_room_,
                false,
                new RoomPlacementOptionParameters[] { new RoomPlacementOptionParameters(branch, new RangeValue(0.0f, 0.0f), false) },
                GetRoomOwnerText());
            string second_room_dynamic_guid =
               level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(
               escort_room_,
               false,
               new RoomPlacementOptionParameters[] { new RoomPlacementOptionParameters(branch, new RangeValue(1.0f, 1.0f), false) },
               GetRoomOwnerText());


            Log("Load first fight cutscene in start room");
            // The loader waits for the player, looks up the first room by GUID only when it is
            // needed, and closes that room's doors while the cutscene plays.
            CinematicUtility.AddIngameCutsceneLoaderToLevel(level_design_parameters, LayoutChoosePriority.High,
                InGameCutsceneLoaderData.CreateData(ostollab_sequence_player_wait_, ostollab_sequence_, ostollab_replacement_,
                    6.33f,
                    player_trigger_offset: new Vector2(3.00f, -2.3f),
                    doors_action: InGameCutsceneLoaderData.TileContainerDoorAction.CloseDoors,
                    reveal_room: true,
                    on_finished: (ingame_loader) =>
                    {
                        Log("Lock chunk doors till end of quest");
                        // Runs after the intro cutscene. By then first_room_id_ has been set by
                        // the structure hook, so the room's doors can be fetched, closed and
                        // locked until a fail unlocks them.
                        first_chunk_doors_ = Architect.GetRoomDoors(first_room_id_);
                        for (int i = 0; i < first_chunk_doors_.Count; i++)
                        {
                            first_chunk_doors_[i].CloseDoor(false);
                            first_chunk_doors_[i].SetLock(true);
                        }
                    },
                    on_replaced: OnEscorteeReplacement),

                InGameCutsceneLoaderComponent.StartMode.WaitForPlayer,
                ()=> { return Matrix.sSinglton.FindTileContainerByDynamicGUID(first_room_dynamic_guid); },
                Priterix.Castle.CargoComponent.sSingleton.pCutsceneSpawningTag
            );

            // ---------------------------------------------------------------------------------
            // spawning transform of the 3 targets in the second room injecting options

            Log("Trying to put targets transform in last room defined locations");

            // These locals are captured by the placement callbacks; the escort legs read the
            // fields filled through the RegisterTarget methods instead.
            GameObject target01 = null;
            GameObject target02 = null;
            GameObject target03 = null;

            // Each target is placed at its own tag in the escort room. escort_target_01_ must be
            // set by this callback before OnEscorteeReplacement reads its transform.
            Architect.PutPrefabInRoom(level_design_parameters, second_room_dynamic_guid, LayoutChoosePriority.High, escortee_target_1_spawn_tag_, target_1_position_,
                null,
                (gameObject) =>
                {
                    target01 = gameObject;
                    RegisterTarget01(target01);
                    Log("Target01 trasform placed in the last room and registered");
                });

            Architect.PutPrefabInRoom(level_design_parameters, second_room_dynamic_guid, LayoutChoosePriority.High, escortee_target_2_spawn_tag_, target_2_position_,
                null,
                (gameObject) =>
                {
                    target02 = gameObject;
                    RegisterTarget02(target02);
                    Log("Target02 trasform placed in the last room and registered");
                }
                );


            Architect.PutPrefabInRoom(level_design_parameters, second_room_dynamic_guid, LayoutChoosePriority.High, escortee_target_3_spawn_tag_, target_3_position_,
                null,
                (gameObject) =>
                {
                    target03 = gameObject;
                    RegisterTarget03(target03);
                    Log("Target03 trasform placed in the last room and registered");
                });

            // ---------------------------------------------------------------------------------
            // notify when creation of matrix structure is finished 
            level_design_parameters.OnMatrixStructureCreated += (structure) =>
            {
                Log("Unload enemy spawn areas datas in branch room");

                // This is the first point where the rooms have IDs; the two fields feed both
                // OnMatrixGenerated and OnEscorteeReplacement.
                first_room_id_ = structure.TileContainerDynamicGUIDToTileContainerID(first_room_dynamic_guid);
                second_room_id_ = structure.TileContainerDynamicGUIDToTileContainerID(second_room_dynamic_guid);

                // Walks the main path from the first room until the next ID is -1, adding a
                // SmithTileContainerData to each room it visits. The do-while means the first room
                // always gets one, even if it has no successor.
                int room_id = first_room_id_;
                do
                {
                    SmithTileContainerData data = SmithTileContainerData.CreateData(false);
                    structure.GetTileContainerDataCollection(room_id).AddData(data);
                    room_id = structure.GetNextMainPathTileContainerID(room_id);
                }
                while (room_id != -1);
            };

            // ---------------------------------------------------------------------------------

            // notify when matrix is generated
            level_design_parameters.OnMatrixGenerated += () =>
            {

                Log("Catch branch room for spawning enemies in its spawn areas");
                // Repeats the structure hook's walk, now collecting the instantiated room
                // components in path order.
                MatrixStructure structure = Matrix.sSinglton.pStructure;
                int room_id = first_room_id_;
                do
                {
                    RoomComponent room_component = Matrix.sSinglton.FindTileContainerByID(room_id);
                    claimed_rooms_.Add(room_component);
                    room_id = structure.GetNextMainPathTileContainerID(room_id);
                }
                while (room_id != -1);

                // ---------------------------------------------------------------------------------

                Log("Load enemies in catched room spawn areas");
                // The index runs from 1 to Count - 2, so the first and last collected rooms get no
                // enemies. With four rooms, only indices 1 and 2 are prepared; with two or fewer
                // rooms, none are.
                for (int i = 1; i < claimed_rooms_.Count - 1; i++)
                {
                    EnemySpawnAreaComponent[] spawn_areas = claimed_rooms_[i].GetComponentsInChildren<EnemySpawnAreaComponent>();
                    if (spawn_areas != null)
                    {
                        for (int j = 0; j < spawn_areas.Length; j++)
                        {
                            // Prepare receives true only when this roll succeeds and the chosen
                            // pattern is marked pUsedForAmbush; the area's own champion_chance_ is
                            // set to zero before the call.
                            bool is_chamption = RandomUtility.TryChance(1.0f);
                            EnemySpawnPattern family = RandomUtility.GetRandomItem(escort_room_enemy_patterns_, null);
                            spawn_areas[j].champion_chance_ = 0.0f;
                            spawn_areas[j].Prepare(family, is_chamption && family.pUsedForAmbush);
                        }
                    }
                }

            };

            // ---------------------------------------------------------------------------------

            // notify when matrix rooms are instantiated
            level_design_parameters.OnMatrixRoomsCreated += () =>
            {
                // This runs after rooms are instantiated, since FindTileContainerByDynamicGUID
                // needs the room components to exist.
                Log("Remove splats");
                RemoveSplats(first_room_dynamic_guid);
                RemoveSplats(second_room_dynamic_guid);
            };
        }

        // ----------------------------------------------------------------------------

        private void OnEscorteeReplacement(InGameCutsceneLoaderComponent ingame_cutscene_loader, GameObject replacement)
        {
            Log("Placing escortee boy sequence replacement");

            // Called by the intro loader with the spawned replacement; the escortee and its
            // Animator are read from that object's children.
            escortee_replacement_ = replacement;
            escortee_ = escortee_replacement_.GetComponentInChildren<EscorteeComponent>();
            escortee_.GetComponentInChildren<Animator>().Play("Stand");

            // The door between the two branch rooms comes from the KeyMakerMatrixPass public data
            // and stays locked until OnStart01 runs.
            KeyMakerMatrixPassPublicData pass_public_data = (KeyMakerMatrixPassPublicData)Matrix.sSinglton.pPublicDataBase.GetItem("KeyMakerMatrixPass");
            escort_room_door_ = pass_public_data.GetDoor(first_room_id_, second_room_id_);
            escort_room_door_.SetLock(true);

            // Starts leg one. Its start callback unlocks the door, its success callback starts
            // waves on the target, and its fail callback ends the event.
            escortee_.Escort(
                         target: escort_target_01_.transform,
                         on_start: OnStart01,
                         on_success: OnSucess01,
                         on_fail: OnFail01);
        }

        // ----------------------------------------------------------------------------

        private void OnStart01()
        {
            Log("Escortee OnStart01 callback");
            // OnStart02 and OnStart03 repeat these steps: unlock the escort door, show the prompt
            // for 3 seconds, play Move and set the escorting flag.
            escort_room_door_.SetLock(false);
            ScreenTextHUDComponent.sSingleton.ShowText("Defend the boy while he's gathering the resources", null, 3.0f);
            escortee_.GetComponentInChildren<Animator>().Play("Move");
            is_escorting_ = true;
        }

        private void OnFail01()
        {
            Log("Escortee OnFail01 callback");
            escortee_.GetComponentInChildren<Animator>().Play("Die");
            ScreenTextHUDComponent.sSingleton.ShowText("Escort Failed", "The boy died", null, 3.0f);
            // The escortee component is disabled and no further leg is queued, so a fail on any
            // leg ends the chain. OnFail02 and OnFail03 follow the same steps.
            escortee_.enabled = false;
            EndEscortFailed();
        }

        private void EndEscortFailed()
        {
            // Only the first room's doors are unlocked; if the intro never finished, the list is
            // null and nothing happens.
            if (first_chunk_doors_ != null)
            {
                for (int i = 0; i < first_chunk_doors_.Count; i++)
                    first_chunk_doors_[i].SetLock(false);
            }
        }

        private void OnSucess01()
        {
            Log("Escortee OnSucess01 callback");
            escortee_.GetComponentInChildren<Animator>().Play("Stand");

            // Removing the handler before adding it keeps a single subscription even if this runs
            // twice, and it is attached before pWavesData is assigned.
            WaveBasedSpawnManagerComponent wsc = escort_target_01_.GetComponent<WaveBasedSpawnManagerComponent>();
            wsc.OnWavesFinished -= First_Target_Wave_manager_OnWavesFinished;
            wsc.OnWavesFinished += First_Target_Wave_manager_OnWavesFinished;
            wsc.pWavesData = first_target_waves_data_;
            is_escorting_ = false;
        }

        private void First_Target_Wave_manager_OnWavesFinished(WaveBasedSpawnManagerComponent wave_based_spawn_manager_component)
        {
            // Leg two is queued only after the first target's waves end, and the escortee's
            // interactible is enabled at the same time.
            escortee_.Escort(
                         target: escort_target_02_.transform,
                         on_start: OnStart02,
                         on_success: OnSucess02,
                         on_fail: OnFail02);
             escortee_.pInteractible.enabled = true;
        }

        private void OnStart02()
        {
            Log("Escortee OnStart02 callback");
            escort_room_door_.SetLock(false);
            ScreenTextHUDComponent.sSingleton.ShowText("Defend the boy while he's gathering the resources", null, 3.0f);
            escortee_.GetComponentInChildren<Animator>().Play("Move");
            is_escorting_ = true;
        }

        private void OnFail02()
        {
            Log("Escortee OnFail02 callback");
            escortee_.GetComponentInChildren<Animator>().Play("Die");
            ScreenTextHUDComponent.sSingleton.ShowText("Escort Failed", "The boy died", null, 3.0f);
            escortee_.enabled = false;
            EndEscortFailed();
        }

        private void OnSucess02()
        {
            Log("Escortee OnSucess02 callback");
            escortee_.GetComponentInChildren<Animator>().Play("Stand");

            WaveBasedSpawnManagerComponent wsc = escort_target_02_.GetComponent<WaveBasedSpawnManagerComponent>();
            wsc.OnWavesFinished -= Second_Target_Wave_manager_OnWavesFinished;
            wsc.OnWavesFinished += Second_Target_Wave_manager_OnWavesFinished;
            wsc.pWavesData = second_target_waves_data_;
            is_escorting_ = false;
        }

        private void Second_Target_Wave_manager_OnWavesFinished(WaveBasedSpawnManagerComponent wave_based_spawn_manager_component)
        {
            // Only this last leg passes is_one_time as true.
            escortee_.Escort(
                         target: escort_target_03_.transform,
                         on_start: OnStart03,
                         on_success: OnSucess03,
                         on_fail: OnFail03, 
                         is_one_time:true);
            escortee_.pInteractible.enabled = true;
        }

        private void OnStart03()
        {
            Log("Escortee OnStart03 callback");
            escort_room_door_.SetLock(false);
            ScreenTextHUDComponent.sSingleton.ShowText("Defend the boy while he's gathering the resources", null, 3.0f);
            escortee_.GetComponentInChildren<Animator>().Play("Move");
            is_escorting_ = true;
        }

        private void OnFail03()
        {
            Log("Escortee OnFail03 callback");
            escortee_.GetComponentInChildren<Animator>().Play("Die");
            ScreenTextHUDComponent.sSingleton.ShowText("Escort Failed", "The boy died", null, 3.0f);
            escortee_.enabled = false;
            EndEscortFailed();
        }

        private void OnSucess03()
        {
            Log("Escortee OnSucess03 callback");
            escortee_.GetComponentInChildren<Animator>().Play("Stand");
            WaveBasedSpawnManagerComponent wsc = escort_target_03_.GetComponent<WaveBasedSpawnManagerComponent>();
            wsc.OnWavesFinished -= Third_Target_Wave_manager_OnWavesFinished;
            wsc.OnWavesFinished += Third_Target_Wave_manager_OnWavesFinished;
            wsc.pWavesData = third_target_waves_data_;
            is_escorting_ = false;
        }

        private void Third_Target_Wave_manager_OnWavesFinished(WaveBasedSpawnManagerComponent wave_based_spawn_manager_component)
        {
            // The end of the third wave set is the only path to the victory sequence.
            FadeOut();
        }

        // ----------------------------------------------------------------------------
        private void FadeOut()
        {
            // PlayFinishCutscene is passed as the callback that runs after the fade-out.
            Priterix.Utilities.CinematicUtility.FadeOut(PlayFinishCutscene);
        }

        private void PlayFinishCutscene()
        {
            // The loader is placed where the escortee replacement stands, and then the replacement
            // is released to the pool.
            InGameCutsceneLoaderComponent ingame_cutscene_loader = 
                finish_cutscene_loader_.AcquireInstance().GetComponent<InGameCutsceneLoaderComponent>();
            
            ingame_cutscene_loader.transform.position = escortee_replacement_.transform.position;

            Valrarel.Pool.ObjectPool.sSingleton.ReleaseInstance(escortee_replacement_);

            // The player-wait prefab's start positions are used as offsets, and player i takes
            // offset i. For example, with the escortee at (10, 5, 0) and an offset of (2, 0, 0),
            // that player lands at (12, 5, 0).
            Priterix.ThirdParties.CinemaDirector.CinemaDirectorPlayerWaitComponent playerWaitComponent = victory_sequence_player_wait_.GetLightPrefab().GetComponent<Priterix.ThirdParties.CinemaDirector.CinemaDirectorPlayerWaitComponent>();
            
            // keep relative position to self for each player and move players
            Vector3[] originalPositions = new Vector3[playerWaitComponent.pStartPositions.Length];
            for(int i = 0; i < originalPositions.Length; ++i)
            {
                originalPositions[i] = playerWaitComponent.pStartPositions[i].position;
            }

            System.Collections.Generic.List<Priterix.Player.PlayerBase> allPlayers = Priterix.GameManager.GameManagerComponent.sSingleton.GetPlayers();
            for(int i = 0; i < allPlayers.Count; ++i)
            {
                allPlayers[i].transform.position = escortee_replacement_.transform.position + originalPositions[i];
            }

            // This cutscene leaves doors alone and does not reveal the room; when it finishes,
            // event 0 is pushed to pHFSM.
            InGameCutsceneLoaderData data =
                InGameCutsceneLoaderData.CreateData(victory_sequence_player_wait_, victory_sequence_, victory_replacement_,
                    16f,
                    player_trigger_offset: new Vector2(6.60f, -1.66f),
                    doors_action: InGameCutsceneLoaderData.TileContainerDoorAction.DoNothing,
                    reveal_room: false,
                    on_finished: (console) =>
                    {
                        pHFSM.PushEvent(0);
                    });

            ingame_cutscene_loader.pData = data;
            // Started in MainSequence mode, unlike the intro loader, which waits for the player.
            ingame_cutscene_loader.Initialize(InGameCutsceneLoaderComponent.StartMode.MainSequence);
        }

        /// <summary>
        /// Called from the placement callback in NotifyCreatingMatrix; the other two Register
        /// methods do the same for targets two and three.
        /// </summary>
        private void RegisterTarget01(GameObject target)
        {
            escort_target_01_ = target;
        }

        private void RegisterTarget02(GameObject target)
        {
            escort_target_02_ = target;
        }

        private void RegisterTarget03(GameObject target)
        {
            escort_target_03_ = target;
        }

        // ----------------------------------------------

        private void RemoveSplats(string room_guid)
        {
            // The room is looked up by its dynamic GUID, so this only works once rooms are
            // instantiated.
            RoomComponent room = Matrix.sSinglton.FindTileContainerByDynamicGUID(room_guid);
            Architect.SetRoomSplatState(room, false);
        }

        // ----------------------------------------------------------------------------

        // since we don't have a proper gui for objectives screen, some text for descriping this event is needed for user to realise the map is changed
        public override void NotifyGettingActiveObjectives(List<string> active_objectives)
        {
            active_objectives.Add("Escort and defend the boy to gather resources");
        }

    }
}
