/*
 * Runs the refugee camp raid as a procedural event whose progress lives in state_, moving through
 * Finding, Fight, Victory and QuestDone. Building a level while still Finding claims the level
 * busy flag, adds a quest room and registers an in-game cutscene. The cutscene's callbacks mark
 * the event seen and spawn archer goblins into the replacement scene; when it finishes, they lock
 * the room's doors, enter Fight and release the busy flag. RefugeesRaidReplacement then sets
 * Victory, unlocks the doors and calls QuestDone to save the record. Dying mid-fight falls back to
 * Finding.
 */
using Valrarel;
using Valrarel.Data;
using Valrarel.Events;
using Valrarel.FMOD;
using Valrarel.Handle;
using System.Collections.Generic;
using UnityEngine;
using Priterix.Enemy;
using Priterix.GameManager;
using Priterix.Inventory;
using Priterix.King;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.Morta;
using Priterix.Narrative;
using Priterix.Sound;
using Priterix.Utilities;

namespace Priterix.SollaDor
{
    public class RefugeesCampRaidProceduralEvent : ProceduralEventBase
    {
        [SerializeField]
        StatNodeReference active_chance_;
        /// <summary>
        /// Saved progress of the raid. Created starts it at Finding, and every later change goes
        /// through SetState or the cutscene finished callback.
        /// </summary>
        [SerializeField, MementoField, HideInInspector]
        RefugeesCampRaidEventStateEnum state_;
        [SerializeField]
        RoomGeneratorAsset quest_room_;
        [SerializeField]
        SequenceAsset player_wait_sequence_;
        [SerializeField]
        SequenceAsset sequence_;
        [SerializeField]
        PrefabHandle replacemet_prefab_;
        [SerializeField]
        PrefabHandle archer_goblin_;
        [SerializeField]
        TagPointAsset cutscene_spawning_tag_;
        [SerializeField]
        MentalTextEventPackage success_mental_texts_;
        [SerializeField]
        MentalTextEventPackage fail_mental_texts_;
        [SerializeField]
        FMODEvent end_narration_;
        /// <summary>
        /// Doors of the quest room, filled only when the cutscene finishes; CloseDoors and
        /// OpenDoors need it set.
        /// </summary>
        List<DoorComponentBase> doors_;
        /// <summary>
        /// Tile container id of the quest room, derived from its dynamic GUID once the matrix
        /// structure exists.
        /// </summary>
        int room_id_;
        /// <summary>
        /// True once the cutscene has started in the current level. It is cleared on level unload
        /// and read on death to decide whether fail texts are queued.
        /// </summary>
        bool event_seen_;

        // Singleton
        public static RefugeesCampRaidProceduralEvent sSingleton { get; private set; }

        public RefugeesCampRaidEventStateEnum pState { get { return state_; } }
        public FMODEvent pEndNarration { get { return end_narration_; } }

        protected void Awake()
        {
            // The last Awake wins; RefugeesRaidReplacement reads this reference in its Start.
            sSingleton = this;
        }


        public override string GetName()
        {
            return "RefugeesCampRaid";
        }

        private string GetRoomOwnerText()
        {
            // With state_ at Finding this returns "RefugeesCampRaid:Finding", which becomes the
            // owner text of the added room.
            return GetName() + ":" + state_;
        }

        public override void Created()
        {
            base.Created();
            SetState(RefugeesCampRaidEventStateEnum.Finding);

        }

        protected override void Unloading()
        {
        }
        protected override void Loaded()
        {
            // Passes the saved state_ back through SetState, which only assigns it.
            SetState(state_);

        }

        public override void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
        {
            int room_id;
            // All three level checks must pass and the raid must still be Finding; &&
            // short-circuits, so once the state has moved on no room is claimed again. The room is
            // placed with a RangeValue of 0.4 to 0.6, and its dynamic GUID is what every later
            // hook uses to find it.
            if (ProceduralNarrativeUtility.CheckLevelLabel(this, level_design_parameters, LevelLabelEnum.NarrativeEvent, "AppearingCheck") &&
                ProceduralNarrativeUtility.CheckAdditionalRoom(this, level_design_parameters, 1, out room_id, "AppearingCheck") &&
                ProceduralNarrativeUtility.CheckLevelNotBusy(this, "AppearingCheck") &&
                state_ == RefugeesCampRaidEventStateEnum.Finding)
            {
                // Take control by setting level busy responisble
                ProfileDataComponent.sSingleton.SetLevelBusyState(pHandle.pGUID, true);

                // Use additional room
                level_design_parameters.pProceduralParameters.AdditionalRoomUsed(1);

                // Create and add room
                string cutscene_room_dynamic_guid = level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(quest_room_, true, new RoomPlacementOptionParameters[] { new RoomPlacementOptionParameters(-1, new RangeValue(0.4f, 0.6f), true) }, GetRoomOwnerText());
                
                // As result we have room let's use it to get cutscene
                CinematicUtility.AddIngameCutsceneLoaderToLevel(level_design_parameters, LayoutChoosePriority.High, 
                    InGameCutsceneLoaderData.CreateData(
                        player_wait_sequence_,
                        sequence_,
                        replacemet_prefab_,
                        5.2f,
                        new Vector2(-17f, 1.3f),
                        InGameCutsceneLoaderData.TileContainerDoorAction.CloseDoors,
                        true,
                        on_started: (InGameCutsceneLoaderComponent ingame_cutscene_loader) =>
                        {
                            // Set only here, so fail texts on death are limited to levels where
                            // the cutscene started.
                            event_seen_ = true;
                        },
                        on_finished: (InGameCutsceneLoaderComponent ingame_cutscene_loader) =>
                        {
                            // Get doors
                            KeyMakerMatrixPassPublicData keymaker_public = (KeyMakerMatrixPassPublicData)Matrix.sSinglton.pPublicDataBase.GetItem("KeyMakerMatrixPass");
                            // room_id_ was filled by the OnMatrixStructureCreated hook registered
                            // below; the door list is fetched only now, when the cutscene
                            // finishes.
                            doors_ = keymaker_public.GetDoors(room_id_);

                            CloseDoors();
                            state_ = RefugeesCampRaidEventStateEnum.Fight;
                            // Releases the busy flag taken when the room was claimed, so
                            // NotifyUnloadingLevel finds nothing left to release.
                            ProfileDataComponent.sSingleton.SetLevelBusyState(pHandle.pGUID, false);
                        },
                        on_replaced: ReplacementCallback
                        ),
                    InGameCutsceneLoaderComponent.StartMode.WaitForPlayer,
                    () => { return Matrix.sSinglton.FindTileContainerByDynamicGUID(cutscene_room_dynamic_guid); },
                    cutscene_spawning_tag_
                    );

                // Also in oncreating add hook so we can know cutscene's ID
                level_design_parameters.OnMatrixStructureCreated += delegate (MatrixStructure structure)
                    {
                        // Turns the dynamic GUID from AddRoom into the tile container id that
                        // GetDoors expects.
                        room_id_ = structure.TileContainerDynamicGUIDToTileContainerID(cutscene_room_dynamic_guid);
                    };
                level_design_parameters.OnMatrixRoomsCreated += delegate ()
                {
                    // Splats in the quest room are switched off once the rooms exist, found
                    // through the same dynamic GUID.
                    RemoveSplats(cutscene_room_dynamic_guid);
                };
            }
        }



        public override void NotifyUnloadingLevel(SceneExitModeEnum exit_mode)
        {
            event_seen_ = false;
            // In Finding the flag claimed in NotifyCreatingMatrix may still be held if the
            // cutscene never finished. The GUID comparison ensures that only this event's own
            // claim is released.
            if (state_ == RefugeesCampRaidEventStateEnum.Finding || state_ == RefugeesCampRaidEventStateEnum.Fight)
            {
                if (ProfileDataComponent.sSingleton.pLevelBusyResponsibleGUID == pHandle.pGUID)
                {
                    ProfileDataComponent.sSingleton.SetLevelBusyState(pHandle.pGUID, false);
                }
            }
            Unload();
            MusicManagerComponent.sSingleton.SetParameterValue(2, "ToEnd", 1f);
        }
        public override void NotifyPlayerDied()
        {
            // A death during the fight resets to Finding, so NotifyCreatingMatrix can place the
            // raid room in a later level; Victory and QuestDone are kept.
            if (state_ == RefugeesCampRaidEventStateEnum.Fight)
            {
                SetState(RefugeesCampRaidEventStateEnum.Finding);
            }
            if (event_seen_)
            {
                MentalTextManagerComponent.sSingleton.AddSlottedPack(fail_mental_texts_);
            }
            Unload();
        }

        public override void DormantNotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
        {
            // Activation runs CheckParallelCount with 0, CheckDataNotExists, the narrative-event
            // level label and the Cave chapter check, then rolls the chance from active_chance_.
            // Because of &&, the roll happens only when all earlier checks pass.
            if (ProceduralNarrativeUtility.CheckParallelCount(this, 0, "ActivationCheck") &&
                   ProceduralNarrativeUtility.CheckDataNotExists(this, "ActivationCheck") &&
                   ProceduralNarrativeUtility.CheckLevelLabel(this, level_design_parameters, LevelLabelEnum.NarrativeEvent, "ActivationCheck") &&
                   ProceduralNarrativeUtility.CheckChapter(this, level_design_parameters, new List<MortaPlacesEnum>() { MortaPlacesEnum.Cave }, "ActivationCheck") &&
                   ProceduralNarrativeUtility.CheckChance(this, active_chance_.GetValue(), "ActivationCheck"))
            {
                ProceduralNarrativeUtility.Activate(this);
            }

        }

        public void SetState(RefugeesCampRaidEventStateEnum state)
        {
            state_ = state;
        }


        public void CloseDoors()
        {
            // Each door is locked and then closed; doors_ must already be set by the cutscene
            // finished callback.
            for (int i = 0; i < doors_.Count; ++i)
            {
                doors_[i].SetLock(true);
                doors_[i].CloseDoor(false);
            }
        }
        public void OpenDoors()
        {
            for (int i = 0; i < doors_.Count; ++i)
            {
                // Only clears the locks; doors closed in CloseDoors are not reopened here.
                doors_[i].SetLock(false);
            }

        }

        public void QuestDone()
        {
            // Save into profile
            ProceduralNarrativeUtility.CreateProceduralNarrativeSaveRecord(pHandle.pGUID);
            // The save record is written before Unload, and the success texts are queued after it.
            Unload();
            MentalTextManagerComponent.sSingleton.AddSlottedPack(success_mental_texts_);
        }

        private void ReplacementCallback(InGameCutsceneLoaderComponent ingame_cutscene_loader, GameObject replacement)
        {
            RefugeesRaidReplacement replacement_object = replacement.GetComponent<RefugeesRaidReplacement>();

            // One archer is spawned per position on the replacement. Parenting puts it under the
            // replacement, where RefugeesRaidReplacement.Start gathers enemies with
            // GetComponentsInChildren, so archers are counted only if they are parented before
            // that Start runs.
            for (int i = 0; i < replacement_object.pArcherPosition.Length; ++i)
            {
                GameObject goblin = archer_goblin_.AcquireInstance(false);
                goblin.transform.position = replacement_object.pArcherPosition[i].position;
                goblin.transform.SetParent(replacement_object.pArcherPosition[i]);
                // Clears pDarkCorpseSpawner on each archer; the cart defense spawns leave it as it
                // is.
                goblin.GetComponent<EnemyBase>().pDarkCorpseSpawner = null;
            }
        }

        private void RemoveSplats(string room_guid)
        {
            // The room is looked up by the dynamic GUID captured when it was added.
            RoomComponent tile_container = Matrix.sSinglton.FindTileContainerByDynamicGUID(room_guid);
            Utilities.Architect.SetRoomSplatState(tile_container, false);

        }
    }
}
