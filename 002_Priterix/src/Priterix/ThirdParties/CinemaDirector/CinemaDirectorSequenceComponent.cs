/*
 * Binds CinemaDirector actor track groups to narrative entities and plays the Cutscene on behalf
 * of the SequenceComponent on the same object. While authoring, OnBeforeSerialize rebuilds two
 * lists from the child ActorTrackGroups: groups paired with an EntityEnum and groups paired with
 * an index into the runtime-spawned entities. StartSequence uses those lists in SetEntities to
 * point each group's Actor at a live entity, then hooks the finished event and plays. When the
 * cutscene finishes or a skip is detected in Update, SequenceComponent is told the sequence
 * finished. Every entry point removes the finished handler before acting, so it is never attached
 * twice.
 */
using CinemaDirector;
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using Priterix.Narrative;

using UnityEngine.SceneManagement;

using Valrarel;
using Valrarel.Utilities;
using Priterix.Utilities;

using SequenceStartParameter = Priterix.Narrative.SequenceStartParameter;

namespace Priterix.ThirdParties.CinemaDirector
{
    /// <summary>
    /// ExecuteInEditMode makes Update and the serialization hook run in the editor too, which keeps
    /// the lists in step with the hierarchy while authoring.
    /// </summary>
    [RequireComponent(typeof(SequenceComponent))]
    [ExecuteInEditMode]
    public class CinemaDirectorSequenceComponent : MonoBehaviour, ISerializationCallbackReceiver
    {
        public const string kLogName = "CinemaDirectorSequenceComponent";

        [SerializeField]
        private bool assign_idles_after_finished_;
        [SerializeField]
        [PairPropertyDrawer(1, 0.6f)]
        private List<CinemaDirectorActorEntityEnumPair> actor_groups_;
        /// <summary>
        /// Spare buffer swapped with actor_groups_ by UpdateActorGroupsList; it holds the previous
        /// list between rebuilds and is cleared when the next one starts.
        /// </summary>
        private List<CinemaDirectorActorEntityEnumPair> temp_list_= null;
        /// <summary>
        /// Rebuilt from scratch on every editor rebuild; each entry's int indexes the runtime
        /// entity list passed to StartSequence.
        /// </summary>
        [PairPropertyDrawer(1, 0.6f)]
        [SerializeField]
        private List<CinemaDirectorActorRuntimeEntityIndexPair> runtime_track_groups_;
        /// <summary>
        /// Handed to CinematicUtility.GetIsSkipped every frame.
        /// </summary>
        [SerializeField]
        private bool is_skippable_ = true;

        public List<CinemaDirectorActorRuntimeEntityIndexPair> pRuntimeTrackGroups
        {
            get
            {
                return runtime_track_groups_;
            }
        }

        /// <summary>
        /// Default that Unity's serialized field values overwrite when the component is loaded.
        /// </summary>
        public CinemaDirectorSequenceComponent()
        {
            assign_idles_after_finished_ = false;
        }

        /// <summary>
        /// paramters is expected to be a SequenceStartParameter. Entities are bound before Play so
        /// the cutscene starts on the right actors, and the handler is removed before being added
        /// so a repeated start subscribes it only once.
        /// </summary>
        public void StartSequence(object sender, object paramters)
        {
            SequenceStartParameter start_parameter = paramters as SequenceStartParameter;
            SetEntities(start_parameter.pEntities, start_parameter.pRuntimeEntities);
            
            Cutscene cutscene = base.GetComponent<Cutscene>();
            cutscene.CutsceneFinished -= Cutscne_CutsceneFinished;
            cutscene.CutsceneFinished += Cutscne_CutsceneFinished;
            cutscene.Play();
        }
        /// <summary>
        /// Unhooks the finished handler before stopping, so a finish event raised afterwards is not
        /// forwarded to SequenceComponent.
        /// </summary>
        public void AbortSequence(object sender, object paramters)
        {
            Cutscene cutscene = base.GetComponent<Cutscene>();
            cutscene.CutsceneFinished -= Cutscne_CutsceneFinished;

            cutscene.Stop();
        }
        /// <summary>
        /// Ends playback from outside: unhooks the handler and calls Stop only while the cutscene
        /// is in the runtime Playing state, so SequenceComponent is not notified back.
        /// </summary>
        public void FinishSequence(object sender, object paramters)
        {
            Cutscene cutscene = base.GetComponent<Cutscene>();
            cutscene.CutsceneFinished -= Cutscne_CutsceneFinished;

            if (cutscene.GetIsPlaying())
            {
                cutscene.Stop();
            }
        }

        /// <summary>
        /// Unhooks itself so it runs once per play, then reports completion through the private
        /// FinishSequence.
        /// </summary>
        void Cutscne_CutsceneFinished(object sender, CutsceneEventArgs e)
        {
            var cutscene = base.GetComponent<Cutscene>();
            cutscene.CutsceneFinished -= Cutscne_CutsceneFinished;

            FinishSequence();
        }

        /// <summary>
        /// Fixed groups are matched by EntityEnum in entities first; runtime groups then take
        /// runtime_entities[index] directly, so each stored index must lie within that list.
        /// </summary>
        private void SetEntities(List<EntityComponent> entities, List<EntityComponent>runtime_entities)
        {
            for (int i = 0; i < actor_groups_.Count; ++i)
            {
                CinemaDirectorActorEntityEnumPair actor_entity_enum_pair = actor_groups_[i];
                EntityComponent entity_comp = entities.Find(entity_component => entity_component.pEntityEnum == actor_entity_enum_pair.pPair2);

                // A group is bound only from entities; the runtime list is searched just to decide
                // whether to log an error, and the loop moves on either way.
                if(entity_comp == null)
                {
                    entity_comp = runtime_entities.Find(entity_component => entity_component.pEntityEnum == actor_entity_enum_pair.pPair2);
                    if (entity_comp == null)
                    {
                        LogUtility.Log(kLogName, actor_entity_enum_pair.pPair2 + " entitiy not found in scene!", LogTypeEnum.Error);
                    }
                    continue;
                }

                ActorTrackGroup actor_track_group = actor_entity_enum_pair.pPair1;

                SetActorTrackGroupEntity(actor_track_group, entity_comp);
            }

            if(runtime_track_groups_ != null)
            {
                for (int i = 0; i < runtime_track_groups_.Count; ++i)
                {
                    CinemaDirectorActorRuntimeEntityIndexPair actor_entity_index_pair = runtime_track_groups_[i];
                    ActorTrackGroup actor_track_group = actor_entity_index_pair.pPair1;
                    int index = actor_entity_index_pair.pPair2;

                    EntityComponent spawned_entity = runtime_entities[index];

                    // pMakeItChild reparents the spawned entity under this sequence object before
                    // it is bound.
                    if (actor_track_group.GetComponent<RuntimeActorTrackGroup>().pMakeItChild)
                    {
                        spawned_entity.transform.SetParent(transform);
                    }

                    SetActorTrackGroupEntity(actor_track_group, spawned_entity);
                }
            }
        }

        /// <summary>
        /// Points the track group at the entity's transform and re-enables its Animator when it has
        /// one, so animation tracks can drive it.
        /// </summary>
        private void SetActorTrackGroupEntity(ActorTrackGroup actor_track_group, EntityComponent entity_component)
        {
            actor_track_group.Actor = entity_component.transform;

            Animator anim = entity_component.GetAnimator();

            if (anim != null)
                anim.enabled = true;
        }

        /// <summary>
        /// Rebuild of the pair lists from the child ActorTrackGroups. Runtime groups are re-listed
        /// with their pEntityIndex. A group with an existing pair keeps it: the enum is refreshed
        /// from the Actor's EntityComponent, or, with no Actor, the first scene entity carrying
        /// that enum becomes the Actor. A group without a pair gets one only if its Actor has an
        /// EntityComponent, and pairs for groups no longer under this object are dropped.
        /// </summary>
        private void UpdateActorGroupsList()
        {
            ActorTrackGroup[] actor_track_groups = GetComponentsInChildren<ActorTrackGroup>();
            if (temp_list_ == null)
                temp_list_ = new List<CinemaDirectorActorEntityEnumPair>();
            else
                temp_list_.Clear();

            if (runtime_track_groups_ == null)
                runtime_track_groups_ = new List<CinemaDirectorActorRuntimeEntityIndexPair>();
            else
                runtime_track_groups_.Clear();

            // Filled by FindObjectsOfType at most once per rebuild, and only when some paired
            // group has lost its Actor.
            Narrative.EntityComponent[] entity_components = null;

            for(int i = 0; i < actor_track_groups.Length; ++i)
            {
                ActorTrackGroup group = actor_track_groups[i];

                RuntimeActorTrackGroup runtime_track_group = group.GetComponent<RuntimeActorTrackGroup>();

                if (runtime_track_group != null)
                {
                    int index = runtime_track_group.pEntityIndex;
                    runtime_track_groups_.Add(new CinemaDirectorActorRuntimeEntityIndexPair(group, index));
                }
                else
                {
                    CinemaDirectorActorEntityEnumPair existing_pair = actor_groups_ == null ? null : actor_groups_.Find(pair => pair.pPair1 == group);

                    if (existing_pair == null)
                    {
                        if (group.Actor != null)
                        {
                            Narrative.EntityComponent entity_component = group.Actor.GetComponent<Narrative.EntityComponent>();
                            if (entity_component != null)
                                temp_list_.Add(new CinemaDirectorActorEntityEnumPair(group, entity_component.pEntityEnum));
                        }
                    }
                    else
                    {
                        if (group.Actor != null)
                        {
                            Narrative.EntityComponent entity_component = group.Actor.GetComponent<Narrative.EntityComponent>();
                            if (entity_component != null)
                                existing_pair.pPair2 = entity_component.pEntityEnum;
                        }
                        else
                        {
                            if (entity_components == null)
                                entity_components = FindObjectsOfType<Narrative.EntityComponent>();

                            for (int j = 0; j < entity_components.Length; ++j)
                            {
                                if (entity_components[j].pEntityEnum == existing_pair.pPair2)
                                {
                                    group.Actor = entity_components[j].transform;
                                    break;
                                }
                            }
                        }

                        temp_list_.Add(existing_pair);
                    }
                }
            }

            // Swaps rather than copies: the rebuilt list becomes actor_groups_ and the old one
            // stays as the buffer to clear next time.
            List<CinemaDirectorActorEntityEnumPair> temp = temp_list_;
            temp_list_ = actor_groups_;
            actor_groups_ = temp;
        }

        /// <summary>
        /// Reports the end to SequenceComponent, passing whether idle states are to be assigned
        /// afterwards.
        /// </summary>
        private void FinishSequence()
        {
            GetComponent<SequenceComponent>().FinishSequence(assign_idles_after_finished_);
        }

        private void AbortSequence()
        {
            GetComponent<SequenceComponent>().AbortSequece();
        }

        #region implemented abstract members of ISerializationCallbackReceiver

        /// <summary>
        /// Rebuilds only outside play mode and while this component is active and enabled, so
        /// serialization during play leaves the lists as they are.
        /// </summary>
        public void OnBeforeSerialize()
        {
            if (isActiveAndEnabled && !Application.isPlaying)
                UpdateActorGroupsList();
        }

        public void OnAfterDeserialize()
        {
        }

        #endregion

        /// <summary>
        /// Returns each EntityEnum in actor_groups_ once, in first-seen order; pairs with enums A,
        /// B, A give A, B. Runtime track groups are not included.
        /// </summary>
        public List<EntityEnum> GetAllNeededEntities()
        {
            List<EntityEnum> entity_enums = new List<EntityEnum>();

            for (int i = 0; i < actor_groups_.Count; ++i)
            {
                CinemaDirectorActorEntityEnumPair pair =  actor_groups_[i];
                EntityEnum entity_enum = pair.pPair2;

                if (!entity_enums.Contains(entity_enum))
                    entity_enums.Add(entity_enum);
            }

            return entity_enums;
        }

        /// <summary>
        /// Runs every frame, in the editor too; a skip ends the sequence through SequenceComponent
        /// without stopping the cutscene here.
        /// </summary>
        private void Update()
        {
            if (CinematicUtility.GetIsSkipped(is_skippable_))
                FinishSequence();
        }
    }
}
