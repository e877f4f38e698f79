/*
 * Stages a refugee-kid escort event inside a procedurally generated Cave level.
 * DormantNotifyCreatingMatrix activates the event through a chain of ProceduralNarrativeUtility
 * checks. NotifyCreatingMatrix then marks the level busy, adds a branch of rooms (first cutscene
 * room, random middle rooms, second cutscene room) and subscribes to the structure, matrix and
 * rooms-created events to record room ids, spawn enemies and set up the second cutscene. At play
 * time the first cutscene locks the first room's doors, and its replacement,
 * EscortFightReplacement, counts down its enemies; when they are all dead it unlocks the doors and
 * calls PlayEscortCutscene, whose replacement starts the escort toward the target placed in the
 * second room. Success enables the second cutscene's trigger, while failure closes the final door,
 * plays audio and unloads, and every unload path releases the busy flag only if this event holds
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using Priterix;
using Priterix.AI;
using Priterix.Utilities;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.Smith;
using Valrarel;
using Valrarel.Utilities;
using Valrarel.Data;
using Valrarel.Handle;
using Valrarel.FMOD;
using Priterix.Morta;
using Priterix.King;
using Priterix.Sound;
using Priterix.UI;
using Priterix.Castle;
using Priterix.Narrative;

namespace Priterix.SollaDor
{
    public class RefugeeKidEscortProceduralEvent : ProceduralEventBase
    {
        /// <summary>
        /// Read only in DormantNotifyCreatingMatrix, where its value is the chance passed to the
        /// activation check.
        /// </summary>
        [SerializeField]
        StatNodeReference active_chance_;

        /// <summary>
        /// Rolled separately for every enemy spawn area in the middle rooms. A spawn area becomes
        /// an ambush only if the roll succeeds and the chosen pattern also allows ambush.
        /// </summary>
        [SerializeField]
        float ambush_chance_ = 0.66f;

        /// <summary>
        /// Number of random middle rooms. The branch holds this count plus two, for the first and
        /// second cutscene rooms.
        /// </summary>
        [SerializeField]
        int quest_branch_room_count_;

        [SerializeField]
        RoomGeneratorAsset first_room_;

        [SerializeField]
        RoomGeneratorAsset second_room_;

        [SerializeField]
        SequenceAsset escort_fight_player_wait_sequence_;

        [SerializeField]
        SequenceAsset escort_fight_sequence_;

        [SerializeField]
        PrefabHandle escort_fight_replacement_;

        [SerializeField]
        SequenceAsset kid_escort_player_wait_sequence_;

        [SerializeField]
        SequenceAsset kid_escort_sequence_;

        [SerializeField]
        PrefabHandle kid_escort_cutscene_loader_;

        [SerializeField]
        PrefabHandle kid_escort_replacement_;

        [SerializeField]
        SequenceAsset kid_mother_wait_player_sequence_;

        [SerializeField]
        SequenceAsset kid_mother_join_sequence_;

        [SerializeField]
        PrefabHandle kid_mother_replacement_;

        [SerializeField]
        PrefabHandle kid_mother_replacement_alternative_;

        [SerializeField]
        PrefabHandle target_position_;

        [SerializeField]
        RoomGeneratorAsset[] middle_rooms_;

        [SerializeField]
        EnemySpawnPattern[] enemy_patterns_;

        [SerializeField]
        TagPointAsset escortee_spawn_tag_;

        [SerializeField]
        PrefabHandle archer_goblin_;

        [SerializeField]
        FMODEvent kid_dead_narration_;

        [SerializeField]
        FMODEvent kid_dead_music_;

        [SerializeField]
        FMODEvent cave_music_;

        /// <summary>
        /// An existing loader found inside the second room, not a spawned one. It is also unloaded
        /// in NotifyUnloadingLevel if it has not already unloaded itself.
        /// </summary>
        InGameCutsceneLoaderComponent second_room_cutscene_loader_;

        /// <summary>
        /// Stays null until the first cutscene's loader callback fills it. FirstChunkDoorOpen and
        /// PlayEscortCutscene both loop over it, so they depend on that callback having run first.
        /// </summary>
        List<DoorComponentBase> first_chunk_doors_;

        RoomComponent second_room_tile_container_;

        Collider2D second_room_loader_collider_;

        /// <summary>
        /// The door between the second room and its source room, found in OnEscorteeReplacement.
        /// OnFail closes it.
        /// </summary>
        DoorComponentBase final_door_;

        EscorteeComponent escortee_;

        GameObject escort_target_;

        GameObject escortee_replacement_;

        /// <summary>
        /// Set when the matrix structure is created, by converting the dynamic GUID. Later lookups
        /// of doors, rooms and the escort-cutscene parent all use this id.
        /// </summary>
        int first_room_id_;

        int second_room_id_;

        /// <summary>
        /// Filled by walking the main path from the first room after the matrix is generated. Only
        /// its inner entries receive enemies.
        /// </summary>
        List<RoomComponent> claimed_rooms_;

        /// <summary>
        /// Controls whether NotifyGettingActiveObjectives adds the escort objective. It is set in
        /// OnStart and cleared on unload, player death and QuestDone.
        /// </summary>
        bool is_active_;

        /// <summary>
        /// Set in Awake. EscortFightReplacement reads it in Start to reach this event.
        /// </summary>
        public static RefugeeKidEscortProceduralEvent sSingleton
        {
            get;
            private set;
        }

        protected void Awake()
        {
            sSingleton = this;
        }

        public override string GetName()
        {
            return "Refugee's Kid Escort";
        }

        /// <summary>
        /// Passed as the owner label to every AddRoom call for this event's branch.
        /// </summary>
        string GetRoomOwnerText()
        {
            return GetName();
        }

        protected override void Loaded()
        {

        }

        /// <summary>
        /// Does nothing unless the level label, additional-room and not-busy checks all pass. In
        /// that case it reserves the rooms, builds the branch and registers three generation
        /// callbacks that run later in generation order.
        /// </summary>
        public override void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
        {
            int quest_branch_room_count = quest_branch_room_count_ + 2; // First two rooms are for cutscene rooms
            // The additional-room budget equals the full branch length, so both cutscene rooms
            // count against it as well.
            int ad_room_count = quest_branch_room_count;
            int additional_count_used = 0;

            // Check Conditions
            if (
                ProceduralNarrativeUtility.CheckLevelLabel(this, level_design_parameters, LevelLabelEnum.NarrativeEvent, "AppearingCheck") &&
                ProceduralNarrativeUtility.CheckAdditionalRoom(this, level_design_parameters, ad_room_count, out additional_count_used, "AppearingCheck") &&
                ProceduralNarrativeUtility.CheckLevelNotBusy(this, "AppearingCheck")
            )
            {
                Log("Setting level busy");
                // The level stays busy from here until the first cutscene's callback clears it, or
                // until UnloadThis clears it if this event is still the one responsible.
                ProfileDataComponent.sSingleton.SetLevelBusyState(pHandle.pGUID, true);
                level_design_parameters.pProceduralParameters.AdditionalRoomUsed(ad_room_count);

                claimed_rooms_ = new List<RoomComponent>();

                // creating branch for procedural event
                Log("Creating branch for " + quest_branch_room_count + " rooms");
                // The returned branch id is what every room placement below refers to. Its length
                // range is fixed at the full room count, with minimum and maximum equal.
                int room_one = level_design_parameters.pProceduralParameters.pStructure.AddBranch(new BranchParameters(-1, new RangeValue(0.3f, 0.7f), new RangeValue(quest_branch_room_count, quest_branch_room_count)));

                // put rooms in created branch
                Log("Adding start, middle and end rooms in the created branch");
                // The first room sits at position 0 of the branch and the second room at position
                // 1, with the middle rooms spaced evenly between them.
                string first_room_dynamic_guid = level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(first_room_, false, new RoomPlacementOptionParameters[] { new RoomPlacementOptionParameters(room_one, new RangeValue(0, 0), false) }, GetRoomOwnerText());
                for (int a = 0; a < quest_branch_room_count_; ++a)
                {
                    // Each middle room sits at (a + 1) / (count - 1). For example, with
                    // quest_branch_room_count_ = 3 the count is 5, which gives 0.25, 0.5 and 0.75
                    // between the ends at 0 and 1. Random.Range with int arguments excludes its
                    // maximum, so any entry of middle_rooms_ can be picked, and the array must not
                    // be empty when middle rooms are requested.
                    string middle_room_dynamic_guid = level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(middle_rooms_[Random.Range(0, middle_rooms_.Length)], false, new RoomPlacementOptionParameters[] { new RoomPlacementOptionParameters(room_one, new RangeValue((1f / (quest_branch_room_count - 1)) * (a + 1), (1f / (quest_branch_room_count - 1)) * (a + 1)), false) }, GetRoomOwnerText());
                }
                string second_room_dynamic_guid = level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(second_room_, false, new RoomPlacementOptionParameters[] { new RoomPlacementOptionParameters(room_one, new RangeValue(1, 1), false) }, GetRoomOwnerText());

                // loader cutscene 1
                Log("Load first fight cutscene in start room");
                CinematicUtility.AddIngameCutsceneLoaderToLevel(level_design_parameters, LayoutChoosePriority.High, InGameCutsceneLoaderData.CreateData(escort_fight_player_wait_sequence_, escort_fight_sequence_, escort_fight_replacement_, 6.33f, new Vector2(3, -2.3f), InGameCutsceneLoaderData.TileContainerDoorAction.CloseDoors, true, null, delegate(InGameCutsceneLoaderComponent ingame_cutscene_loader)
                {
                    // Releases the busy flag taken in this method once the first cutscene reaches
                    // this callback.
                    ProfileDataComponent.sSingleton.SetLevelBusyState(pHandle.pGUID, false);

                    Log("Lock chunk doors for first fight sequence");
                    // The door list comes from public data stored under the "KeyMakerMatrixPass"
                    // key and cast to its pass type. first_room_id_ must already be set by the
                    // structure callback.
                    KeyMakerMatrixPassPublicData public_data = (KeyMakerMatrixPassPublicData)Matrix.sSinglton.pPublicDataBase.GetItem("KeyMakerMatrixPass");
                    first_chunk_doors_ = public_data.GetDoors(first_room_id_);
                    for (int b = 0; b < first_chunk_doors_.Count; ++b)
                    {
                        first_chunk_doors_[b].CloseDoor(false);
                        first_chunk_doors_[b].SetLock(true);
                    }
                }, OnFightDoneReplacement),
                    InGameCutsceneLoaderComponent.StartMode.WaitForPlayer, () =>
                {
                    // Resolves the first room lazily by dynamic GUID, because the room object
                    // exists only after the matrix is built.
                    return Matrix.sSinglton.FindTileContainerByDynamicGUID(first_room_dynamic_guid);
                },
                CargoComponent.sSingleton.pCutsceneSpawningTag);

                // put target in second room
                Log("Trying to put target transform in last room");
                // Captured by the placement callback. RegisterTarget copies the placed object into
                // escort_target_, which OnEscorteeReplacement later uses as the escort
                // destination.
                GameObject target = null;
                Architect.PutPrefabInRoom(level_design_parameters, second_room_dynamic_guid, LayoutChoosePriority.High, escortee_spawn_tag_, target_position_, null, delegate(GameObject gameObject)
                {
                    target = gameObject;
                    RegisterTarget(target);

                    Log("Target trasform placed in the last room and registered");
                });

                // when structure done, catch ids & secure moving spots
                level_design_parameters.OnMatrixStructureCreated += delegate(MatrixStructure structure)
                {
                    // catching rooms that we allocated for procedural event and adding enemy spawn aresa data
                    Log("Unload enemy spawn areas datas in branch rooms");
                    first_room_id_ = structure.TileContainerDynamicGUIDToTileContainerID(first_room_dynamic_guid);
                    second_room_id_ = structure.TileContainerDynamicGUIDToTileContainerID(second_room_dynamic_guid);

                    // The do-while processes the first room even if it has no next room. It then
                    // follows the main path until GetNextMainPathTileContainerID returns -1,
                    // adding Smith data created with false to every room on the way.
                    int new_id = first_room_id_;
                    do
                    {
                        structure.GetTileContainerDataCollection(new_id).AddData(SmithTileContainerData.CreateData(false));
                        new_id = structure.GetNextMainPathTileContainerID(new_id);
                    } while (new_id != -1);
                };

                // when matrix done, setup destination and enemies spawn areas
                level_design_parameters.OnMatrixGenerated += delegate()
                {
                    // spawning, loader cutscene 2
                    Log("Try loading second cutscene in the end room");
                    // Runs only after generation, because LoadSecondCutscene looks up the room and
                    // the loader already inside it.
                    LoadSecondCutscene(second_room_dynamic_guid);

                    // catching rooms that we allocated for procedural event
                    // modeling
                    Log("Catch branch rooms for spawning enemies in their spawn areas");
                    MatrixStructure structure = Matrix.sSinglton.pStructure;
                    int new_id = first_room_id_;
                    // Uses the same walk as the structure callback, so claimed_rooms_ lists the
                    // rooms in path order, starting with the first cutscene room.
                    do
                    {
                        RoomComponent room = Matrix.sSinglton.FindTileContainerByID(new_id);
                        claimed_rooms_.Add(room);
                        new_id = structure.GetNextMainPathTileContainerID(new_id);
                    } while (new_id != -1);

                    // spawning enemies in their spawn areas in catched rooms
                    Log("Load enemies in catched rooms spawn areas");
                    // Skips the first and last collected rooms. With five claimed rooms, only
                    // indexes 1 to 3 get enemies.
                    for (int a = 1; a < claimed_rooms_.Count - 1; ++a)
                    {
                        EnemySpawnAreaComponent[] spawn_components = claimed_rooms_[a].GetComponentsInChildren<EnemySpawnAreaComponent>();
                        if (spawn_components != null)
                        {
                            for (int b = 0; b < spawn_components.Length; ++b)
                            {
                                bool will_be_ambush = RandomUtility.TryChance(ambush_chance_);
                                EnemySpawnPattern random_pattern = RandomUtility.GetRandomItem(enemy_patterns_, null);
                                // Champion chance is forced to zero before Prepare for every spawn
                                // area this event fills.
                                spawn_components[b].champion_chance_ = 0;
                                spawn_components[b].Prepare(random_pattern, will_be_ambush && random_pattern.pUsedForAmbush);
                            }
                        }
                    }
                };

                level_design_parameters.OnMatrixRoomsCreated += delegate()
                {
                    Log("Remove splats");
                    // Only the two cutscene rooms have splats turned off; middle rooms keep their
                    // splat state.
                    RemoveSplats(first_room_dynamic_guid);
                    RemoveSplats(second_room_dynamic_guid);
                };
            }
        }

        public override void NotifyUnloadingLevel(SceneExitModeEnum exit_mode)
        {
            Log("Unloading event in NotifyUnloadingLevel");
            // Releases the busy flag, if this event holds it, before the second loader is unloaded
            // and the music stops.
            UnloadThis();

            // unloading second cutscene even not started yet
            Log("Try to unloading second cutscene in NotifyUnloadingLevel");
            // The second loader may never have started, or may have unloaded already. The
            // pIsUnloaded check avoids a second Unload.
            if (second_room_cutscene_loader_ != null && !second_room_cutscene_loader_.pIsUnloaded)
            {
                second_room_cutscene_loader_.Unload();
                Log("Second cutscene uloaded in NotifyUnloadingLevel");
            }

            Log("Stopping musics in NotifyUnloadingLevel");
            // Both the level and in-game cutscene channels are stopped, since either may be
            // playing when the level unloads.
            MusicManagerComponent.sSingleton.StopMusic((int)MusicManagerComponent.MusicChannel.Level);
            MusicManagerComponent.sSingleton.StopMusic((int)MusicManagerComponent.MusicChannel.IGCutscene);
            is_active_ = false;

        }

        public override void NotifyPlayerDied()
        {
            Log("Unloading event in NotifyPlayerDied");

            // The escortee exists only after the escort replacement has been placed, so earlier
            // deaths skip the seek-manager removal.
            if (escortee_ != null)
                SeekManagerComponent.sSingleton.RemoveSeekable(escortee_);

            UnloadThis();
            is_active_ = false;
        }

        public override void NotifyGettingActiveObjectives(List<string> active_objectives)
        {
            if (is_active_)
                active_objectives.Add("Escort refugee kid to his mother");
        }
        /// <summary>
        /// Activation requires all of these: a parallel count of 0, no existing data, the
        /// NarrativeEvent level label, the Cave chapter and a successful chance roll on
        /// active_chance_.
        /// </summary>
        public override void DormantNotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
        {
            if (
                ProceduralNarrativeUtility.CheckParallelCount(this, 0, "ActivationCheck") &&

                ProceduralNarrativeUtility.CheckDataNotExists(this, "ActivationCheck") &&
                ProceduralNarrativeUtility.CheckLevelLabel(this, level_design_parameters, LevelLabelEnum.NarrativeEvent, "ActivationCheck") &&

                ProceduralNarrativeUtility.CheckChapter(this, level_design_parameters, new List<MortaPlacesEnum> { MortaPlacesEnum.Cave }, "ActivationCheck") &&
                ProceduralNarrativeUtility.CheckChance(this, active_chance_.GetValue(), "ActivationCheck")
                )
            {
                ProceduralNarrativeUtility.Activate(this);
            }
        }

        /// <summary>
        /// Configures the loader already placed inside the second room rather than spawning one.
        /// Its collider is disabled at the end so the player cannot trigger the mother cutscene
        /// until OnSucess enables it again.
        /// </summary>
        void LoadSecondCutscene(string room_guid)
        {
            Log("Loading second cutscene in room " + room_guid);
            second_room_tile_container_ = Matrix.sSinglton.FindTileContainerByDynamicGUID(room_guid);
            second_room_cutscene_loader_ = second_room_tile_container_.GetComponentInChildren<InGameCutsceneLoaderComponent>();
            // SeconCutsceneOnStart is passed in the slot where the first cutscene passes null, and
            // the last two callback slots are left empty here.
            InGameCutsceneLoaderData data = InGameCutsceneLoaderData.CreateData(kid_mother_wait_player_sequence_, kid_mother_join_sequence_, kid_mother_replacement_, 4.6f, new Vector2(4.32f, 0.48f), InGameCutsceneLoaderData.TileContainerDoorAction.CloseDoors, true, SeconCutsceneOnStart, null, null);
            second_room_cutscene_loader_.pData = data;
            second_room_cutscene_loader_.Initialize(InGameCutsceneLoaderComponent.StartMode.WaitForPlayer);
            second_room_loader_collider_ = second_room_cutscene_loader_.GetComponent<Collider2D>();
            second_room_loader_collider_.enabled = false;
        }

        /// <summary>
        /// Spawns one archer per position transform and parents it to that position.
        /// EscortFightReplacement counts only the enemies under it when its Start runs.
        /// </summary>
        void OnFightDoneReplacement(InGameCutsceneLoaderComponent ingame_cutscene_loader, GameObject replacement)
        {
            Log("Placing first fight sequence replacement");
            Assets.SollaDor.EscortFightReplacement ref_replacement = replacement.GetComponent<Assets.SollaDor.EscortFightReplacement>();
            for (int a = 0; a < ref_replacement.pArcherPosition.Length; ++a)
            {
                GameObject archer = archer_goblin_.AcquireInstance(false);
                archer.transform.position = ref_replacement.pArcherPosition[a].position;
                archer.transform.SetParent(ref_replacement.pArcherPosition[a]);
                archer.GetComponent<Priterix.Enemy.EnemyBase>().pDarkCorpseSpawner = null;
            }
        }

        /// <summary>
        /// Called by EscortFightReplacement with its own position. The new loader is parented to
        /// the first room, and its collider is enabled only after Initialize, once the data is set.
        /// </summary>
        public void PlayEscortCutscene(Vector2 position)
        {
            Log("Playing escortee kid sequence");
            GameObject instace = kid_escort_cutscene_loader_.AcquireInstance(false);
            instace.transform.position = position;
            RoomComponent room = Matrix.sSinglton.FindTileContainerByID(first_room_id_);
            instace.transform.SetParent(room.transform);
            InGameCutsceneLoaderComponent loader = instace.GetComponent<InGameCutsceneLoaderComponent>();
            CircleCollider2D col = loader.GetComponent<CircleCollider2D>();
            InGameCutsceneLoaderData data = InGameCutsceneLoaderData.CreateData(kid_escort_player_wait_sequence_, kid_escort_sequence_, kid_escort_replacement_, 7f, new Vector2(1.09f, -1.67f), InGameCutsceneLoaderData.TileContainerDoorAction.CloseDoors, true, null, delegate(InGameCutsceneLoaderComponent ingame_cutscene_loader)
            {
                // Locks the first room's doors again for the escort cutscene. OnStart unlocks them
                // when the escort begins.
                for (int a = 0; a < first_chunk_doors_.Count; ++a)
                {
                    first_chunk_doors_[a].CloseDoor(false);
                    first_chunk_doors_[a].SetLock(true);
                }
            }, OnEscorteeReplacement);
            loader.pData = data;
            loader.Initialize(InGameCutsceneLoaderComponent.StartMode.WaitForPlayer);
            col.enabled = true;
        }

        void OnEscorteeReplacement(InGameCutsceneLoaderComponent ingame_cutscene_loader, GameObject replacement)
        {
            Log("Placing escortee kid sequence replacement");
            escortee_replacement_ = replacement;
            escortee_ = escortee_replacement_.GetComponentInChildren<EscorteeComponent>();
            escortee_.GetComponentInChildren<Animator>().Play("Stand");

            RoomComponent room = Matrix.sSinglton.FindTileContainerByID(second_room_id_);
            KeyMakerMatrixPassPublicData public_data = (KeyMakerMatrixPassPublicData)Matrix.sSinglton.pPublicDataBase.GetItem("KeyMakerMatrixPass");
            PathTypeEnum path_type;
            // The final door is the door that joins the second room to the room it is entered
            // from, found through the source id and the KeyMaker door table.
            int source_id = Matrix.sSinglton.pStructure.GetTileContainerSourceID(room.pTileContainerID, out path_type);
            final_door_ = public_data.GetDoor(room.pTileContainerID, source_id);

            // escort_target_ must already be set by the placement callback. Otherwise this call
            // dereferences null.
            escortee_.Escort(escort_target_.transform, OnStart, OnSucess, OnFail, true);
        }

        void RegisterTarget(GameObject target)
        {
            escort_target_ = target;
        }

        void OnStart()
        {
            Log("Escortee OnStart callback");
            // Unlocks the doors but does not open them; FirstChunkDoorOpen only calls
            // SetLock(false).
            FirstChunkDoorOpen();

            ScreenTextHUDComponent.sSingleton.ShowText("Defend refugee kid to reach his mother", null, 3);

            escortee_.GetComponentInChildren<Animator>().Play("Move");
            is_active_ = true;
        }

        void OnFail()
        {
            Log("Escortee OnFail callback");

            escortee_.GetComponentInChildren<Animator>().Play("Die");
            ScreenTextHUDComponent.sSingleton.ShowText("Escort Failed", "The kid died", null, 3);

            // Disables the escort component and closes the door into the second room before
            // unloading the event.
            escortee_.enabled = false;
            final_door_.CloseDoor(false);

            UnloadThis();

            string voice_path = kid_dead_narration_.GetEventPath();
            // Narration plays only when the event path is not empty. The sting and the music
            // changes below run in every case.
            if (!string.IsNullOrEmpty(voice_path))
            {
                NarrationVoiceManagerComponent.sSingleton.PlayNarrationVoice(voice_path);
            }

            string sting_path = kid_dead_music_.GetEventPath();
            FMODUtility.PlayFMODOneShot(MusicManagerComponent.sSingleton, sting_path);

            // Stops both channels and then restarts the level channel with the cave track, so
            // level music continues after the failure.
            MusicManagerComponent.sSingleton.StopMusic((int)MusicManagerComponent.MusicChannel.Level);
            MusicManagerComponent.sSingleton.StopMusic((int)MusicManagerComponent.MusicChannel.IGCutscene);
            string level_music_path = cave_music_.GetEventPath();
            MusicManagerComponent.sSingleton.StartMusic((int)MusicManagerComponent.MusicChannel.Level, level_music_path);

        }

        void OnSucess()
        {
            Log("Escortee OnSucess callback");
            escortee_.GetComponentInChildren<Animator>().Play("Stand");
            // Enables the trigger that LoadSecondCutscene disabled, so the mother cutscene can now
            // start when the player reaches it.
            second_room_loader_collider_.enabled = true;
        }

        void SeconCutsceneOnStart(InGameCutsceneLoaderComponent ingame_cutscene_loader)
        {
            // Both the component and its object are turned off once the second cutscene starts.
            escortee_.enabled = false;
            escortee_.gameObject.SetActive(false);
        }

        public void QuestDone()
        {
            Log("Quest done");
            // Writes the save record keyed by this event's handle GUID, then unloads and clears
            // the objective flag.
            ProceduralNarrativeUtility.CreateProceduralNarrativeSaveRecord(pHandle.pGUID);
            UnloadThis();
            is_active_ = false;
        }

        void UnloadThis()
        {
            // Clears the busy flag only when this event's GUID is the one responsible, so a busy
            // state held by another event is left alone.
            if (ProfileDataComponent.sSingleton.pLevelBusyResponsibleGUID == pHandle.pGUID)
            {
                ProfileDataComponent.sSingleton.SetLevelBusyState(pHandle.pGUID, false);
            }

            Unload();
        }

        void RemoveSplats(string room_guid)
        {
            RoomComponent room = Matrix.sSinglton.FindTileContainerByDynamicGUID(room_guid);
            Architect.SetRoomSplatState(room, false);
        }

        public void FirstChunkDoorOpen()
        {
            for (int a = 0; a < first_chunk_doors_.Count; ++a)
            {
                first_chunk_doors_[a].SetLock(false);
            }
        }
    }
}

namespace Assets.SollaDor
{
    /// <summary>
    /// Waits for every EnemyBase under the fight replacement to enter its die state, then hands
    /// control back to the escort event and destroys itself.
    /// </summary>
    public class EscortFightReplacement : MonoBehaviour
    {
        [SerializeField]
        Transform[] archer_positions_;

        Priterix.SollaDor.RefugeeKidEscortProceduralEvent event_;

        int enemy_counter_;

        Priterix.Enemy.EnemyBase[] enemies_;

        public Transform[] pArcherPosition
        {
            get
            {
                return archer_positions_;
            }
        }

        void Start()
        {
            // Counts the enemies once, when Start runs. Enemies added under this object later are
            // not subscribed or counted.
            enemies_ = GetComponentsInChildren<Priterix.Enemy.EnemyBase>();
            event_ = Priterix.SollaDor.RefugeeKidEscortProceduralEvent.sSingleton;
            enemy_counter_ = enemies_.Length;

            for (int i = 0; i < enemies_.Length; ++i)
            {
                enemies_[i].OnEnteredDieState += SpawnedEnemy_OnEnteredDieState;
            }
        }

        void SpawnedEnemy_OnEnteredDieState(Priterix.Enemy.EnemyBase enemy)
        {
            enemy_counter_ -= 1;
        }

        /// <summary>
        /// Awards the shared XP, unlocks the first room's doors and starts the escort cutscene at
        /// this object's position, then destroys this object.
        /// </summary>
        void OnEnemiesDead()
        {
            Priterix.King.ProfileDataComponent.sSingleton.ShareXPBetweenCurrentPlayers(50);

            event_.FirstChunkDoorOpen();
            event_.PlayEscortCutscene(transform.position);

            GameObject.Destroy(gameObject);
        }

        void Update()
        {
            // With three enemies, the third die event brings the counter to 0 and the next Update
            // fires. If no enemies were found, it fires on the first Update.
            if (enemy_counter_ <= 0)
            {
                OnEnemiesDead();
                // Setting the counter back to 1 stops Update from firing again while the object is
                // still alive after Destroy is requested.
                enemy_counter_ = 1;
            }
        }
    }
}
