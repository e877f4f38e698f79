/*
 * The entity container: finds every narrative entity (family members, home objects) by its
 * EntityEnum and lends them to sequences. A sequence acquires its entities when it starts and they
 * are released when it finishes; releasing with abort_sequences also aborts the sequences the
 * entities were busy in. Entities are the ones under the container, the ones instantiated from its
 * prefab list, and any other EntityComponent of the loaded scenes, found when first asked for.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Utilities;
using Priterix.Family;
using Priterix.Utilities;

namespace Priterix.Narrative
{
	public class EntityContainerComponent : MonoBehaviour
	{
		#region Static
		public static EntityContainerComponent sSingleton { get; private set; }
		#endregion

		#region Fields
		/// <summary>
		/// Entities instantiated under the container when none of their kind is found at Awake
		/// </summary>
		[SerializeField]
		private List<EntitiyEnumGameObjectPrefabPair> entity_prefabs_ = new List<EntitiyEnumGameObjectPrefabPair>();

		private readonly Dictionary<EntityEnum, EntityComponent> entities_ = new Dictionary<EntityEnum, EntityComponent>();
		#endregion

		#region Unity Callbacks
		private void Awake()
		{
			sSingleton = this;

			RegisterEntities(GetComponentsInChildren<EntityComponent>(true));
			RegisterEntities(FindObjectsOfType<EntityComponent>());

			if (entity_prefabs_ != null)
			{
				for (int i = 0; i < entity_prefabs_.Count; i++)
				{
					EntitiyEnumGameObjectPrefabPair pair = entity_prefabs_[i];
					if (pair == null || pair.pPair2 == null || GetRegisteredEntity(pair.pPair1) != null)
					{
						continue;
					}

					GameObject instance = Instantiate(pair.pPair2, transform);
					instance.name = pair.pPair2.name;
					RegisterEntities(instance.GetComponentsInChildren<EntityComponent>(true));
				}
			}
		}
		#endregion

		#region Entities
		/// <summary>
		/// The entity of that kind, or null (with an error logged) when there is none
		/// </summary>
		public EntityComponent GetEntity(EntityEnum entity_enum)
		{
			EntityComponent entity = GetRegisteredEntity(entity_enum);
			if (entity == null)
			{
				RegisterEntities(FindObjectsOfType<EntityComponent>());
				entity = GetRegisteredEntity(entity_enum);
			}

			if (entity == null)
			{
				LogUtility.Log("EntityContainer", "No entity '" + entity_enum + "' found.", LogTypeEnum.Error, this);
			}

			return entity;
		}

		private EntityComponent GetRegisteredEntity(EntityEnum entity_enum)
		{
			EntityComponent entity;
			if (entities_.TryGetValue(entity_enum, out entity) && entity != null)
			{
				return entity;
			}

			return null;
		}

		private void RegisterEntities(EntityComponent[] entities)
		{
			for (int i = 0; i < entities.Length; i++)
			{
				EntityComponent entity = entities[i];
				if (entity == null || GetRegisteredEntity(entity.pEntityEnum) == entity)
				{
					continue;
				}

				entities_[entity.pEntityEnum] = entity;
				entity.InitializeInContainer();
			}
		}
		#endregion

		#region Acquire and release
		/// <summary>
		/// Gives the entities to the sequence (taking them from the sequences they were busy in);
		/// the list holds them in the order asked, a missing one as null
		/// </summary>
		public List<EntityComponent> AcquireEntities(List<EntityEnum> entities_enum, SequenceComponent sequence)
		{
			List<EntityComponent> entities = new List<EntityComponent>(entities_enum.Count);
			for (int i = 0; i < entities_enum.Count; i++)
			{
				EntityComponent entity = GetEntity(entities_enum[i]);
				if (entity != null)
				{
					entity.SetActiveSequence(sequence);
				}
				entities.Add(entity);
			}

			return entities;
		}

		/// <summary>
		/// Frees the entities from their sequences; with abort_sequences, those sequences are aborted
		/// </summary>
		public void ReleaseEntities(List<EntityComponent> entities, bool abort_sequences)
		{
			for (int i = 0; i < entities.Count; i++)
			{
				EntityComponent entity = entities[i];
				if (entity == null || !entity.pIsBusy)
				{
					continue;
				}

				SequenceComponent sequence = entity.pActiveSequenceComponent;
				entity.SetActiveSequence(null);
				if (abort_sequences && sequence != null)
				{
					sequence.AbortSequece();
				}
			}
		}

		public void ReleaseEntities(List<EntityEnum> entities_enum, bool abort_sequences)
		{
			List<EntityComponent> entities = new List<EntityComponent>(entities_enum.Count);
			for (int i = 0; i < entities_enum.Count; i++)
			{
				entities.Add(GetEntity(entities_enum[i]));
			}

			ReleaseEntities(entities, abort_sequences);
		}

		/// <summary>
		/// Frees every entity and aborts the sequences they were busy in
		/// </summary>
		public void ReleaseAllEntities()
		{
			ReleaseEntities(new List<EntityComponent>(entities_.Values), true);
		}
		#endregion

		#region Sequences
		/// <summary>
		/// Starts each sequence whose entities are all free, then returns the given entities that are still free
		/// </summary>
		public List<EntityEnum> StartSequencesAndReturnFreeEntities(List<EntityEnum> entities_enum, List<SequenceAsset> sequences, SequenceFinishedDelegate on_finished)
		{
			for (int i = 0; i < sequences.Count; i++)
			{
				SequenceComponent sequence_component = sequences[i].GetSequenceComponent();
				if (sequence_component != null && AreEntitiesFree(sequence_component.pEntitiesEnum))
				{
					CinematicUtility.StartSequence(sequences[i], false, null, on_finished);
				}
			}

			List<EntityEnum> free_entities = new List<EntityEnum>();
			for (int i = 0; i < entities_enum.Count; i++)
			{
				EntityComponent entity = GetRegisteredEntity(entities_enum[i]);
				if (entity != null && !entity.pIsBusy)
				{
					free_entities.Add(entities_enum[i]);
				}
			}

			return free_entities;
		}

		private bool AreEntitiesFree(List<EntityEnum> entities_enum)
		{
			for (int i = 0; i < entities_enum.Count; i++)
			{
				EntityComponent entity = GetEntity(entities_enum[i]);
				if (entity == null || entity.pIsBusy)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Runs the action on each entity busy in a home idle sequence, with that idle
		/// </summary>
		public void BatchExecOnHomeIdles(Action<EntityComponent, HomeIdleSequenceComponent> action)
		{
			foreach (EntityComponent entity in entities_.Values)
			{
				if (entity == null || !entity.pIsBusy)
				{
					continue;
				}

				HomeIdleSequenceComponent idle = entity.pActiveSequenceComponent.GetComponent<HomeIdleSequenceComponent>();
				if (idle != null)
				{
					action(entity, idle);
				}
			}
		}
		#endregion
	}
}
